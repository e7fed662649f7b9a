/*
 * Runs the floating panel over a farm square or the crop on it, plus the small water and ready
 * icons shown while the panel is closed. OpenPopup or UpdatePopup fill the panel from a crop
 * through Populate. OpenOverSquare fills it from the square's own state. CloseOver hides it and
 * falls back to the icons, which are driven by the needsWater and isReady flags through
 * UpdateView. StartHoldAnimation and CancelHoldAnimation share one coroutine slot and the hold
 * slider. A completed hold calls InteractAction on the stored square. Night closes the panel
 * through the daytime event.
 */
using System.Collections;
using System.Collections.Generic;
using Database.Scripts;
using Fields;
using Player;
using TMPro;
using Vegetable;
using UnityEngine;
using UnityEngine.UI;

public class OverPlant : MonoBehaviour
{
	/// <summary>
	/// Matched by index to the crop's currentBuffs list: indicator i shows buff i.
	/// </summary>
	public List<GameObject> buffIndicators;

	public GameObject layoutOver;

	public GameObject layoutCost;

	public GameObject layoutWaterCost;

	public GameObject layoutName;

	public TextMeshProUGUI actionObjectName;

	public TextMeshProUGUI plantName;

	public TextMeshProUGUI daysToBeReady;

	public TextMeshProUGUI readyText;

	public TextMeshProUGUI actionCost;

	public TextMeshProUGUI cost;

	public TextMeshProUGUI waterCost;

	public GameObject interactNameGO;

	public GameObject CostInteractNameGO;

	public Sprite buffDoubleAimSprite;

	public Sprite buffDoubleDropSprite;

	public Sprite buffMoreHPSprite;

	public Sprite buffDoubleSpeedSprite;

	public Animator holdButton;

	public Slider holdSlider;

	public Color defaultColor;

	public Color readyColor;

	public Color activeColor;

	public Color almostDryingColor;

	public Color noEnergyColor;

	public GameObject layoutMainOver;

	public GameObject layoutIconWater;

	public GameObject layoutIconReady;

	[HideInInspector]
	public PlayerController player;

	public Transform holderOverScale;

	/// <summary>
	/// Together with isReady and isATreeCantInteract, decides which status icon appears while the
	/// panel is closed.
	/// </summary>
	public bool needsWater;

	public bool isReady;

	public bool isATreeCantInteract;

	/// <summary>
	/// Holds the single running fill or drain coroutine, so starting one stops the other first.
	/// </summary>
	private Coroutine holdCoroutine;

	/// <summary>
	/// Mirrors the slider value. HoldAnimation fires the interaction only once this reaches 1.
	/// </summary>
	private float valorHolded;

	/// <summary>
	/// Set by StartHoldAnimation and read by HoldAnimation and UpdateOverText. It stays null until
	/// the first hold starts.
	/// </summary>
	public FarmSquare farmSquare;

	private const float incrementValue = 0.066f;

	private const float divisionTime = 15f;

	private void Start()
	{
		// These subscriptions are paired with the removals in OnDestroy, so the handlers outlive
		// disabling but not destruction.
		GameController.OnDaytimeChanged += DayTimeChanged;
		OptionsController.OnHUDScaleChanged += HUDScaleChanged;
		HUDScaleChanged();
	}

	private void OnDestroy()
	{
		GameController.OnDaytimeChanged -= DayTimeChanged;
		OptionsController.OnHUDScaleChanged -= HUDScaleChanged;
	}

	/// <summary>
	/// At night the panel closes without restoring the status icons. At any other time the icons
	/// are refreshed from the stored flags.
	/// </summary>
	private void DayTimeChanged(int time)
	{
		if (time == (int)TimePeriod.Night)
		{
			CloseOver(isNight: true);
		}
		else
		{
			UpdateView();
		}
	}

	/// <summary>
	/// The enlarged sizes apply only when scale index 2 is selected and there is no coop player:
	/// the panel goes to 1.4 and both icons to 1.3. Every other case resets all three to 1.
	/// </summary>
	private void HUDScaleChanged()
	{
		if (SaveStateBehaviour.instance.optionsStateSave.gameOptionsSerializable.scaleIndex == 2 && GameController.coopPlayer == null)
		{
			holderOverScale.localScale = new Vector3(1.4f, 1.4f, 1.4f);
			layoutIconWater.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
			layoutIconReady.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
		}
		else
		{
			holderOverScale.localScale = new Vector3(1f, 1f, 1f);
			layoutIconWater.transform.localScale = new Vector3(1f, 1f, 1f);
			layoutIconReady.transform.localScale = new Vector3(1f, 1f, 1f);
		}
	}

	/// <summary>
	/// Waits the given delay (0.75 s by default) before showing. Night is checked again after the
	/// wait because it may begin during the delay. The status icons are hidden because the full
	/// panel replaces them.
	/// </summary>
	public IEnumerator OpenPopup(VegetableStateManager vegetable, PlayerController playerThatDoesAction, float time = 0.75f)
	{
		HUDScaleChanged();
		if (!GameController.showUI)
		{
			yield break;
		}
		yield return new WaitForSeconds(time);
		if (GameController.currentTime == (int)TimePeriod.Night)
		{
			yield break;
		}
		Populate(vegetable, playerThatDoesAction);
		player = playerThatDoesAction;
		layoutIconWater.SetActive(value: false);
		layoutIconReady.SetActive(value: false);
		layoutMainOver.SetActive(value: true);
		// Content-size refresh runs only when Populate left the day counter visible.
		if (daysToBeReady.isActiveAndEnabled)
		{
			GameController.Fix_Size_For_Content(daysToBeReady.gameObject);
			GameController.Fix_Size_For_Content(daysToBeReady.transform.parent.gameObject);
			GameController.Fix_Size_For_Content(layoutOver);
		}
		if (vegetable.vegetable && vegetable.vegetable.CurrentSquare && vegetable.vegetable.CurrentSquare.overPlant)
		{
			Debug.Log("CLOSE");
			vegetable.vegetable.CurrentSquare.overPlant.CloseOver();
		}
	}

	/// <summary>
	/// Refreshes the text of an already open panel in place, with no delay and no change to icon
	/// visibility.
	/// </summary>
	public void UpdatePopup(VegetableStateManager vegetable, PlayerController playerThatDoesAction)
	{
		if (!GameController.showUI || GameController.currentTime == (int)TimePeriod.Night)
		{
			return;
		}
		CostInteractNameGO.SetActive(value: false);
		Populate(vegetable, playerThatDoesAction);
	}

	/// <summary>
	/// Resets every element to its default look, then sets one branch according to the plant type,
	/// crop state and square state. The ready branches return early, so the trailing buff refresh
	/// and resize run only for the non-ready paths. A crop that is neither ready, watered, nor due
	/// for water today keeps the defaults, with the cost layout shown and the day text left as it
	/// was.
	/// </summary>
	public void Populate(VegetableStateManager vegetable, PlayerController playerThatDoesAction)
	{
		plantName.text = GameStrings.GetUIString(vegetable.vegetable.vegetableInformation.itemName);
		layoutWaterCost.SetActive(value: false);
		interactNameGO.SetActive(value: false);
		CostInteractNameGO.SetActive(value: false);
		readyText.gameObject.SetActive(value: false);
		readyText.color = defaultColor;
		daysToBeReady.gameObject.SetActive(value: true);
		daysToBeReady.color = defaultColor;
		actionCost.color = Color.white;
		waterCost.color = Color.black;
		OpenLayoutCost();
		OpenLayoutOver();
		ShowHideBuffIndicators(vegetable);
		// Defender plants have no growth countdown. They are either active while the square is
		// watered, or waiting for water while it is clean.
		if (vegetable.vegetable.vegetableInformation.defenderPlant)
		{
			if (vegetable.vegetable.CurrentSquare.currentState == FarmSquare.FieldSlotState.PreparedWatered)
			{
				readyText.gameObject.SetActive(value: true);
				readyText.text = GameStrings.GetUIString("OverPlant_DefensivePlant_Active");
				readyText.color = activeColor;
				daysToBeReady.gameObject.SetActive(value: false);
				HideLayoutCost();
			}
			else if (vegetable.vegetable.CurrentSquare.currentState == FarmSquare.FieldSlotState.PreparedClean)
			{
				interactNameGO.SetActive(value: true);
				actionCost.text = GameStrings.GetUIString("ActionWater");
				layoutWaterCost.SetActive(value: true);
				// Dry Winds raises the water shown from 1 to 2.
				if (GameController.currentBiome.weather.type == WeatherType.DryWinds)
				{
					waterCost.text = "2";
				}
				else
				{
					waterCost.text = "1";
				}
				readyText.gameObject.SetActive(value: true);
				readyText.text = GameStrings.GetUIString("OverPlant_NeedsWater");
				daysToBeReady.text = GameStrings.GetUIString("OverPlant_Dry").Replace("[X]", "1");
				daysToBeReady.color = almostDryingColor;
				GameController.Fix_Size_For_Content(daysToBeReady.gameObject);
				GameController.Fix_Size_For_Content(daysToBeReady.transform.parent.gameObject);
				// Under Blood Moon the displayed thirst cost is 3 higher, so a base cost of 2
				// shows as 5.
				if (GameController.currentBiome.weather.type == WeatherType.BloodMoon)
				{
					cost.text = (playerThatDoesAction.playerInformation.GetWaterCropThirstCost() + 3).ToString();
				}
				else
				{
					cost.text = playerThatDoesAction.playerInformation.GetWaterCropThirstCost().ToString();
				}
				// The prompt turns to the no-energy color when the player has no water, or lacks
				// the energy check for the current weather: WaterCrop normally, Fishing under
				// Blood Moon.
				if ((GameController.currentBiome.weather.type != WeatherType.BloodMoon && !playerThatDoesAction.PlayerHasEnoughEnergy(PlayerActions.WaterCrop)) || (!playerThatDoesAction.inventory.HasWater() || (GameController.currentBiome.weather.type == WeatherType.BloodMoon && !playerThatDoesAction.PlayerHasEnoughEnergy(PlayerActions.Fishing))))
				{
					actionCost.color = noEnergyColor;
				}
				// Marked separately so the water amount is flagged even when energy is sufficient.
				if (!playerThatDoesAction.inventory.HasWater())
				{
					waterCost.color = noEnergyColor;
				}
			}
		}
		else
		{
			if (vegetable.currentState == vegetable.readyState)
			{
				if (vegetable.vegetable.vegetableInformation.isATree)
				{
					// A ready tree that cannot be interacted with today shows a one-day wait and
					// no cost instead of the harvest prompt.
					if (vegetable.vegetable.canInteractOnThisDay)
					{
						readyText.gameObject.SetActive(value: true);
						readyText.text = GameStrings.GetUIString("OverPlant_Ready");
						readyText.color = readyColor;
						// The number of days left before spoiling is the spoil day minus the
						// current day. For example, 7 − 6 gives 1, which also switches to the
						// warning color below.
						daysToBeReady.text = GameStrings.GetUIString("OverPlant_Spoil").Replace("[X]", (vegetable._dayThatWillSpoil - vegetable._currentDay).ToString());
						if (vegetable._dayThatWillSpoil - vegetable._currentDay == 1)
						{
							daysToBeReady.color = almostDryingColor;
						}
						GameController.Fix_Size_For_Content(daysToBeReady.gameObject);
						GameController.Fix_Size_For_Content(daysToBeReady.transform.parent.gameObject);
						actionCost.text = GameStrings.GetUIString("ActionHarvest");
						interactNameGO.SetActive(value: true);
						CostInteractNameGO.SetActive(value: false);
						return;
					}
					daysToBeReady.text = GameStrings.GetUIString("OverPlant_ReadyDays").Replace("[X]", "1");
					GameController.Fix_Size_For_Content(daysToBeReady.gameObject);
					GameController.Fix_Size_For_Content(daysToBeReady.transform.parent.gameObject);
					HideLayoutCost();
					return;
				}
				readyText.gameObject.SetActive(value: true);
				readyText.text = GameStrings.GetUIString("OverPlant_Ready");
				readyText.color = readyColor;
				daysToBeReady.text = GameStrings.GetUIString("OverPlant_Spoil").Replace("[X]", (vegetable._dayThatWillSpoil - vegetable._currentDay).ToString());
				if (vegetable._dayThatWillSpoil - vegetable._currentDay == 1)
				{
					daysToBeReady.color = almostDryingColor;
				}
				GameController.Fix_Size_For_Content(daysToBeReady.gameObject);
				GameController.Fix_Size_For_Content(daysToBeReady.transform.parent.gameObject);
				actionCost.text = GameStrings.GetUIString("ActionHarvest");
				interactNameGO.SetActive(value: true);
				CostInteractNameGO.SetActive(value: false);
				return;
			}
			// A watered, growing crop shows its days until ready, for example ready day 10 on day
			// 7 gives 3, with no action cost.
			if (vegetable.vegetable.CurrentSquare.currentState == FarmSquare.FieldSlotState.PreparedWatered)
			{
				daysToBeReady.text = GameStrings.GetUIString("OverPlant_ReadyDays").Replace("[X]", (vegetable._dayThatWillBeReady - vegetable._currentDay).ToString());
				GameController.Fix_Size_For_Content(daysToBeReady.gameObject);
				GameController.Fix_Size_For_Content(daysToBeReady.transform.parent.gameObject);
				HideLayoutCost();
			}
			else if (vegetable._currentDay == vegetable._daySetToBeWatered && vegetable.vegetable.CurrentSquare.currentState == FarmSquare.FieldSlotState.PreparedClean)
			{
				interactNameGO.SetActive(value: true);
				actionCost.text = GameStrings.GetUIString("ActionWater");
				layoutWaterCost.SetActive(value: true);
				if (GameController.currentBiome.weather.type == WeatherType.DryWinds)
				{
					waterCost.text = "2";
				}
				else
				{
					waterCost.text = "1";
				}
				readyText.gameObject.SetActive(value: true);
				readyText.text = GameStrings.GetUIString("OverPlant_NeedsWater");
				// The number of days until the crop dries is the dry day minus the current day. A
				// value of 1 uses the warning color.
				daysToBeReady.text = GameStrings.GetUIString("OverPlant_Dry").Replace("[X]", (vegetable._dayThatWillBeDry - vegetable._currentDay).ToString());
				if (vegetable._dayThatWillBeDry - vegetable._currentDay == 1)
				{
					daysToBeReady.color = almostDryingColor;
				}
				GameController.Fix_Size_For_Content(daysToBeReady.gameObject);
				GameController.Fix_Size_For_Content(daysToBeReady.transform.parent.gameObject);
				if (GameController.currentBiome.weather.type == WeatherType.BloodMoon)
				{
					cost.text = (playerThatDoesAction.playerInformation.GetWaterCropThirstCost() + 3).ToString();
				}
				else
				{
					cost.text = playerThatDoesAction.playerInformation.GetWaterCropThirstCost().ToString();
				}
				if ((GameController.currentBiome.weather.type != WeatherType.BloodMoon && !playerThatDoesAction.PlayerHasEnoughEnergy(PlayerActions.WaterCrop)) || (!playerThatDoesAction.inventory.HasWater() || (GameController.currentBiome.weather.type == WeatherType.BloodMoon && !playerThatDoesAction.PlayerHasEnoughEnergy(PlayerActions.Fishing))))
				{
					actionCost.color = noEnergyColor;
				}
				if (!playerThatDoesAction.inventory.HasWater())
				{
					waterCost.color = noEnergyColor;
				}
			}
		}
		ShowHideBuffIndicators(vegetable);
		GameController.Fix_Size_For_Content(daysToBeReady.gameObject);
		GameController.Fix_Size_For_Content(daysToBeReady.transform.parent.gameObject);
		GameController.Fix_Size_For_Content(layoutOver);
	}

	public void ShowHideBuffIndicators(VegetableStateManager vegetable)
	{
		// Buffs beyond the number of indicators are skipped. A buff value not listed keeps the
		// indicator's previous sprite but is still shown.
		for (int i = 0; i < vegetable.currentBuffs.Count; i++)
		{
			if (i >= buffIndicators.Count)
			{
				continue;
			}
			switch (vegetable.currentBuffs[i])
			{
			case VegetableBuff.MoreHP:
				buffIndicators[i].GetComponent<Image>().sprite = buffMoreHPSprite;
				break;
			case VegetableBuff.DoubleDrops:
				buffIndicators[i].GetComponent<Image>().sprite = buffDoubleDropSprite;
				break;
			case VegetableBuff.DoubleAmmoRangedPlant:
				buffIndicators[i].GetComponent<Image>().sprite = buffDoubleAimSprite;
				break;
			case VegetableBuff.DoubleAttackSpeedRangedPlant:
				buffIndicators[i].GetComponent<Image>().sprite = buffDoubleSpeedSprite;
				break;
			}
			buffIndicators[i].SetActive(value: true);
		}
		// Hides indicators left over from a crop that had more buffs. It does nothing when the
		// buffs fill or exceed the indicators.
		for (int j = vegetable.currentBuffs.Count; j < buffIndicators.Count; j++)
		{
			buffIndicators[j].SetActive(value: false);
		}
	}

	/// <summary>
	/// Also unregisters this panel from the player that opened it and resets any hold in progress.
	/// The night flag skips the status-icon restore, so nothing is shown overnight.
	/// </summary>
	public void CloseOver(bool isNight = false)
	{
		layoutWaterCost.SetActive(value: false);
		CostInteractNameGO.SetActive(value: false);
		layoutIconReady.SetActive(value: false);
		layoutIconWater.SetActive(value: false);
		layoutMainOver.SetActive(value: false);
		if (player)
		{
			player.SetOverPlant(null);
		}
		player = null;
		holdButton.SetBool("isHolding", value: false);
		holdSlider.value = 0f;
		valorHolded = 0f;
		if (holdCoroutine != null)
		{
			StopCoroutine(holdCoroutine);
			holdCoroutine = null;
		}
		if (isNight)
		{
			return;
		}
		// The ready icon takes precedence over the water icon. A tree that cannot be interacted
		// with shows neither, even when it needs water.
		if (isReady)
		{
			if (isATreeCantInteract)
			{
				layoutIconReady.SetActive(value: false);
			}
			else
			{
				layoutIconReady.SetActive(value: true);
			}
		}
		else if (needsWater)
		{
			layoutIconWater.SetActive(value: true);
		}
	}

	/// <summary>
	/// Registers this panel with the player before the delay, then re-checks night after waiting.
	/// The crop info layout is hidden in each handled state because the prompts describe the
	/// square. States not listed still open the panel with whatever prompt text it already had.
	/// </summary>
	public IEnumerator OpenOverSquare(FarmSquare farmSquare, PlayerController playerThatDoesAction, float time = 0.75f)
	{
		HUDScaleChanged();
		if (!GameController.showUI)
		{
			yield break;
		}
		if (GameController.currentTime == (int)TimePeriod.Night)
		{
			yield break;
		}
		playerThatDoesAction.SetOverPlant(this);
		yield return new WaitForSeconds(time);
		if (GameController.currentTime == (int)TimePeriod.Night)
		{
			yield break;
		}
		player = playerThatDoesAction;
		actionCost.color = Color.white;
		layoutName.SetActive(value: false);
		switch (farmSquare.currentState)
		{
		case FarmSquare.FieldSlotState.PreparedClean:
		case FarmSquare.FieldSlotState.PreparedWatered:
			CostInteractNameGO.SetActive(value: true);
			layoutName.SetActive(value: true);
			actionCost.text = GameStrings.GetUIString("ActionPlant");
			// With no seeds the prompt reads as unavailable. Otherwise it names the seed at the
			// player's current selection index.
			if (playerThatDoesAction.seedContent_Controller.listSeeds.Count == 0)
			{
				actionObjectName.text = GameStrings.GetUIString("OverPlant_NoSeeds");
				actionCost.color = noEnergyColor;
			}
			else
			{
				actionObjectName.text = GameStrings.GetUIString(playerThatDoesAction.seedContent_Controller.listSeeds[playerThatDoesAction.seedContent_Controller.currentPosition].vegetable.itemName + "Seed");
				actionCost.color = Color.white;
			}
			if (GameController.currentBiome.weather.type == WeatherType.BloodMoon)
			{
				cost.text = (playerThatDoesAction.playerInformation.GetPlantCost() + 3).ToString();
			}
			else
			{
				cost.text = playerThatDoesAction.playerInformation.GetPlantCost().ToString();
			}
			HideLayoutOver();
			break;
		case FarmSquare.FieldSlotState.PreparedDirty:
			CostInteractNameGO.SetActive(value: true);
			actionCost.text = GameStrings.GetUIString("ActionClean");
			if (GameController.currentBiome.weather.type == WeatherType.BloodMoon)
			{
				cost.text = (playerThatDoesAction.playerInformation.GetCleanFieldThirstCost() + 3).ToString();
			}
			else
			{
				cost.text = playerThatDoesAction.playerInformation.GetCleanFieldThirstCost().ToString();
			}
			HideLayoutOver();
			break;
		case FarmSquare.FieldSlotState.UnpreparedAvailable:
			CostInteractNameGO.SetActive(value: true);
			actionCost.text = GameStrings.GetUIString("ActionPrepare");
			if (GameController.currentBiome.weather.type == WeatherType.BloodMoon)
			{
				cost.text = (playerThatDoesAction.playerInformation.GetPrepareFieldThirstCost() + 3).ToString();
			}
			else
			{
				cost.text = playerThatDoesAction.playerInformation.GetPrepareFieldThirstCost().ToString();
			}
			// Only the prepare action is checked against the player's energy here.
			if (!playerThatDoesAction.PlayerHasEnoughEnergy(PlayerActions.PrepareField))
			{
				actionCost.color = noEnergyColor;
			}
			HideLayoutOver();
			break;
		}
		layoutIconWater.SetActive(value: false);
		layoutIconReady.SetActive(value: false);
		layoutMainOver.SetActive(value: true);
	}

	/// <summary>
	/// Only switches icons on. Hiding them is left to CloseOver, HideIconReady and the two openers.
	/// </summary>
	public void UpdateView()
	{
		if (isReady)
		{
			if (isATreeCantInteract)
			{
				layoutIconReady.SetActive(value: false);
			}
			else
			{
				layoutIconReady.SetActive(value: true);
			}
		}
		else if (needsWater)
		{
			layoutIconWater.SetActive(value: true);
		}
	}

	/// <summary>
	/// Passing false for the second parameter lets a caller set the flag and defer the icon
	/// refresh.
	/// </summary>
	public void NeedsWater(bool needsWaterBool, bool updateRightNow = true)
	{
		needsWater = needsWaterBool;
		if (updateRightNow)
		{
			UpdateView();
		}
	}

	public void IsReady(bool isReadyBool)
	{
		isReady = isReadyBool;
		UpdateView();
	}

	public void OpenLayoutOver()
	{
		layoutOver.SetActive(value: true);
	}

	public void HideLayoutOver()
	{
		layoutOver.SetActive(value: false);
	}

	public void OpenLayoutCost()
	{
		layoutCost.SetActive(value: true);
	}

	public void HideLayoutCost()
	{
		layoutCost.SetActive(value: false);
	}

	public void OpenLayoutInteract()
	{
		interactNameGO.SetActive(value: true);
	}

	public void HideLayoutInteract()
	{
		interactNameGO.SetActive(value: false);
	}

	public void HideIconReady()
	{
		layoutIconReady.SetActive(value: false);
	}

	/// <summary>
	/// Restarting a hold continues from the slider's current value rather than from zero, because
	/// HoldAnimation reads it as its starting point.
	/// </summary>
	public void StartHoldAnimation(FarmSquare square, PlayerController playerDoingAction)
	{
		player = playerDoingAction;
		farmSquare = square;
		holdButton.SetBool("isHolding", value: true);
		if (holdCoroutine != null)
		{
			StopCoroutine(holdCoroutine);
		}
		holdCoroutine = StartCoroutine(HoldAnimation(GameController.holdTimeInteract));
	}

	/// <summary>
	/// Each frame adds deltaTime / time. With a 1 s hold time and a slider already at 0.4, full
	/// takes 0.6 s. Lerp clamps at 1, so the loop always ends once pct passes 1.
	/// </summary>
	private IEnumerator HoldAnimation(float time)
	{
		float pct = holdSlider.value;
		float start = 0f;
		float end = 1f;
		while (holdSlider.value < 1f)
		{
			pct += Time.deltaTime / time;
			holdSlider.value = Mathf.Lerp(start, end, pct);
			valorHolded = holdSlider.value;
			yield return null;
		}
		// On completion the hold state resets before the square's interaction runs with the stored
		// player.
		if (valorHolded >= 1f)
		{
			holdButton.SetBool("isHolding", value: false);
			holdSlider.value = 0f;
			valorHolded = 0f;
			farmSquare.InteractAction(player);
		}
	}

	/// <summary>
	/// Drains at half the fill rate, because the time is doubled: from full it takes twice the hold
	/// time to reach 0. Lerp clamps at 0 so the loop ends.
	/// </summary>
	private IEnumerator HoldAnimationReturn(float time)
	{
		float pct = holdSlider.value;
		float start = 0f;
		float end = 1f;
		while (holdSlider.value > 0f)
		{
			pct -= Time.deltaTime / (time * 2f);
			holdSlider.value = Mathf.Lerp(start, end, pct);
			valorHolded = holdSlider.value;
			yield return null;
		}
		_ = valorHolded;
	}

	public void CancelHoldAnimation()
	{
		// A cancel while the panel is hidden stops the hold without starting a drain coroutine on
		// an invisible slider.
		if (!layoutMainOver.activeInHierarchy)
		{
			holdButton.SetBool("isHolding", value: false);
			if (holdCoroutine != null)
			{
				StopCoroutine(holdCoroutine);
				holdCoroutine = null;
			}
			holdSlider.value = 0f;
			valorHolded = 0f;
			return;
		}
		// While visible, the slider drains back smoothly. A later StartHoldAnimation resumes from
		// wherever the drain has reached.
		holdButton.SetBool("isHolding", value: false);
		if (holdCoroutine != null)
		{
			StopCoroutine(holdCoroutine);
		}
		holdCoroutine = StartCoroutine(HoldAnimationReturn(GameController.holdTimeInteract));
	}

	/// <summary>
	/// The seed name is changed only while the stored square is in a plantable state. Before any
	/// hold has set the square, it does nothing.
	/// </summary>
	public void UpdateOverText(VegetableDatabaseEntry vegetable)
	{
		if (farmSquare == null)
		{
			return;
		}
		FarmSquare.FieldSlotState currentState = farmSquare.currentState;
		if (currentState == FarmSquare.FieldSlotState.PreparedClean || currentState == FarmSquare.FieldSlotState.PreparedWatered)
		{
			actionObjectName.text = GameStrings.GetUIString(vegetable.itemName + "Seed");
		}
	}

	/// <summary>
	/// Disabling the object stops the hold and unregisters this panel from its player, but leaves
	/// the player field set.
	/// </summary>
	private void OnDisable()
	{
		if (player)
		{
			player.SetOverPlant(null);
		}
		holdButton.SetBool("isHolding", value: false);
		holdSlider.value = 0f;
		valorHolded = 0f;
		if (holdCoroutine != null)
		{
			StopCoroutine(holdCoroutine);
			holdCoroutine = null;
		}
	}
}
