/*
 * Tracks which InteractableSlot the owning player's hit volume is touching. Trigger entry picks
 * the slot, tells any previously tracked resource slot that the player left, calls TriggerEnter
 * and stores the slot on the matching GameController player; exit calls TriggerExit and clears the
 * tracked slot if it was the one left. OnTriggerStay adopts a slot when none is tracked and
 * restores feedback that was cleared. A WaterOrbit or DigSlot claimed by another player is ignored
 * by all three.
 */
using UnityEngine;

public class SlotHitObject : MonoBehaviour
{
    public Player.PlayerController playerController;
    private void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<InteractableSlot>() != null)
        {
            InteractableSlot slot = other.GetComponent<InteractableSlot>();
            ResourceSource resource = slot.GetComponent<ResourceSource>();
            if (resource != null)
            {
                // Trees, rocks and props are never tracked or highlighted through this volume.
                if (resource.isTree || resource.isRock || resource.isNotInteractableProp)
                {
                    return;
                }

                // Switching to a different resource first exits the old one, so each player has
                // feedback on only one resource.
                if(playerController.interactableSlot != null && playerController.interactableSlot != slot )
                {
                    playerController.interactableSlot.TriggerExit(playerController);
                    playerController.interactableSlot = slot;
                }
                else if(playerController.interactableSlot == null)
                {
                    playerController.interactableSlot = slot;
                }
            }

            // A WaterOrbit or DigSlot whose playerTrigger is another player belongs to that
            // player.
            if (slot.GetComponent<WaterOrbit>() != null && slot.GetComponent<WaterOrbit>().playerTrigger != null && slot.GetComponent<WaterOrbit>().playerTrigger != playerController)
            {
                return;
            }
            if (slot.GetComponent<DigSlot>() != null && slot.GetComponent<DigSlot>().playerTrigger != null && slot.GetComponent<DigSlot>().playerTrigger != playerController)
            {
                return;
            }

            slot.TriggerEnter(playerController);

            if(playerController.isCoopPlayer)
            {
                // The slot is also stored on the GameController player chosen by isCoopPlayer.
                GameController.coopPlayer.interactableSlot = slot;
            }
            else
            {
                GameController.player.interactableSlot = slot;
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.GetComponent<InteractableSlot>() != null)
        {
            InteractableSlot slot = other.GetComponent<InteractableSlot>();
            if (slot.GetComponent<ResourceSource>() != null)
            {
                if (slot.GetComponent<ResourceSource>().isTree || slot.GetComponent<ResourceSource>().isRock || slot.GetComponent<ResourceSource>().isNotInteractableProp)
                {
                    return;
                }
            }


            if (slot.GetComponent<WaterOrbit>() != null && slot.GetComponent<WaterOrbit>().playerTrigger != null && slot.GetComponent<WaterOrbit>().playerTrigger != playerController)
            {
                return;
            }
            if (slot.GetComponent<DigSlot>() != null && slot.GetComponent<DigSlot>().playerTrigger != null && slot.GetComponent<DigSlot>().playerTrigger != playerController)
            {
                return;
            }
            // TriggerExit runs for any slot left, even an untracked one, but only the tracked one
            // is cleared below.
            slot.TriggerExit(playerController);
            if (playerController.interactableSlot != slot)
            {
                return;
            }
            if (playerController.isCoopPlayer)
            {
                GameController.coopPlayer.interactableSlot = null;
                // Leaving the tracked slot also stops the player's action animation.
                GameController.coopPlayer.StopActionAnimation();
            }
            else
            {
                GameController.player.interactableSlot = null;
                GameController.player.StopActionAnimation();
            }
        }
    } 
    
    private void OnTriggerStay(Collider other)
    {
        // No adoption or feedback restore during the Night period.
        if (GameController.currentTime == (int)TimePeriod.Night) return;

        InteractableSlot slot = other.GetComponent<InteractableSlot>();

        if (slot == null)
        {
            return;
        }

        if (slot.GetComponent<WaterOrbit>() != null && slot.GetComponent<WaterOrbit>().playerTrigger != null && slot.GetComponent<WaterOrbit>().playerTrigger != playerController)
        {
            return;
        }
        if (slot.GetComponent<DigSlot>() != null && slot.GetComponent<DigSlot>().playerTrigger != null && slot.GetComponent<DigSlot>().playerTrigger != playerController)
        {
            return;
        }

        ResourceSource resource = slot.GetComponent<ResourceSource>();

        if (playerController.interactableSlot == null)
        {
            if (resource != null)
            {
                if (resource.isTree || resource.isRock || resource.isNotInteractableProp)
                {
                    return;
                }
            }

            // Adopts the touched slot only when nothing is tracked; an existing target is kept.
            playerController.interactableSlot = slot;
        }

        // Re-applies entry feedback to the tracked slot, which may differ from other, whenever it
        // was cleared, e.g. by another player's exit.
        if (!playerController.interactableSlot.isShowingUI)
        {
            playerController.interactableSlot.TriggerEnter(playerController);
        }
    }
}
