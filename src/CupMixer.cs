/*
 * Runs a three-cup shell game. OnEnable resets the cups and starts MixCups, which first shows the
 * trinket under the cups. For a set number of rounds it then lifts each cup and moves it toward
 * positions returned by Useful.Randomize. When mixing ends, it sorts the cups into left, center
 * and right by x, sets finishedShaking and shows the gamepad hints. A pick comes either through
 * ClickedCup or through three named gamepad actions that route through the sorted SoloCup
 * references. ClickedCup reveals the result, gives 5 tickets on a win and closes the game 3 s
 * later through the HUD controller.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Player;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class CupMixer : MonoBehaviour
{
    public AudioSource MyAudioSource;

    public AudioClip cupShake1Sound;
    public AudioClip cupShake2Sound;
    public AudioClip cupShake3Sound;
    public AudioClip cupShake4Sound;
    public AudioClip revealCupCarnival;
    public AudioClip winSound;
    public AudioClip loseSound;

    /// <summary>
    /// Number of shuffle passes MixCups makes.
    /// </summary>
    public int rounds = 3;
    /// <summary>
    /// Set to 0 in OnEnable and shown by UpdateCounter.
    /// </summary>
    int count;
    public TMP_Text counterTxt;
    public GameObject[] cups;
    public Image trinket;
    /// <summary>
    /// Durations handed to Useful.TranslateOverTime, the first for the lift and the second for the
    /// sideways move.
    /// </summary>
    public int milisecondsMovementVector = 30;
    public int milisecondsMovementVector2 = 40;
    public float cupsShakingUp;
    /// <summary>
    /// Cleared while RevealCup or RevealCupEnd shows the trinket; RevealCup sets it again when the
    /// cup stands back up.
    /// </summary>
    public bool finishedRevealing;
    /// <summary>
    /// Gate for every pick: it stays false until MixCups has finished and assigned the left, center
    /// and right cups.
    /// </summary>
    public bool finishedShaking;
    public Image gamepadKey1;
    public Image gamepadKey2;
    public Image gamepadKey3;
    public PlayerController player;
    public CarnivalBoothController carnivalBoothController;

    public Sprite standing;
    public Sprite laying;

    /// <summary>
    /// Filled by MixCups from the cups' final x positions; the gamepad handlers click through them.
    /// </summary>
    SoloCup leftCup;
    SoloCup centerCup;
    SoloCup rightCup;
    public bool endGame;
    PlayerInput _playerInputActions;
    InputAction _leftCup;
    InputAction _centerCup;
    InputAction _rightCup;

    /// <summary>
    /// Starts every game from the same layout: cups standing at x -500, 0 and 500 with y -107, no
    /// trinket or hints, and the booth's collider and info panel turned off.
    /// </summary>
    void OnEnable()
    {
        carnivalBoothController.GetComponent<BoxCollider>().enabled = false;
        carnivalBoothController.ui_info.gameObject.SetActive(false);
        endGame = false;
        trinket.enabled = false;
        finishedRevealing = true;
        finishedShaking = false;
        gamepadKey1.enabled = false;
        gamepadKey2.enabled = false;
        gamepadKey3.enabled = false;

        cups[0].transform.localPosition = new Vector3(-500, -107, 0);
        cups[1].transform.localPosition = new Vector3(0, -107, 0);
        cups[2].transform.localPosition = new Vector3(500, -107, 0);
        cups[0].GetComponent<Image>().sprite = standing;
        cups[1].GetComponent<Image>().sprite = standing;
        cups[2].GetComponent<Image>().sprite = standing;
        counterTxt.gameObject.SetActive(false);
        count = 0;
        trinket.enabled = false;
        StartCoroutine(MixCups());
        _playerInputActions = player.GetComponent<PlayerInput>();
        // A missing action stays null and is skipped both here and in OnDisable.
        _leftCup = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("CupMixer_Left")); 
        _centerCup = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("CupMixer_Center")); 
        _rightCup = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("CupMixer_Right")); 
        if (_leftCup != null)
        {
            _leftCup.performed += LeftClicked;
            _leftCup.Enable();
        }
        if (_centerCup != null)
        {
            _centerCup.performed += CenterClicked;
            _centerCup.Enable();
        }
        if (_rightCup != null)
        {
            _rightCup.performed += RightClicked;
            _rightCup.Enable();
        }
    }

    void CenterClicked(InputAction.CallbackContext callbackContext)
    {
        if (!CanClick()) return;
        if (!finishedShaking) return;
        // A gamepad press only counts for a player that GameController reports as using a gamepad;
        // the pick itself goes through SoloCup.ClickThisCup.
        if(GameController.IsThisPlayerPlayingWithGamepad(player)) centerCup.ClickThisCup();
    }

    void LeftClicked(InputAction.CallbackContext callbackContext)
    {
        if (!CanClick()) return;
        if (!finishedShaking) return;
        if (GameController.IsThisPlayerPlayingWithGamepad(player)) leftCup.ClickThisCup();
    }

    void RightClicked(InputAction.CallbackContext callbackContext)
    {
        if (!CanClick()) return;
        if (!finishedShaking) return;
        if (GameController.IsThisPlayerPlayingWithGamepad(player)) rightCup.ClickThisCup();
    }

    /// <summary>
    /// Picks are refused only while the time scale is 0.
    /// </summary>
    bool CanClick()
    {
        if (Time.timeScale == 0f)
        {
            return false;
        }

        return true;
    }
    void OnDisable()
    {
        carnivalBoothController.GetComponent<BoxCollider>().enabled = true;
        if (_leftCup != null)
        {
            _leftCup.performed -= LeftClicked;
            _leftCup.Disable();
        }
        if (_centerCup != null)
        {
            _centerCup.performed -= CenterClicked;
            _centerCup.Disable();
        }
        if (_rightCup != null)
        {
            _rightCup.performed -= RightClicked;
            _rightCup.Disable();
        }
    }

    /// <summary>
    /// Uses real-time waits, so the timing of the intro, the reveal and the shuffle does not depend
    /// on Time.timeScale. wfs is the pause after each half of a round.
    /// </summary>
    public IEnumerator MixCups(float wfs = .3f)
    {
        yield return new WaitForSecondsRealtime(1.5f);
        
        // The starting positions are copied once, and every round passes that same array to
        // Useful.Randomize.
        Vector3[] cupPositions = new Vector3[cups.Length];

        for (int i = 0; i < cups.Length; i++)
        {
            cupPositions[i] = Useful.Copy(cups[i].transform.localPosition);
        }

        // All cups are revealed at once. The 3 s wait below is longer than RevealCup's 2 s, so the
        // cups stand again before mixing starts.
        foreach (var cup in cups)
        {
            StartCoroutine(RevealCup(cup));
        }

        yield return new WaitForSecondsRealtime(3f);

        var movementVector = transform.up * cupsShakingUp;
        int n = 0;
        while (n < rounds)
        {
            PlayCarnivalCupMix();
            var randoms = Useful.Copy(Useful.Randomize(cupPositions));
            foreach (var cup in cups)
            {
                // First half of a round: every cup is lifted by cupsShakingUp along this object's
                // up axis, and its button is made non-interactable.
                StartCoroutine(Useful.TranslateOverTime(cup, milisecondsMovementVector, movementVector));
                Useful.Button(cup).interactable = false;
            }

            yield return new WaitForSecondsRealtime(wfs);
            for (int i = 0; i < cupPositions.Length; i++)
            {
                // The sideways amount is divided by 4 when this player is the coop player or a
                // coop player exists, and by 2 otherwise.
                int sceneCompletedVerificator = 2;
                if (player.isCoopPlayer)
                {
                    sceneCompletedVerificator = 4;
                }
                else
                {
                    if (GameController.coopPlayer != null)
                    {
                        sceneCompletedVerificator = 4;
                    }
                }

                // Example: a cup at x -500 with a shuffled target of 500 and a divisor of 2 passes
                // x 500; a y of -movementVector.y reverses the lift.
                var targetPos = new Vector3((randoms[i].x - cups[i].transform.localPosition.x) / sceneCompletedVerificator,
                    -movementVector.y);

                StartCoroutine(
                    Useful.TranslateOverTime(cups[i], milisecondsMovementVector2, targetPos));
            }

            yield return new WaitForSecondsRealtime(wfs);
            n++;
        }
        foreach (var cup in cups)
        {
            Useful.Button(cup).interactable = true;
        }

        // The cup with the greatest x becomes rightCup and the one with the smallest x becomes
        // leftCup; any other cup, including tied ones, becomes centerCup.
        var cup1 = cups[0].GetComponent<RectTransform>().localPosition.x;
        var cup2 = cups[1].GetComponent<RectTransform>().localPosition.x;
        var cup3 = cups[2].GetComponent<RectTransform>().localPosition.x;
        if (cup1 > cup2 && cup1 > cup3)
        {
            rightCup = cups[0].GetComponent<SoloCup>();
        }
        else if (cup1 < cup2 && cup1 < cup3)
        {
            leftCup = cups[0].GetComponent<SoloCup>();
        }
        else
        {
            centerCup = cups[0].GetComponent<SoloCup>();
        }

        if (cup2 > cup1 && cup2 > cup3)
        {
            rightCup = cups[1].GetComponent<SoloCup>();
        }
        else if (cup2 < cup1 && cup2 < cup3)
        {
            leftCup = cups[1].GetComponent<SoloCup>();
        }
        else
        {
            centerCup = cups[1].GetComponent<SoloCup>();
        }

        if (cup3 > cup1 && cup3 > cup2)
        {
            rightCup = cups[2].GetComponent<SoloCup>();
        }
        else if (cup3 < cup1 && cup3 < cup2)
        {
            leftCup = cups[2].GetComponent<SoloCup>();
        }
        else
        {
            centerCup = cups[2].GetComponent<SoloCup>();
        }
        // From here on cups can be picked, by button or by gamepad.
        finishedShaking = true;
        gamepadKey1.enabled = true;
        gamepadKey2.enabled = true;
        gamepadKey3.enabled = true;
    }

    /// <summary>
    /// Lays the cup down and shows the trinket with a sound for 2 s, then stands the cup back up.
    /// </summary>
    public IEnumerator RevealCup(GameObject cup)
    {
        finishedRevealing = false;
        cup.SetActive(true);
        cup.GetComponent<Image>().sprite = laying;
        trinket.enabled = true;
        PlayCarnivalRevealCup();

        yield return new WaitForSecondsRealtime(2f);
        cup.GetComponent<Image>().sprite = standing;
        trinket.enabled = false;
        finishedRevealing = true;
    }

    /// <summary>
    /// Hides the gamepad hints, lays the picked cup down and shows the trinket. On a miss it also
    /// lays down the cup whose SoloCup has hasTricket set.
    /// </summary>
    public void RevealCupEnd(GameObject cup)
    {
        gamepadKey1.enabled = false;
        gamepadKey2.enabled = false;
        gamepadKey3.enabled = false;
        finishedRevealing = false;
        cup.SetActive(true);
        cup.GetComponent<Image>().sprite = laying;
        trinket.enabled = true;
        if (!cup.GetComponent<SoloCup>().hasTricket)
        {
            foreach (GameObject c in cups)
            {
                if (c.GetComponent<SoloCup>().hasTricket)
                {
                    c.GetComponent<Image>().sprite = laying;
                }
            }
        }
    }

    public void UpdateCounter()
    {
        counterTxt.text = "Counter " + count;
    }

    /// <summary>
    /// Ignored until mixing ends. After that it reveals the cups, shows the win or lose text and
    /// closes the game after 3 s.
    /// </summary>
    public void ClickedCup(GameObject g)
    {
        if (!finishedShaking)
        {
            return;
        }

        RevealCupEnd(g);

        counterTxt.gameObject.SetActive(true);
        // A win adds a 5-ticket item. If the inventory refuses it, player.InstantiateInventoryItem
        // receives it; otherwise the coop or main HUD shows a notification.
        if (g.GetComponent<SoloCup>().hasTricket)
        {
            PlayWinGame();
            counterTxt.text = GameStrings.GetUIString("CarnivalCupMixer_Win");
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
        else
        {
            PlayLoseGame();
            counterTxt.text = GameStrings.GetUIString("CarnivalCupMixer_Lose");
        }

        // endGame is set only here. DelayClose waits in scaled time, unlike the real-time waits in
        // MixCups.
        endGame = true;
        StartCoroutine(DelayClose());
    }

    public IEnumerator DelayClose()
    {
        yield return new WaitForSeconds(3f);
        CloseGame();
    }

    /// <summary>
    /// The player's isCoopPlayer flag picks which HUD controller closes the cup game.
    /// </summary>
    public void CloseGame()
    {
        if (player.isCoopPlayer)
        {
            GameController.HUD_Controller_Coop.CloseCupMixer();
        }
        else
        {
            GameController.HUD_Controller_Player.CloseCupMixer();
        }
    }

    #region Sounds

        /// <summary>
        /// Random.Range(0, 4) yields 0 to 3, so each of the four shake clips is picked with equal
        /// chance.
        /// </summary>
        public void PlayCarnivalCupMix()
        {
            MyAudioSource.volume = 1f;
            switch (Random.Range(0,4))
            {
                case 0:
                    MyAudioSource.PlayOneShot(cupShake1Sound);
                    break;
                case 1:
                    MyAudioSource.PlayOneShot(cupShake2Sound);
                    break;
                case 2: 
                    MyAudioSource.PlayOneShot(cupShake3Sound);
                    break;
                case 3: 
                    MyAudioSource.PlayOneShot(cupShake4Sound);
                    break;
                default: 
                    MyAudioSource.PlayOneShot(cupShake1Sound);
                    break;
            }
        }
        public void PlayCarnivalRevealCup()
        {
            MyAudioSource.volume = .5f;
            MyAudioSource.PlayOneShot(revealCupCarnival);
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
