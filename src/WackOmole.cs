/*
 * Runs a timed whack-a-mole minigame for one player. Enabling the component resets its state and
 * runs a countdown coroutine. After a short delay it binds input actions, found by name on the
 * player's PlayerInput; disabling the component unbinds them and restores the booth collider and
 * the cursor. During play, a chain of coroutines raises one random slot at a time, and each rise
 * schedules the next; a hit or a miss stops the current rise and changes the score. Update counts
 * down gameTime, and when it runs out a single end coroutine judges the score, grants tickets on a
 * win and closes the game through a HUD controller.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using TMPro;
using Player;

public class WackOmole : MonoBehaviour
{
    //Audios
    public AudioSource MyAudioSource;
    public AudioSource HammerAudioSource;
    public AudioClip smash1Sound;
    public AudioClip smash2Sound;
    public AudioClip smash3Sound;
    public AudioClip hammer1Sound;
    public AudioClip hammer2Sound;
    public AudioClip hammer3Sound;
    public AudioClip wackoRiseSound;
    public AudioClip countdownSound;
    public AudioClip winSound;
    public AudioClip loseSound;

    /// <summary>
    /// RiseNewSlot indexes this list with Random.Range(0, 8), which yields 0 to 7, so it needs at
    /// least eight animators. Each animator needs "Grow" and "Hit" bool parameters and an
    /// AudioSource on the same object.
    /// </summary>
    public List<Animator> slots;
    /// <summary>
    /// Index of the slot that is up now; hit and miss handling acts on this slot, so it must match
    /// what the last RiseNewSlot chose.
    /// </summary>
    private int slotToOpen;
    /// <summary>
    /// Bounds in seconds for how long a slot stays up; Random.Range with floats can return either
    /// bound.
    /// </summary>
    public float minTime = 1.5f;
    public float maxTime = 2.5f;
    private float timeToBeUp;
    /// <summary>
    /// Handle of the latest SlotRise coroutine, kept so a hit or miss can stop it before it lowers
    /// its slot and chains its own next rise.
    /// </summary>
    private Coroutine coroutine;

    /// <summary>
    /// Seconds elapsed since play began; Update adds Time.deltaTime and ends the game once this
    /// reaches gameTime.
    /// </summary>
    private float timeToEnd;
    /// <summary>
    /// OnEnable resets this to 15, so any inspector value is overwritten each time the minigame
    /// opens.
    /// </summary>
    public float gameTime = 15;
    public bool slotHit = false;
    private bool gameEnded = false;
    private bool gameStarted = false;
    /// <summary>
    /// Guards ShowEndPopup so that Update, which sees timeToEnd &gt;= gameTime on every frame after
    /// the end, starts it only once.
    /// </summary>
    private bool showedEndPopup = false;
    /// <summary>
    /// Stays false through the countdown, so every handler ignores input before "Go".
    /// </summary>
    public bool canClick = true;
    private int score = 0;

    public TextMeshProUGUI scoreText;
    public TextMeshProUGUI timerText;
    public GameObject popUpEnd;
    public TextMeshProUGUI popUpEndText;
    public Player.PlayerController player;

    public Hammer_WackOmole hammer;
    public GameObject hammer_target;
    public Transform numberHammerContainer;

    public GameObject minusOnePFB;
    public GameObject plusOnePFB;

    public GameObject countdownWindow;
    public GameObject tipWindow;
    public TextMeshProUGUI countdownText;

    //The positions of the buttons for keyboard input
    Vector3 leftLeftPosition = new Vector3(-432, -153, 0);
    Vector3 leftUpPosition = new Vector3(-178, 60, 0);
    Vector3 leftRightPosition = new Vector3(-140, -150, 0);
    Vector3 leftDownPosition = new Vector3(-178, -360, 0);
    Vector3 rightLeftPosition = new Vector3(180, -150, 0);
    Vector3 rightUpPosition = new Vector3(210, 70, 0);
    Vector3 rightRightPosition = new Vector3(450, -135, 0);
    Vector3 rightDownPosition = new Vector3(215, -340, 0);

    public CarnivalBoothController carnivalBoothController;

    /// <summary>
    /// Cached in SetControllers. The actions below stay null if the player's action asset lacks a
    /// matching name, and every bind and unbind checks for that.
    /// </summary>
    private PlayerInput _playerInputActions;
    private InputAction _wackomole_Mouse;
    private InputAction _wackomole_LeftLeft;
    private InputAction _wackomole_LeftUp;
    private InputAction _wackomole_LeftRight;
    private InputAction _wackomole_LeftDown;
    private InputAction _wackomole_RightLeft;
    private InputAction _wackomole_RightUp;
    private InputAction _wackomole_RightRight;
    private InputAction _wackomole_RightDown;

    void OnEnable()
    {
        // The booth collider stays off while the minigame is open; OnDisable turns it back on.
        carnivalBoothController.GetComponent<BoxCollider>().enabled = false;

        //When opening the minigame, hides the interaction button
        carnivalBoothController.ui_info.gameObject.SetActive(false);

        //Hides mouse cursor
        if (!player.isCoopPlayer && !GameController.IsThisPlayerPlayingWithGamepad(player))
        {
            Cursor.visible = false;
        }

        hammer_target.SetActive(false);
               
        // Every run starts from the same state, since the component may be enabled many times.
        gameTime = 15;
        canClick = false;
        timeToEnd = 0;
        score = 0;
        slotHit = false;
        gameEnded = false;
        gameStarted = false;
        showedEndPopup = false;
        popUpEnd.SetActive(false);        
        popUpEndText.color = Color.black;

        countdownWindow.SetActive(false);
        tipWindow.SetActive(false);

        // canClick stays false until StartCountdown finishes, about 6.5 seconds later (3 + 1 + 1 +
        // 1 + 0.5).
        StartCoroutine(StartCountdown());
        
        // SetControllers is called by name through Invoke, so the input handlers are bound 0.1
        // seconds after enabling.
        Invoke("SetControllers", 0.1f);
    }

    public IEnumerator StartCountdown()
    {
        // Shows the full time before play starts, e.g. 15 - 0 gives "15.00"; Update later switches
        // to one decimal.
        timerText.text = (gameTime - timeToEnd).ToString("0.00");
        scoreText.text = score.ToString();

        countdownText.text = GameStrings.GetUIString("CarnivalWackomole_Ready");
        countdownWindow.SetActive(true);
        tipWindow.SetActive(true);
        yield return new WaitForSeconds(3f);
        // The countdown sound starts as "3" appears, after the 3-second ready screen.
        PlayCountdown();

        countdownText.text = "3";
        yield return new WaitForSeconds(1f);
        countdownText.text = "2";
        yield return new WaitForSeconds(1f);
        countdownText.text = "1";
        yield return new WaitForSeconds(1f);
        countdownText.text = GameStrings.GetUIString("CarnivalWackomole_Go");

        yield return new WaitForSeconds(0.5f);
        countdownWindow.SetActive(false);
        tipWindow.SetActive(false);
        canClick = true;

        // gameStarted lets Update begin counting timeToEnd. The first RiseNewSlot starts the chain
        // of slot coroutines, which keeps going until gameEnded.
        gameStarted = true;
        hammer_target.SetActive(true);

        RiseNewSlot();
    }


    /// <summary>
    /// Looks up each action by exact name with FirstOrDefault, subscribes the matching handler to
    /// performed and enables the action; OnDisable undoes each pair.
    /// </summary>
    void SetControllers()
    {
        _playerInputActions = player.GetComponent<PlayerInput>();

        //Mouse click
        _wackomole_Mouse = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Wackomole_MouseClick"));

        //Hammer pressed
        _wackomole_LeftLeft = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Wackomole_LeftLeft"));
        _wackomole_LeftUp = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Wackomole_LeftUp"));
        _wackomole_LeftRight = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Wackomole_LeftRight"));
        _wackomole_LeftDown = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Wackomole_LeftDown"));
        _wackomole_RightLeft = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Wackomole_RightLeft"));
        _wackomole_RightUp = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Wackomole_RightUp"));
        _wackomole_RightRight = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Wackomole_RightRight"));
        _wackomole_RightDown = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Wackomole_RightDown"));
        
        if (_wackomole_Mouse != null) { _wackomole_Mouse.performed += MouseClick; _wackomole_Mouse.Enable(); }

        if (_wackomole_LeftLeft != null) { _wackomole_LeftLeft.performed += LeftLeft; _wackomole_LeftLeft.Enable(); }
        if (_wackomole_LeftUp != null) { _wackomole_LeftUp.performed += LeftUp; _wackomole_LeftUp.Enable(); }
        if (_wackomole_LeftRight != null) { _wackomole_LeftRight.performed += LeftRight; _wackomole_LeftRight.Enable(); }
        if (_wackomole_LeftDown != null) { _wackomole_LeftDown.performed += LeftDown; _wackomole_LeftDown.Enable(); }
        if (_wackomole_RightLeft != null) { _wackomole_RightLeft.performed += RightLeft; _wackomole_RightLeft.Enable(); }
        if (_wackomole_RightUp != null) { _wackomole_RightUp.performed += RightUp; _wackomole_RightUp.Enable(); }
        if (_wackomole_RightRight != null) { _wackomole_RightRight.performed += RightRight; _wackomole_RightRight.Enable(); }
        if (_wackomole_RightDown != null) { _wackomole_RightDown.performed += RightDown; _wackomole_RightDown.Enable(); }
    }


    /// <summary>
    /// Ignored for gamepad players. Unlike the direction handlers, it swings without moving the
    /// hammer first.
    /// </summary>
    void MouseClick(InputAction.CallbackContext obj)
    {
        if (GameController.IsThisPlayerPlayingWithGamepad(player))
        {
            return;
        }

        if (CanClick() && !gameEnded)
        {
            StartCoroutine(hammer.Click());
        }
    }

    /// <summary>
    /// One of eight direction handlers. Each snaps the hammer to a fixed local position over one
    /// slot and swings, but only if input is allowed and the game has not ended.
    /// </summary>
    void LeftLeft(InputAction.CallbackContext obj)
    {
        if (CanClick() && !gameEnded)
        {
            hammer.transform.localPosition = leftLeftPosition;
            StartCoroutine(hammer.Click());
        }
    }

    void LeftUp(InputAction.CallbackContext obj)
    {
        if (CanClick() && !gameEnded)
        {
            hammer.transform.localPosition = leftUpPosition;
            StartCoroutine(hammer.Click());
        }
    }

    void LeftRight(InputAction.CallbackContext obj)
    {
        if (CanClick() && !gameEnded)
        {
            hammer.transform.localPosition = leftRightPosition;
            StartCoroutine(hammer.Click());
        }
    }

    void LeftDown(InputAction.CallbackContext obj)
    {
        if (CanClick() && !gameEnded)
        {
            hammer.transform.localPosition = leftDownPosition;
            StartCoroutine(hammer.Click());
        }
    }

    void RightLeft(InputAction.CallbackContext obj)
    {
        if (CanClick() && !gameEnded)
        {
            hammer.transform.localPosition = rightLeftPosition;
            StartCoroutine(hammer.Click());
        }
    }

    void RightUp(InputAction.CallbackContext obj)
    {
        if (CanClick() && !gameEnded)
        {
            hammer.transform.localPosition = rightUpPosition;
            StartCoroutine(hammer.Click());
        }
    }

    void RightRight(InputAction.CallbackContext obj)
    {
        if (CanClick() && !gameEnded)
        {
            hammer.transform.localPosition = rightRightPosition;
            StartCoroutine(hammer.Click());
        }
    }

    void RightDown(InputAction.CallbackContext obj)
    {
        if (CanClick() && !gameEnded)
        {
            hammer.transform.localPosition = rightDownPosition;
            StartCoroutine(hammer.Click());
        }
    }

    /// <summary>
    /// Refuses input while Time.timeScale is 0, and also whenever canClick is false.
    /// </summary>
    bool CanClick()
    {
        if (Time.timeScale == 0)
        {
            return false;
        }

        return canClick;
    }

    /// <summary>
    /// Picks a slot index from 0 to 7 and an up time between minTime and maxTime, then stores the
    /// new SlotRise handle so a later hit or miss can stop it. The same slot can be picked twice in
    /// a row.
    /// </summary>
    public void RiseNewSlot()
    {
        slotToOpen = Random.Range(0, 8);
        timeToBeUp = Random.Range(minTime, maxTime);

        coroutine = StartCoroutine(SlotRise(slots[slotToOpen]));
    }

    /// <summary>
    /// Raises the slot, plays the rise sound 0.15 s in, and lowers the slot once timeToBeUp has
    /// passed in total. For example, a timeToBeUp of 2.0 lowers it at 2.0 s and raises the next
    /// slot at 2.1 s.
    /// </summary>
    public IEnumerator SlotRise(Animator animator)
    {
        animator.SetBool("Grow", true);

        yield return new WaitForSeconds(0.15f);
        PlayWackoRise(animator.GetComponent<AudioSource>());

        yield return new WaitForSeconds(timeToBeUp - 0.15f);
        animator.SetBool("Grow", false);

        yield return new WaitForSeconds(0.1f);

        // Each link of the chain schedules the next rise only while the game runs, so the chain
        // stops by itself once the timer ends.
        if (!gameEnded)
        {
            RiseNewSlot();
        }
    }

    /// <summary>
    /// Plays the hit animation and sound, then after 0.1 s clears both bools and raises the next
    /// slot.
    /// </summary>
    public IEnumerator SlotHit(Animator animator)
    {
        animator.SetBool("Hit", true);
        PlayWackoHit(animator.GetComponent<AudioSource>());
        yield return new WaitForSeconds(0.1f);

        animator.SetBool("Grow", false);
        animator.SetBool("Hit", false);

        if (!gameEnded)
        {
            RiseNewSlot();
        }
    }

    /// <summary>
    /// Lowers the current slot at once and raises another after 0.1 s.
    /// </summary>
    public IEnumerator NothingHit(Animator animator)
    {
        animator.SetBool("Grow", false);

        yield return new WaitForSeconds(0.1f);

        if (!gameEnded)
        {
            RiseNewSlot();
        }
    }


    /// <summary>
    /// The pending SlotRise is stopped first so that only one chain stays alive. Without this, it
    /// would also lower its slot and call RiseNewSlot, and two chains would raise slots. The hit
    /// then scores +1.
    /// </summary>
    public void HammerHitSlot()
    {
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
        }
        StartCoroutine(SlotHit(slots[slotToOpen]));
        slotHit = true;
        IncreaseScore();
    }

    /// <summary>
    /// Same order of steps as HammerHitSlot, but the slot drops without a hit animation and the
    /// score goes down by one.
    /// </summary>
    public void HammerHitNothing()
    {
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
        }
        StartCoroutine(NothingHit(slots[slotToOpen]));
        DecreaseScore();
    }

    /// <summary>
    /// Removes a +1 or -1 popup two seconds after it is spawned.
    /// </summary>
    private IEnumerator DestroyPopupThirst(GameObject go)
    {
        yield return new WaitForSeconds(2f);
        Destroy(go);
    }

    public void IncreaseScore()
    {
        score++;

        // The popup is parented to numberHammerContainer and placed at its local origin.
        GameObject popUp = Instantiate(plusOnePFB, numberHammerContainer);
        popUp.transform.localPosition = Vector3.zero;
        StartCoroutine(DestroyPopupThirst(popUp));

        UpdateScore();
    }

    public void DecreaseScore()
    {
        // The score never goes below zero; a miss at 0 still shows the -1 popup.
        if (score > 0)
        {
            score--;
        }

        GameObject popUp = Instantiate(minusOnePFB, numberHammerContainer);
        popUp.transform.localPosition = Vector3.zero;
        StartCoroutine(DestroyPopupThirst(popUp));

        UpdateScore();
    }

    public void UpdateScore()
    {
        scoreText.text = score.ToString();
    }

    void Update()
    {
        // Time is counted only between the start of play and the end; the expiry check below runs
        // on every frame and is what sets gameEnded.
        if (gameStarted && !gameEnded)
        {
            timeToEnd += Time.deltaTime;
            timerText.text = (gameTime - timeToEnd).ToString("0.0");
        }

        if (timeToEnd >= gameTime)
        {
            // Writes "0.0" so the display does not show an overshoot as a small negative value
            // such as -0.01.
            timerText.text = "0.0";
            gameEnded = true;
            if (!showedEndPopup)
            {
                showedEndPopup = true;
                StartCoroutine(ShowEndPopup());
            }
        }
    }


    public IEnumerator ShowEndPopup()
    {
        // The hammer target is hidden before the result appears.
        hammer_target.SetActive(false);

        yield return new WaitForSeconds(0.2f);

        countdownWindow.SetActive(true);
        tipWindow.SetActive(false);
        // A score of eight or more wins. Because misses subtract, 10 hits and 3 misses score 7 and
        // lose.
        if (score >= 8)
        {
            PlayWinGame();
            countdownText.text = GameStrings.GetUIString("CarnivalWackomole_Win");

            //Add +5 tickets
            InventoryItem ticket = GameController.GetCarnivalTicketItem(5);
            // If the inventory refuses the tickets, they go to player.InstantiateInventoryItem and
            // no notification is shown. Otherwise the notification goes to the coop HUD or the
            // player HUD, matching the player type.
            if (player.inventory.AddItem(ticket, false))
            {
                if (player.isCoopPlayer)
                {
                    GameController.HUD_Controller_Coop.AddItemNotification(ticket);
                }
                else
                {
                    GameController.HUD_Controller_Player.AddItemNotification(ticket);
                }
            }
            else
            {
                player.InstantiateInventoryItem(ticket);
            }
        }
        else
        {
            PlayLoseGame();
            countdownText.text = GameStrings.GetUIString("CarnivalWackomole_Lose");
        }

        // The result stays on screen for three seconds before CloseGame runs.
        yield return new WaitForSeconds(3f);

        //Closes the minigame automatically
        CloseGame();
    }

    /// <summary>
    /// Closing goes through whichever HUD controller matches the player type, not through this
    /// object.
    /// </summary>
    public void CloseGame()
    {
        if (player.isCoopPlayer)
        {
            GameController.HUD_Controller_Coop.CloseWackomole();
        }
        else
        {
            GameController.HUD_Controller_Player.CloseWackomole();
        }
    }

    void OnDisable()
    {
        // Restores what OnEnable changed: the booth collider, and the cursor under the same
        // condition that hid it.
        carnivalBoothController.GetComponent<BoxCollider>().enabled = true;
        //Shows mouse cursor
        if (!player.isCoopPlayer && !GameController.IsThisPlayerPlayingWithGamepad(player))
        {
            Cursor.visible = true;
        }
        
        // Unsubscribing here pairs with SetControllers, so enabling the component again does not
        // add duplicate handlers.
        if (_wackomole_Mouse != null) { _wackomole_Mouse.performed -= MouseClick; _wackomole_Mouse.Disable(); }

        if (_wackomole_LeftLeft != null) { _wackomole_LeftLeft.performed -= LeftLeft; _wackomole_LeftLeft.Disable(); }
        if (_wackomole_LeftUp != null) { _wackomole_LeftUp.performed -= LeftUp; _wackomole_LeftUp.Disable(); }
        if (_wackomole_LeftRight != null) { _wackomole_LeftRight.performed -= LeftRight; _wackomole_LeftRight.Disable(); }
        if (_wackomole_LeftDown != null) { _wackomole_LeftDown.performed -= LeftDown; _wackomole_LeftDown.Disable(); }
        if (_wackomole_RightLeft != null) { _wackomole_RightLeft.performed -= RightLeft; _wackomole_RightLeft.Disable(); }
        if (_wackomole_RightUp != null) { _wackomole_RightUp.performed -= RightUp; _wackomole_RightUp.Disable(); }
        if (_wackomole_RightRight != null) { _wackomole_RightRight.performed -= RightRight; _wackomole_RightRight.Disable(); }
        if (_wackomole_RightDown != null) { _wackomole_RightDown.performed -= RightDown; _wackomole_RightDown.Disable(); }
    }

    public void PlayWinGame()
    {
        // The win and lose sounds play at full volume on the shared source; the countdown plays at
        // 0.75.
        MyAudioSource.volume = 1f;
        MyAudioSource.PlayOneShot(winSound);
    }

    public void PlayLoseGame()
    {
        MyAudioSource.volume = 1f;
        MyAudioSource.PlayOneShot(loseSound);
    }

    public void PlayCountdown()
    {
        MyAudioSource.volume = 0.75f;
        MyAudioSource.PlayOneShot(countdownSound);
    }

    public void PlayWackoRise(AudioSource audioSourceSlot)
    {
        // The rise sound plays on the slot's own AudioSource at half volume.
        audioSourceSlot.volume = 0.5f;
        audioSourceSlot.PlayOneShot(wackoRiseSound);
    }

    public void PlayWackoHit(AudioSource audioSourceSlot)
    {
        // Sets the slot source's volume. It then picks one of three smash clips with equal chance,
        // since Random.Range(0, 3) returns 0, 1 or 2, and plays it on MyAudioSource.
        audioSourceSlot.volume = 0.75f;

        int randomSound = Random.Range(0, 3);

        switch (randomSound)
        {
            case 0:
                MyAudioSource.PlayOneShot(smash1Sound);
                break;
            case 1:
                MyAudioSource.PlayOneShot(smash2Sound);
                break;
            case 2:
                MyAudioSource.PlayOneShot(smash3Sound);
                break;
            default:
                MyAudioSource.PlayOneShot(smash1Sound);
                break;
        }
    }

    public void PlayHammerSwing()
    {
        // Sets HammerAudioSource's volume, then makes the same three-way random choice as
        // PlayWackoHit for the swing clips and plays the chosen clip on MyAudioSource.
        HammerAudioSource.volume = 0.75f;

        int randomSound = Random.Range(0, 3);

        switch (randomSound)
        {
            case 0:
                MyAudioSource.PlayOneShot(hammer1Sound);
                break;
            case 1:
                MyAudioSource.PlayOneShot(hammer2Sound);
                break;
            case 2:
                MyAudioSource.PlayOneShot(hammer3Sound);
                break;
            default:
                MyAudioSource.PlayOneShot(hammer1Sound);
                break;
        }
    }
}
