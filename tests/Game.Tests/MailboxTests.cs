using System.Collections.Generic;
using Database.Scripts;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class MailboxTests : EngineTest
    {
        [Fact]
        public void TheMailboxDeliversTheMonasteryGraveyardNewsAsItsBiomeDialog()
        {
            MerchantWorld.Save();
            DatabasesController db = MerchantWorld.Databases();
            db.dialogsDatabase = ScriptableObject.CreateInstance<DialogsDatabase>();
            var frank = ScriptableObject.CreateInstance<CharactersDatabaseEntry>();
            frank.nameIdentifier = "FrankName";
            var news = ScriptableObject.CreateInstance<DialogsDatabaseEntry>();
            news.dialogAboutBiome = true;
            news.biomeType = BiomeType.MonasteryGraveyard;
            news.listOfSentences = new List<Sentence> { new Sentence { sentenceIdentifier = "DialogTutorial01_02_V", speakingCharacter = frank } };
            Resources.Add("Dialogs", news);
            db.dialogsDatabase.AddDialogsToDatabaseAndSetIds();
            GameController.HUD_Controller_Player = MerchantWorld.Hud(MerchantWorld.Player());
            GameController.currentTime = 0;
            GameController.dialogIsActive = false;
            GameController.missionsCompletedList.Clear();

            GameObject dialogGo = MerchantWorld.Inactive("Dialog");
            var dialog = dialogGo.AddComponent<DialogController>();
            dialog.sentenceText = MerchantWorld.Text(dialogGo.transform);
            dialog.characterNameText = MerchantWorld.Text(dialogGo.transform);
            dialog.faceImage = dialogGo.AddComponent<Image>();
            dialog.dialogArea = new GameObject("DialogArea");
            dialog.dialogArea.SetActive(false);
            dialog.audioSourceGroup = dialogGo.AddComponent<AudioSourceGroup>();
            dialog.audioSourceGroup.typingSources = new[] { dialogGo.AddComponent<AudioSource>() };
            dialogGo.SetActive(true);

            var mailbox = new GameObject("Mailbox").AddComponent<Mailbox>();
            mailbox.notificationMark = new GameObject("Mark");
            mailbox.notificationMark.AddComponent<Animator>();
            mailbox.hoverInteract = new GameObject("Hover");
            mailbox.messageAboutBiome = true;
            mailbox.biomeType = BiomeType.MonasteryGraveyard;

            mailbox.Interact();
            EngineLoop.Run(1f);

            Assert.False(mailbox.messageAboutBiome);
            Assert.True(dialog.dialogArea.activeSelf);
            Assert.True(GameController.dialogIsActive);
            Assert.Equal("Úgy néz ki, mint egy levél Frank és Stein bácsitól.", dialog.sentenceText.text);
            Assert.Equal("Uncle Frank", dialog.characterNameText.text);
            Assert.False(mailbox.notificationMark.activeSelf);
            GameController.dialogIsActive = false;
        }
    }
}
