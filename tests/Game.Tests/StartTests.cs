/*
 * Checks the timed scene changes at start-up by recording each loaded scene's name through
 * SceneManager.sceneLoaded while EngineLoop advances time. The logo scene must hide the cursor and
 * load the animatic between 8.1 and 8.2 seconds, and the animatic must go to the main menu right
 * after a Space press or, without one, about 103 seconds after it starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class StartTests : EngineTest
    {
        [Fact]
        public void LogoSceneHidesTheCursorAndLoadsTheAnimaticAfter8Point1Seconds()
        {
            string loaded = null;
            SceneManager.sceneLoaded += (scene, mode) => loaded = scene.name;
            new GameObject("LogoScene").AddComponent<LogoSceneController>();

            EngineLoop.Step();
            Assert.False(Cursor.visible);
            // At 8.05 s nothing is loaded yet, so the load comes neither early nor late.
            EngineLoop.RunUntil(() => Time.time >= 8.05f, 20f);
            Assert.Null(loaded);

            EngineLoop.RunUntil(() => loaded != null, 1f);
            Assert.Equal("Voltaire Animatic wip", loaded);
            Assert.InRange(Time.time, 8.1f, 8.2f);
        }

        [Fact]
        public void TheAnimaticLeavesForTheMainMenuOnSpaceOrElseAfter103Seconds()
        {
            string loaded = null;
            SceneManager.sceneLoaded += (scene, mode) => loaded = scene.name;
            new GameObject("Animatic").AddComponent<CheckInput>();
            EngineLoop.Run(2f);
            Input.PressKey(KeyCode.Space);
            EngineLoop.RunUntil(() => loaded != null, 1f);
            Assert.Equal("MainMenu", loaded);
            Assert.InRange(Time.time, 2f, 2.1f);

            // Clearing the name and releasing Space let the second wait catch only a fresh load
            // from the new CheckInput.
            loaded = null;
            Input.ReleaseKey(KeyCode.Space);
            new GameObject("Animatic").AddComponent<CheckInput>();
            float start = Time.time;
            EngineLoop.RunUntil(() => loaded != null, 120f);
            Assert.Equal("MainMenu", loaded);
            Assert.InRange(Time.time - start, 103f, 103.1f);
        }
    }
}
