/*
 * Dialog asset holding its sentence lists plus flags and linked data such as missions, a reward,
 * an animation number, a biome and a boss. MyBox ConditionalField hides dependent fields in the
 * inspector until their flag is set. Two editor tools fill it: SetSentencesIDs numbers the
 * existing sentences from 1, and PopulateSentences regenerates them for tutorial dialogs from
 * tutorialDialogNumber and the sentence counts. Each generated sentence gets an identifier built
 * from those numbers, a speaker code read from DialogStrings, and the matching entry in
 * charactersDatabase.
 */
using System.Collections.Generic;
using System.Linq;
using MyBox;
using UnityEngine;

[CreateAssetMenu(fileName = "New Dialog", menuName = "Database/Dialogs/Dialog")]
public class DialogsDatabaseEntry : ScriptableObject
{
    public int id = -1;

    public bool isDialogToReceiveReward;
    public List<Sentence> listOfSentences;

    [Separator("Partial Dialogs")]
    public bool hasPartialDialog;

    [ConditionalField(nameof(hasPartialDialog), false, true)]
    public TutorialPartialDialogsController tutorialPartialDialogsController;

    /// <summary>
    /// Unlike the field above, this list has no condition, so it always shows in the inspector.
    /// </summary>
    public List<Sentence> listOfPartialSentences;

    [Separator("")]
    public bool hasMissionAfterDialog;

    [ConditionalField(nameof(hasMissionAfterDialog), false, true)]
    public List<MissionsDatabaseEntry> missions;

    public bool hasRewardAfterDialog;

    [ConditionalField(nameof(hasRewardAfterDialog), false, true)]
    public Reward reward;

    public bool isDialogBeforeRandomQuest;

    public bool hasGifAnimationAfterDialog;

    [ConditionalField(nameof(hasGifAnimationAfterDialog), false, true)]
    public int gifAnimationNumber;

    public bool isDialogToChangeBiome;
    public bool isDialogAfterFirstBoss;
    public bool isDialogAfterBoss;
    public bool isDialogStartBossRush;
    public bool isDialogStartPacifist;
    public bool finalDialogTutorial;

    public bool dialogAboutBiome;

    public BiomeType biomeType;

    public bool dialogAboutBoss;

    public Database.Scripts.Boss boss;
    
    public bool dialogInviteCarnival;
    
    [Separator("")]
    public bool isEventLastDialog;

    [Separator("Auto Tutorial Fill Sentences")]
    public bool tutorialMission;
    /// <summary>
    /// These fields are read only by PopulateSentences; charactersDatabase must be set whenever a
    /// generated sentence has one of the mapped speaker codes.
    /// </summary>
    [ConditionalField(nameof(tutorialMission), false, true)]
    public int tutorialDialogNumber;
    [ConditionalField(nameof(tutorialMission), false, true)]
    public int numberOfSentences;
    [ConditionalField(nameof(tutorialMission), false, true)]
    public int numberOfPartialSentences;
    [ConditionalField(nameof(tutorialMission), false, true)]
    public CharactersDatabase charactersDatabase;

    [ContextMenu("Set Sentences IDs")]
    public void SetSentencesIDs()
    {
        if (listOfSentences == null) return;

        // Ids are matched against positions 1..Count, and a sentence without an id gets the
        // position, so generated ids start at 1 as PopulateSentences also numbers from 1.
        var dialogsList = listOfSentences.OrderBy(i => i.id).ToList();

        var withId = dialogsList.Where(i => i.id > 0 && i.id <= dialogsList.Count).OrderBy(i => i.id).ToList();
        var withoutId = dialogsList.Where(i => i.id <= 0).ToList();

        // Example: ids 1, 0, 0, 3 give Count 4; positions 2 and 4 are free, so the two unset
        // sentences become 2 and 4.
        int count = 0;
        for (int i = 1; i <= dialogsList.Count; i++)
        {
            // Each position with no sentence holding that id uses up the next unset sentence. This
            // throws if there are fewer unset sentences than free positions, for example when some
            // ids are higher than Count.
            if (withId.Find(e => e.id == i) == null)
            {
                withoutId[count].id = i;
                count++;
            }
        }
    }

    [ButtonMethod(ButtonMethodDrawOrder.AfterInspector)]
    public void PopulateSentences()
    {
        // Existing sentences are discarded, including any manual edits, each time the button is
        // pressed.
        listOfSentences = new List<Sentence>();
        for (int i = 1; i <= numberOfSentences; i++)
        {
            string identifier = "DialogTutorial";
            // Numbers below 10 are zero-padded to two digits, so dialog 3, sentence 7 gives
            // "DialogTutorial03_07_", while 12 stays "12".
            if(tutorialDialogNumber < 10)
                identifier += "0"+tutorialDialogNumber.ToString();
            else
            {
                identifier += tutorialDialogNumber.ToString();
            }
            identifier += "_";
            if(i < 10)
                identifier += "0"+i.ToString();
            else
            {
                identifier += i.ToString();
            }

            identifier += "_";

            // The code returned for this prefix is appended to the identifier and is also mapped
            // to a character entry by the private GetSpeakingCharacter below.
            string talkingCharacter = DialogStrings.GetSpeakingCharacter(identifier);
            identifier += $"{talkingCharacter}";
            var character = GetSpeakingCharacter(talkingCharacter);
            Sentence sentenceToAdd = new Sentence()
            {
                id = i,
                sentenceIdentifier = identifier,
                speakingCharacter = character
            };
            listOfSentences.Add(sentenceToAdd);
        }

        // When hasPartialDialog is false, the existing partial list is left untouched.
        if (hasPartialDialog)
        {
            listOfPartialSentences = new List<Sentence>();

            for (int i = 1; i <= numberOfPartialSentences; i++)
            {
                string identifier = "DialogTutorial";
                if(tutorialDialogNumber < 10)
                    identifier += "0"+tutorialDialogNumber.ToString();
                else
                {
                    identifier += tutorialDialogNumber.ToString();
                }
                identifier += "_";
                if(i < 10)
                    identifier += "0"+i.ToString();
                else
                {
                    identifier += i.ToString();
                }
                // Partial identifiers add a "p" after the sentence number, as in
                // "DialogTutorial03_02p_", before the speaker code.
                identifier += "p_";

                string talkingCharacter = DialogStrings.GetSpeakingCharacter(identifier);
                identifier += $"{talkingCharacter}";
                var character = GetSpeakingCharacter(talkingCharacter);
                Sentence sentenceToAdd = new Sentence()
                {
                    id = i,
                    sentenceIdentifier = identifier,
                    speakingCharacter = character
                };
                listOfPartialSentences.Add(sentenceToAdd);
            }
        }
    }

    /// <summary>
    /// Maps the codes V, F, S and FS to the charactersDatabase entry with the matching
    /// nameIdentifier. Any other code returns null, leaving the sentence without a speaker. First
    /// throws if no entry matches.
    /// </summary>
    private CharactersDatabaseEntry GetSpeakingCharacter(string speakingCharacter)
    {
        switch (speakingCharacter)
        {
            case "V":
                return charactersDatabase.characters.First(x => x.nameIdentifier == "VoltaireName");
            case "F":
                return charactersDatabase.characters.First(x => x.nameIdentifier == "FrankName");
            case "S":
                return charactersDatabase.characters.First(x => x.nameIdentifier == "SteinName");
            case "FS":
                return charactersDatabase.characters.First(x => x.nameIdentifier == "FrankandSteinName");
        }

        return null;
    }
}
