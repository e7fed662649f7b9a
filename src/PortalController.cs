/*
 * Runs one of three portals chosen by two flags: a carnival entrance, a carnival exit, or, with
 * neither set, the regular portal that changes biome. Trigger enter and exit events track whether
 * the main and coop players stand inside, set each player's interact flag for this portal kind and
 * show or hide a shared prompt. Interact checks night and, for the regular portal only, the
 * soulstone balance before acting. Non-exit portals mark themselves active in the save state and
 * deactivate themselves when night falls.
 */
using Player;
using UnityEngine;
using UnityEngine.UI;

public class PortalController : MonoBehaviour
{
	/// <summary>
	/// Holds the last player to enter the trigger.
	/// </summary>
	public PlayerController playerController;

	public GameObject hoverInteract;

	public bool playerOnTrigger;

	public bool coopOnTrigger;

	private UI_ResourcesInformation uI_ResourcesInformation;

	public bool carnivalTeleport;

	public bool exitCarnivalTeleport;

	private void OnEnable()
	{
		if (carnivalTeleport)
		{
			SaveStateBehaviour.instance.gameStateSave.gameStateSerializable.carnivalPortalIsActive = true;
		}
		else if (!exitCarnivalTeleport)
		{
			SaveStateBehaviour.instance.gameStateSave.gameStateSerializable.portalIsActive = true;
		}
		// The exit portal is not subscribed, so it stays active through the night.
		if (!exitCarnivalTeleport)
		{
			GameController.OnDaytimeChanged += OnDayTimeChanged;
		}
		uI_ResourcesInformation = hoverInteract.GetComponent<UI_ResourcesInformation>();
		// In Pacifist mode the non-exit portals are moved to a fixed position each time they are
		// enabled.
		if (GameController.GameMode == GameMode.Pacifist && !exitCarnivalTeleport)
		{
			base.transform.position = new Vector3(-6f, 0f, -22f);
		}
	}

	private void OnDisable()
	{
		if (!exitCarnivalTeleport)
		{
			GameController.OnDaytimeChanged -= OnDayTimeChanged;
		}
	}

	/// <summary>
	/// A time of 1 clears both occupancy flags and the players' portal flags and hides the prompt
	/// before the portal deactivates itself. While inactive it gets no trigger exits, so stale
	/// flags would otherwise survive.
	/// </summary>
	private void OnDayTimeChanged(int time)
	{
		if (time == (int)TimePeriod.Night)
		{
			// Each present player's flag is cleared only if the occupancy flag matching its coop
			// status is set.
			foreach (PlayerController player in new[] { GameController.player, GameController.coopPlayer })
			{
				if (player == null || !(player.isCoopPlayer ? coopOnTrigger : playerOnTrigger)) continue;
				if (carnivalTeleport)
				{
					player.thisPlayerCanInteractWithCarnivalPortal = false;
				}
				else if (exitCarnivalTeleport)
				{
					player.thisPlayerCanInteractWithExitCarnivalPortal = false;
				}
				else
				{
					player.thisPlayerCanInteractWithPortal = false;
				}
			}
			coopOnTrigger = false;
			playerOnTrigger = false;
			hoverInteract.SetActive(value: false);
			base.gameObject.SetActive(value: false);
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if (GameController.currentTime != (int)TimePeriod.Night && other.tag.Equals("Player"))
		{
			playerController = other.GetComponent<PlayerController>();
			if (playerController.isCoopPlayer)
			{
				coopOnTrigger = true;
			}
			else
			{
				playerOnTrigger = true;
			}
			if (carnivalTeleport)
			{
				playerController.thisPlayerCanInteractWithCarnivalPortal = true;
			}
			else if (exitCarnivalTeleport)
			{
				playerController.thisPlayerCanInteractWithExitCarnivalPortal = true;
			}
			else
			{
				playerController.thisPlayerCanInteractWithPortal = true;
			}
			hoverInteract.SetActive(value: true);
			// The prompt is dimmed only for the regular portal when the currency is below the
			// portal cost. Carnival portals are always shown as usable.
			if (carnivalTeleport || exitCarnivalTeleport)
			{
				uI_ResourcesInformation.interactionActionText.color = Color.white;
			}
			else if (GameController.GetCurrencyAmount() >= GameController.SOULSTONES_COST_USE_PORTAL)
			{
				uI_ResourcesInformation.interactionActionText.color = Color.white;
			}
			else
			{
				uI_ResourcesInformation.interactionActionText.color = uI_ResourcesInformation.noEnergyColor;
			}
		}
	}

	private void OnTriggerExit(Collider other)
	{
		// Exits during the night are ignored. The night handler has already cleared the flags.
		if (GameController.currentTime == (int)TimePeriod.Night || !other.tag.Equals("Player"))
		{
			return;
		}
		if (other.GetComponent<PlayerController>().isCoopPlayer)
		{
			coopOnTrigger = false;
		}
		else
		{
			playerOnTrigger = false;
		}
		// The prompt stays visible while the other player is still inside.
		if (!playerOnTrigger && !coopOnTrigger)
		{
			hoverInteract.SetActive(value: false);
		}
		if (carnivalTeleport)
		{
			other.GetComponent<PlayerController>().thisPlayerCanInteractWithCarnivalPortal = false;
		}
		else if (exitCarnivalTeleport)
		{
			other.GetComponent<PlayerController>().thisPlayerCanInteractWithExitCarnivalPortal = false;
		}
		else
		{
			other.GetComponent<PlayerController>().thisPlayerCanInteractWithPortal = false;
		}
	}

	public void Interact(PlayerController playerController)
	{
		if (GameController.currentTime == (int)TimePeriod.Night)
		{
			return;
		}
		// Only the regular portal requires soulstones. The warning goes to the HUD of whichever
		// player tried to use it.
		if (GameController.GetCurrencyAmount() < GameController.SOULSTONES_COST_USE_PORTAL && !carnivalTeleport && !exitCarnivalTeleport)
		{
			if (playerController.isCoopPlayer)
			{
				GameController.HUD_Controller_Coop.EnableNoMoreSoulstoneText();
			}
			else
			{
				GameController.HUD_Controller_Player.EnableNoMoreSoulstoneText();
			}
		}
		else
		{
			hoverInteract.SetActive(value: false);
			if (carnivalTeleport)
			{
				StartCoroutine(GameController.gameControllerBehaviour.SendThisPlayerToCarnival(playerController));
			}
			else if (exitCarnivalTeleport)
			{
				StartCoroutine(GameController.gameControllerBehaviour.SendThisPlayerOutsideHouse(playerController));
			}
			else
			{
				GameController.gameControllerBehaviour.ChangeBiome();
			}
		}
	}

	/// <summary>
	/// The hold animation is delegated to the prompt's own UI component, which is told which player
	/// is holding.
	/// </summary>
	public void StartInteract(PlayerController playerController)
	{
		UI_ResourcesInformation resourcesInformation = hoverInteract.GetComponent<UI_ResourcesInformation>();
		if (resourcesInformation)
		{
			resourcesInformation.player = playerController;
			resourcesInformation.StartHoldAnimation();
		}
	}

	public void EndInteract()
	{
		if (hoverInteract.GetComponent<UI_ResourcesInformation>())
		{
			hoverInteract.GetComponent<UI_ResourcesInformation>().CancelHoldAnimation();
		}
	}
}
