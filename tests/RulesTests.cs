/*
 * Tests gameplay rules directly: enemy resistance under the player's bullets, whether killed
 * enemies drop a bonus depending on elapsed time, and the countdown text.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The rules the Gameplay jobs rest on.</summary>
public class RulesTests
{
    static GameObject EnemyPrefab() { return Game.Find<enemyBase>("enemyBase").enemy; }

    [Theory]
    [InlineData(1, "1 -2 X")]
    [InlineData(2, "2 0 X")]
    [InlineData(3, "3 2 1 0 X")]
    public void EnemyResistanceFallsByTheAircraftsDamageAndTheNextBulletAtZeroExplodesIt(int aircraft, string expected)
    {
        Game.Gameplay(aircraft);
        GameObject foe = Game.Spawn(EnemyPrefab(), new Vector3(1.5f, 2f, 0f));
        enemy script = (enemy)foe.GetComponent(typeof(enemy));
        List<string> seen = new List<string>();
        while (foe && seen.Count < 10)
        {
            Game.Hit(foe, Game.Player().bullet);
            seen.Add(foe ? script.bulletResistance.ToString() : "X");
        }
        Assert.Equal(expected, string.Join(" ", seen));
    }

    [Theory]
    [InlineData(14f, 0)]
    [InlineData(16f, 1)]
    public void AKilledEnemyMayDropOneBonusOnlyOnceBonusTimeIsOver15(float seconds, int bonuses)
    {
        UIController ui = Game.Gameplay(1);
        // The game is paused while the seconds pass, then resumed before the twelve rocket kills.
        // Twelve kills give a score of 120, which is 10 each.
        ui.GamePause();
        Game.Seconds(seconds);
        ui.GameResume();
        for (int i = 0; i < 12; i++) Game.Hit(Game.Spawn(EnemyPrefab(), new Vector3(1f, 1.5f, 0f)), Game.Player().rocket);
        int dropped = 0;
        foreach (string bonus in new[] { "rocketBonus", "bulletSpeedBonus", "capsuleBonus", "healthBonus", "lifeBonus" }) dropped += Game.Count(bonus);
        Assert.Equal(bonuses, dropped);
        Assert.Equal(120, ui.playerScore);
    }

    /// <summary>
    /// 600 and 660 frames differ by one second in the text, so each frame counts a sixtieth. Three
    /// frames leave about 9.95, which is cut to 9.9.
    /// </summary>
    [Theory]
    [InlineData(1, "10.0")]
    [InlineData(3, "9.9")]
    [InlineData(600, "-0.0")]
    [InlineData(660, "-1.0")]
    public void CountDownShowsTheSecondsLeftTruncatedToThousandthsWithOneDecimal(int frames, string text)
    {
        Host.Reset();
        GUIText shown = null;
        Host.Build(() =>
        {
            shown = new GameObject("CountDown").AddComponent<GUIText>();
            shown.gameObject.AddComponent<countDown>();
        });
        Game.Frames(frames);
        Assert.Equal(text, shown.text);
        // Once the text is disabled, one frame resets it to "10".
        shown.enabled = false;
        Host.RunFrame();
        Assert.Equal("10", shown.text);
    }
}
