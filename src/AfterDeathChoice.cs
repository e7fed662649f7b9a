/*
 * Handles gamepad input for a two-option screen. When enabled with a gamepad, it highlights the
 * second option, shows that option's A-button prompt and routes the A action to pressing that
 * option. EnableOver and DisableOver handle hover colouring separately by tinting the title, frame
 * and image of either option. A real-time coroutine applies the second option's highlight again
 * after a delay.
 */
using System.Collections;
using System.Linq;
using Player;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class AfterDeathChoice : MonoBehaviour
{
    public UIElement_Clickable optionOne;
    public UIElement_Clickable optionTwo;
    public TextMeshProUGUI textWeek;
    public TextMeshProUGUI textDay;
    public GameObject buttonAOptionOne;
    public GameObject buttonAOptionTwo;
    public Image framefirst;
    public Image imagefirst;
    public TextMeshProUGUI titlefirst;
    public Image framesecond;
    public Image imagesecond;
    public TextMeshProUGUI titlesecond;

    private PlayerInput _playerInputActions;
    private InputAction _leftAction;
    private InputAction _rightAction;
    private InputAction _selectAction;
    private int _position;

    private void OnEnable()
    {
        // Without a gamepad the method exits before anything is subscribed, so OnDisable's null
        // check skips unsubscription unless an earlier enable set _selectAction.
        if (!GameController.IsThisPlayerPlayingWithGamepad(GameController.player)) return;
        _position = 0;
        _playerInputActions = GameController.player.GetComponent<PlayerInput>();
        _leftAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Left"));
        _selectAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("A"));

        if (_selectAction != null)
        {
            // The handler is added here and removed in OnDisable, and the two must stay paired.
            // Repeated enables without the removal would stack handlers and press the option
            // several times per A press.
            _selectAction.performed += SelectAction;
            _selectAction.Enable();
        }

        optionTwo.PointerEnterGamePad();
        buttonAOptionTwo.SetActive(true);
        StartCoroutine(SelectFirst());

    }

    private void OnDisable()
    {
        if (_selectAction != null)
        {
            _selectAction.performed -= SelectAction;
            _selectAction.Disable();
        }

        buttonAOptionTwo.SetActive(false);
    }

    public void EnableOver(bool isFirstChoice)
    {
        ColorOver(true,isFirstChoice);
    }
    
    
    /// <summary>
    /// The given choice is recoloured: white when hovered, gray when not.
    /// </summary>
    void ColorOver(bool isOnOver, bool isFirstChoice)
    {
        var color = Color.white;
        if (!isOnOver)
        {
            color = Color.gray;
        }

        if (!isFirstChoice)
        {
            titlesecond.color = color;
            framesecond.color = color;
            imagesecond.color = color;

        }
        else
        {
            titlefirst.color = color;
            framefirst.color = color;
            imagefirst.color = color;
        }

    }

    public void DisableOver(bool isFirstChoice)
    {
        ColorOver(false,isFirstChoice);
    }
    
    private void SelectAction(InputAction.CallbackContext obj)
    {
        // The A action always acts on the second option, and the prompt is then hidden.
        optionTwo.PointerDownGamePad();
        buttonAOptionTwo.SetActive(false);
    }

    IEnumerator SelectFirst()
    {
       
        // WaitForSecondsRealtime lets the delay elapse even while Time.timeScale is zero.
        yield return new WaitForSecondsRealtime(1.5f);
        SelectFirstWithGamepad();
    }
    
    void SelectFirstWithGamepad()
{
    optionTwo.PointerEnterGamePad();
    // The gamepad enter call alone is not relied on here; the Image is also tinted directly with
    // the clickable's highlightedColor.
    optionTwo.GetComponent<Image>().color = optionTwo.highlightedColor;
}
}
