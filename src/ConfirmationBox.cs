/*
 * Confirmation dialog for deleting a save slot. SaveSlot.ButtonDeleteClick assigns the slot and
 * shows the box's parent, OnEnable builds the prompt from that slot's number, ConfirmDelete
 * deletes the slot, and disabling the box clears the slot again.
 */
using TMPro;
using UnityEngine;

public class ConfirmationBox : MonoBehaviour
{
    public SaveSlot saveSlot;
    public TextMeshProUGUI confirmationText;

    private void OnEnable()
    {
        if(saveSlot != null)
            confirmationText.text = GameStrings.GetUIString("MainMenu_SaveSlot_ConfirmationText").Replace(
                "[X]", GameStrings.GetUIString("MainMenu_SaveSlot_Name").Replace("[X]", saveSlot.slot.ToString()));
    }

    public void ConfirmDelete()
    {
        saveSlot.DeleteSaveFile();
    }
    
    public void SetSaveSlot(SaveSlot slot)
    {
        saveSlot = slot;
    }

    private void OnDisable()
    {
        saveSlot = null;
    }
}
