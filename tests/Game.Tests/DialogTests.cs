/*
 * Plays scripted dialogs through the dialog controller on a test HUD. OpenDialog adds a
 * one-sentence entry to the English sentence table and starts it, with an optional tutorial after
 * it. The tests check how the sentence is revealed and how the next key skips ahead or closes.
 * They also check that the dialog ends only once a tutorial that follows it is closed, and that a
 * reward dialog replays without adding to its sentence list. On completion, lastDialogCompleted
 * should move from 6 to the dialog's id, 7.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

namespace Game.Tests
{
    public class DialogTests : EngineTest
    {
        DialogController dialogs;
        DialogsDatabaseEntry dialog;

        void OpenDialog(string sentence, int tutorialAfter = 0)
        {
            FunScene.Hud();
            // The sentence is looked up while StartDialog runs. Removing it right after keeps the
            // static table from carrying the test sentence into other tests.
            DialogStrings.DialogSentencesEN["FunTestSentence"] = sentence;
            AudioSourceGroup audio = new GameObject("TypingSounds").AddComponent<AudioSourceGroup>();
            audio.typingSources = new[] { audio.gameObject.AddComponent<AudioSource>() };
            dialogs = FunScene.Make<DialogController>(d =>
            {
                d.audioSourceGroup = audio;
                // Length of the typing sound clip.
                d.typingClip = new AudioClip { length = 0.5f };
            });
            CharactersDatabaseEntry voltaire = ScriptableObject.CreateInstance<CharactersDatabaseEntry>();
            voltaire.nameIdentifier = "VoltaireName";
            dialog = ScriptableObject.CreateInstance<DialogsDatabaseEntry>();
            dialog.id = 7;
            // A non-zero tutorialAfter both turns the tutorial on and picks which tutorial section
            // to show.
            dialog.hasGifAnimationAfterDialog = tutorialAfter != 0;
            dialog.gifAnimationNumber = tutorialAfter;
            dialog.listOfSentences = new List<Sentence> { new Sentence { sentenceIdentifier = "FunTestSentence", speakingCharacter = voltaire } };
            GameController.lastDialogCompleted = 6;
            GameController.dialogIsActive = false;

            dialogs.StartDialog(dialog);
            DialogStrings.DialogSentencesEN.Remove("FunTestSentence");
        }

        /// <summary>
        /// A full press and release of the next key.
        /// </summary>
        static void PressNext()
        {
            InputSystem.SetControl("<Keyboard>/space", 1);
            InputSystem.SetControl("<Keyboard>/space", 0);
        }

        [Fact]
        public void ASentenceIsRevealedWithItsPauseAndWaveThenTheNextPressClosesTheDialog()
        {
            OpenDialog("Hi<pause:1> <anim:wave>you</anim>");
            TextMeshProUGUI text = dialogs.sentenceText;

            // Markup tags are removed from the shown text, leaving the six characters "Hi you".
            Assert.Equal("Hi you", text.text);
            Assert.Equal("Voltaire", dialogs.characterNameText.text);
            Assert.True(dialogs.dialogArea.activeSelf);
            Assert.True(GameController.dialogIsActive);
            Assert.True(GameController.playerControlRemoved);
            Assert.Equal(1, text.maxVisibleCharacters);
            EngineLoop.Run(0.5f);
            // One character shows at once and two after half a second. By 1.5 s the pause has
            // passed and all six are shown.
            Assert.Equal(2, text.maxVisibleCharacters);
            EngineLoop.Run(1f);
            Assert.Equal(6, text.maxVisibleCharacters);
            Vector3[] vertices = text.textInfo.meshInfo[0].vertices;
            // The wave tag moves "you" off the baseline, so the 'y' at index 3 sits at a different
            // height than the 'H' at index 0.
            Assert.NotEqual(vertices[text.textInfo.characterInfo[0].vertexIndex].y, vertices[text.textInfo.characterInfo[3].vertexIndex].y);

            PressNext();

            Assert.False(dialogs.dialogArea.activeSelf);
            Assert.False(GameController.dialogIsActive);
            Assert.False(GameController.playerControlRemoved);
            Assert.Equal(7, GameController.lastDialogCompleted);
        }

        [Fact]
        public void APressWhileTypingShowsTheWholeSentenceAndAPressInTheCooldownIsIgnored()
        {
            OpenDialog("<speed:2>Hello there");
            EngineLoop.Step();

            PressNext();
            EngineLoop.Step();
            // A press while typing reveals all 11 characters at once.
            Assert.Equal(11, dialogs.sentenceText.maxVisibleCharacters);
            PressNext();
            // A second press straight away falls in the cooldown and leaves the dialog open.
            Assert.True(dialogs.dialogArea.activeSelf);

            EngineLoop.Run(0.2f);
            PressNext();
            Assert.False(dialogs.dialogArea.activeSelf);
        }

        [Fact]
        public void ADialogWithATutorialAfterItEndsWhenTheTutorialCloses()
        {
            OpenDialog("Hi", 4);
            TutorialHolder holder = dialogs.tutorialHolder = FunScene.Make<TutorialHolder>();
            TutorialSection section = FunScene.Make<TutorialSection>(null, holder.transform);
            // Section 4 matches the dialog's tutorial number, so this is the section shown after
            // the sentence.
            section.tutorialSectionNumber = 4;
            section.numberOfTutorials = 1;
            holder.tutorialSections.Add(section);
            holder.gameObject.SetActive(false);
            EngineLoop.Run(0.5f);

            PressNext();
            Assert.False(dialogs.dialogArea.activeSelf);
            Assert.True(holder.gameObject.activeSelf);
            // The dialog area closes, but the dialog counts as active while the tutorial is on
            // screen.
            Assert.True(GameController.dialogIsActive);
            EngineLoop.Run(1.1f);
            PressNext();
            Assert.False(holder.gameObject.activeSelf);
            // Closing the tutorial ends the dialog and records it as completed.
            Assert.False(GameController.dialogIsActive);
            Assert.Equal(7, GameController.lastDialogCompleted);
        }

        [Fact]
        public void TheRewardDialogForTwoMissionsPlaysThroughAgainWithItsOwnSentencesUnchanged()
        {
            OpenDialog("Hi");
            EngineLoop.Run(1f);
            PressNext();
            // The dialog becomes the reward dialog: an intro, then the reward line that is shown once per mission.
            dialog.isDialogToReceiveReward = true;
            dialog.listOfSentences.Add(new Sentence { sentenceIdentifier = "DialogRewardReceived_01", speakingCharacter = dialog.listOfSentences[0].speakingCharacter });
            // The database holds only this dialog, so the random reward dialog always picks it.
            GameController.databasesController.dialogsDatabase = ScriptableObject.CreateInstance<DialogsDatabase>();
            GameController.databasesController.dialogsDatabase.dialogs = new List<DialogsDatabaseEntry> { dialog };
            // Two missions with experience rewards of 1 and 2.
            var missions = Enumerable.Range(1, 2).Select(amount =>
            {
                var mission = ScriptableObject.CreateInstance<MissionsDatabaseEntry>();
                mission.rewards = new List<Reward> { new Reward { rewardType = RewardType.Experience, amount = amount } };
                return mission;
            }).ToList();

            for (int play = 0; play < 2; play++)
            {
                // Each play gets a fresh copy of the mission list, so both plays start from the
                // same two missions.
                dialogs.StartRandomDialogToReceiveReward(new List<MissionsDatabaseEntry>(missions));
                for (int press = 0; press < 2; press++)
                {
                    EngineLoop.Run(1f);
                    PressNext();
                }
                // After the intro and the first reward line, the text names the second mission's
                // amount, 2. A third press closes the dialog.
                Assert.Equal("Megkaptad 2 XP", dialogs.sentenceText.text);
                EngineLoop.Run(1f);
                PressNext();
                Assert.False(dialogs.dialogArea.activeSelf);
                // The per-mission reward lines shown during play are not left in the entry, which
                // keeps its two sentences.
                Assert.Equal(2, dialog.listOfSentences.Count);
            }
        }

        [Fact]
        public void SettingTheSentenceIdsKeepsTheIdsOneToThreeThatPopulatingTheSentencesGives()
        {
            var entry = ScriptableObject.CreateInstance<DialogsDatabaseEntry>();
            entry.listOfSentences = new List<Sentence> { new Sentence { id = 1 }, new Sentence { id = 2 }, new Sentence { id = 3 } };

            entry.SetSentencesIDs();

            // Sentences already numbered 1 to 3 keep those ids.
            Assert.Equal(new[] { 1, 2, 3 }, entry.listOfSentences.Select(s => s.id));
        }
    }
}
