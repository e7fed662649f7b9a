/*
 * Shows a numbered tutorial section with the game paused and lets the player dismiss it only after
 * a delay in real time. ActivateSection records the section as seen in the save and starts a
 * coroutine. After one to three seconds, set by the section's tutorial count, the coroutine shows
 * the close button and hooks Close to the "SkipTutorial" input action. CloseTutorialHolder then
 * either ends the linked dialog or restores player control, unpauses the game and deactivates this
 * object. Its OnDisable unhooks the action and hides every section.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MyBox;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;
using TMPro;

public class TutorialHolder : MonoBehaviour
{
    public List<TutorialSection> tutorialSections;
    public GameObject moveDashSection;
    public GameObject tutorialAfterDeath;
    public GameObject tutorialOver100Hunger;
    public GameObject tutorialAfterFirstBoss;

    private DialogController _dialogController;
    public GameObject closeButton;
    private PlayerInput _playerInputActions;
    private InputAction _interactAction;
    private bool _canClose;
    private int _sectionNumber;

    private void OnEnable()
    {
        _playerInputActions = GameController.player.GetComponent<PlayerInput>();

        // FirstOrDefault leaves _interactAction null if no action has this name; the null checks
        // below then skip input handling, leaving only the close button.
        _interactAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("SkipTutorial"));
    }

    void Close(InputAction.CallbackContext obj)
    {
        CloseTutorialHolder();

        var soundsController = GameObject.Find("SoundsController");
        if (soundsController)
        {
            soundsController.GetComponent<SoundsController>().PlayClick();
        }
    }

    public void ActivateCloseButton()
    {
        _canClose = true;
        closeButton.SetActive(true);
        if (_interactAction != null)
        {
            _interactAction.performed += Close;
            _interactAction.Enable();
        }
    }

    public void ActivateSection(int sectionNumber, DialogController dialogController)
    {
        _sectionNumber = sectionNumber;
        // Reset so that permission left over from a previous section cannot close this one before
        // its delay ends.
        _canClose = false;

        SaveStateBehaviour.instance.gameStateSave.gameStateSerializable.tutorialSectionSeen.Add(_sectionNumber);

        // With a dialog controller, closing ends that dialog; without one, player control is taken
        // here and given back on close.
        if (dialogController != null)
        {
            _dialogController = dialogController;
        }
        else
        {
            GameController.RemoveControl();
        }

        // First throws if no section has this number.
        var section = tutorialSections.First(x => x.tutorialSectionNumber == sectionNumber);

        section.gameObject.SetActive(true);

        // The delay in seconds equals the count, so two tutorials wait 2.0 s; any other count
        // starts no timer.
        switch (section.numberOfTutorials)
        {
            case 1:
                StartCoroutine(ActivateCloseButton(1.0f));
                break;
            case 2:
                StartCoroutine(ActivateCloseButton(2.0f));
                break;
            case 3:
                StartCoroutine(ActivateCloseButton(3.0f));
                break;
        }
        
        // Because of this pause, the coroutine waits with WaitForSecondsRealtime, since scaled
        // time would not advance.
        Time.timeScale = 0;
    }

    private IEnumerator ActivateCloseButton(float time)
    {
        yield return new WaitForSecondsRealtime(time);

        ActivateCloseButton();
    }

    public void CloseTutorialHolder()
    {
        // Clicks and input are ignored until the delay has passed.
        if (!_canClose) return;

        if (_dialogController != null)
        {
            _dialogController.EndDialog();
            _dialogController = null;
        }
        else
        {
            // Sections -2 and -1 save a finished flag when closed.
            switch (_sectionNumber)
            {
                case -2:
                    SaveStateBehaviour.instance.gameStateSave.finishedTutorialDebt = true;
                    break;
                case -1:
                    SaveStateBehaviour.instance.gameStateSave.finishedTutorialAfterDeath = true;
                    break;
            }

            GameController.RegainControl();
        }

        // Checked before deactivation, because OnDisable hides these objects.
        if (moveDashSection.activeSelf || tutorialAfterDeath.activeSelf)
        {
            GameController.gameControllerBehaviour.SpawnMailboxRaven();
        }
        Time.timeScale = 1;
        gameObject.SetActive(false);
    }

    private void OnDisable()
    {
        if (_interactAction != null)
        {
            // Unhooking here stops Close from being subscribed twice when ActivateCloseButton runs
            // on a later activation.
            _interactAction.performed -= Close;
            _interactAction.Disable();
        }

        closeButton.SetActive(false);
        moveDashSection.SetActive(false);
        tutorialAfterDeath.SetActive(false);
        tutorialOver100Hunger.SetActive(false);
        tutorialAfterFirstBoss.SetActive(false);
        foreach (var tutorialSection in tutorialSections)
        {
            tutorialSection.gameObject.SetActive(false);
        }
    }
}
