/*
 * Runs one carnival booth. Entering its trigger shows the info panel, and holding interact starts
 * a hold animation, or opens ticket trade at once. InteractAction spends one carnival ticket and,
 * after a screen fade, opens the booth's minigame on the acting player's HUD. The booth kind comes
 * from the bool flags, checked in a fixed order in both InteractAction and FadeOutAndIn, so the
 * first true flag wins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CarnivalBoothController : InteractableSlot
{
    public UI_ResourcesInformation ui_info;
    public Player.PlayerController player;

    [MyBox.SeparatorAttribute("--- Carnival Minigame Booth ---")]
    public bool wheelOfFortune = false;
    public bool broomRace = false;
    public bool cupMixer = false;
    public bool alpinista = false;
    public bool plinko = false;
    public bool wackomole = false;
    public bool ticketTrade = false;

    public override void TriggerEnter(Player.PlayerController playerThatDoesAction)
    {
        base.TriggerEnter(playerThatDoesAction);

        // With UI hidden globally, the base trigger logic still runs, but no panel opens and
        // player and carnivalBooth are left unchanged.
        if (!GameController.showUI) { return; }

        player = playerThatDoesAction;
        ui_info.carnivalBooth = this;
        ui_info.gameObject.SetActive(true);
    }

    public override void TriggerExit(Player.PlayerController playerLeaving)
    {
        ui_info.gameObject.SetActive(false);
    }

    public override void StartInteract(Player.PlayerController playerController)
    {
        if (ticketTrade)
        {
            // Ticket trade opens at once on the HUD that matches the player (coop or main), with
            // no hold animation and no ticket spent here.
            if (playerController.isCoopPlayer)
            {
                GameController.HUD_Controller_Coop.OpenTicketTrade();
            }
            else
            {
                GameController.HUD_Controller_Player.OpenTicketTrade();
            }
        }
        else
        {
            ui_info.StartHoldAnimation(false);
        }
    }

    public override void EndInteract()
    {
        ui_info.CancelHoldAnimation(false);
    }

    public void InteractAction(Player.PlayerController playerController)
    {
        HUD_Controller correctHUD;

        if (playerController.isCoopPlayer)
        {
            correctHUD = GameController.HUD_Controller_Coop;
        }
        else
        {
            correctHUD = GameController.HUD_Controller_Player;
        }

        // One ticket is checked and taken before any branching, so the ticket-trade path and a
        // booth with no flag set also cost a ticket.
        if (!playerController.inventory.HasEnoughCarnivalTickets(1))
        {
            correctHUD.EnableNoCarnivalTicketsText();
            return;
        }

        playerController.inventory.UseOneUnitCarnivalTicket(1);

        if (ticketTrade)
        {
            correctHUD.OpenTicketTrade();
            return;
        }

        if (wheelOfFortune)
        {
            StartCoroutine(FadeOutAndIn(playerController, correctHUD));
        }
        else if (broomRace)
        {
            StartCoroutine(FadeOutAndIn(playerController, correctHUD));
        }
        else if (cupMixer)
        {
            StartCoroutine(FadeOutAndIn(playerController, correctHUD));
        }
        else if (alpinista)
        {
            StartCoroutine(FadeOutAndIn(playerController, correctHUD));
        }
        else if (plinko)
        {
            StartCoroutine(FadeOutAndIn(playerController, correctHUD));
        }
        else if (wackomole)
        {
            StartCoroutine(FadeOutAndIn(playerController, correctHUD));
        }
    }

    /// <summary>
    /// Takes control from the player and plays the BlackOut close animation on that player's
    /// canvas. After 1.5 s it reopens the fade and opens the minigame for the first true flag,
    /// passing this booth. Control is not given back within this coroutine. A missing BlackOut
    /// child only skips the animation.
    /// </summary>
    public IEnumerator FadeOutAndIn(Player.PlayerController playerController, HUD_Controller hud)
    {
        Transform blackOut = playerController.playerCanvas.transform.Find("BlackOut");

        GameController.RemovePlayerControl(playerController);

        if(blackOut != null)
        {
            blackOut.GetComponent<Animator>().SetBool("Close", true);
            blackOut.GetComponent<Animator>().SetBool("Idle", false);
        }

        yield return new WaitForSeconds(1.5f);

        if (blackOut != null)
        {
            blackOut.GetComponent<Animator>().SetBool("Close", false);
        }

        if (wheelOfFortune)
        {
            hud.OpenWheelOfFortune(this);
        }
        else if (broomRace)
        {
            hud.OpenBroomRace(this);
        }
        else if (cupMixer)
        {
            hud.OpenCupMixer(this);
        }
        else if (alpinista)
        {
            hud.OpenAlpinista(this);
        }
        else if (plinko)
        {
            hud.OpenPlinko(this);
        }
        else if (wackomole)
        {
            hud.OpenWackomole(this);
        }
    }
}
