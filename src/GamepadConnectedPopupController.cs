/*
 * Shows a gamepad-connected popup plus player and/or coop sub-popups staggered by 0.05 s, then
 * hides them after 15 s, on ClosePopup, or when a gamepad action arrives. The three
 * OnGamepadConnected variants each start the staggered show and a 15-second auto-close, storing
 * the auto-close in one shared field so later calls can stop it. Closing sets each Animator's
 * "isClosed" bool, waits 0.25 s for the animation, deactivates the objects and then resets the
 * bools so the next show starts open. The action handlers read which popups are active, close
 * them, then show a player or coop confirmation for about 4.5 s.
 */
using System.Collections;
using UnityEngine;


public class GamepadConnectedPopupController : MonoBehaviour
{
    public GameObject popupGamepadConnected;
    public Animator animatorGamepadConnected;

    [Header("Player")]
    public GameObject popupPlayer;
    public Animator animatorPopupPlayer;

    public GameObject popupPlayerConnected;
    public Animator animatorPopupPlayerConnected;

    [Header("Coop")]
    public GameObject popupCoop;
    public Animator animatorPopupCoop;

    public GameObject popupCoopConnected;
    public Animator animatorPopupCoopConnected;

    /// <summary>
    /// Holds the most recently started auto-close so the action handlers and ClosePopup can stop it
    /// before the 15 s elapse.
    /// </summary>
    Coroutine coroutineToAutoClose;
    IEnumerator AutoClose(bool playerControl, bool coop)
    {
        // WaitForSecondsRealtime ignores Time.timeScale, so the 15 s countdown still runs while
        // the game is paused.
        yield return new WaitForSecondsRealtime(15);
        StartCoroutine(AnimTurnOff(playerControl, coop));
    }


    public void OnGamepadConnected()
    {

        // The timer and the show animation run as separate coroutines started in the same frame.
        coroutineToAutoClose = StartCoroutine(AutoClose(true,true));
        StartCoroutine(AnimConnected(true, true));

    }

    public void OnGamepadConnectedForCoopOnly()
    {
        coroutineToAutoClose = StartCoroutine(AutoClose(false, true));
        StartCoroutine(AnimConnected(false, true));
    }

    public void OnGamepadConnectedForPlayerOnly()
    {
        coroutineToAutoClose = StartCoroutine(AutoClose(true, false));
        StartCoroutine(AnimConnected(true, false));
    }

    public void OnGamepadActionPlayer()
    {
        // Stopping the timer first keeps the pending 15 s close from firing after this handler has
        // already closed the popups.
        if (coroutineToAutoClose != null) StopCoroutine(coroutineToAutoClose);
        StartCoroutine(AnimTurnOffActionPlayer());
    }

    public void OnGamepadActionCoop()
    {
        if (coroutineToAutoClose != null) StopCoroutine(coroutineToAutoClose);
        StartCoroutine(AnimTurnOffActionCoop());
    }

    IEnumerator AnimConnected(bool playerControl, bool coop)
    {

        popupGamepadConnected.SetActive(true);

        if (playerControl || coop)
        {
            yield return new WaitForSecondsRealtime(0.05f);

            // This condition reduces to playerControl alone; for (true, true) the main popup
            // appears at 0 s, the player popup at 0.05 s and the coop popup at 0.10 s.
            if (playerControl && coop || playerControl && !coop)
            {
                popupPlayer.SetActive(true);
            }
            else if (!playerControl && coop)
            {
                popupCoop.SetActive(true);
            }

            if (playerControl && coop)
            {
                yield return new WaitForSecondsRealtime(0.05f);
                popupCoop.SetActive(true);
            }


        }


    }

    IEnumerator AnimTurnOff(bool playerControl, bool coop)
    {
        
        // Setting isClosed starts the close animation; the objects stay active until the 0.25 s
        // wait below lets it play.
        animatorGamepadConnected.SetBool("isClosed",true);
        if (playerControl || coop)
        {
            
            yield return new WaitForSecondsRealtime(0.05f);

            // Mirrors the show order, so for (true, true) the player popup closes at 0.05 s and
            // the coop popup at 0.10 s.
            if (playerControl && coop || playerControl && !coop)
            {
                animatorPopupPlayer.SetBool("isClosed", true);
            }
            else if (!playerControl && coop)
            {
                animatorPopupCoop.SetBool("isClosed", true);
            }

           
            
            if (playerControl && coop)
            {
                
                yield return new WaitForSecondsRealtime(0.05f);
                animatorPopupCoop.SetBool("isClosed", true);
            }


        }

        // Waits 0.25 s after the last close trigger, so the full sequence takes between 0.25 and
        // 0.35 s of real time.
        yield return new WaitForSecondsRealtime(0.25f);
        popupGamepadConnected.SetActive(false);
        popupPlayer.SetActive(false);
        popupCoop.SetActive(false);

        // The bools are cleared only after deactivation, so the next SetActive(true) shows the
        // popups open instead of replaying the close.
        animatorPopupCoop.SetBool("isClosed", false);
        animatorPopupPlayer.SetBool("isClosed", false);
        animatorGamepadConnected.SetBool("isClosed", false);
    }


    IEnumerator AnimTurnOffActionPlayer()
    {
        // Uses actual visibility rather than the flags given at show time, so only the popups that
        // are really on screen get closed.
        bool isConnectedShown = popupGamepadConnected.activeInHierarchy;
        bool isPlayerShown = popupPlayer.activeInHierarchy;
        bool isCoopShown = popupCoop.activeInHierarchy;
        if (isConnectedShown)
        {
            animatorGamepadConnected.SetBool("isClosed", true);
            if (isPlayerShown || isCoopShown)
            {

                if (isPlayerShown && isCoopShown || isPlayerShown && !isCoopShown)
                {
                    animatorPopupPlayer.SetBool("isClosed", true);
                }
                else if (!isPlayerShown && isCoopShown)
                {
                    animatorPopupCoop.SetBool("isClosed", true);
                }



                // Unlike AnimTurnOff, the player and coop popups here close in the same frame with
                // no 0.05 s stagger.
                if (isPlayerShown && isCoopShown)
                {
                    animatorPopupCoop.SetBool("isClosed", true);
                }


            }

            yield return new WaitForSecondsRealtime(0.25f);
            popupGamepadConnected.SetActive(false);
            popupPlayer.SetActive(false);
            popupCoop.SetActive(false);

            animatorPopupCoop.SetBool("isClosed", false);
            animatorPopupPlayer.SetBool("isClosed", false);
            animatorGamepadConnected.SetBool("isClosed", false);
        }

        // Shown even if no connection popup was open; it stays for 4 s, then gets 0.5 s to animate
        // closed before being deactivated and reset.
        popupPlayerConnected.SetActive(true);
        yield return new WaitForSecondsRealtime(4);
        animatorPopupPlayerConnected.SetBool("isClosed", true);
        yield return new WaitForSecondsRealtime(0.5f);
        popupPlayerConnected.SetActive(false);
        animatorPopupPlayerConnected.SetBool("isClosed", false);

    }

    IEnumerator AnimTurnOffActionCoop()
    {
        // Same closing logic as AnimTurnOffActionPlayer; only the final confirmation popup
        // differs.
        bool isConnectedShown = popupGamepadConnected.activeInHierarchy;
        bool isPlayerShown = popupPlayer.activeInHierarchy;
        bool isCoopShown = popupCoop.activeInHierarchy;
        if (isConnectedShown)
        {
            animatorGamepadConnected.SetBool("isClosed", true);
            if (isPlayerShown || isCoopShown)
            {

                if (isPlayerShown && isCoopShown || isPlayerShown && !isCoopShown)
                {
                    animatorPopupPlayer.SetBool("isClosed", true);
                }
                else if (!isPlayerShown && isCoopShown)
                {
                    animatorPopupCoop.SetBool("isClosed", true);
                }



                if (isPlayerShown && isCoopShown)
                {
                    animatorPopupCoop.SetBool("isClosed", true);
                }


            }

            yield return new WaitForSecondsRealtime(0.25f);
            popupGamepadConnected.SetActive(false);
            popupPlayer.SetActive(false);
            popupCoop.SetActive(false);

            animatorPopupCoop.SetBool("isClosed", false);
            animatorPopupPlayer.SetBool("isClosed", false);
            animatorGamepadConnected.SetBool("isClosed", false);
        }

        // Shown even if no connection popup was open; it stays for 4 s, then gets 0.5 s to animate
        // closed.
        popupCoopConnected.SetActive(true);
        yield return new WaitForSecondsRealtime(4);
        animatorPopupCoopConnected.SetBool("isClosed", true);
        yield return new WaitForSecondsRealtime(0.5f);
        popupCoopConnected.SetActive(false);
        animatorPopupCoopConnected.SetBool("isClosed", false);

    }

    public void ClosePopup()
    {
        if (coroutineToAutoClose != null) StopCoroutine(coroutineToAutoClose);
        
        // Flags come from which sub-popups are active; if neither is, AnimTurnOff closes only the
        // main popup, skipping the 0.05 s steps.
        bool hasPlayerControl = popupPlayer.activeInHierarchy;
        bool hasCoop = popupCoop.activeInHierarchy;

        StartCoroutine(AnimTurnOff(hasPlayerControl, hasCoop));
    }
}
