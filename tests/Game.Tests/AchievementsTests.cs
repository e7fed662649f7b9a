using Steamworks;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class AchievementsTests : EngineTest
    {
        SteamScript StartSteam()
        {
            GameController.earlyAccessPlayer = false;
            SteamScript.instanceSteamScript = null;
            new GameObject("SteamManager").AddComponent<SteamManager>();
            SteamScript steam = new GameObject("SteamScript").AddComponent<SteamScript>();
            EngineLoop.Step();
            EngineLoop.Step();
            return steam;
        }

        [Fact]
        public void StatsArriveAndAnUnlockedAchievementIsStoredWhileEarlyAccessStaysUnset()
        {
            SteamScript steam = StartSteam();
            Assert.Same(steam, SteamScript.instanceSteamScript);

            steam.UnlockAchievement(SteamScript.Achievement.TUTORIAL);
            EngineLoop.Step();
            EngineLoop.Step();

            Assert.True(SteamUserStats.GetAchievement("TUTORIAL", out bool achieved));
            Assert.True(achieved);
            SteamUserStats.GetAchievement("GAMEMODES", out bool other);
            Assert.False(other);
            SteamUserStats.GetStat("EARLY_ACCESS", out int earlyAccess);
            Assert.Equal(0, earlyAccess);
            Assert.False(GameController.earlyAccessPlayer);
        }

        [Fact]
        public void ACounterAchievementUnlocksAtItsThresholdAndTheStatIsStored()
        {
            SteamScript steam = StartSteam();

            steam.UpdateStat(SteamScript.Achievement.FISH, 99);
            EngineLoop.Step();
            EngineLoop.Step();
            SteamUserStats.GetStat("FISH_STAT", out int fished);
            Assert.Equal(99, fished);
            SteamUserStats.GetAchievement("FISH", out bool achieved);
            Assert.False(achieved);

            steam.UpdateStat(SteamScript.Achievement.FISH, 1);
            EngineLoop.Step();
            SteamUserStats.GetAchievement("FISH", out achieved);
            Assert.True(achieved);
        }

        [Fact]
        public void WithoutSteamNothingRegistersAndStatsAddedBeforeTheyArriveAreDropped()
        {
            SteamScript.instanceSteamScript = null;
            SteamScript withoutSteam = new GameObject("SteamScript").AddComponent<SteamScript>();
            EngineLoop.Step();
            Assert.Null(SteamScript.instanceSteamScript);
            Object.Destroy(withoutSteam.gameObject);

            new GameObject("SteamManager").AddComponent<SteamManager>();
            SteamScript steam = new GameObject("SteamScript").AddComponent<SteamScript>();
            steam.UpdateStat(SteamScript.Achievement.KILL_ENEMIES, 500);
            EngineLoop.Step();
            EngineLoop.Step();
            steam.UpdateStat(SteamScript.Achievement.KILL_ENEMIES, 1);
            EngineLoop.Step();
            SteamUserStats.GetStat("KILL_ENEMIES_STAT", out int killed);
            Assert.Equal(1, killed);
            SteamUserStats.GetAchievement("KILL_ENEMIES", out bool achieved);
            Assert.False(achieved);
        }
    }
}
