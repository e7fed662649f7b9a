/*
 * Drives the coffin that switches between day and night when a player holds a button. Trigger
 * enter and exit show or hide the prompt canvas, swap the open and closed sprites and flag the
 * player. StartInteract claims the hold for one player and runs DayHoldAnimation, which fills
 * holdSlider, fades both players' alpha and zooms the camera, then calls Interact once the slider
 * is full. EndInteract instead runs DayHoldAnimationReturn to rewind the slider and zoom.
 * _holdDayNight holds whichever of the two coroutines is running, so only one runs at a time.
 */
using System.Collections;
using Player;
using UnityEngine;
using UnityEngine.UI;

public class Coffin : MonoBehaviour
{
    /// <summary>
    /// Set by the first coffin to wake; any later coffin destroys its own GameObject in Awake, so
    /// this keeps pointing at the first one.
    /// </summary>
    public static Coffin instance;

    public GameObject interactCanvas;
    public Sprite open;
    public Sprite closed;
    public SpriteRenderer coffinSprite;

    /// <summary>
    /// The one player who owns the current hold; StartInteract refuses every other player until
    /// this is cleared when the owner leaves the trigger.
    /// </summary>
    public PlayerController playerAssociated;

    /// <summary>
    /// Its value, from 0 to 1, is the hold progress and the loop condition of both coroutines; all
    /// interaction is ignored while its GameObject is inactive in the hierarchy.
    /// </summary>
    public Slider holdSlider;
    public Animator holdButton;

    /// <summary>
    /// The running forward or rewind coroutine, stopped before a new one starts so the two never
    /// drive the slider and camera at once.
    /// </summary>
    private Coroutine _holdDayNight;

    public float valorHolded;

    void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }

        instance = this;
    }

    void OnTriggerEnter(Collider other)
    {
        // At night, until canGoToDay is set, entering does nothing: no prompt, no sprite change
        // and no interact flag.
        if(GameController.currentTime == (int)TimePeriod.Night && GameController.canGoToDay == false)
            return;
            
        if (other.tag.Equals("Player"))
        {
            var UIBehaviour = interactCanvas.GetComponent<UI_ResourcesInformation>();
            UIBehaviour.player = other.GetComponent<PlayerController>();
            interactCanvas.SetActive(true);
            UIBehaviour.SetCoffinText();
            coffinSprite.sprite = open;
            coffinSprite.gameObject.GetComponent<AudioSource>().Play();
            other.GetComponent<PlayerController>().thisPlayerCanInteractWithCoffin = true;
            GameController.StartTutorialIfNeeded(TutorialStepController.TutorialSteps.ENTER_COFFIN);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag.Equals("Player"))
        {
            interactCanvas.SetActive(false);
            coffinSprite.sprite = closed;
            other.GetComponent<PlayerController>().thisPlayerCanInteractWithCoffin = false;
            
            if (other.GetComponent<PlayerController>() == playerAssociated)
            {
                if (GameController.currentTime == 0)
                {
                    playerAssociated.ResetZoomCharacter(false);
                }
                // The owner is cleared and the slider zeroed before EndInteract, so the rewind
                // coroutine it starts finds the slider already at 0, skips its loop and never
                // reads the null owner.
                playerAssociated = null;
                holdSlider.value = 0;
                valorHolded = 0;
                EndInteract();
                SetAlpha(0);
            }
            
            if(GameController.currentTime == 0)
                coffinSprite.gameObject.GetComponent<AudioSource>().Play();
        }
    }

    /// <summary>
    /// Reached when DayHoldAnimation fills the slider; it rechecks the StartInteract guards,
    /// applies the time change through ChangeTimeClicked, finishes the hold and hides the prompt.
    /// </summary>
    void Interact(PlayerController playerController)
    {
        if (GameController.PlayerHasControlRemoved(playerController))
            return;

        if (GameController.currentTime == (int)TimePeriod.Night && GameController.canGoToDay == false)
            return;

        if (!holdSlider.gameObject.activeInHierarchy)
            return;

        if (playerController._trapIndicatorIsActive && GameController.IsThisPlayerPlayingWithGamepad(playerController))
        {
            playerController.HideTrapIndicator();
        }
        
        playerController.ChangeTimeClicked(false, false);
        CompletedHoldAnimation();
        interactCanvas.SetActive(false);
    }

    public void StartInteract(PlayerController playerController)
    {
        if (GameController.PlayerHasControlRemoved(playerController))
            return;

        if (GameController.currentTime == (int)TimePeriod.Night && GameController.canGoToDay == false)
            return;

        // Another player cannot take over a hold that someone else owns; the same owner calling
        // again restarts the forward coroutine from the current slider value.
        if (playerAssociated != null && playerAssociated != playerController)
            return;

        if (!holdSlider.gameObject.activeInHierarchy)
            return;

        playerAssociated = playerController;

        UI_ResourcesInformation UIBehaviour = interactCanvas.GetComponent<UI_ResourcesInformation>();
        if (UIBehaviour)
        {
            UIBehaviour.player = playerController;
            UIBehaviour.StartHoldAnimation(false);
            if (_holdDayNight != null)
                StopCoroutine(_holdDayNight);
            _holdDayNight = StartCoroutine(DayHoldAnimation(GameController.holdTimeChangeTime));
        }
    }

    public void EndInteract()
    {
        if (GameController.currentTime == (int)TimePeriod.Night && GameController.canGoToDay == false)
            return;
        
        UI_ResourcesInformation UIBehaviour = interactCanvas.GetComponent<UI_ResourcesInformation>();
        
        if(UIBehaviour)
            UIBehaviour.CancelHoldAnimation(false);
        
        CancelHoldAnimation();
    }

    /// <summary>
    /// pct starts at the slider's current value, so a partly rewound hold continues from there
    /// rather than from 0. Orthographic cameras shrink from size 30 (40 at night) to 15;
    /// perspective cameras move their local z from the current z (or -25 at night) to 45.
    /// </summary>
    IEnumerator DayHoldAnimation(float time)
    {
        float pct = holdSlider.value;
        float start = 0;
        float end = 1;
        
        float startCameraZoom = 30;
        float endCameraZoom = 15;
        
        if (GameController.currentTime == (int)TimePeriod.Night)
            startCameraZoom = 40f;

        if (!playerAssociated.playerCamera.orthographic)
        {
            startCameraZoom = playerAssociated.playerCamera.transform.localPosition.z;
            endCameraZoom = 45;
            if (GameController.currentTime == (int)TimePeriod.Night)
                startCameraZoom = -25;
        }
        
        while (holdSlider.value < 1)
        {
            // A full hold from 0 takes time seconds. With time 2 and the slider at 0.5, pct gains
            // 0.5 per second and reaches 1 one second later; Mathf.Lerp clamps pct, so the slider
            // stops at exactly 1 and the loop ends.
            pct += (Time.deltaTime / time);
            holdSlider.value = Mathf.Lerp(start, end, pct);
            valorHolded = holdSlider.value;
            GameController.player.SetAlpha(valorHolded);
            if(GameController.coopPlayer != null)
                GameController.coopPlayer.SetAlpha(valorHolded);
            
            if (!playerAssociated.playerCamera.orthographic)
            {
                playerAssociated.playerCamera.transform.localPosition =
                    new Vector3(0, 0, Mathf.Lerp(startCameraZoom, endCameraZoom, pct));
            }
            else
            {
                // The camera Animator is switched off while the orthographic size is driven from
                // here, and switched back on when the hold completes.
                playerAssociated.playerCamera.GetComponent<Animator>().enabled = false;
                playerAssociated.playerCamera.orthographicSize = Mathf.Lerp(startCameraZoom, endCameraZoom, pct);
                playerAssociated.playerUICamera.orthographicSize = Mathf.Lerp(startCameraZoom, endCameraZoom, pct);
            }
            
            yield return null;
        }

        // Because Lerp clamps at end, a loop that runs to the finish leaves valorHolded at exactly
        // 1, and the completed hold goes to Interact.
        if (valorHolded == 1)
        {
            Interact(playerAssociated);
            playerAssociated.playerCamera.GetComponent<Animator>().enabled = true;
        }
    }

    /// <summary>
    /// pct falls at half the forward rate, so rewinding from full takes twice holdTimeChangeTime;
    /// with time 2 a full slider empties in 4 seconds. The zoom lerps go from endCameraZoom at pct
    /// 0 to startCameraZoom at pct 1, so the camera returns toward 30 (40 at night), or toward
    /// _cameraSize (-25 at night) in perspective.
    /// </summary>
    IEnumerator DayHoldAnimationReturn(float time)
    {
        float pct = holdSlider.value;
        float start = 0;
        float end = 1;
        
        float startCameraZoom = 15;
        float endCameraZoom = 30;

        if (GameController.currentTime == (int)TimePeriod.Night)
            endCameraZoom = 40f;

        // A null owner gets through only when the slider is already 0, since the loop below reads
        // playerAssociated.
        if (playerAssociated != null)
        {
            if (!playerAssociated.playerCamera.orthographic)
            {
                startCameraZoom = 45;
                endCameraZoom = playerAssociated != null ? playerAssociated._cameraSize : 0;
                if (GameController.currentTime == (int)TimePeriod.Night)
                    endCameraZoom = -25;
            }
        }
        
        while (holdSlider.value > 0)
        {
            pct -= (Time.deltaTime / (time * 2));
            holdSlider.value = Mathf.Lerp(start, end, pct);
            valorHolded = holdSlider.value;
            GameController.player.SetAlpha(valorHolded);
            if(GameController.coopPlayer != null)
                GameController.coopPlayer.SetAlpha(valorHolded);
            
            if (!playerAssociated.playerCamera.orthographic)
            {
                playerAssociated.playerCamera.transform.localPosition =
                    new Vector3(0, 0, Mathf.Lerp(endCameraZoom, startCameraZoom, pct));
            }
            else
            {
                playerAssociated.playerCamera.GetComponent<Animator>().enabled = false;
                playerAssociated.playerCamera.orthographicSize = Mathf.Lerp(endCameraZoom, startCameraZoom, pct);
                playerAssociated.playerUICamera.orthographicSize = Mathf.Lerp(endCameraZoom, startCameraZoom, pct);
            }
            
            yield return null;
        }
    }

    void CancelHoldAnimation()
    {
        holdButton.SetBool("isHolding", false);
        if (_holdDayNight != null)
            StopCoroutine(_holdDayNight);
        _holdDayNight = StartCoroutine(DayHoldAnimationReturn(GameController.holdTimeChangeTime));
    }

    /// <summary>
    /// GoToNight is set true only when currentTime is night at this moment; the players' alpha
    /// reset follows 0.2 seconds later through Invoke.
    /// </summary>
    void CompletedHoldAnimation()
    {
        playerAssociated.playerCamera.GetComponent<Animator>().enabled = true;
        holdButton.SetBool("isHolding", false);
        if (_holdDayNight != null)
            StopCoroutine(_holdDayNight);
        Invoke("ResetAlphaAfterSleep", 0.2f);
        if (GameController.currentTime == (int)TimePeriod.Night)
            playerAssociated.playerCamera.GetComponent<Animator>().SetBool("GoToNight", true);
        else
            playerAssociated.playerCamera.GetComponent<Animator>().SetBool("GoToNight", false);
    }

    void ResetAlphaAfterSleep()
    {
        // The players' reset coroutines run on this component, so they stop if the coffin is
        // disabled or destroyed.
        StartCoroutine(GameController.player.ResetAlphaAfterSleep());
        if(GameController.coopPlayer != null)
            StartCoroutine(GameController.coopPlayer.ResetAlphaAfterSleep());
    }

    /// <summary>
    /// Applies one alpha to the main player and to the coop player when present; used with 0 when
    /// the hold owner leaves.
    /// </summary>
    void SetAlpha(int alpha)
    {
        GameController.player.SetAlpha(alpha);
            
        if(GameController.coopPlayer != null)
            GameController.coopPlayer.SetAlpha(alpha);
    }

}
