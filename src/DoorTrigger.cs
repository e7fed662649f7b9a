/*
 * Shows the enter-house prompt and sets thisPlayerCanEnterHouse while a Player-tagged collider is
 * inside the door trigger; both callbacks do nothing while the saved state marks the house as
 * locked.
 */
using Player;
using UnityEngine;

public class DoorTrigger : MonoBehaviour
{
    public GameObject canvasInteract;

    void OnTriggerEnter(Collider other)
    {
        if(SaveStateBehaviour.instance.gameStateSave.houseIsUnlocked == false)
            return;
        
        if (other.tag.Equals("Player"))
        {
            canvasInteract.GetComponent<UI_ResourcesInformation>().player = other.GetComponent<PlayerController>();
            canvasInteract.SetActive(true);
            other.GetComponent<PlayerController>().thisPlayerCanEnterHouse = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if(SaveStateBehaviour.instance.gameStateSave.houseIsUnlocked == false)
            return;
        
        if (other.tag.Equals("Player"))
        {
            UI_ResourcesInformation UIBehaviour = canvasInteract.GetComponent<UI_ResourcesInformation>();
            // The prompt's player is cleared only if it is the one leaving.
            if (UIBehaviour.player == other.GetComponent<PlayerController>())
            {
                UIBehaviour.player = null;
            }

            canvasInteract.SetActive(false);

            other.GetComponent<PlayerController>().thisPlayerCanEnterHouse = false;
        }
    }
}
