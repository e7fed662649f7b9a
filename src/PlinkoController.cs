/*
 * Runs a plinko minigame. Opening it resets the ball, shows a drop tip and hooks the player's
 * "FishingAction" input to Clicked, which drops the ball once per opening. GetReward takes a
 * rarity from 0 to 3 and plays a sound. It then grants 0, 3, 5 or 10 carnival tickets and closes
 * the game through the player's HUD 2.5 s later.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using Player;
using UnityEngine;
using UnityEngine.InputSystem;
using Random = UnityEngine.Random;

public class PlinkoController : MonoBehaviour
{
    public AudioSource MyAudioSource;
    public AudioClip ballFallSound;
    public AudioClip winSound;
    public AudioClip loseSound;

    public PlayerController player;
    [SerializeField] public BallPlinko ball;
    public GameObject tipDrop;

    public CarnivalBoothController carnivalBoothController;
    /// <summary>
    /// canClick allows a single drop per opening and is reset only in OnEnable. receivedReward lets
    /// GetReward act once per opening.
    /// </summary>
    bool canClick = true;
    bool receivedReward = false;

    private PlayerInput _playerInputActions;
    private InputAction _fishingAction;

    void OnEnable()
    {
        tipDrop.SetActive(true);
        // The booth's collider and info panel stay off while playing; OnDisable re-enables the
        // collider.
        carnivalBoothController.GetComponent<BoxCollider>().enabled = false;
        carnivalBoothController.ui_info.gameObject.SetActive(false);
        canClick = true;
        receivedReward = false;
        // The ball is reset each time the game opens, before input is hooked up.
        ball.Reset();

        _playerInputActions = player.GetComponent<PlayerInput>();
        // Looked up by name. If it is missing, nothing is subscribed and the ball can't be
        // dropped.
        _fishingAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("FishingAction"));
        if (_fishingAction != null)
        {
            _fishingAction.performed += Clicked;
            _fishingAction.Enable();
        }
    }

    private void Clicked(InputAction.CallbackContext obj)
    {
        if (CanClick())
        {
            // Hides the tip, plays the drop sound, releases the ball and then locks further clicks
            // until the next opening.
            tipDrop.SetActive(false);
            PlayBallFall();
            ball.Clicked();
            canClick = false;
        }
    }

    /// <summary>
    /// Clicks are refused while timeScale is 0 or less.
    /// </summary>
    bool CanClick()
    {
        if (Time.timeScale <= 0)
        {
            return false;
        }

        return canClick;
    }

    public void GetReward(int rarity)
    {
        // Only the first report pays out; later calls are ignored.
        if (receivedReward)
            return;

        receivedReward = true;
        InventoryItem item;
        // Rarity 0 plays the lose sound and gives nothing, while 1, 2 and 3 give 3, 5 and 10
        // tickets. Any other value gives no sound or item but still marks the reward taken and
        // closes the game.
        switch (rarity)
        {
            case 0:
                Debug.Log("No Prize");
                PlayLoseGame();
                break;
            case 1:
                Debug.Log("Common Prize");
                PlayWinGame();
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
            case 2:
                Debug.Log("Uncommon Prize");
                PlayWinGame();
                item = GameController.GetCarnivalTicketItem(5);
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
            case 3:
                Debug.Log("Rare Prize");
                PlayWinGame();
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

        StartCoroutine(DelayClose());
    }

    /// <summary>
    /// Waits 2.5 s so the result sound plays before the minigame closes.
    /// </summary>
    public IEnumerator DelayClose()
    {
        yield return new WaitForSeconds(2.5f);
        CloseGame();
    }

    public void CloseGame()
    {
        if (player.isCoopPlayer)
            GameController.HUD_Controller_Coop.ClosePlinko();
        else
            GameController.HUD_Controller_Player.ClosePlinko();
    }

    private void OnDisable()
    {
        carnivalBoothController.GetComponent<BoxCollider>().enabled = true;
        // Unhooks Clicked, after the booth collider has been re-enabled, so presses stop reaching
        // the board.
        _fishingAction.performed -= Clicked;
        _fishingAction?.Disable();
    }

    public void PlayBallFall()
    {
        MyAudioSource.volume = 1f;
        MyAudioSource.PlayOneShot(ballFallSound);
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
