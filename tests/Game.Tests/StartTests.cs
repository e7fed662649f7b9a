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
            EngineLoop.RunUntil(() => Time.time >= 8.05f, 20f);
            Assert.Null(loaded);

            EngineLoop.RunUntil(() => loaded != null, 1f);
            Assert.Equal("Voltaire Animatic wip", loaded);
            Assert.InRange(Time.time, 8.1f, 8.2f);
        }
    }
}
