using Database.Scripts;
using Player;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tower the player stands at by day to spend soulstones on the farm's dome: the first use
/// activates it for a fixed cost, later uses refill missing hit points at one soulstone per point.
/// </summary>
public class ForceFieldTower : MonoBehaviour
{
    public GameObject interactCanvas;
    public ForceField forceField;

    public int costToActivateForceField = 5;
    public GameObject hpCanvas;

    public UI_ResourcesInformation ui_info;

    private PlayerController _playerController;
    // Start is called before the first frame update
    void Start()
    {
        GameController.OnDaytimeChanged += TimeChanged;
    }


    private void OnDestroy()
    {
        GameController.OnDaytimeChanged -= TimeChanged;
    }

    /// <summary>
    /// Receives the daytime period as an int. At night the prompt is hidden and the HP bar is shown
    /// only if the dome has hit points left; any other period hides the HP bar.
    /// </summary>
    void TimeChanged(int time)
    {
        if (time == ((int)TimePeriod.Night)) //going to night
        {
            interactCanvas.SetActive(false);
            if (forceField._currentHitPoints > 0)
            {
                hpCanvas.SetActive(true);
            }
        }
        else
        {
            hpCanvas.SetActive(false);
        }
    }
    
    /// <summary>
    /// The player reaches the tower through a collider tagged "SlotHit", whose SlotHitObject
    /// supplies the PlayerController. It is stored so that Interact can later charge and credit
    /// that player.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        //Check if the player is trying to interact
        if (GameController.currentTime == (int)TimePeriod.Night) return; //can't activate at night
        if (other.tag.Equals("SlotHit"))
        {
            if (forceField.isActive && forceField._currentHitPoints > 0)
            {
                hpCanvas.SetActive(true);
            }

            _playerController = other.GetComponent<SlotHitObject>().playerController;
            _playerController.thisPlayerCanInteractWithForceFieldTower = true;
            _playerController.forceFieldTowerToInteract = this;
            PopulateInteractCanvas(_playerController);
            // The prompt opens only when there is something to buy: either the dome is below max
            // HP or the field has never had its dome activated.
            if (forceField._currentHitPoints < forceField.maxHitPoints || !forceField.farmField.hasForceFieldActivated)
            {
                interactCanvas.SetActive(true);
            }
        }
    }
    
    /// <summary>
    /// A player who leaves after dark loses the interaction flags at once, but the canvases are left
    /// as the night set them.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.tag.Equals("SlotHit"))
        {
            // The stored player is replaced by whoever leaves, so in co-op the most recent player
            // to exit is the last one recorded.
            _playerController = other.GetComponent<SlotHitObject>().playerController;
            
            _playerController.forceFieldTowerToInteract = null;
            _playerController.thisPlayerCanInteractWithForceFieldTower = false;
            if (GameController.currentTime == (int)TimePeriod.Night) return; //can't stop at night
            PopulateInteractCanvas(_playerController);
            interactCanvas.SetActive(false);
            hpCanvas.SetActive(false);
        }
    }

    /// <summary>
    /// Fills the shared prompt UI. When the dome is active the cost shown is the missing HP (max
    /// 100 and current 70 gives 30); otherwise it is costToActivateForceField. Text turns to
    /// noEnergyColor when the currency is short.
    /// </summary>
    void PopulateInteractCanvas(PlayerController playerController)
    {
        ui_info.player = playerController;
        UI_ResourcesInformation resourcesUI = interactCanvas.GetComponent<UI_ResourcesInformation>();
        if (forceField.farmField.hasForceFieldActivated && forceField.isActive)
        {
            if (forceField._currentHitPoints < forceField.maxHitPoints)
            {
                // This value is also the repair price, so Interact charges exactly what the prompt
                // displays.
                int pointsMissing = (forceField.maxHitPoints - forceField._currentHitPoints);
                resourcesUI.interactionCost.text = pointsMissing.ToString();
                if (GameController.GetCurrencyAmount() >= pointsMissing)
                {
                    resourcesUI.interactionActionText.color = Color.white;
                }
                else
                {
                    resourcesUI.interactionActionText.color = resourcesUI.noEnergyColor;
                }
                resourcesUI.costGO.SetActive(true);
                resourcesUI.interactionActionText.text = GameStrings.GetUIString("ActionRegenerateDomeHp");
            }
            else
            {
                resourcesUI.costGO.SetActive(false);
                resourcesUI.interactionActionText.text = GameStrings.GetUIString("OverDome_Full");
            }
        }
        else
        {
            resourcesUI.interactionCost.text = costToActivateForceField.ToString();
            if (GameController.GetCurrencyAmount() >= costToActivateForceField)
            {
                resourcesUI.interactionActionText.color = Color.white;
                resourcesUI.interactionCost.color = Color.black;
            }
            else
            {
                resourcesUI.interactionActionText.color = resourcesUI.noEnergyColor;
                resourcesUI.interactionCost.color = resourcesUI.noEnergyColor;
            }
            resourcesUI.costGO.SetActive(true);
            resourcesUI.interactionActionText.text = GameStrings.GetUIString("ActionActivateDome");
        }
    }
    

    /// <summary>
    /// Called when the hold finishes. It activates the dome if it is inactive, otherwise repairs it
    /// if HP is not full. When the currency is short, the no-soulstone message goes to the HUD of
    /// whichever player, co-op or main, is stored.
    /// </summary>
    public void Interact()
    {
        if (GameController.currentTime == (int)TimePeriod.Night) return;
        if (!forceField.isActive)
        {
            if (GameController.GetCurrencyAmount() >= costToActivateForceField)
            {
                // Currency is deducted before the dome changes state, and only after the balance
                // check succeeds.
                GameController.UseCurrency(costToActivateForceField);
                forceField.ActivateThisForceField();
                GameController.PlayerDidAnAction(MissionActionType.ActivateDome, _playerController);
                if (_playerController != null)
                {
                    // Refreshes the prompt so that, after activation, it shows the repair or full
                    // state instead of the activation cost.
                    PopulateInteractCanvas(_playerController);
                }
                interactCanvas.SetActive(false);
                if (_playerController != null)
                {
                    _playerController.InstantiatePoof(gameObject.transform.position);
                }
            }
            else
            {
                if (_playerController != null)
                {
                    if (_playerController.isCoopPlayer)
                    {
                        GameController.HUD_Controller_Coop.EnableNoMoreSoulstoneText();
                    }
                    else
                    {
                        GameController.HUD_Controller_Player.EnableNoMoreSoulstoneText();
                    }
                }
            }
        }
        else if(!forceField.IsFullHp())
        {
            int pointsMissing = (forceField.maxHitPoints - forceField._currentHitPoints);
            if (GameController.GetCurrencyAmount() >= pointsMissing)
            {
                GameController.UseCurrency(pointsMissing);
                forceField.RecoverHp();
                if (_playerController != null)
                {
                    PopulateInteractCanvas(_playerController);
                }
                interactCanvas.SetActive(false);
                if (_playerController != null)
                {
                    _playerController.InstantiatePoof(gameObject.transform.position);
                }
            }
            else
            {
                if (_playerController != null)
                {
                    if (_playerController.isCoopPlayer)
                    {
                        GameController.HUD_Controller_Coop.EnableNoMoreSoulstoneText();
                    }
                    else
                    {
                        GameController.HUD_Controller_Player.EnableNoMoreSoulstoneText();
                    }
                }
            }
        }
        
        // Runs after every daytime attempt, successful or not.
        GameController.StartTutorialIfNeeded((int)Tutorials.ActivateForceField);
    }

    public void StartHoldAnimation(PlayerController playerController)
    {
        ui_info.StartHoldAnimation();
        ui_info.player = playerController;
    }
    public void CancelHoldAnimation()
    {
        ui_info.CancelHoldAnimation();
    }
}
