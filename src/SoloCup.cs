/*
 * One cup in the cup game. It shows a hover highlight once the shuffle and reveal are both
 * finished, and it passes clicks to the cup controller until the game has ended.
 */
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine;

public class SoloCup : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public CupMixer cupMixerController;

    public bool hasTricket;

    public CupMixer cupMixer;
    public Image overObject;
    public void OnPointerEnter(PointerEventData eventData)
    {
        if (cupMixer.finishedShaking && cupMixer.finishedRevealing)
            overObject.enabled = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Needs only shaking to be finished, so the highlight is removed even during a reveal;
        // OnDisable clears it in every case.
        if(cupMixer.finishedShaking)
        overObject.enabled = false;
    }

    private void OnDisable()
    {
        overObject.enabled = false;
    }

    public void ClickThisCup()
    {
        if (cupMixerController.endGame)
            return;
        
        cupMixerController.ClickedCup(gameObject);
    }
}
