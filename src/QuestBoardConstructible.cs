/*
 * A buildable quest board that hands out one daily mission per day once it is unlocked. At day
 * time 0, ChangedDay re-arms the daily flag, and only for an unlocked board. Unlike the resource
 * buildings, it shows no popups. Interact unlocks the board, requests a mission, or shows the
 * no-more-drops text when today's mission was already taken.
 */
using UnityEngine;
using Player;

public class QuestBoardConstructible : ConstructibleWorldInstance
{
    private void Start()
    {
        ui_info.constructibleWorldInstance = this;
        GameController.OnDaytimeChanged += ChangedDay;
    }
    
    private void OnDestroy()
    {
        GameController.OnDaytimeChanged -= ChangedDay;
    }
    
    private void ChangedDay(int time)
    {
        if (time != 0)
        {
            return;
        }
        
        if(unlocked)
        {
            canInteractOnThisDay = true;
        }
    }
    
    public override void Interact(PlayerController playerDidAction)
    {
        if (GameStateManager.Instance.CurrentGameState == GameState.Pause) return;
        if (GameController.currentTime == (int)TimePeriod.Night) return;
        
        player = playerDidAction;
        if (unlocked)
        {
            if (canInteractOnThisDay)
            {
                // The daily flag is cleared only when AssignDailyMission reports success, so a
                // failed assignment can be retried the same day.
                if (GameController.AssignDailyMission())
                {
                    canInteractOnThisDay = false;
                    ui_info.gameObject.SetActive(false);
                    ui_info.gameObject.SetActive(true);
                }
            }
            else
            {
                if (playerDidAction.isCoopPlayer)
                {
                    GameController.HUD_Controller_Coop.EnableNoMoreDropsText();
                }
                else
                {
                    GameController.HUD_Controller_Player.EnableNoMoreDropsText();
                }
            }
        }
        else 
        {
            InteractNotUnlocked(playerDidAction);
        }
        
        EndInteract();
    } 
}
