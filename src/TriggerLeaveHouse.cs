/*
 * When any collider with a PlayerController enters this trigger, this starts the game controller's
 * coroutine that sends that player outside the house.
 */
using Player;
using UnityEngine;

public class TriggerLeaveHouse : MonoBehaviour
{
    public GameObject interactCanvas;

    private void OnTriggerEnter(Collider other)
    {
        var playerController = other.GetComponent<PlayerController>();
        if (playerController)
            StartCoroutine(GameController.gameControllerBehaviour.SendThisPlayerOutsideHouse(playerController));
    }

    private void OnTriggerExit(Collider other)
    {
    }
}
