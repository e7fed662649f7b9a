/*
 * Shows one biome choice card. Populate fills in its name, weather and weather description from
 * localized strings keyed by the entry's types, and keeps the entry and the owning popup. Hovering
 * calls EnableOver and DisableOver to brighten the card and toggle the weather panel.
 * SelectThisBiome commits the stored entry.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class BiomeSelector : MonoBehaviour
{
	public TextMeshProUGUI biomeName;
	public TextMeshProUGUI biomeWeather;
	
	public Image biomeImage;
	public Image frame;
	
	public GameObject overWeather;
	public TextMeshProUGUI overWeatherTitle;
	public TextMeshProUGUI overWeatherDesc;
	
	public UIElement_Clickable biomeSelectButton;

	private BiomeDatabaseEntry _biomeDatabaseEntry;

	private GameObject _popup;
	public void Populate(BiomeDatabaseEntry biomeDatabaseEntry,GameObject popup)
	{
		ColorOver(false);
		
		biomeName.text = GameStrings.GetUIString("Biome_" + biomeDatabaseEntry.type);
		biomeWeather.text = GameStrings.GetUIString("Weather_" + biomeDatabaseEntry.weather.type);

		biomeImage.sprite = biomeDatabaseEntry.biomeSprite;
		
		//over
		overWeatherTitle.text = GameStrings.GetUIString("Weather_" + biomeDatabaseEntry.weather.type);
		overWeatherDesc.text = GameStrings.GetUIString("Weather_" + biomeDatabaseEntry.weather.type+"_Desc");

		_biomeDatabaseEntry = biomeDatabaseEntry;
		_popup = popup;
	} 

	public void EnableOver()
	{
		ColorOver(true);
		
		overWeather.SetActive(true);
		// The description is sized once with the panel active and again after hiding it, and the
		// panel ends up shown.
		GameController.Fix_Size_For_Content(overWeatherDesc.gameObject);
		overWeather.SetActive(false);
		GameController.Fix_Size_For_Content(overWeatherDesc.gameObject);
		overWeather.SetActive(true);
	}

	private void ColorOver(bool isOnOver)
	{
		Color color;
		if (isOnOver)
		{
			color = Color.white;
		}
		else
		{
			color = Color.gray;
		}

		frame.color = color;
		biomeImage.color = color;
		biomeName.color = color;
	}

	public void DisableOver()
	{
		ColorOver(false);
		overWeather.SetActive(false);
	}

	public void SelectThisBiome()
	{
		Time.timeScale = 1.0f;

		// Saved farm fields are cleared before the new biome is applied. When the popup is
		// ChangeBiomePopup's object, hiding it runs that OnDisable, which also resumes time and
		// returns control.
		SaveStateBehaviour.instance.gameStateSave.listOfFarmFields = new System.Collections.Generic.List<FarmFieldSerializable>();
		GameController.gameControllerBehaviour.SelectedANewBiome(_biomeDatabaseEntry);
		_popup.SetActive(false);
	}
}
