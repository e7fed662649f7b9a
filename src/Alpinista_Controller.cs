/*
 * Runs a dice-climbing carnival minigame. Each roll adds 1 to 6 to a score, slides the climber
 * along gridPositions to the matching slot and tints the score by prize tier. Input arrives
 * through the player's FishingAction and ClaimAction, which OnEnable binds and OnDisable unbinds.
 * Both actions pass through CanClick, whose canClick flag the wait coroutines clear and restore to
 * space out presses. Clicks alternate between rolling and re-arming the dice through the shaking
 * flag. A score from 12 to 25 can be claimed for tickets, going past 25 ends the round as a loss,
 * and either way CloseGame hands closing to the matching HUD controller.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Player;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class Alpinista_Controller : MonoBehaviour
{
    /// <summary>
    /// Cleared by the wait coroutines and by ClaimPrize; CanClick reads it together with the time
    /// scale.
    /// </summary>
    bool canClick = true;
    public AudioSource MyAudioSource;
    public AudioSource AlpinistaAudioSource;
    public AudioClip yetiWalk1Sound;
    public AudioClip yetiWalk2Sound;
    public AudioClip yetiFallSound;
    public AudioClip diceRollCarnival;
    public AudioClip winSound;
    public AudioClip loseSound;

    public Image diceImage;
    public Animator diceAnimator;
    /// <summary>
    /// True when the next click rolls; false while a rolled face is shown, when the next click only
    /// re-arms the dice.
    /// </summary>
    bool shaking = true;
    public Sprite diceSprite_none;
    public Sprite diceSprite_1;
    public Sprite diceSprite_2;
    public Sprite diceSprite_3;
    public Sprite diceSprite_4;
    public Sprite diceSprite_5;
    public Sprite diceSprite_6;

    public TMPro.TextMeshProUGUI textScore;
    public Image imageScore;

    /// <summary>
    /// Slot i holds the climber's spot for score i+1, so entries up to index 24 are read, and index
    /// 24 stands for a score of 25.
    /// </summary>
    public List<Transform> gridPositions;
    public GameObject alpinistaGO;
    public Animator alpinistaAnimator;

    public PlayerController player;
    public CarnivalBoothController carnivalBoothController;

    public Color commonColor;
    public Color uncommonColor;
    public Color rareColor;
    public Color specialColor;
    public Color gameOverColor;

    public Image claimButton;
    public TMPro.TextMeshProUGUI textClaim;

    /// <summary>
    /// Running total of the rolls. At 0 the climber is still at its start spot and has no grid
    /// slot.
    /// </summary>
    int score = 0;
    PlayerInput _playerInputActions;
    InputAction _fishingAction;
    InputAction _claimAction;

    public GameObject arrowRoll;
    public GameObject textRoll;

    /// <summary>
    /// Set by ChangeCanClick. While it is true, FishingAction clicks are ignored, so a press over
    /// the claim button does not also roll.
    /// </summary>
    bool isOverButtonClaim = false;

    /// <summary>
    /// Resets every round. It turns off the booth's own collider and info panel, clears the score
    /// and visuals, puts the climber back at (0, -25) with its animator off, and blocks input for
    /// 1.5 s through WaitToStartClick.
    /// </summary>
    void OnEnable()
    {
        carnivalBoothController.GetComponent<BoxCollider>().enabled = false;
        carnivalBoothController.ui_info.gameObject.SetActive(false);
        isOverButtonClaim = false;

        StartCoroutine(WaitToStartClick());
        shaking = true;
        diceAnimator.SetBool("Shake", true);
        diceImage.sprite = diceSprite_none;
        score = 0;
        textScore.text = score.ToString();
        imageScore.color = Color.white;
        arrowRoll.SetActive(true);
        textRoll.SetActive(true);
        alpinistaAnimator.enabled = false;
        alpinistaGO.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -25);
        alpinistaGO.transform.localRotation = new Quaternion(0, 0, 0, 0);
        claimButton.gameObject.SetActive(false);
        claimButton.color = Color.white;
        _playerInputActions = player.GetComponent<PlayerInput>();
        // Actions are looked up by name on the player's PlayerInput; a missing one stays null and
        // is not bound.
        _fishingAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("FishingAction")); 
        _claimAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("ClaimAction")); 
        if (_fishingAction != null)
        {
            _fishingAction.performed += Clicked;
            _fishingAction.Enable();
        }
        if (_claimAction != null)
        {
            _claimAction.performed += ClaimClicked;
            _claimAction.Enable();
        }
    }

    void ClaimClicked(InputAction.CallbackContext obj)
    {
        if (CanClick())
        {
            ClaimPrize();
        }
    }

    void Clicked(InputAction.CallbackContext obj)
    {
        if (CanClick())
        {
            // No rolling happens while the pointer is over the claim button or once the climber
            // has gone past 25.
            if (isOverButtonClaim || score > 25)
            {
                return;
            }

            if (shaking)
            {
                arrowRoll.SetActive(false);
                textRoll.SetActive(false);
                // Blocks input for 1 s, but StartShakingAgain re-arms the dice only after 1.5 s,
                // so a click between the two takes the else branch below.
                StartCoroutine(WaitToClickAgain());
                PlayCarnivalRollDice();
                claimButton.gameObject.SetActive(false);
                // The upper bound is exclusive for ints, so rnd is 1 to 6.
                int rnd = UnityEngine.Random.Range(1, 7);
                shaking = false;
                diceAnimator.SetBool("Shake", false);
                switch (rnd)
                {
                    case 1:
                        diceImage.sprite = diceSprite_1;
                        break;
                    case 2:
                        diceImage.sprite = diceSprite_2;
                        break;
                    case 3:
                        diceImage.sprite = diceSprite_3;
                        break;
                    case 4:
                        diceImage.sprite = diceSprite_4;
                        break;
                    case 5:
                        diceImage.sprite = diceSprite_5;
                        break;
                    case 6:
                        diceImage.sprite = diceSprite_6;
                        break;
                }

                // Movement is horizontal at a fixed y of 17.5. On the first roll the start x is
                // the climber's current x; otherwise it is the slot of the current score.
                Vector3 ogPosition = new Vector3(alpinistaGO.transform.localPosition.x, 17.5f, 0);
                Vector3 target = Vector3.zero;
                if (score == 0)
                {
                    ogPosition = new Vector3(alpinistaGO.transform.localPosition.x, 17.5f, 0);
                }
                else
                {
                    ogPosition = new Vector3(gridPositions[score-1].localPosition.x, 17.5f, 0);
                }

                // Example: score 23 and a roll of 5 gives 28, so the climber goes to the last slot
                // (gridPositions[24]) and the loss sequence starts. Score 10 and a roll of 4 moves
                // from slot 9 to slot 13.
                if (score + rnd > 25)
                {
                    target = new Vector3(gridPositions[24].localPosition.x, 17.5f, 0);
                    StartCoroutine(EndGameOver());
                }
                else
                {
                    target = new Vector3(gridPositions[score-1 + rnd].localPosition.x, 17.5f, 0);
                    StartCoroutine(StartShakingAgain());
                }

                // Tweeng is given a 1.5 s duration and this callback, which writes each
                // interpolated point to the climber's local position.
                System.Action<Vector3> progress = vec => alpinistaGO.transform.localPosition = vec;
                StartCoroutine(Extns.Tweeng(1.5f, progress, ogPosition, target));
                PlayCarnivalYetiWalk();
                // The score changes only after both slots were chosen from its old value.
                score += rnd;

                // Tier colours are 12-17 common, 18-21 uncommon, 22-24 rare, exactly 25 special,
                // and over 25 game over. Below 12 the colour stays as it was, which is white after
                // OnEnable.
                if (score > 25)
                {
                    imageScore.color = gameOverColor;
                }
                else if (score >= 12 && score < 18)
                {
                    imageScore.color = commonColor;
                }
                else if (score >= 18 && score < 22)
                {
                    imageScore.color = uncommonColor;
                }
                else if (score >= 22 && score < 25)
                {
                    imageScore.color = rareColor;
                }
                else if (score == 25)
                {
                    imageScore.color = specialColor;
                }

                textScore.text = score.ToString();
            }
            else
            {
                // A click while a face is shown only re-arms the dice; it neither rolls nor moves
                // the climber.
                StartCoroutine(WaitToClickAgain());
                shaking = true;
                diceAnimator.SetBool("Shake", true);
                diceImage.sprite = diceSprite_none;
            }
        }
    }

    /// <summary>
    /// Waits out the 1.5 s walk, hides the claim button and plays the fall and lose sounds.
    /// WaitToGameOver then plays the fall animation and closes the game.
    /// </summary>
    public IEnumerator EndGameOver()
    {
        yield return new WaitForSeconds(1.5f);
        claimButton.gameObject.SetActive(false);
        claimButton.color = Color.white;
        PlayCarnivalYetiFall();
        PlayLoseGame();
        StartCoroutine(WaitToGameOver());
    }

    /// <summary>
    /// After the 1.5 s walk, shows the roll prompt again. For a claimable score it also shows the
    /// claim button in the tier colour, with the ticket count (1, 3, 5 or 10) filled into the [X]
    /// placeholder.
    /// </summary>
    public IEnumerator StartShakingAgain()
    {
        yield return new WaitForSeconds(1.5f);
        arrowRoll.SetActive(true);
        textRoll.SetActive(true);

        if (score >= 12 && score < 18)
        {
            claimButton.gameObject.SetActive(true);
            claimButton.color = commonColor;
            textClaim.text = GameStrings.GetUIString("CarnivalAlpinista_OneTicket");
        }
        else if (score >= 18 && score < 22)
        {
            claimButton.gameObject.SetActive(true);
            claimButton.color = uncommonColor;
            textClaim.text = GameStrings.GetUIString("CarnivalAlpinista_ManyTickets").Replace("[X]", 3.ToString());
        }
        else if (score >= 22 && score < 25)
        {
            claimButton.gameObject.SetActive(true);
            claimButton.color = rareColor;
            textClaim.text = GameStrings.GetUIString("CarnivalAlpinista_ManyTickets").Replace("[X]", 5.ToString());
        }
        else if (score == 25)
        {
            claimButton.gameObject.SetActive(true);
            claimButton.color = specialColor;
            textClaim.text = GameStrings.GetUIString("CarnivalAlpinista_ManyTickets").Replace("[X]", 10.ToString());
        }

        shaking = true;
        diceAnimator.SetBool("Shake", true);
        diceImage.sprite = diceSprite_none;
    }

    /// <summary>
    /// Blocks input for the first 1.5 s after the game opens.
    /// </summary>
    public IEnumerator WaitToStartClick()
    {
        canClick = false;
        yield return new WaitForSeconds(1.5f);
        canClick = true;
    }
    
    public IEnumerator WaitToClickAgain()
    {
        canClick = false;
        yield return new WaitForSeconds(1f);
        canClick = true;
    }
    /// <summary>
    /// Enabling the climber's Animator plays its fall; the game closes 2 s later.
    /// </summary>
    public IEnumerator WaitToGameOver()
    {
        alpinistaAnimator.enabled = true;

        yield return new WaitForSeconds(2f);
        CloseGame();
    }

    /// <summary>
    /// Stores the flag in isOverButtonClaim, which Clicked reads; canClick is left unchanged.
    /// </summary>
    public void ChangeCanClick(bool click)
    {
        isOverButtonClaim = click;
    }

    /// <summary>
    /// Pays out only for a score of 12 to 25 while input is allowed. It then clears canClick, so
    /// CanClick rejects later presses unless a running wait coroutine restores the flag.
    /// </summary>
    public void ClaimPrize()
    {
        if (score < 12)
        {
            return;
        }
        if (score > 25)
        {
            return;
        }
        if (!CanClick())
        {
            return;
        }

        canClick = false;
        // Each tier requests a ticket item with its count (1, 3, 5 or 10). If the inventory does
        // not take the item, player.InstantiateInventoryItem gets it instead; otherwise the coop
        // or main HUD shows a notification.
        if (score >= 12 && score < 18)
        {
            var item = GameController.GetCarnivalTicketItem(1);
            if (player.inventory.AddItem(item, false))
            {
                if (player.isCoopPlayer)
                {
                    GameController.HUD_Controller_Coop.AddItemNotification(item);
                }
                else
                {
                    GameController.HUD_Controller_Player.AddItemNotification(item);
                }
            }
            else
            {
                player.InstantiateInventoryItem(item);
            }
        }
        else if (score >= 18 && score < 22)
        {
            var item = GameController.GetCarnivalTicketItem(3);
            if (player.inventory.AddItem(item, false))
            {
                if (player.isCoopPlayer)
                {
                    GameController.HUD_Controller_Coop.AddItemNotification(item);
                }
                else
                {
                    GameController.HUD_Controller_Player.AddItemNotification(item);
                }
            }
            else
            {
                player.InstantiateInventoryItem(item);
            }
        }
        else if (score >= 22 && score < 25)
        {
            var item = GameController.GetCarnivalTicketItem(5);
            if (player.inventory.AddItem(item, false))
            {
                if (player.isCoopPlayer)
                {
                    GameController.HUD_Controller_Coop.AddItemNotification(item);
                }
                else
                {
                    GameController.HUD_Controller_Player.AddItemNotification(item);
                }
            }
            else
            {
                player.InstantiateInventoryItem(item);
            }
        }
        else if (score == 25)
        {
            var item = GameController.GetCarnivalTicketItem(10);
            if (player.inventory.AddItem(item, false))
            {
                if (player.isCoopPlayer)
                {
                    GameController.HUD_Controller_Coop.AddItemNotification(item);
                }
                else
                {
                    GameController.HUD_Controller_Player.AddItemNotification(item);
                }
            }
            else
            {
                player.InstantiateInventoryItem(item);
            }
        }

        // The win sound plays, the game closes after 1.5 s, and the claim button is hidden at
        // once.
        PlayWinGame();
        StartCoroutine(WaitToCloseGame());
        claimButton.gameObject.SetActive(false);
    }

    public IEnumerator WaitToCloseGame()
    {
        yield return new WaitForSeconds(1.5f);
        CloseGame();
    }
    /// <summary>
    /// The player's isCoopPlayer flag decides which HUD controller is told to close the minigame.
    /// </summary>
    public void CloseGame()
    {
        if (player.isCoopPlayer)
        {
            GameController.HUD_Controller_Coop.CloseAlpinista();
        }
        else
        {
            GameController.HUD_Controller_Player.CloseAlpinista();
        }
    }

    /// <summary>
    /// Gives the booth its collider back and unbinds both handlers, so a closed game stops reacting
    /// to these actions.
    /// </summary>
    void OnDisable()
    {
        carnivalBoothController.GetComponent<BoxCollider>().enabled = true;

        _fishingAction.performed -= Clicked;
        _fishingAction?.Disable();
        _claimAction.performed -= ClaimClicked;
        _claimAction.Disable();
    }

    /// <summary>
    /// Any click is refused while the time scale is 0, whatever canClick holds.
    /// </summary>
    bool CanClick()
    {
        if (Time.timeScale == 0f)
        {
            return false;
        }

        return canClick;
    }

    #region Sounds

    /// <summary>
    /// Random.Range(0, 2) is 0 or 1, which picks one of the two walk clips, played at three-quarter
    /// volume.
    /// </summary>
    public void PlayCarnivalYetiWalk()
    {
        AlpinistaAudioSource.volume = .75f;
        if (Random.Range(0, 2) == 0)
        {
            AlpinistaAudioSource.PlayOneShot(yetiWalk1Sound);
        }
        else
        {
            AlpinistaAudioSource.PlayOneShot(yetiWalk2Sound);
        }
    }

    public void PlayCarnivalYetiFall()
    {
        AlpinistaAudioSource.volume = 1f;
        AlpinistaAudioSource.PlayOneShot(yetiFallSound);
    }

    /// <summary>
    /// Each sound method sets the volume on the shared source before its one-shot.
    /// </summary>
    public void PlayCarnivalRollDice()
    {
        MyAudioSource.volume = .5f;
        MyAudioSource.PlayOneShot(diceRollCarnival);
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

    #endregion
}
