/*
 * Turns pointer and gamepad input into a clickable UI element with color tinting. Unity pointer
 * callbacks are filtered by mouse button and gamepad mode, then forwarded into serialized
 * UnityEvents. OnEnable attaches the component's own tinting methods as listeners on those same
 * events, so inspector-wired reactions and the tinting of targetGraphic run together. Press plays
 * a click sound and raises _onClick only while interactable. SetInteractBool stores the flag and
 * raises OnInteractableChanged, which routes to _onEnableButton or _onDisableButton, whose
 * listeners switch between the normal and disabled colors.
 */
using System.Runtime.CompilerServices;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Serialization;
using Debug = UnityEngine.Debug;
using Object = System.Object;

public class UIElement_Clickable : MonoBehaviour, IPointerClickHandler, IEventSystemHandler, IPointerUpHandler, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler {
    public bool interactable = true;
    /// <summary>
    /// Optional; every color write checks it first, so without it the component still raises its
    /// events but tints nothing.
    /// </summary>
    [SerializeField] private Graphic targetGraphic;
    
    public Color normalColor = Color.white;
    public Color highlightedColor = Color.white;
    public Color pressedColor = Color.white;
    public Color selectedColor = Color.white;
    public Color disabledColor = Color.white;
    
    [Space(20f)] [SerializeField] private UnityEvent _onClick;

    [SerializeField] private UnityEvent _onPointerEnter;
    [SerializeField] private UnityEvent _onPointerExit;
    [SerializeField] private UnityEvent _onPointerDown;
    [SerializeField] private UnityEvent _onPointerUp;
    
    [SerializeField] private UnityEvent _onDisableButton;
    [SerializeField] private UnityEvent _onEnableButton;
    [SerializeField] private UnityEvent _onRMButton;
    public delegate void InteractableChangeHandler(bool interactable);

    /// <summary>
    /// Raised by SetInteractBool on every call, even when the value does not change.
    /// </summary>
    public event InteractableChangeHandler OnInteractableChanged;

    private void OnEnable()
    {
        if (targetGraphic)
        {
            targetGraphic.color = normalColor;
        }
        
        // This runs before OnInteractableChange is subscribed below, so this first call does not
        // reach _onEnableButton or _onDisableButton through it; the explicit disabledColor
        // assignment at the end of OnEnable covers that case.
        SetInteractBool(interactable);
        
        OnInteractableChanged += OnInteractableChange;
        // Hooks the component's own tinting methods onto the serialized events, so they run
        // alongside whatever listeners the inspector wired; OnDisable removes the same set, so
        // repeated enable cycles do not stack copies.
        _onDisableButton.AddListener(OnDisableButton);
        _onEnableButton.AddListener(OnEnableButton);
        _onPointerEnter.AddListener(OnPointerEnterEvent);
        _onPointerExit.AddListener(OnPointerExitEvent);
        _onPointerDown.AddListener(OnPointerDownEvent);
        _onPointerUp.AddListener(OnPointerUpEvent);
        
        if(!interactable && targetGraphic)
            targetGraphic.color = disabledColor;
    }

    private void OnInteractableChange(bool interact)
    {
        if(interact)
            _onEnableButton?.Invoke();
        else
        {
            _onDisableButton?.Invoke();
        }
    }
    
    public void OnPointerClick(PointerEventData eventData)
    {
        // Only left clicks made outside gamepad mode reach Press, which also checks interactable.
        if(eventData.button != PointerEventData.InputButton.Left) return;
        if (GameController.playerIsPlayingWithGamepad) return;
        
        Press();

    }
    
    public void OnPointerEnter(PointerEventData eventData)
    {

        if (GameController.playerIsPlayingWithGamepad) return;
        
        // Raised even when not interactable; the tinting listener then returns early, but
        // inspector listeners still run.
        _onPointerEnter?.Invoke();
    }

    public void OnPointerExit(PointerEventData eventData)
    {

        if (GameController.playerIsPlayingWithGamepad) return;
        
        _onPointerExit?.Invoke();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        
        if (GameController.playerIsPlayingWithGamepad) return;
        
        if(interactable && EventSystem.current != null)
           EventSystem.current.SetSelectedGameObject(gameObject, eventData);
        
        // Every non-left button, middle included, goes to _onRMButton; only the left button raises
        // _onPointerDown and its pressed tint.
        if(eventData.button == PointerEventData.InputButton.Left)
            OnLMBEvent();
        else
        {
            OnRMBEvent();
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if(eventData.button != PointerEventData.InputButton.Left)return;
        if (GameController.playerIsPlayingWithGamepad) return;
        
        
        _onPointerUp?.Invoke();
    }

    public void Press()
    {
        if (!interactable)
            return;
        
        // Sound comes from the game controller when one exists; otherwise a SoundsController
        // object is looked up by name only in the scene named MainMenu, and nothing plays if it is
        // absent.
        if (GameController.gameControllerBehaviour)
            GameController.gameControllerBehaviour.soundController.PlayClick();
        else
        {
            if(SceneManager.GetActiveScene().name.Equals("MainMenu"))
            {
                var sound = GameObject.Find("SoundsController");
                if (sound)
                    sound.GetComponent<SoundsController>().PlayClick();
            }
        }
        
        UISystemProfilerApi.AddMarker("Button.onClick", this);
        
        _onClick?.Invoke();
    }

    public void OnPointerEnterEvent()
    {
        if (!interactable)
            return;
        
        if (GameController.gameControllerBehaviour)
            GameController.gameControllerBehaviour.soundController.PlayOver();
        else
        {
            if (SceneManager.GetActiveScene().name.Equals("MainMenu"))
            {
                var sound = GameObject.Find("SoundsController");
                if (sound)
                    sound.GetComponent<SoundsController>().PlayOver();
            }
        }

        if(targetGraphic)
            targetGraphic.color = highlightedColor;
    }
    public void OnPointerExitEvent() {
        
        // Each tinting handler returns early when not interactable, so the disabled tint set by
        // OnDisableButton stays in place.
        if (!interactable)
            return;
        
        if(targetGraphic)
            targetGraphic.color = normalColor;
    }
    private void OnPointerDownEvent() {

        if (!interactable)
            return;
        
        if(targetGraphic)
            targetGraphic.color = pressedColor;
    }
    
    private void OnPointerUpEvent() {

        if (!interactable)
            return;
        
        if(targetGraphic)
            targetGraphic.color = normalColor;
    }

    public void OnLMBEvent()
    {
        _onPointerDown?.Invoke();
    }

    public void OnRMBEvent()
    {
        _onRMButton?.Invoke();
    }

    /// <summary>
    /// These gamepad entry points skip the playerIsPlayingWithGamepad checks that gate the pointer
    /// callbacks.
    /// </summary>
    public void PointerEnterGamePad()
    {
        _onPointerEnter?.Invoke();
    }
    
    public void PointerExitGamePad()
    {
        _onPointerExit?.Invoke();
    }

    /// <summary>
    /// Simulates a full press in one call: when interactable, the listeners tint pressedColor and
    /// then normalColor immediately, so the graphic ends at normal; when not interactable, Press
    /// does nothing but the down and up events are still raised.
    /// </summary>
    public void PointerDownGamePad()
    {
        _onPointerDown?.Invoke();
        Press();
        _onPointerUp?.Invoke();
    }

    public void PointerUpGamePad()
    {
        _onPointerUp?.Invoke();
    }


    
    /// <summary>
    /// Unlike the event handlers, these ignore interactable and overwrite a disabled tint.
    /// </summary>
    public void SetHighlightedColor()
    {
        if(targetGraphic)
            targetGraphic.color = highlightedColor;
    }
    
    public void SetNormalColor()
    {
        if(targetGraphic)
            targetGraphic.color = normalColor;
    }

    public void SetInteractBool(bool setInteractable)
    {
        interactable = setInteractable;
        OnInteractableChanged?.Invoke(setInteractable);
    }
    
    /// <summary>
    /// Listener on _onDisableButton, reached through OnInteractableChange when SetInteractBool
    /// passes false.
    /// </summary>
    public void OnDisableButton()
    {
        if(targetGraphic)
            targetGraphic.color = disabledColor;
    }
    public void OnEnableButton()
    {
        if (targetGraphic)
            targetGraphic.color = normalColor;
    }

    private void OnDisable()
    {
        OnInteractableChanged -= OnInteractableChange;
        _onDisableButton.RemoveListener(OnDisableButton);
        _onEnableButton.RemoveListener(OnEnableButton);
        _onPointerEnter.RemoveListener(OnPointerEnterEvent);
        _onPointerExit.RemoveListener(OnPointerExitEvent);
        _onPointerDown.RemoveListener(OnPointerDownEvent);
        _onPointerUp.RemoveListener(OnPointerUpEvent);
    }
}
