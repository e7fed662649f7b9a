/*
 * Tests the game's Steam achievement script: each test builds a SteamManager and a SteamScript,
 * steps the engine loop so the stats arrive, changes stats or achievements, steps once more and
 * reads the result back through SteamUserStats. StartSteam clears two static fields first, because
 * static values would otherwise carry over from one test to the next.
 */
using Steamworks;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class AchievementsTests : EngineTest
    {
        // The Steam manager first, then the game's script; two frames bring the stats.
        static SteamScript StartSteam(int statsAddedEarly = 0)
        {
            // A null instance before the script is created lets the first test check with
            // Assert.Same that the new script has taken that place.
            GameController.earlyAccessPlayer = false;
            SteamScript.instanceSteamScript = null;
            new GameObject("SteamManager").AddComponent<SteamManager>();
            SteamScript steam = new GameObject("SteamScript").AddComponent<SteamScript>();
            // This runs before any frame, so the stats have not arrived yet; the third test passes
            // 500 here to check that such early additions are dropped.
            steam.UpdateStat(SteamScript.Achievement.KILL_ENEMIES, statsAddedEarly);
            EngineLoop.Step();
            EngineLoop.Step();
            return steam;
        }

        /// <summary>
        /// Gives true only when the lookup succeeds and the flag is set, so an unknown name also
        /// reads as not achieved.
        /// </summary>
        static bool Achieved(string name) => SteamUserStats.GetAchievement(name, out bool achieved) && achieved;

        [Fact]
        public void StatsArriveAndAnUnlockedAchievementIsStoredWhileEarlyAccessStaysUnset()
        {
            SteamScript steam = StartSteam();
            Assert.Same(steam, SteamScript.instanceSteamScript);

            steam.UnlockAchievement(SteamScript.Achievement.TUTORIAL);
            // A frame is stepped before reading back, as in every test, so the script has had an
            // update in which to store the change.
            EngineLoop.Step();

            Assert.True(Achieved("TUTORIAL"));
            Assert.False(Achieved("GAMEMODES"));
            // After a plain start with earlyAccessPlayer false, both the EARLY_ACCESS stat and the
            // flag are expected to stay unset.
            SteamUserStats.GetStat("EARLY_ACCESS", out int earlyAccess);
            Assert.Equal(0, earlyAccess);
            Assert.False(GameController.earlyAccessPlayer);
        }

        [Fact]
        public void ACounterAchievementUnlocksAtItsThresholdAndTheStatIsStored()
        {
            SteamScript steam = StartSteam();
            // Worked case: 99 fish gives a stored stat of 99 with FISH still locked, and one more
            // catch brings it to 100, where the achievement unlocks.
            steam.UpdateStat(SteamScript.Achievement.FISH, 99);
            EngineLoop.Step();
            SteamUserStats.GetStat("FISH_STAT", out int fished);
            Assert.Equal(99, fished);
            Assert.False(Achieved("FISH"));

            steam.UpdateStat(SteamScript.Achievement.FISH, 1);
            EngineLoop.Step();
            Assert.True(Achieved("FISH"));
        }

        [Fact]
        public void WithoutSteamNothingRegistersAndStatsAddedBeforeTheyArriveAreDropped()
        {
            // A script that is created and destroyed with the instance cleared must leave
            // instanceSteamScript null.
            SteamScript.instanceSteamScript = null;
            Object.Destroy(new GameObject("SteamScript").AddComponent<SteamScript>().gameObject);
            Assert.Null(SteamScript.instanceSteamScript);

            // The 500 kills are added before the stats arrive and are dropped, so one more kill
            // stores 1 rather than 501 and KILL_ENEMIES stays locked.
            SteamScript steam = StartSteam(500);
            steam.UpdateStat(SteamScript.Achievement.KILL_ENEMIES, 1);
            EngineLoop.Step();
            SteamUserStats.GetStat("KILL_ENEMIES_STAT", out int killed);
            Assert.Equal(1, killed);
            Assert.False(Achieved("KILL_ENEMIES"));
        }
    }
}
