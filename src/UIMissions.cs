/*
 * Rebuilds a TextMeshPro label listing the current missions whenever it is enabled or UpdateText
 * is called. For each entry in GameController.currentMissionsList it looks up the database entry
 * by id. It then writes the id, name, description, a completion marker, the action requests and
 * the numbered rewards.
 */
using UnityEngine;
using TMPro;

public class UIMissions : MonoBehaviour
{
    TextMeshProUGUI _text;

    private void OnEnable()
    {
        UpdateText();
    }

    public void UpdateText()
    {
        // The component is fetched and the text cleared on every call, so the label starts empty
        // and stays empty when no mission list exists.
        _text = GetComponent<TextMeshProUGUI>();
        _text.text = "";

        if (GameController.currentMissionsList == null)
        {
            return;
        }

        int contadorPrint = 1;

        foreach (MissionSerializable mission in GameController.currentMissionsList)
        {
            // Every mission id is expected to have a database entry, since dbEntry is used without
            // a null check.
            MissionsDatabaseEntry dbEntry = GameController.databasesController.GetMissionById(mission.id);

            _text.text += dbEntry.id.ToString() + ") " + dbEntry.missionName 
                + "\r\n" + "\\t - " + dbEntry.description + "\r\n";

            if (GameController.IsMissionCompleted(mission))
            {
                _text.text += " - COMPLETED ";
            }

            _text.text += "Requests: ";
            // A line break is written for every request, but only Action requests write content,
            // so other request types leave blank lines.
            foreach (Request req in dbEntry.missionRequest)
            {
                if (req.missionRequestType == MissionRequestType.Action)
                {
                    _text.text += "\\t\\t" + req.missionActionType.ToString() 
                        + " x" + req.amountRequested;
                }

                _text.text += "\r\n";
            }

            _text.text += "Rewards: ";
            foreach (Reward rew in dbEntry.rewards)
            {
                if (rew.rewardType == RewardType.Experience)
                {
                    // contadorPrint numbers the rewards from 1 within each mission and advances
                    // even for inventory types without a case; for example, rewards Experience, an
                    // unlisted type, Seed print as 1-, nothing, 3-.
                    _text.text += "\\t\\t" + contadorPrint.ToString() + "- " + rew.rewardType.ToString()
                        + "  Amount: " + rew.amount;
                }
                else
                {
                    switch (rew.inventoryType)
                    {
                        case InventoryItem.ItemType.Vegetable:
                            _text.text += "\\t\\t" + contadorPrint.ToString() + "- " + rew.vegetable.name
                                + "  Amount: " + rew.amount;
                            break;
                        case InventoryItem.ItemType.Seed:
                            _text.text += "\\t\\t" + contadorPrint.ToString() + "- " + rew.vegetable.name
                                + "  Amount: " + rew.amount;
                            break;
                        case InventoryItem.ItemType.Resource:
                            _text.text += "\\t\\t" + contadorPrint.ToString() + "- " + rew.resourceType.ToString()
                                + " Amount: " + rew.amount;
                            break;
                        case InventoryItem.ItemType.Bait:
                            _text.text += "\\t\\t" + contadorPrint.ToString() + "- " + rew.resourceType.ToString()
                                + " Amount: " + rew.amount;
                            break;
                    }
                }

                contadorPrint++;
            }

            contadorPrint = 1;
            _text.text += "\r\n\r\n";
        }
    }
}
