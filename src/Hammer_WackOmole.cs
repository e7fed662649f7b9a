/*
 * Moves the hammer with the mouse and plays one swing per Click coroutine, deciding hit or miss
 * from WackOmole.slotHit.
 */
using UnityEngine;
using System.Collections;

public class Hammer_WackOmole : MonoBehaviour
{
    public Canvas myCanvas;
    public Animator animator;
    public WackOmole wackOmole;


    private void Update()
    {
        if (GameController.playerIsPlayingWithGamepad)
            return;

        // Converts the screen point to a canvas-local point, then back to world space, so the
        // hammer sits under the cursor.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(myCanvas.transform as RectTransform, Input.mousePosition, myCanvas.worldCamera, out var position);

        transform.position = myCanvas.transform.TransformPoint(position);
    }


    public IEnumerator Click()
    {
        wackOmole.PlayHammerSwing();

        wackOmole.canClick = false;
        animator.SetBool("Hit",true);

        yield return new WaitForSeconds(.2f);

        // A hit flagged during the 0.2 s window is used up here; otherwise the swing counts as a
        // miss. Clicks stay blocked for 0.5 s in total.
        if (wackOmole.slotHit)
        {
            wackOmole.slotHit = false;
        }
        else
        {
            wackOmole.HammerHitNothing();
        }

        yield return new WaitForSeconds(.3f);

        animator.SetBool("Hit", false);
        wackOmole.canClick = true;
    }
}
