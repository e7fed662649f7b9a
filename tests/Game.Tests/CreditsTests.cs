/*
 * Checks the credits panel in the options menu. Enabling the panel switches the main menu to its
 * credits state. The ten-second animation plays once, faster while space is held, then the panel
 * hides itself and the menu returns to the options. The second test hides the credits without a
 * main menu present, by enabling the end marker.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Game.Tests.MenuTestsWorld;

namespace Game.Tests
{
    public class CreditsTests : EngineTest
    {
        // The credits panel of the options, its animation clip ten seconds long.
        static Credits MakeCredits()
        {
            var credits = Off<Credits>();
            credits.animator = credits.gameObject.AddComponent<Animator>();
            // The controller holds only the clip's name and length; the panel uses its length as
            // the roll time.
            credits.animator.runtimeAnimatorController = new RuntimeAnimatorController
            {
                animationClips = new[] { new AnimationClip { name = "CreditsAnimation", length = 10f } }
            };
            return credits;
        }

        [Fact]
        public void TheCreditsRollOnceFasterWhileTheSpeedUpKeyIsHeldThenTheMenuIsBackInTheOptions()
        {
            SceneManager.LoadScene("MainMenu");
            EngineLoop.Step();
            MainMenuController menu = MainMenuController.instance = Off<MainMenuController>();
            menu.currentState = MenuState.Options;
            Credits credits = MakeCredits();
            credits.gameObject.SetActive(true);
            // Enabling the panel is enough to move the menu from Options to Credits.
            Assert.Equal(MenuState.Credits, menu.currentState);

            EngineLoop.Run(2f);
            UnityEngine.InputSystem.InputSystem.SetControl("<Keyboard>/space", 1);
            // Holding space plays the animation at 5 times speed, and releasing it brings the
            // speed back to 1.
            Assert.Equal(5f, credits.animator.speed);
            EngineLoop.Run(1f);
            UnityEngine.InputSystem.InputSystem.SetControl("<Keyboard>/space", 0);
            Assert.Equal(1f, credits.animator.speed);

            Assert.True(EngineLoop.RunUntil(() => !credits.gameObject.activeSelf, 5f));
            // Timing: 2 s at speed 1 plus 1 s at speed 5 covers 7 of the 10 clip seconds. The
            // remaining 3 at speed 1 end the roll near 6 s of game time.
            Assert.InRange(Time.time, 5.8f, 6.1f);
            Assert.Equal(MenuState.Options, menu.currentState);
        }

        [Fact]
        public void TheEndMarkerClosesTheCreditsAndHidesItselfAlsoOutsideTheMainMenu()
        {
            // No main menu instance, as in a scene other than the main menu.
            MainMenuController.instance = null;
            Credits credits = MakeCredits();
            credits.gameObject.SetActive(true);
            EngineLoop.Run(1f);

            var end = Off<CreditsEnd>();
            end.creditsGO = credits.gameObject;
            end.gameObject.SetActive(true);
            // Activating the end marker switches off the credits and the marker itself.
            Assert.False(credits.gameObject.activeSelf);
            Assert.False(end.gameObject.activeSelf);
        }
    }
}
