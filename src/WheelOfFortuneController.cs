/*
 * Runs a wheel-of-fortune minigame. Opening it starts a looping spin sound, sets a random start
 * angle and spin speed, and hooks the player's "FishingAction" input to StopSpin. Presses are
 * blocked for the first 1.5 s. FixedUpdate turns the wheel, and once a press sets acelDecay the
 * speed drops by 1 each fixed step until it reaches 0. GiveReward then reads the picker's result,
 * grants tickets and closes the game through the player's HUD 2.5 s later.
 */
using System.Linq;
using UnityEngine;
using TMPro;
using System.Collections;
using Player;
using Random = UnityEngine.Random;
using UnityEngine.InputSystem;

public class WheelOfFortuneController : MonoBehaviour
{
    public AudioSource MyAudioSource;
    public AudioClip wheelSpinSound;
    public AudioClip wheelStopSound;
    public AudioClip winSound;
    public AudioClip loseSound;

    public WheelOfFortunePicker picker;
    public TextMeshProUGUI textReward;
    public GameObject tipGO;
    public GameObject wheel;
    /// <summary>
    /// acelDecay is set by the first accepted press and starts the slowdown. clickedToStop is set
    /// when the wheel has stopped, so later presses do nothing.
    /// </summary>
    public bool acelDecay;
    public bool clickedToStop;

    /// <summary>
    /// Bounds for the starting spin speed in degrees per second. accelWheel holds the current
    /// speed.
    /// </summary>
    public float minAccelWheel = 200;
    public float maxAccelWheel = 300;
    public float accelWheel = -50;
    /// <summary>
    /// While true, FixedUpdate turns the wheel; it is cleared once the slowdown reaches 0.
    /// </summary>
    public bool spin = true;
    bool canClick = true;

    public Player.PlayerController player;

    public CarnivalBoothController carnivalBoothController;

    private PlayerInput _playerInputActions;
    private InputAction _fishingAction;

    void OnEnable()
    {
        tipGO.SetActive(true);
        carnivalBoothController.GetComponent<BoxCollider>().enabled = false;
        carnivalBoothController.ui_info.gameObject.SetActive(false);
        // Presses are ignored for the first 1.5 s after opening.
        StartCoroutine(CanClickDelayStart());
        PlayCarnivalSpinWheel();
        spin = true;
        clickedToStop = false;
        textReward.text = "";
        acelDecay = false;
        // Each opening gets a fresh speed and a random start angle, so the speed alone doesn't fix
        // where the wheel lands.
        accelWheel = Random.Range(minAccelWheel, maxAccelWheel);
        Vector3 newRotation = wheel.transform.eulerAngles;
        newRotation.z = Random.Range(0f, 360f);
        wheel.transform.eulerAngles = newRotation;

        _playerInputActions = player.GetComponent<PlayerInput>();
        // Looked up by name. Without it nothing is subscribed and the wheel can't be stopped.
        _fishingAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("FishingAction"));
        if (_fishingAction != null)
        {
            _fishingAction.performed += StopSpin;
            _fishingAction.Enable();
        }
    }

    public IEnumerator CanClickDelayStart()
    {
        canClick = false;
        yield return new WaitForSeconds(1.5f);
        canClick = true;
    }

    /// <summary>
    /// A 0.3 s lockout after each accepted press.
    /// </summary>
    public IEnumerator CanClickDelay()
    {
        canClick = false;
        yield return new WaitForSeconds(.3f);
        canClick = true;
    }

    private void FixedUpdate()
    {
        if (spin)
        {
            // Start decaying
            if (acelDecay)
            {
                // Speed falls by 1 per fixed step. From 250 at 50 steps per second this takes 250
                // steps, about 5 s, and turns the wheel about 622 more degrees (0.02 × (249 + … +
                // 0)). The check comes before the decrement, so a fractional start such as 250.4
                // ends at -0.6 and the last step turns slightly backward.
                if (accelWheel <= 0)
                {
                    // Stops the spin and marks the wheel stopped before paying out, so GiveReward
                    // runs once. The return skips rotation on this step.
                    spin = false;
                    clickedToStop = true;
                    GiveReward();
                    return;
                }

                accelWheel -= 1;
            }

            // Turns the wheel by speed × delta time degrees around z; inside FixedUpdate, delta
            // time is the fixed step.
            wheel.transform.Rotate(0, 0, accelWheel * Time.deltaTime);
        }
    }

    /// <summary>
    /// The first accepted press hides the tip, switches from the looping spin sound to the stop
    /// sound and starts the slowdown. Later presses only restart the 0.3 s lockout.
    /// </summary>
    public void StopSpin(InputAction.CallbackContext obj)
    {
        if (Time.timeScale <= 0)
        {
            return;
        }

        if (CanClick())
        {
            tipGO.SetActive(false);
            StartCoroutine(CanClickDelay());
            if (!acelDecay && !clickedToStop)
            {
                PlayCarnivalStopWheel();
                acelDecay = true;
            }
        }
    }

    bool CanClick()
    {
        if (Time.timeScale <= 0)
        {
            return false;
        }

        return canClick;
    }

    public void GiveReward()
    {
        // The picker's result decides the prize: -1 loses, 0 wins 3 tickets, and 1 is the
        // 10-ticket jackpot. Any other value gives no text, sound or item, but the game still
        // closes.
        int rarity = picker.isCurrentTouching();
        InventoryItem item;
        switch (rarity)
        {
            case -1:
                PlayLoseGame();
                textReward.text = GameStrings.GetUIString("CarnivalWheelOfFortune_Lose");
                break;
            case 0:
                PlayWinGame();
                textReward.text = GameStrings.GetUIString("CarnivalWheelOfFortune_Win");
                item = GameController.GetCarnivalTicketItem(3);
                // Tickets go to the inventory with a notice on the co-op or main HUD. If AddItem
                // fails, the player instantiates the item instead.
                if (player.inventory.AddItem(item))
                {
                    if (player.isCoopPlayer)
                        GameController.HUD_Controller_Coop.AddItemNotification(item);
                    else
                        GameController.HUD_Controller_Player.AddItemNotification(item);
                }
                else
                {
                    player.InstantiateInventoryItem(item);
                }

                break;
            case 1:
                PlayWinGame();
                textReward.text = GameStrings.GetUIString("CarnivalWheelOfFortune_Jackpot");
                item = GameController.GetCarnivalTicketItem(10);
                if (player.inventory.AddItem(item))
                {
                    if (player.isCoopPlayer)
                        GameController.HUD_Controller_Coop.AddItemNotification(item);
                    else
                        GameController.HUD_Controller_Player.AddItemNotification(item);
                }
                else
                {
                    player.InstantiateInventoryItem(item);
                }

                break;
        }

        StartCoroutine(DelayCloseGame());
    }

    public IEnumerator DelayCloseGame()
    {
        yield return new WaitForSeconds(2.5f);
        CloseGame();
    }

    public void CloseGame()
    {
        if (player.isCoopPlayer)
            GameController.HUD_Controller_Coop.CloseWheelOfFortune();
        else
            GameController.HUD_Controller_Player.CloseWheelOfFortune();
    }

    private void OnDisable()
    {
        carnivalBoothController.GetComponent<BoxCollider>().enabled = true;
        // Clears the looping spin clip from the shared audio source. With the booth collider back
        // on, StopSpin is then unhooked so presses stop reaching the wheel.
        MyAudioSource.loop = false;
        MyAudioSource.clip = null;
        _fishingAction.performed -= StopSpin;
        _fishingAction?.Disable();
    }

    public void PlayCarnivalSpinWheel()
    {
        MyAudioSource.volume = 0.75f;
        MyAudioSource.clip = wheelSpinSound;
        MyAudioSource.loop = true;
        MyAudioSource.Play();
    }

    public void PlayCarnivalStopWheel()
    {
        // With looping off, the spin clip ends after its current pass while the stop one-shot
        // plays.
        MyAudioSource.loop = false;
        MyAudioSource.volume = 0.75f;
        MyAudioSource.PlayOneShot(wheelStopSound);
    }

    public void PlayWinGame()
    {
        MyAudioSource.volume = 1f;
        MyAudioSource.PlayOneShot(winSound);
    }

    public void PlayLoseGame()
    {
        MyAudioSource.volume = 1f;
        MyAudioSource.PlayOneShot(loseSound);
    }
}
