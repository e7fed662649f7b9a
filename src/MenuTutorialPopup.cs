/*
 * Tutorial choice popup for a new Normal game. Each button calls back into the ButtonMenu that
 * SaveSlotClicked assigned, then hides the popup.
 */
using UnityEngine;

public class MenuTutorialPopup : MonoBehaviour
{
    public ButtonMenu buttonMenu;
    
    public void StartWithTutorials()
    {
        buttonMenu.NewGame(true, GameMode.Normal);
        gameObject.SetActive(false);
    }
    
    public void StartWithoutTutorials()
    {
        buttonMenu.NewGame(false, GameMode.Normal);
        gameObject.SetActive(false);
    }
}
