/*
 * Builds a dialog database with one biome news entry for the Monastery Graveyard, a HUD, a
 * DialogController, and a Mailbox set to hold a message about that biome. It then interacts with
 * the mailbox and checks, after one second, that the message flag is spent, the dialog is open
 * with the entry's sentence and speaker name, and the notification mark is hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using W = Game.Tests.MerchantWorld;

namespace Game.Tests
{
    public class MailboxTests : EngineTest
    {
        [Fact]
        public void TheMailboxDeliversTheMonasteryGraveyardNewsAsItsBiomeDialog()
        {
            var db = W.Databases();
            db.dialogsDatabase = ScriptableObject.CreateInstance<DialogsDatabase>();
            var frank = ScriptableObject.CreateInstance<CharactersDatabaseEntry>();
            frank.nameIdentifier = "FrankName";
            var news = ScriptableObject.CreateInstance<DialogsDatabaseEntry>();
            news.dialogAboutBiome = true;
            news.biomeType = BiomeType.MonasteryGraveyard;
            news.listOfSentences = new List<Sentence> { new Sentence { sentenceIdentifier = "DialogTutorial01_02_V", speakingCharacter = frank } };
            // Registered before AddDialogsToDatabaseAndSetIds, so the entry is there when the
            // database fills.
            Resources.Add("Dialogs", news);
            db.dialogsDatabase.AddDialogsToDatabaseAndSetIds();
            W.Hud();
            // Statics from earlier tests are reset: daytime, no dialog open and no completed
            // missions.
            GameController.currentTime = 0;
            GameController.dialogIsActive = false;
            GameController.missionsCompletedList.Clear();

            // Made inactive and woken only after its text, image, area and audio fields are set.
            var dialog = W.Add<DialogController>(null, false);
            dialog.sentenceText = W.Text(dialog);
            dialog.characterNameText = W.Text(dialog);
            dialog.faceImage = dialog.gameObject.AddComponent<Image>();
            dialog.dialogArea = W.Go(null, false);
            dialog.audioSourceGroup = dialog.gameObject.AddComponent<AudioSourceGroup>();
            dialog.audioSourceGroup.typingSources = new[] { dialog.gameObject.AddComponent<AudioSource>() };
            dialog.gameObject.SetActive(true);

            var mailbox = W.Add<Mailbox>();
            mailbox.notificationMark = W.Go();
            mailbox.notificationMark.AddComponent<Animator>();
            mailbox.hoverInteract = W.Go();
            mailbox.messageAboutBiome = true;
            mailbox.biomeType = BiomeType.MonasteryGraveyard;

            mailbox.Interact();
            EngineLoop.Run(1f);

            Assert.False(mailbox.messageAboutBiome);
            Assert.True(dialog.dialogArea.activeSelf && GameController.dialogIsActive);
            // The sentence and the speaker's name come from the entry's sentence key and its
            // speaking character's name key.
            Assert.Equal("Úgy néz ki, mint egy levél Frank és Stein bácsitól.", dialog.sentenceText.text);
            Assert.Equal("Uncle Frank", dialog.characterNameText.text);
            Assert.False(mailbox.notificationMark.activeSelf);
            // Reset so a later test does not start with a dialog marked open.
            GameController.dialogIsActive = false;
        }
    }
}
