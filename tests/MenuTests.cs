/*
 * Tests the aircraft choice menu through the Game and Host helpers. The menu opens with both
 * panels at scale 2, plane1 spinning and its bars showing, and an interstitial ad logged. A click
 * or a single phone touch on a plane changes the static choice fields, which plane spins and the
 * bars. StartGame then loads gameplay with the chosen aircraft.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Reads whether the plane's Rotate component is enabled, which the tests use to tell which
    /// plane is currently chosen.
    /// </summary>
    static bool Spins(string plane) { return Game.Find<Rotate>(plane).enabled; }
    static float Bar(string name) { return Game.Find<UISlider>(name).value; }

    [Fact]
    public void MenuOpensScaledWithPlane1SpinningAndAnAd()
    {
        Game.Menu();
        Assert.Equal(new Vector3(2f, 2f, 1f).ToString(), GameObject.Find("PanelControl").transform.localScale.ToString());
        Assert.Equal(new Vector3(2f, 2f, 1f).ToString(), GameObject.Find("PanelInfo").transform.localScale.ToString());
        Assert.True(Spins("plane1") && !Spins("plane2") && !Spins("plane3"));
        Game.Frames(3);
        // After three frames plane1 has turned to 25 degrees about z, while the unchosen plane2
        // stays at 0.
        Assert.Equal(25f, GameObject.Find("plane1").transform.eulerAngles.z, 1);
        Assert.Equal(0f, GameObject.Find("plane2").transform.eulerAngles.z);
        Assert.Equal(0.3f, Bar("healthBar"), 3);
        Assert.Equal(1f, Bar("damagaBar"), 3);
        Assert.Contains("Ads: interstitial shown", Host.log);
    }

    [Fact]
    public void ClickOnAPlaneChoosesItAndAClickOnNothingChangesNothing()
    {
        Game.Menu();
        Host.Build(() =>
        {
            GameObject other = new GameObject("rock");
            other.transform.position = new Vector3(0f, 3f, 0f);
            other.AddComponent<Collider>();
        });
        Game.Frames(10);
        Game.Click(Levels.MenuScreenPoint(new Vector3(0f, 0f, 0f)));
        // Choosing plane2 sets health 5 and damage 2, and the bars read 0.5 and 0.667, matching 5
        // over 10 and 2 over 3. The previous plane stops and returns to angle 0.
        Assert.Equal(2, UIController.playerIndex);
        Assert.Equal(5, UIController.playerHealth);
        Assert.Equal(2, enemy.playerDamage);
        Assert.Equal(0.5f, Bar("healthBar"), 3);
        Assert.Equal(0.667f, Bar("damagaBar"), 3);
        Assert.True(!Spins("plane1") && Spins("plane2") && !Spins("plane3"));
        Assert.Equal(0f, GameObject.Find("plane1").transform.eulerAngles.z);

        int logged = Host.log.Count;
        // A click that hits nothing adds no log entry and leaves the choice unchanged.
        Game.Click(new Vector3(480f, 620f, 0f));
        Assert.Equal(logged, Host.log.Count);
        // The rock has a collider but is not a plane. The click logs and the choice stays plane2.
        Game.Click(Levels.MenuScreenPoint(new Vector3(0f, 3f, 0f)));
        Assert.Equal("A5", Host.log[Host.log.Count - 1]);
        Assert.Equal(2, UIController.playerIndex);
        Assert.True(Spins("plane2"));

        Game.Click(Levels.MenuScreenPoint(new Vector3(4f, 0f, 0f)));
        Assert.Equal(3, UIController.playerIndex);
        Assert.Equal(10, UIController.playerHealth);
        Assert.Equal(1, enemy.playerDamage);
        Assert.True(!Spins("plane2") && Spins("plane3"));
    }

    [Fact]
    public void OneTouchOnAPlaneChoosesItOnAPhoneAndTwoTouchesAreIgnored()
    {
        Game.Menu();
        Host.SetPlatform(RuntimePlatform.Android);
        Vector3 plane3 = Levels.MenuScreenPoint(new Vector3(4f, 0f, 0f)), plane2 = Levels.MenuScreenPoint(Vector3.zero);
        Host.SetTouches(Host.MakeTouch(0, plane3.x, plane3.y, TouchPhase.Began));
        Host.RunFrame();
        Assert.Equal(3, UIController.playerIndex);
        Assert.Equal(10, UIController.playerHealth);
        // Two touches in the same frame are ignored, even though both are on plane2.
        Host.SetTouches(Host.MakeTouch(0, plane2.x, plane2.y, TouchPhase.Began), Host.MakeTouch(1, plane2.x, plane2.y, TouchPhase.Began));
        Host.RunFrame();
        Assert.Equal(3, UIController.playerIndex);
        Assert.True(Spins("plane3") && !Spins("plane2"));
    }

    [Fact]
    public void StartGameShowsLoadingAndLoadsGameplayWithTheChoice()
    {
        MenuControl menu = Game.Menu();
        Game.Click(Levels.MenuScreenPoint(new Vector3(0f, 0f, 0f)));
        menu.StartGame();
        Assert.Equal("Loading ....", Game.Find<UILabel>("Label").text);
        Assert.Null(GameObject.Find("Button"));
        Game.Frames(2);
        Assert.Null(GameObject.Find("MenuControl"));
        Assert.Equal("Aircraft2(Clone)", GameObject.FindWithTag("Player").name);
        // The loaded aircraft's bullet resistance of 5 is the health chosen with plane2.
        Assert.Equal(5, Game.Player().bulletResistance);
    }
}
