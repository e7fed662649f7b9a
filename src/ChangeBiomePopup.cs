/*
 * Runs the popup that offers random biomes to pick from. Enabling it freezes game time, fetches
 * NUMBEROFBIOMES random entries, fills one BiomeSelector per entry and takes control away from the
 * player; disabling it undoes all three. For a gamepad player it also subscribes to the Left,
 * Right and A actions of the player's PlayerInput. It keeps _position, the cards' highlight and
 * scale, and the A prompt objects in step. The selectors' own buttons do the actual choosing
 * through PointerDownGamePad.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class ChangeBiomePopup : MonoBehaviour
{
    public BiomeSelector biome1;
    public BiomeSelector biome2;
    public BiomeSelector biome3;

    private List<BiomeDatabaseEntry> _randomBiomes;

    public GameObject buttonAOptionOne;

    public GameObject buttonAOptionTwo;

    public GameObject buttonAOptionThree;
    
    /// <summary>
    /// Index of the card with gamepad focus: 0 is biome1, 1 is biome2.
    /// </summary>
    private int _position = 0;
    
    private PlayerInput _playerInputActions;

    private InputAction _leftAction;
    
    private InputAction _rightAction;
    
    private InputAction _selectAction;
    
    
    /// <summary>
    /// The count to fetch. Populate draws only as many selectors as entries came back.
    /// </summary>
    private const int NUMBEROFBIOMES = 2;
    private void OnEnable()
    {
        // Time stays frozen until OnDisable or a selection sets timeScale back to 1.
        Time.timeScale = 0;
        
        _position = 0;
        
        _randomBiomes = GameController.databasesController.GetXNumberOfRandomBiomes(NUMBEROFBIOMES);


        Populate(_randomBiomes.Count);

        GameController.RemoveControl();

        // Mouse players get none of the gamepad wiring below.
        if (!GameController.IsThisPlayerPlayingWithGamepad(GameController.player))
            return;

        // biome2 starts shrunk to 0.9 so the first card stands out as focused.
        biome2.gameObject.transform.localScale = new Vector3(0.9f,0.9f,0.9f);

        _playerInputActions = GameController.player.GetComponent<PlayerInput>();
            
        // Each action is looked up by name and wired only when found; a missing action leaves that
        // input inert.
        _leftAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Left"));
        
        if (_leftAction != null)
        {
            _leftAction.performed += LeftAction;
            
            _leftAction.Enable();
        }

        _rightAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("Right"));
        
        if (_rightAction != null)
        {
            _rightAction.performed += RightAction;
            
            _rightAction.Enable();
        }
        
        
        _selectAction = _playerInputActions.actions.FirstOrDefault(x => x.name.Equals("A"));
        
        if (_selectAction != null)
        {
            _selectAction.performed += SelectAction;
            
            _selectAction.Enable();
        }
        
        // Focus starts on biome1, and SelectFirst reapplies the first card's look after a short
        // delay.
        biome1.biomeSelectButton.PointerEnterGamePad();
            
        biome1.biomeSelectButton.gameObject.GetComponent<Image>().color = biome1.biomeSelectButton.normalColor;
        
        biome2.biomeSelectButton.gameObject.GetComponent<Image>().color = biome1.biomeSelectButton.highlightedColor;

        buttonAOptionOne.SetActive(true);
        
        StartCoroutine(SelectFirst());
    }
    
    /// <summary>
    /// A presses whichever card has focus; positions other than 0 and 1 do nothing.
    /// </summary>
    private void SelectAction(InputAction.CallbackContext obj)
    {
        switch (_position)
        {
            case 0:
                biome1.biomeSelectButton.PointerDownGamePad();
                break;
            case 1:
                biome2.biomeSelectButton.PointerDownGamePad();
                break;
        }
    }

    /// <summary>
    /// With two cards, Right toggles focus. From 0 it moves to biome2 and shows the second A
    /// prompt; from 1 it wraps back to biome1.
    /// </summary>
    private void RightAction(InputAction.CallbackContext obj)
    {
        switch (_position)
        {
            case 0:
                biome1.biomeSelectButton.PointerExitGamePad();

                _position = 1;
                
                biome2.biomeSelectButton.PointerEnterGamePad();
                
                SelectSecondWithGamepad();

                buttonAOptionOne.SetActive(false);
                
                buttonAOptionTwo.SetActive(true);
                
                break;
            case 1:
                biome2.biomeSelectButton.PointerExitGamePad();

                _position = 0;
                
                biome1.biomeSelectButton.PointerEnterGamePad();

                SelectFirstWithGamepad();
                
                buttonAOptionOne.SetActive(true);
                
                buttonAOptionTwo.SetActive(false);
                
                break;
        }
    }

    /// <summary>
    /// Same toggle as RightAction, so either direction switches focus between the two cards.
    /// </summary>
    private void LeftAction(InputAction.CallbackContext obj)
    {
        switch (_position)
        {
            case 0:
                biome1.biomeSelectButton.PointerExitGamePad();
                
                _position = 1;
                
                biome2.biomeSelectButton.PointerEnterGamePad();
                
                SelectSecondWithGamepad();

                buttonAOptionOne.SetActive(false);
                
                buttonAOptionTwo.SetActive(true);
                
                break;
            case 1:
                biome2.biomeSelectButton.PointerExitGamePad();

                _position = 0;
                
                biome1.biomeSelectButton.PointerEnterGamePad();

                SelectFirstWithGamepad();
                
                buttonAOptionOne.SetActive(true);
                
                buttonAOptionTwo.SetActive(false);
                break;
        }
    }

    private void OnDisable()
    {
        Time.timeScale = 1f;
        
        GameController.RegainControl();
        
        // Unsubscribing matters because OnEnable adds the handlers again on every enable. Without
        // it, one press would fire once for each earlier opening.
        if (_leftAction != null)
        {
            _leftAction.performed -= LeftAction;
            
            _leftAction.Disable();
        }

        if (_rightAction != null)
        {
            _rightAction.performed -= RightAction;
            
            _rightAction.Disable();
        }
        
        if (_selectAction != null)
        {
            _selectAction.performed -= SelectAction;
            
            _selectAction.Disable();
        }

        buttonAOptionOne.SetActive(false);
            
        buttonAOptionTwo.SetActive(false);
    }
    /// <summary>
    /// Shows exactly numberOfBiomes selectors, one per fetched entry in order, and hides the rest.
    /// Any count other than 1, 2 or 3 leaves the cards as they were.
    /// </summary>
    private void Populate(int numberOfBiomes)
    {
        switch (numberOfBiomes)
        {
            case 1:
                biome1.gameObject.SetActive(true);

                biome2.gameObject.SetActive(false);
                biome3.gameObject.SetActive(false);
                
                biome1.Populate(_randomBiomes[0], gameObject);
                
                break;
            case 2:
                biome1.gameObject.SetActive(true);
                
                biome2.gameObject.SetActive(true);
                biome3.gameObject.SetActive(false);
                
                biome1.Populate(_randomBiomes[0], gameObject);
                biome2.Populate(_randomBiomes[1], gameObject);
                
                break;
            case 3:
                biome1.gameObject.SetActive(true);

                biome2.gameObject.SetActive(true);
                
                biome3.gameObject.SetActive(true);

                biome1.Populate(_randomBiomes[0], gameObject);
                biome2.Populate(_randomBiomes[1], gameObject);
                biome3.Populate(_randomBiomes[2], gameObject);
                
                break;
        }
    }


    private IEnumerator SelectFirst()
    {
        // Uses a realtime wait because timeScale is 0 while the popup is open, so a scaled wait
        // would never end.
        yield return new WaitForSecondsRealtime(.2f);

        SelectFirstWithGamepad();
    }

    /// <summary>
    /// The focused card is drawn at full scale with the highlighted colour, the other at 0.9 with
    /// the normal colour. SelectSecondWithGamepad is the mirror of this.
    /// </summary>
    private void SelectFirstWithGamepad()
    {                
        biome1.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);

        biome2.gameObject.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        
        biome1.biomeSelectButton.gameObject.GetComponent<Image>().color = biome1.biomeSelectButton.highlightedColor;
        
        biome2.biomeSelectButton.gameObject.GetComponent<Image>().color = biome1.biomeSelectButton.normalColor;
    }

    private void SelectSecondWithGamepad()
    {        
        biome1.gameObject.transform.localScale = new Vector3(0.9f,0.9f,0.9f);

        biome2.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        
        biome1.biomeSelectButton.gameObject.GetComponent<Image>().color = biome1.biomeSelectButton.normalColor;
        
        biome2.biomeSelectButton.gameObject.GetComponent<Image>().color = biome1.biomeSelectButton.highlightedColor;
    }
}
