/*
 * Plays the Gameplay level through Game and Host as a player would, then checks scene objects,
 * script fields, GUIText and UILabel texts, PlayerPrefs and Host.log. Each test starts from
 * Game.Gameplay, which resets the host and goes through the menu with the chosen aircraft. The
 * helpers find things by the names, paths and tags the level gives them. Game.Hit and Die drop a
 * prefab on a target and let the physics steps of the following frames deliver the hit. Timings
 * are counted in frames at the 60 a second that Game.Seconds assumes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GameplayTests
{
    /// <summary>
    /// Looks a child up by its path under UI Root, such as "PanelPause/soundButton".
    /// </summary>
    static GameObject Panel(string name) { return GameObject.Find("UI Root").transform.Find(name).gameObject; }
    static enemyBase Attack() { return Game.Find<enemyBase>("enemyBase"); }
    static enemy EnemyPrefab() { return (enemy)Attack().enemy.GetComponent(typeof(enemy)); }
    /// <summary>
    /// Reads a prefab field of the enemy prefab's script by its field name, so the tests drop the
    /// very bonuses an enemy carries.
    /// </summary>
    static GameObject Bonus(string name) { return Game.Field<GameObject>(EnemyPrefab(), name); }
    static string Text(string name) { return Game.Find<GUIText>(name).text; }
    static bool Shown(string name) { return Game.Find<GUIText>(name).enabled; }
    static bool ContinueShown() { return Game.Find<GUITexture>("Continue").enabled; }

    /// <summary>
    /// Counts the four rocket mounts that still hold a rocket copy: 4 is a full load, and each
    /// released rocket leaves its mount empty.
    /// </summary>
    static int RocketsInPlace(player aircraft)
    {
        int count = 0;
        for (int i = 1; i <= 4; i++) if (aircraft.transform.Find("rocketPlace" + i + "/rocket(Clone)")) count++;
        return count;
    }

    static void HitAircraft(GameObject prefab) { Game.Hit(Game.Player().gameObject, prefab); }

    /// <summary>Enemy bullets hit the aircraft, or an enemy rams it, until it is gone; no frame runs after.</summary>
    static void Die(GameObject prefab)
    {
        // Each pass drops one more prefab on the aircraft. Aircraft 1 starts at bulletResistance 3
        // and four enemy bullets end it, while one ramming enemy is enough.
        while (Game.Player())
        {
            Game.Spawn(prefab, Game.Player().transform.position);
            for (int i = 0; i < 2 && Game.Player(); i++) Host.RunFrame();
        }
    }

    static void KillEnemyWithRocket()
    {
        // The rocket kills the enemy outright, and the tests count that as 10 points.
        GameObject target = Game.Spawn(Attack().enemy, new Vector3(1f, 1.5f, 0f));
        Game.Hit(target, Game.Player().rocket);
    }

    [Fact]
    public void GameplayStartsWithTheChosenAircraftAndEverythingInPlace()
    {
        UIController ui = Game.Gameplay(2);
        Assert.Equal(new Vector3(2f, 2f, 1f).ToString(), Panel("PanelControl").transform.localScale.ToString());
        Assert.Equal(new Vector3(2f, 2f, 1f).ToString(), Panel("PanelPause").transform.localScale.ToString());
        Assert.False(Panel("PanelGameOver").activeSelf);
        Assert.False(Panel("PanelPause").activeSelf);
        player aircraft = Game.Player();
        Assert.Equal("Aircraft2(Clone)", aircraft.name);
        Assert.Equal(new Vector3(-2f, 3.5f, 0f).ToString(), aircraft.transform.position.ToString());
        // Aircraft 2 starts with bulletResistance 5, where aircraft 1 starts with 3.
        Assert.Equal(5, aircraft.bulletResistance);
        Assert.Equal(4, RocketsInPlace(aircraft));
        Assert.Equal("2", Game.Find<UILabel>("lifeText").text);
        Assert.True(Attack().enabled);
        Assert.Same(Game.Find<ObvaZo.VJoy.VirtualJoystick>("VirtualJoystick"), aircraft.joyStick);
        Assert.False(Screen.showCursor);
        Assert.Equal(1f, AudioListener.volume);
        Assert.Same(Game.Field<Texture>(ui, "soundOn"), Panel("PanelPause/soundButton").GetComponent<UITexture>().mainTexture);
    }

    [Fact]
    public void MouseOrPadMovesTheAircraftWithinItsBoundsAndTiltsIt()
    {
        Game.Gameplay(1);
        Host.SetAxis("Mouse X", 1f);
        Host.SetAxis("Mouse Y", -1f);
        Game.Seconds(0.5f);
        Transform aircraft = Game.Player().transform;
        // Mouse X 1 and Mouse Y -1 push right and down. After half a second the aircraft has left
        // its start at (-2, 3.5) that way but has not yet reached the floor at 1.4.
        Assert.True(aircraft.position.x > -2f && aircraft.position.y < 3.5f && aircraft.position.y > 1.4f);
        Assert.NotEqual(0f, aircraft.eulerAngles.x);
        Game.Seconds(6f);
        // Six more seconds hold it at the bounds: x 2.5 on the right, y 1.4 at the bottom, and z
        // kept at 0.
        Assert.Equal(2.5f, aircraft.position.x, 3);
        Assert.Equal(1.4f, aircraft.position.y, 3);
        Assert.Equal(0f, aircraft.position.z);
        Game.Press("escape");
        Assert.True(Screen.showCursor);

        // The mouse axes go back to 0 so they don't pull against the touch. The finger then begins
        // at (100, 100) and moves 80 pixels up to (100, 180), which should raise the aircraft
        // above 2 within a second.
        Host.SetAxis("Mouse X", 0f);
        Host.SetAxis("Mouse Y", 0f);
        Host.SetPlatform(RuntimePlatform.Android);
        Host.SetTouches(Host.MakeTouch(0, 100f, 100f, TouchPhase.Began));
        Host.RunFrame();
        Host.SetTouches(Host.MakeTouch(0, 100f, 180f, TouchPhase.Moved));
        Game.Seconds(1f);
        Assert.True(aircraft.position.y > 2f);
    }

    [Fact]
    public void Fire1FiresABulletEach034SecondsThatFliesRight()
    {
        UIController ui = Game.Gameplay(1);
        Host.SetButton("Fire1", true);
        // 45 frames is 0.75 s, and one shot every 0.34 s allows three shots in that time, for
        // example near 0, 0.34 and 0.68 s.
        Game.Frames(45);
        Host.SetButton("Fire1", false);
        Assert.Equal(3, Game.Count("bullet"));
        Assert.True(Game.Player().audio.isPlaying);
        GameObject bullet = GameObject.FindWithTag("bullet");
        float x = bullet.transform.position.x;
        Game.Frames(30);
        Assert.True(bullet.transform.position.x > x + 0.5f);

        // The fire button keeps the same interval: the second click, one frame after the first,
        // gives no bullet, so the count rises by only one, to 4.
        ui.FireOnButtonClick();
        Host.RunFrame();
        ui.FireOnButtonClick();
        Game.Frames(10);
        Assert.Equal(4, Game.Count("bullet"));
    }

    [Fact]
    public void Fire2ReleasesTheFrontRocketOnceEachHalfSecondUntilNoneAreLeft()
    {
        Game.Gameplay(1);
        player aircraft = Game.Player();
        Game.Frames(30);
        // The front mount, rocketPlace1, empties first. The released rocket is the rocket-tagged
        // copy that has no parent.
        Game.Press("Fire2");
        Assert.Equal(3, RocketsInPlace(aircraft));
        Assert.Null(aircraft.transform.Find("rocketPlace1/rocket(Clone)"));
        GameObject rocket = Array.Find(GameObject.FindGameObjectsWithTag("rocket"), r => r.transform.parent == null);
        Assert.True(((ParticleEmitter)rocket.transform.Find("SmokeTrail").GetComponent(typeof(ParticleEmitter))).emit);
        Game.Frames(10);
        Assert.True(rocket.rigidbody.velocity.x > 0f);
        // This press comes 12 frames (0.2 s) after the last one, inside the half-second interval,
        // so nothing is released.
        Game.Press("Fire2");
        Assert.Equal(3, RocketsInPlace(aircraft));
        // Each pass waits 32 frames, more than half a second, before pressing. Three passes empty
        // the mounts, and the fourth presses with none left, which must not log an exception.
        for (int i = 0; i < 4; i++)
        {
            Game.Frames(30);
            Game.Press("Fire2");
        }
        Assert.Equal(0, RocketsInPlace(aircraft));
        Assert.DoesNotContain(Host.log, line => line.Contains("Exception"));
    }

    [Fact]
    public void TheAttackSendsTenEnemiesThenTheBossAndHoldsWhilePaused()
    {
        UIController ui = Game.Gameplay(1);
        ui.GamePause();
        Game.Seconds(6f);
        Assert.Equal(0, Game.Count("enemy"));
        ui.GameResume();
        HashSet<GameObject> enemies = new HashSet<GameObject>(), bosses = new HashSet<GameObject>();
        float bossTime = 0f;
        // For 50 s the aircraft fires and weaves, with Mouse Y following a sine of amplitude 1.5
        // and a period of 2π × 40 frames (about 4.2 s), so it meets enemies at different heights.
        // Each death is answered by clicking Continue at the screen centre.
        for (int frame = 0; frame < 60 * 50; frame++)
        {
            Host.SetButton("Fire1", true);
            Host.SetAxis("Mouse Y", 1.5f * (float)Math.Sin(frame / 40.0));
            if (ContinueShown()) Game.Click(new Vector3(480f, 320f, 0f));
            Host.RunFrame();
            enemies.UnionWith(GameObject.FindGameObjectsWithTag("enemy"));
            foreach (GameObject boss in GameObject.FindGameObjectsWithTag("bigEnemy"))
                if (bosses.Add(boss)) bossTime = Time.time;
        }
        Assert.Equal(10, enemies.Count);
        Assert.Single(bosses);
        // Time.time also counts the six paused seconds, so this asks for the boss roughly 33 s or
        // more after the resume.
        Assert.True(bossTime > 6f + 33f);
    }

    [Fact]
    public void EnemyDriftsLeftFollowsTheHeightAndFiresLeft()
    {
        Game.Gameplay(1);
        GameObject foe = Game.WaitFor("enemy", 4f);
        Vector3 start = foe.transform.position;
        GameObject shot = Game.WaitFor("enemyBullet", 3.5f);
        Game.Frames(5);
        Assert.True(shot.rigidbody.velocity.x < 0f);
        while (foe.transform.position.x > 2.61f) Host.RunFrame();
        Assert.Equal(start.y, foe.transform.position.y);
        Assert.True(foe.transform.position.x < start.x - 1.5f);
        Game.Seconds(4f);
        // The enemy follows only after the drift: four seconds later its distance from 3.5, the
        // aircraft's start height, must have at least halved.
        Assert.True(Math.Abs(foe.transform.position.y - 3.5f) < Math.Abs(start.y - 3.5f) / 2);
    }

    [Fact]
    public void BulletsWearAnEnemyDownAndKillItAndARocketKillsOutright()
    {
        UIController ui = Game.Gameplay(1);
        GameObject foe = Game.WaitFor("enemy", 4f);
        enemy script = (enemy)foe.GetComponent(typeof(enemy));
        GameObject bullet = Game.Player().bullet;
        // Each bullet takes one point: here the enemy goes from 2 to 1 and its life bar to 0.9,
        // and the bullet is used up. At 0, the next bullet destroys it.
        Game.Hit(foe, bullet);
        Assert.Equal(1, script.bulletResistance);
        Assert.Equal(0.9f, script.lifeBar.transform.localScale.x, 3);
        Assert.Equal(0, Game.Count("bullet"));
        Game.Hit(foe, bullet);
        Game.Hit(foe, bullet);
        Assert.True(foe == null);
        Assert.Equal("Score 10", Text("scores"));
        Assert.NotNull(GameObject.Find("explosion(Clone)"));
        KillEnemyWithRocket();
        Assert.Equal("Score 20", Text("scores"));
        Assert.Equal(20, ui.playerScore);
    }

    [Fact]
    public void TheBossParksFollowsFiresAndDiesToBulletsAfterARocket()
    {
        UIController ui = Game.Gameplay(1);
        // Spawned at x 4.5, the boss is expected to park between x 3.2 and 3.4 within a second.
        GameObject boss = Game.Spawn(Attack().bigEnemy, new Vector3(4.5f, 1.5f, 0f));
        bigEnemy script = (bigEnemy)boss.GetComponent(typeof(bigEnemy));
        Game.Seconds(1f);
        Assert.InRange(boss.transform.position.x, 3.2f, 3.4f);
        bool fired = false;
        for (int frame = 0; frame < 4 * 60; frame++)
        {
            Host.RunFrame();
            foreach (GameObject shot in GameObject.FindGameObjectsWithTag("enemyBullet"))
                fired |= Math.Abs(shot.transform.position.x - script.bulletPlace.position.x) < 0.05f;
        }
        Assert.True(fired);
        Assert.True(boss.transform.position.x < 1.2f && boss.rigidbody.velocity.x > -0.05f);
        Assert.True(boss.transform.position.y > 2.5f);

        // The rocket only wears the boss down, to bulletResistance 1, and scores 10. A bullet then
        // takes it to 0, which still leaves nextLevel hidden, and one more destroys it, bringing
        // the score to 40 and showing nextLevel.
        Game.Hit(boss, Game.Player().rocket);
        Assert.Equal(1, script.bulletResistance);
        Assert.Equal("Score 20", Text("scores"));
        Assert.Equal(0.97f, script.lifeBar.transform.localScale.x, 3);
        Game.Hit(boss, Game.Player().bullet);
        Assert.Equal(0, script.bulletResistance);
        Assert.False(Game.Find<GUITexture>("nextLevel").enabled);
        Game.Hit(boss, Game.Player().bullet);
        Assert.True(boss == null);
        Assert.Equal("Score 40", Text("scores"));
        Assert.True(Game.Find<GUITexture>("nextLevel").enabled);
    }

    [Fact]
    public void BonusesRestoreRocketsHealthAndLivesAndSpeedUpFiringForTenSeconds()
    {
        UIController ui = Game.Gameplay(1);
        player aircraft = Game.Player();
        // The health bonus fills the aircraft from 3 to 5 and the life bar back to scale 1, and
        // the bonus itself is consumed.
        Assert.Equal(3, aircraft.bulletResistance);
        HitAircraft(Bonus("healthBonus"));
        Assert.Equal(5, aircraft.bulletResistance);
        Assert.Equal(1f, aircraft.lifeBar.transform.localScale.x);
        Assert.Equal(0, Game.Count("healthBonus"));

        HitAircraft(Bonus("lifeBonus"));
        Assert.Equal("3", Game.Find<UILabel>("lifeText").text);
        // A second life bonus leaves the lives at 3.
        HitAircraft(Bonus("lifeBonus"));
        Assert.Equal(3, ui.lives);

        Game.Frames(30);
        Game.Press("Fire2");
        Assert.Equal(3, RocketsInPlace(aircraft));
        HitAircraft(Bonus("rocketBonus"));
        Assert.Equal(4, RocketsInPlace(aircraft));

        // The speed bonus halves the fire interval from 0.34 to 0.17 s for ten seconds, with
        // CountDown shown for as long.
        HitAircraft(Bonus("bulletSpeedBonus"));
        Assert.Equal(0.17f, aircraft.bulletShootingSpeed);
        Assert.True(Shown("CountDown"));
        Game.Seconds(10f);
        Assert.Equal(0.34f, aircraft.bulletShootingSpeed);
        Assert.False(Shown("CountDown"));
    }

    [Fact]
    public void CapsuleShieldsForTenSecondsWithCountDown2()
    {
        Game.Gameplay(1);
        player aircraft = Game.Player();
        HitAircraft(Bonus("capsuleBonus"));
        Assert.True(Shown("CountDown2") && capsule.activate && aircraft.beProtected);
        Game.Seconds(1f);
        // One second into the ten, the text must read between 8.7 and 9.0, written as a digit, a
        // point and a digit.
        Assert.InRange(float.Parse(Text("CountDown2")), 8.7f, 9.0f);
        Assert.Matches(@"^\d\.\d$", Text("CountDown2"));
        int shots = Game.Count("enemyBullet");
        // Under the shield an enemy bullet does no damage but is still used up, so the enemy
        // bullet count stays where it was.
        HitAircraft(EnemyPrefab().bullet);
        Assert.Equal(3, aircraft.bulletResistance);
        Assert.Equal(shots, Game.Count("enemyBullet"));
        Game.Seconds(9f);
        Assert.False(Shown("CountDown2"));
        // When the shield ends, the text is reset to "10" and hidden, and both shield flags are
        // cleared.
        Assert.Equal("10", Text("CountDown2"));
        Assert.False(capsule.activate);
        Assert.False(aircraft.beProtected);
    }

    [Fact]
    public void EnemyBulletsWearTheAircraftDownAndRammingExplodesBoth()
    {
        UIController ui = Game.Gameplay(1);
        player aircraft = Game.Player();
        HitAircraft(EnemyPrefab().bullet);
        Assert.Equal(2, aircraft.bulletResistance);
        Assert.Equal(0.985f, aircraft.lifeBar.transform.localScale.x, 4);
        HitAircraft(EnemyPrefab().bullet);
        HitAircraft(EnemyPrefab().bullet);
        Assert.Equal(0, aircraft.bulletResistance);
        // At 0 the next bullet destroys the aircraft and takes a life, from 2 to 1.
        HitAircraft(EnemyPrefab().bullet);
        Assert.True(aircraft == null);
        Assert.Equal(1, ui.lives);

        // Clicking the centre presses Continue and brings a new aircraft. An enemy placed on it
        // rams it, destroying both and leaving 0 lives.
        Game.Click(new Vector3(480f, 320f, 0f));
        GameObject foe = Game.Spawn(Attack().enemy, Game.Player().transform.position);
        Game.Frames(2);
        Assert.Null(Game.Player());
        Assert.True(foe == null);
        Assert.Equal(0, ui.lives);
    }

    [Fact]
    public void DeathStopsTheAttackTakesALifeAndContinueBringsANewAircraft()
    {
        UIController ui = Game.Gameplay(1);
        HitAircraft(Bonus("capsuleBonus"));
        Assert.True(Shown("CountDown2"));
        player first = Game.Player();
        Die(Attack().enemy);
        // Death clears both countdowns, shows the cursor, leaves an explosion and its sound, and
        // stops the attack and the enemies' following. The control panel still shows in this frame
        // and is hidden in the next, when Continue appears.
        Assert.False(Shown("CountDown") || Shown("CountDown2"));
        Assert.True(Screen.showCursor);
        Assert.NotNull(GameObject.Find("explosion(Clone)"));
        Assert.NotNull(GameObject.Find("explosionSound(Clone)"));
        Assert.False(Attack().enabled);
        Assert.False(enemy.follow);
        Assert.Equal("1", Game.Find<UILabel>("lifeText").text);
        Assert.True(Panel("PanelControl").activeSelf);
        Host.RunFrame();
        Assert.False(Panel("PanelControl").activeSelf || Panel("PanelJoyStick").activeSelf);
        Assert.True(ContinueShown());

        Game.Click(new Vector3(480f, 320f, 0f));
        Assert.NotNull(Game.Player());
        Assert.NotSame(first, Game.Player());
        Assert.True(Attack().enabled && enemy.follow);
        Assert.False(ContinueShown());
        Assert.True(Panel("PanelControl").activeSelf);
    }

    /// <summary>
    /// A stored high score of 5, 10 or 20 is set against a run that scores 10. Only 5 is beaten, so
    /// only that case saves 10 and publishes it. With 10 stored, the label reads 10 but nothing is
    /// published, since equal is not higher.
    /// </summary>
    [Theory]
    [InlineData(5, "High Score 10", true)]
    [InlineData(10, "High Score 10", false)]
    [InlineData(20, "High Score 20", false)]
    public void GameOverShowsTheScoresAndSavesOnlyAHigherOne(int saved, string high, bool published)
    {
        UIController ui = Game.Gameplay(1);
        PlayerPrefs.SetInt("airfighterhighscore", saved);
        KillEnemyWithRocket();
        // Two deaths use up both lives: the first is followed by Continue, and the second must end
        // the game with the game-over panel, no Continue and an ad banner.
        Die(EnemyPrefab().bullet);
        Game.Click(new Vector3(480f, 320f, 0f));
        Assert.False(Panel("PanelGameOver").activeSelf);
        Die(EnemyPrefab().bullet);
        Assert.True(Panel("PanelGameOver").activeSelf);
        Assert.False(ContinueShown());
        Assert.Contains("Ads: banner shown", Host.log);
        Assert.Equal("Your Score 10", Game.Find<UILabel>("YourScoreLabel").text);
        Assert.Equal(high, Game.Find<UILabel>("HighScoreLabel").text);
        Assert.Equal(Math.Max(saved, 10), PlayerPrefs.GetInt("airfighterhighscore"));
        Assert.Equal(published, Host.log.Contains("Leaderboard: published 10"));
    }

    [Fact]
    public void PauseHidesThePlayAndStopsTheAttackAndResumeUndoesIt()
    {
        UIController ui = Game.Gameplay(1);
        // Counts the interstitial lines already logged, so that only the one the pause adds is
        // checked.
        int ads = Host.log.FindAll(line => line == "Ads: interstitial shown").Count;
        ui.GamePause();
        Host.RunFrame();
        Assert.Equal(ads + 1, Host.log.FindAll(line => line == "Ads: interstitial shown").Count);
        Assert.Null(Game.Player());
        Assert.False(Panel("PauseButton").activeSelf || Panel("PanelControl").activeSelf || Panel("PanelJoyStick").activeSelf);
        Assert.True(Panel("PanelPause").activeSelf);
        Assert.False(Attack().enabled);
        ui.GameResume();
        Host.RunFrame();
        Assert.NotNull(Game.Player());
        Assert.True(Panel("PauseButton").activeSelf && Panel("PanelControl").activeSelf && Panel("PanelJoyStick").activeSelf);
        Assert.False(Panel("PanelPause").activeSelf);
        Assert.True(Attack().enabled);
    }

    [Fact]
    public void SoundButtonSwitchesAndSavesTheVolumeForTheNextStart()
    {
        UIController ui = Game.Gameplay(1);
        ui.OnSoundButtonClick();
        Assert.Equal(0f, AudioListener.volume);
        Assert.Same(Game.Field<Texture>(ui, "soundOff"), Panel("PanelPause/soundButton").GetComponent<UITexture>().mainTexture);
        // The switch is saved as "0" under "HeliFight" and still holds after a restart.
        Assert.Equal("0", PlayerPrefs.GetString("HeliFight"));
        ui.OnReStart();
        Game.Frames(2);
        ui = Game.Find<UIController>("UI Root");
        Assert.Equal(0f, AudioListener.volume);
        Assert.Same(Game.Field<Texture>(ui, "soundOff"), Panel("PanelPause/soundButton").GetComponent<UITexture>().mainTexture);

        // Any other stored value, here "loud", reads as sound on after the next restart.
        PlayerPrefs.SetString("HeliFight", "loud");
        ui.OnReStart();
        Game.Frames(2);
        ui = Game.Find<UIController>("UI Root");
        Assert.Equal(1f, AudioListener.volume);
        Assert.Same(Game.Field<Texture>(ui, "soundOn"), Panel("PanelPause/soundButton").GetComponent<UITexture>().mainTexture);
    }

    [Fact]
    public void ButtonsLoadLevelsAndReachTheAdsLeaderboardAndStore()
    {
        UIController ui = Game.Gameplay(1);
        ui.OnMoreGames();
        ui.GameCenter();
        ui.RateGameClick();
        // The last three log lines come from the more-games ad, the leaderboard and the rating
        // page, which is opened by its https address.
        Assert.Equal(new[] { "Ads: more games shown", "Leaderboard shown" }, Host.log.GetRange(Host.log.Count - 3, 2));
        Assert.StartsWith("OpenURL https://", Host.log[Host.log.Count - 1]);
        ui.OnReStart();
        Game.Frames(2);
        Assert.NotSame(ui, Game.Find<UIController>("UI Root"));
        Game.Find<UIController>("UI Root").OnMainMenu();
        Game.Frames(2);
        MenuControl menu = Game.Find<MenuControl>("MenuControl");

        Host.Build(() =>
        {
            foreach (string name in new[] { "restart", "nextLevel" })
            {
                GameObject button = new GameObject(name);
                button.transform.position = new Vector3(name == "restart" ? 0.25f : 0.75f, 0.9f, 0f);
                button.AddComponent<GUITexture>().pixelInset = new Rect(-50f, -20f, 100f, 40f);
                if (name == "restart") button.AddComponent<restart>(); else button.AddComponent<nextLevel>();
            }
        });
        // (240, 576) is the point (0.25, 0.9) on the 960 by 640 screen, the centre of restart's
        // 100 by 40 rect. The level that click loads holds a new MenuControl.
        Game.Click(new Vector3(240f, 576f, 0f));
        Assert.NotSame(menu, Game.Find<MenuControl>("MenuControl"));
        // nextLevel is built again in the newly loaded level before it is clicked at (720, 576),
        // which is (0.75, 0.9). That click loads a level with a UI Root.
        Host.Build(() =>
        {
            GameObject button = new GameObject("nextLevel");
            button.transform.position = new Vector3(0.75f, 0.9f, 0f);
            button.AddComponent<GUITexture>().pixelInset = new Rect(-50f, -20f, 100f, 40f);
            button.AddComponent<nextLevel>();
        });
        Game.Click(new Vector3(720f, 576f, 0f));
        Assert.NotNull(GameObject.Find("UI Root"));
    }
}
