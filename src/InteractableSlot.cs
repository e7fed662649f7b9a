/*
 * Base behaviour for world objects a player can stand next to and use. Subclasses override the
 * empty StartInteract, Interact and EndInteract hooks, while TriggerEnter and TriggerExit here
 * apply shared feedback: a grey tint and highlight object on entry, reset on exit, and, when
 * resourceSource is linked, showing or hiding that resource's information canvas. isShowingUI
 * records whether the entry feedback is currently applied.
 */
using MyBox;
using UnityEngine;
using UnityEngine.UI;

public class InteractableSlot : MonoBehaviour
{
    [Separator("--- Interactable Slot Info ---", false)]
    public SpriteRenderer spriteRenderer;
    public GameObject highlightObject;
    public ResourceSource resourceSource;
    public bool isShowingUI = false;
    public bool canInteractWith = true;

    public virtual void StartInteract(Player.PlayerController playerController)
    {

    }
    public virtual void Interact(Player.PlayerController playerDidAction)
    {
    }
    public virtual void EndInteract()
    {
    }
    public virtual void TriggerEnter(Player.PlayerController playerThatDoesAction)
    {
        isShowingUI = true;

        if(spriteRenderer)
        {
            // Roughly 78% grey (200/255 per channel) marks the slot as targeted; TriggerExit
            // restores pure white.
            spriteRenderer.color = new Color(0.7843137f, 0.7843137f, 0.7843137f);;
        }

        if(highlightObject)
        highlightObject.SetActive(true);

        if(resourceSource)
        {
            // A source with maxDrops of 0 has nothing to hand out, so it gets the tint and
            // highlight but no canvas and no player link.
            if(resourceSource.maxDrops == 0)
            {
                return;
            }
            resourceSource.playerTrigger = playerThatDoesAction;
            resourceSource.ShowInformationCanvas();
        }
    }
    public virtual void TriggerExit(Player.PlayerController playerLeaving)
    {
        if (resourceSource)
        {
            // While another player is mid-action on this resource, one player leaving must not
            // clear the shared highlight or canvas, so the whole exit is skipped.
            if(resourceSource.playerDoingAction != null && resourceSource.playerDoingAction != playerLeaving)
            {
                return;
            }
        }

        isShowingUI = false;

        if (spriteRenderer)
        {
            spriteRenderer.color = new Color(1f, 1f, 1f);
        }

        if (highlightObject)
            highlightObject.SetActive(false);

        if (resourceSource)
        {
            // Trees, rocks and props stop after the visual reset; they get no EndInteract or
            // canvas handling here.
            if (resourceSource.isTree || resourceSource.isRock || resourceSource.isNotInteractableProp)
            {
                return;
            }
            resourceSource.EndInteract();

            if (resourceSource.maxDrops == 0)
            {
                return;
            }
            // HideHoverInformation re-enables the canvas after 0.1 s, so a pending run is stopped
            // first or it would reopen the canvas just hidden.
            if(resourceSource.hideHoverInformationCoroutine != null)
            {
                StopCoroutine(resourceSource.hideHoverInformationCoroutine);
            }

            resourceSource.HideInformationCanvas();

        }
    }
}
