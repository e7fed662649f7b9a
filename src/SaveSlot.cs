/*
 * One of three save slot entries in the menu, identified by slot 1 to 3 and by saveName. On
 * enable, it fetches that slot's save data from SaveStateBehaviour and fills its labels: an empty
 * slot shows only the empty text, and a used slot shows the mode, highest level, day and last save
 * time. Clicking loads an existing file through ButtonMenu.SaveSlotClicked or opens the mode
 * picker. Deleting goes through ConfirmationBox back to DeleteSaveFile, which removes the file and
 * redraws the labels.
 */
using System.IO;
using TMPro;
using UnityEngine;

public class SaveSlot : MonoBehaviour
{
    /// <summary>
    /// Slot number 1, 2 or 3. Any other value fetches no save data in OnEnable and leaves stateSave
    /// as it was.
    /// </summary>
    public int slot;
    /// <summary>
    /// File name without the .sav suffix, looked up in Application.persistentDataPath.
    /// </summary>
    public string saveName;
    
    public TextMeshProUGUI slotName;
    public TextMeshProUGUI slotLevel;
    public TextMeshProUGUI slotCurrentDay;
    public TextMeshProUGUI slotTimestamp;
    public TextMeshProUGUI slotEmpty;
    
    /// <summary>
    /// Null marks an empty slot for PopulateInfo and makes DeleteSaveFile do nothing.
    /// </summary>
    public GameStateSave stateSave;
    
    public GameObject deleteButton;
    public ConfirmationBox confirmationBox;

    private void OnEnable()
    {
        switch (slot)
        {
            case (1):
                stateSave = SaveStateBehaviour.instance.GetSaveStateOne();
                break;
            case (2):
                stateSave = SaveStateBehaviour.instance.GetSaveStateTwo();
                break;
            case (3):
                stateSave = SaveStateBehaviour.instance.GetSaveStateThree();
                break;
        }

        slotName.text = GameStrings.GetUIString("MainMenu_SaveSlot_Name").Replace("[X]", slot.ToString());
        PopulateInfo();
    }

    public void PopulateInfo()
    {

        if (stateSave == null)
        {
            slotName.text = GameStrings.GetUIString("MainMenu_SaveSlot_Name").Replace("[X]", slot.ToString());
            deleteButton.SetActive(false);
            slotEmpty.gameObject.SetActive(true);
            slotLevel.gameObject.SetActive(false);
            slotCurrentDay.gameObject.SetActive(false);
            slotTimestamp.gameObject.SetActive(false);
            return;
        }
        
        // The delete button is switched on only for mouse and keyboard play. With a gamepad, it
        // keeps whatever state it already had.
        if (!GameController.playerIsPlayingWithGamepad) deleteButton.SetActive(true);
        slotEmpty.gameObject.SetActive(false);
        slotLevel.gameObject.SetActive(true);
        slotCurrentDay.gameObject.SetActive(true);
        slotTimestamp.gameObject.SetActive(true);

        slotName.text = GameStrings.GetUIString("MainMenu_SaveSlot_Name").Replace("[X]", slot.ToString());
        switch (stateSave.gameMode)
        {
            case GameMode.Normal:
                slotName.text += " | " + GameStrings.GetUIString("MainMenu_GameMode_Normal");
                break;
            
            case GameMode.Pacifist:
                slotName.text += " | " + GameStrings.GetUIString("MainMenu_GameMode_Pacifist");
                break;

            case GameMode.BossRush:
                slotName.text += " | " + GameStrings.GetUIString("MainMenu_GameMode_BossRush");
                break;
        }
        
        // The shown level is the highest of the player level and every unlocked class level. For
        // example, player level 3 with classes at 5 and 2 shows 5.
        var maxLevel = stateSave.playerInformation.playerLevel;
        foreach (var classUnlocked in stateSave.gameStateSerializable.classesUnlocked)
        {
            if (classUnlocked.currentLevel > maxLevel)
            {
                maxLevel = classUnlocked.currentLevel;
            }
        }

        slotLevel.text = GameStrings.GetUIString("MainMenu_SaveSlot_Level") + " " + maxLevel;
        slotCurrentDay.text = GameStrings.GetUIString("MainMenu_SaveSlot_Days") + " " + stateSave.gameStateSerializable.currentDay;
        slotTimestamp.text = GameStrings.GetUIString("MainMenu_SaveSlot_LastSaved") + " " + stateSave.timestampLastSave;
    }

    public void ButtonDeleteClick()
    {
        // The slot is handed to the box before its parent is activated, because ConfirmationBox
        // builds its prompt from the slot in OnEnable.
        confirmationBox.SetSaveSlot(this);
        confirmationBox.transform.parent.gameObject.SetActive(true);
    }
    
    public void ClickOnThisSlot()
    {
        // SaveSlotClicked checks the file through currentSaveStateName, so the name is set before
        // either branch runs.
        SaveStateBehaviour.instance.currentSaveStateName = saveName;
        if (File.Exists(Application.persistentDataPath + "/" + saveName + ".sav"))
        {
            MainMenuController.instance.buttonMenu.SaveSlotClicked();
        }
        else
        {
            MainMenuController.instance.buttonMenu.PickGameMode();
        }
    }

    public void DeleteSaveFile()
    {
        // An empty slot returns early, so nothing is deleted and the slot is not reported as
        // deleted.
        if (stateSave == null) return;
        File.Delete(Application.persistentDataPath + "/"+saveName+".sav");
        switch (slot)
        {
            case (1):
                SaveStateBehaviour.instance.DeletedSaveStateOne();
                break;
            case (2):
                SaveStateBehaviour.instance.DeletedSaveStateTwo();
                break;
            case (3):
                SaveStateBehaviour.instance.DeletedSaveStateThree();
                break;
        }
        // Clearing stateSave makes PopulateInfo redraw the slot as empty and hide its delete
        // button.
        stateSave = null;
        PopulateInfo();
    }

    /// <summary>
    /// Keeps MainMenuController's zero-based position in step with mouse selection; for example,
    /// slot 2 sets position 1. Ignored during gamepad play.
    /// </summary>
    public void SlotSelected()
    {
        if (GameController.playerIsPlayingWithGamepad) return;
        MainMenuController.instance._currentPosition = slot-1;
    }
}
