/*
 * Runs one on-screen conversation at a time. A Start method picks a DialogsDatabaseEntry and may
 * hand out its missions and reward up front, then InstantiateDialog shows the panel, takes control
 * from the player and SetControls binds the next-sentence input. Each press either finishes the
 * typing animation or advances, and SetDialogUi fills placeholders in the localized text from
 * mission or event rewards before typing it. The sentence list is re-derived through
 * VerifyIfHasPartialDialog on every step so it stays in step with _currentSentence, and EndDialog
 * releases input, records story progress and triggers follow-ups such as portals, merchant windows
 * and event completion.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Player;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class DialogController : MonoBehaviour
{
	/// <summary>
	/// Registers this instance in GameController.dialogController and builds the vertex animator
	/// from sentenceText and audioSourceGroup, so both must be assigned before Awake runs.
	/// SetControls later sets _canGoToNextSentence directly when a dialog opens, independent of the
	/// cooldown started here.
	/// </summary>
	private void Awake()
	{
		this._controlsInputActions = new GameControlsInputActions();
		GameController.dialogController = this;
		this.dialogueVertexAnimator = new DialogueVertexAnimator(this.sentenceText, this.audioSourceGroup);
		base.StartCoroutine(this.CanGoToNextSentenceCooldown());
	}

	/// <summary>
	/// Input handler subscribed by SetControls. A press while the text is still typing only
	/// completes the current message, and a later press advances. Either way a 0.1 second window
	/// follows in which further presses are dropped, so a quick second press cannot advance
	/// straight after a skip.
	/// </summary>
	private void NextDialogClicked(InputAction.CallbackContext obj)
	{
		if (!this._canClick)
		{
			return;
		}
		if (this._currentDialog == null)
		{
			return;
		}
		if (this.dialogueVertexAnimator.textAnimating)
		{
			this.dialogueVertexAnimator.SkipToEndOfCurrentMessage();
		}
		else
		{
			this.GetNextSentence();
		}
		base.StartCoroutine(this.CanClickCooldown());
	}

	private IEnumerator CanClickCooldown()
	{
		this._canClick = false;
		yield return new WaitForSeconds(0.1f);
		this._canClick = true;
		yield break;
	}

	/// <summary>
	/// GetNextSentence restarts this after every advance, so for half a second a press can still
	/// skip typing but cannot move on.
	/// </summary>
	private IEnumerator CanGoToNextSentenceCooldown()
	{
		this._canGoToNextSentence = false;
		yield return new WaitForSeconds(0.5f);
		this._canGoToNextSentence = true;
		yield break;
	}

	/// <summary>
	/// Opens the next story dialog by id lastDialogCompleted plus one: with lastDialogCompleted at
	/// 4, dialog 5 is loaded, and EndDialog stores 5 if it counts as a story dialog. Event
	/// references are cleared first so EndDialog does not act on a merchant or event from an
	/// earlier conversation. Missions and the dialog's reward are handed out here, before the first
	/// sentence shows.
	/// </summary>
	public void StartNewDialog()
	{
		this._merchantEvent = null;
		this._eventInstance = null;
		this._actionEvent = null;
		this._bulkEvent = null;
		this._pacifistEvent = null;
		this._currentDialog = GameController.databasesController.GetDialogById(GameController.lastDialogCompleted + 1);
		if (this._currentDialog.hasMissionAfterDialog)
		{
			using (List<MissionsDatabaseEntry>.Enumerator enumerator = this._currentDialog.missions.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					MissionsDatabaseEntry missionsDatabaseEntry = enumerator.Current;
					GameController.AssignMission(missionsDatabaseEntry.id, false);
				}
			}
		}
		if (this._currentDialog.hasRewardAfterDialog)
		{
			GameController.GiveReward(this._currentDialog.reward, GameController.player, true, -1, true);
		}
		this.InstantiateDialog(false);
		this.SetControls();
	}

	/// <summary>
	/// Shows the first entry flagged dialogAboutBiome for the given biome, giving no missions or
	/// rewards. When none matches, _currentDialog is null and InstantiateDialog shows nothing.
	/// </summary>
	public void StartDialogAboutBiome(BiomeType biomeType)
	{
		this._merchantEvent = null;
		this._eventInstance = null;
		this._actionEvent = null;
		this._bulkEvent = null;
		this._pacifistEvent = null;
		this._currentDialog = GameController.databasesController.dialogsDatabase.dialogs.FirstOrDefault((DialogsDatabaseEntry x) => x.dialogAboutBiome && x.biomeType == biomeType);
		this.InstantiateDialog(false);
		this.SetControls();
	}

	public void StartDialogAboutBoss(BiomeType biomeType, bool random = false)
	{
		this._merchantEvent = null;
		this._eventInstance = null;
		this._actionEvent = null;
		this._bulkEvent = null;
		this._pacifistEvent = null;
		// For HellfirePlains nothing opens: the method returns after clearing the event references
		// and leaves _currentDialog as it was.
		if (biomeType == BiomeType.HellfirePlains)
		{
			return;
		}
		this._currentDialog = GameController.databasesController.dialogsDatabase.dialogs.FirstOrDefault((DialogsDatabaseEntry x) => x.dialogAboutBoss && x.biomeType == biomeType);
		// With random set, the biome-specific lookup is discarded and the first entry flagged
		// isDialogAfterBoss is used instead.
		if (random)
		{
			this._currentDialog = GameController.databasesController.dialogsDatabase.dialogs.Find((DialogsDatabaseEntry x) => x.isDialogAfterBoss);
		}
		this.InstantiateDialog(false);
		this.SetControls();
	}

	/// <summary>
	/// Each event argument is stored as passed, null included, so EndDialog sees only the events of
	/// this call. playerInteracted replaces the stored player only when given, so a call without it
	/// keeps the player from an earlier call, which EndDialog uses to focus a merchant and to
	/// choose the coop or main HUD.
	/// </summary>
	public void StartDialog(DialogsDatabaseEntry dialogsDatabaseEntry, PlayerController playerInteracted = null, MerchantEvent merchantEvent = null, EventInstance eventInstance = null, BulkEvent bulkEvent = null, ActionEvent actionEvent = null, PacifistEvent pacifistEvent = null)
	{
		this._currentDialog = dialogsDatabaseEntry;
		if (playerInteracted != null)
		{
			this._playerInteracted = playerInteracted;
		}
		this._merchantEvent = ((merchantEvent != null) ? merchantEvent : null);
		this._eventInstance = ((eventInstance != null) ? eventInstance : null);
		this._actionEvent = ((actionEvent != null) ? actionEvent : null);
		this._bulkEvent = ((bulkEvent != null) ? bulkEvent : null);
		this._pacifistEvent = ((pacifistEvent != null) ? pacifistEvent : null);
		if (this._currentDialog.hasMissionAfterDialog)
		{
			using (List<MissionsDatabaseEntry>.Enumerator enumerator = this._currentDialog.missions.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					MissionsDatabaseEntry missionsDatabaseEntry = enumerator.Current;
					GameController.AssignMission(missionsDatabaseEntry.id, false);
				}
			}
		}
		if (this._currentDialog.hasRewardAfterDialog)
		{
			GameController.GiveReward(this._currentDialog.reward, GameController.player, true, -1, true);
		}
		this.InstantiateDialog(false);
		this.SetControls();
	}

	/// <summary>
	/// Opens the reward dialog chosen by the database and remembers which missions it pays out for.
	/// The caller's list object is stored, not a copy, and SetDialogUi reads mission N minus one
	/// for sentence N, so the list order decides which reward each sentence describes.
	/// </summary>
	public void StartRandomDialogToReceiveReward(List<MissionsDatabaseEntry> databaseMission)
	{
		this._merchantEvent = null;
		this._eventInstance = null;
		this._actionEvent = null;
		this._bulkEvent = null;
		this._pacifistEvent = null;
		this._currentDialog = GameController.databasesController.GetDialogToReceiveReward();
		if (this._currentDialog.hasMissionAfterDialog)
		{
			using (List<MissionsDatabaseEntry>.Enumerator enumerator = this._currentDialog.missions.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					MissionsDatabaseEntry missionsDatabaseEntry = enumerator.Current;
					GameController.AssignMission(missionsDatabaseEntry.id, false);
				}
			}
		}
		if (this._currentDialog.hasRewardAfterDialog)
		{
			GameController.GiveReward(this._currentDialog.reward, GameController.player, true, -1, true);
		}
		this._databaseMissionForRandomDialogBeforeReward = databaseMission;
		foreach (MissionsDatabaseEntry mission in this._databaseMissionForRandomDialogBeforeReward)
		{
			Debug.Log(mission.missionName);
		}
		this.InstantiateDialog(true);
		this.SetControls();
	}

	/// <summary>
	/// Shows the current dialog from sentence 0 and takes control away from the player, or does
	/// nothing if no dialog was found. Clearing _rewardSentences first makes
	/// VerifyIfHasPartialDialog fall back to the dialog's own or partial list unless the reward
	/// branch below builds a new one.
	/// </summary>
	private void InstantiateDialog(bool rewards = false)
	{
		if (this._currentDialog == null)
		{
			return;
		}
		this._rewardSentences = null;
		List<Sentence> sentences = this._currentDialog.listOfSentences;
		this.VerifyIfHasPartialDialog(ref sentences);
		this.dialogArea.gameObject.SetActive(true);
		GameController.CloseQuestWindow();
		if (rewards)
		{
			// Sentence 1 is treated as the reward template. With 3 missions it is appended twice,
			// giving sentences 1–3 with one sentence per mission. This adds to a copy of the
			// dialog's list, which is used until the next dialog opens.
			if (this._databaseMissionForRandomDialogBeforeReward.Count > 1)
			{
				sentences = new List<Sentence>(sentences);
				for (int i = 1; i < this._databaseMissionForRandomDialogBeforeReward.Count; i++)
				{
					sentences.Add(sentences[1]);
				}
				this._rewardSentences = sentences;
			}
		}
		this._currentSentence = 0;
		this.SetDialogUi();
		GameController.RemoveControl();
		GameController.dialogIsActive = true;
	}

	/// <summary>
	/// Advances one sentence or, on the last one, closes the dialog. It derives the list the same
	/// way SetDialogUi does, so the bounds check matches the text shown: with 4 sentences, index 3
	/// is the last, and a press there ends the dialog instead of moving to 4.
	/// </summary>
	public void GetNextSentence()
	{
		if (!this._canGoToNextSentence)
		{
			return;
		}
		if (this._currentDialog == null)
		{
			return;
		}
		List<Sentence> sentences = this._currentDialog.listOfSentences;
		this.VerifyIfHasPartialDialog(ref sentences);
		if (this._currentSentence == sentences.Count - 1)
		{
			// A dialog followed by a gif animation stops typing and audio and hides its panel,
			// then hands over to StartTutorialSection with this controller. EndDialog is called
			// here only when that returns false; otherwise dialogIsActive and the input binding
			// stay as they are.
			if (this._currentDialog.hasGifAnimationAfterDialog)
			{
				if (this.typeRoutine != null)
				{
					base.StopCoroutine(this.typeRoutine);
				}
				this.audioSourceGroup.PauseAllAudioSources();
				this.dialogArea.gameObject.SetActive(false);
				if (!GameController.gameControllerBehaviour.StartTutorialSection(this._currentDialog.gifAnimationNumber, this))
				{
					this.EndDialog();
				}
			}
			else
			{
				this.EndDialog();
			}
			// This path starts no cooldown, so the flag is not reset here; SetControls sets it
			// again when the next dialog opens.
			this._canGoToNextSentence = false;
			return;
		}
		this._currentSentence++;
		this.SetDialogUi();
		if (this._currentSentence == sentences.Count && this._databaseMissionForRandomDialogBeforeReward.Count > 0)
		{
			this._databaseMissionForRandomDialogBeforeReward.Clear();
		}
		base.StartCoroutine(this.CanGoToNextSentenceCooldown());
	}

	/// <summary>
	/// Builds the final text for the current sentence, starts typing it, then sets the speaker's
	/// name and face. Placeholders are filled by the first branch whose test passes, so while the
	/// mission list is not empty a sentence containing [X] or [REWARD] uses mission rewards, not
	/// event rewards. Text with none of the tested placeholders is typed unchanged.
	/// </summary>
	private void SetDialogUi()
	{
		List<Sentence> sentences = this._currentDialog.listOfSentences;
		this.VerifyIfHasPartialDialog(ref sentences);
		string text = GameStrings.GetDialogString(sentences[this._currentSentence].sentenceIdentifier);
		// Sentence N reads the rewards of mission N minus one. Replace substitutes every
		// occurrence, so after the first reward the text has no placeholders left; for each reward
		// but the last, the raw sentence is appended on a new line to give the next reward fresh
		// placeholders. A mission paying 50 XP and 3 Wood turns "Got [X] [REWARD]" into "Got 50
		// XP", then a second line "Got 3" with the localized wood name.
		if (this._databaseMissionForRandomDialogBeforeReward != null && this._databaseMissionForRandomDialogBeforeReward.Count > 0 && (text.Contains("[X]") || text.Contains("[REWARD]")))
		{
			using (List<Reward>.Enumerator enumerator = this._databaseMissionForRandomDialogBeforeReward[this._currentSentence - 1].rewards.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					Reward reward = enumerator.Current;
					if (reward.rewardType == RewardType.Experience)
					{
						text = text.Replace("[X]", reward.amount.ToString());
						text = text.Replace("[REWARD]", "XP");
					}
					else
					{
						text = text.Replace("[X]", reward.amount.ToString());
						// Item names come from GameStrings UI keys: seeds and vegetables use the
						// vegetable's itemName, with "Seed" appended for seeds, while resources,
						// currency, bait and invitations use a fixed key per type.
						if (reward.rewardType == RewardType.InventoryItem)
						{
							switch (reward.inventoryType)
							{
							case InventoryItem.ItemType.Seed:
								text = text.Replace("[REWARD]", GameStrings.GetUIString(reward.vegetable.itemName + "Seed"));
								break;
							case InventoryItem.ItemType.Vegetable:
								text = text.Replace("[REWARD]", GameStrings.GetUIString(reward.vegetable.itemName));
								break;
							case InventoryItem.ItemType.Resource:
								switch (reward.resourceType)
								{
								case InventoryItem.ResourceType.Water:
									text = text.Replace("[REWARD]", GameStrings.GetUIString("WaterItem"));
									break;
								case InventoryItem.ResourceType.Wood:
									text = text.Replace("[REWARD]", GameStrings.GetUIString("WoodItem"));
									break;
								case InventoryItem.ResourceType.Stone:
									text = text.Replace("[REWARD]", GameStrings.GetUIString("StoneItem"));
									break;
								case InventoryItem.ResourceType.Plank:
									text = text.Replace("[REWARD]", GameStrings.GetUIString("PlankItem"));
									break;
								case InventoryItem.ResourceType.Brick:
									text = text.Replace("[REWARD]", GameStrings.GetUIString("BrickItem"));
									break;
								case InventoryItem.ResourceType.SoulPlank:
									text = text.Replace("[REWARD]", GameStrings.GetUIString("SoulPlankItem"));
									break;
								case InventoryItem.ResourceType.SoulBrick:
									text = text.Replace("[REWARD]", GameStrings.GetUIString("SoulBrickItem"));
									break;
								case InventoryItem.ResourceType.SoulDust:
									text = text.Replace("[REWARD]", GameStrings.GetUIString("SoulDustItem"));
									break;
								case InventoryItem.ResourceType.SoulScrap:
									text = text.Replace("[REWARD]", GameStrings.GetUIString("SoulScrapItem"));
									break;
								}
								break;
							case InventoryItem.ItemType.Currency:
								text = text.Replace("[REWARD]", GameStrings.GetUIString("CurrencyItem"));
								break;
							case InventoryItem.ItemType.Bait:
								switch (reward.resourceType)
								{
								case InventoryItem.ResourceType.CommonBait:
									text = text.Replace("[REWARD]", GameStrings.GetUIString("BaitItemCommon"));
									break;
								case InventoryItem.ResourceType.UncommonBait:
									text = text.Replace("[REWARD]", GameStrings.GetUIString("BaitItemUncommon"));
									break;
								case InventoryItem.ResourceType.RareBait:
									text = text.Replace("[REWARD]", GameStrings.GetUIString("BaitItemRare"));
									break;
								}
								break;
							case InventoryItem.ItemType.CarnivalInvitation:
								text = text.Replace("[REWARD]", GameStrings.GetUIString("CarnivalInvitation"));
								break;
							}
						}
					}
					if (this._databaseMissionForRandomDialogBeforeReward[this._currentSentence - 1].rewards.IndexOf(reward) != this._databaseMissionForRandomDialogBeforeReward[this._currentSentence - 1].rewards.Count - 1)
					{
						text = text + "\r\n" + GameStrings.GetDialogString(sentences[this._currentSentence].sentenceIdentifier);
					}
				}
			}
		}
		else if (text.Contains("[X]") && text.Contains("[REWARD]") && (this._bulkEvent != null || this._actionEvent != null || this._pacifistEvent != null))
		{
			// Event dialogs need both placeholders; rewards come from the first of the bulk,
			// action or pacifist event that is set, in that order, and are filled like mission
			// rewards, one line per reward.
			List<Reward> eventRewards = new List<Reward>();
			if (this._bulkEvent)
			{
				eventRewards = this._bulkEvent.rewardItems;
			}
			else if (this._actionEvent)
			{
				eventRewards = this._actionEvent.rewardItems;
			}
			else if (this._pacifistEvent)
			{
				eventRewards = this._pacifistEvent.rewardItems;
			}
			using (List<Reward>.Enumerator enumerator = eventRewards.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					Reward eventReward = enumerator.Current;
					if (eventReward.rewardType == RewardType.Experience)
					{
						text = text.Replace("[X]", eventReward.amount.ToString());
						text = text.Replace("[REWARD]", "XP");
					}
					else
					{
						// Rewards flagged amountIsMaxForRandom show the event's randomAmountReward
						// instead of reward.amount.
						if (eventReward.amountIsMaxForRandom)
						{
							if (this._bulkEvent)
							{
								text = text.Replace("[X]", this._bulkEvent.randomAmountReward.ToString());
							}
							else if (this._actionEvent)
							{
								text = text.Replace("[X]", this._actionEvent.randomAmountReward.ToString());
							}
							else if (this._pacifistEvent)
							{
								text = text.Replace("[X]", this._pacifistEvent.randomAmountReward.ToString());
							}
						}
						else
						{
							text = text.Replace("[X]", eventReward.amount.ToString());
						}
						if (eventReward.rewardType == RewardType.InventoryItem)
						{
							switch (eventReward.inventoryType)
							{
							case InventoryItem.ItemType.Seed:
								text = text.Replace("[REWARD]", GameStrings.GetUIString(eventReward.vegetable.itemName + "Seed"));
								break;
							case InventoryItem.ItemType.Vegetable:
								text = text.Replace("[REWARD]", GameStrings.GetUIString(eventReward.vegetable.itemName));
								break;
							case InventoryItem.ItemType.Resource:
								switch (eventReward.resourceType)
								{
								case InventoryItem.ResourceType.Water:
									text = text.Replace("[REWARD]", GameStrings.GetUIString("WaterItem"));
									break;
								case InventoryItem.ResourceType.Wood:
									text = text.Replace("[REWARD]", GameStrings.GetUIString("WoodItem"));
									break;
								case InventoryItem.ResourceType.Stone:
									text = text.Replace("[REWARD]", GameStrings.GetUIString("StoneItem"));
									break;
								case InventoryItem.ResourceType.Plank:
									text = text.Replace("[REWARD]", GameStrings.GetUIString("PlankItem"));
									break;
								case InventoryItem.ResourceType.Brick:
									text = text.Replace("[REWARD]", GameStrings.GetUIString("BrickItem"));
									break;
								case InventoryItem.ResourceType.SoulPlank:
									text = text.Replace("[REWARD]", GameStrings.GetUIString("SoulPlankItem"));
									break;
								case InventoryItem.ResourceType.SoulBrick:
									text = text.Replace("[REWARD]", GameStrings.GetUIString("SoulBrickItem"));
									break;
								case InventoryItem.ResourceType.SoulDust:
									text = text.Replace("[REWARD]", GameStrings.GetUIString("SoulDustItem"));
									break;
								case InventoryItem.ResourceType.SoulScrap:
									text = text.Replace("[REWARD]", GameStrings.GetUIString("SoulScrapItem"));
									break;
								}
								break;
							case InventoryItem.ItemType.Currency:
								text = text.Replace("[REWARD]", GameStrings.GetUIString("CurrencyItem"));
								break;
							case InventoryItem.ItemType.Bait:
								switch (eventReward.resourceType)
								{
								case InventoryItem.ResourceType.CommonBait:
									text = text.Replace("[REWARD]", GameStrings.GetUIString("BaitItemCommon"));
									break;
								case InventoryItem.ResourceType.UncommonBait:
									text = text.Replace("[REWARD]", GameStrings.GetUIString("BaitItemUncommon"));
									break;
								case InventoryItem.ResourceType.RareBait:
									text = text.Replace("[REWARD]", GameStrings.GetUIString("BaitItemRare"));
									break;
								}
								break;
							case InventoryItem.ItemType.CarnivalInvitation:
								text = text.Replace("[REWARD]", GameStrings.GetUIString("CarnivalInvitation"));
								break;
							}
						}
					}
					if (eventRewards.IndexOf(eventReward) != eventRewards.Count - 1)
					{
						text = text + "\r\n" + GameStrings.GetDialogString(sentences[this._currentSentence].sentenceIdentifier);
					}
				}
			}
		}
		else if (text.Contains("[X]") && text.Contains("[EVENTITEM]") && this._bulkEvent != null)
		{
			text = text.Replace("[X]", this._bulkEvent.request.amount.ToString());
			text = text.Replace("[EVENTITEM]", this._bulkEvent.request.item.GetName());
		}
		else if (text.Contains("[MISSINGX]") && text.Contains("[EVENTITEM]") && this._bulkEvent != null)
		{
			// Shows what is still owed: 20 requested with 12 delivered shows 8.
			text = text.Replace("[MISSINGX]", (this._bulkEvent.request.amount - this._bulkEvent.amountDelivered).ToString());
			text = text.Replace("[EVENTITEM]", this._bulkEvent.request.item.GetName());
		}
		else if (text.Contains("[X1]") && text.Contains("[EVENTITEM1]") && this._pacifistEvent != null)
		{
			text = text.Replace("[X1]", this._pacifistEvent.amountToDeliverVegetable1.ToString());
			text = text.Replace("[EVENTITEM1]", GameStrings.GetUIString(this._pacifistEvent.request.vegetable1.itemName));
			text = text.Replace("[X2]", this._pacifistEvent.amountToDeliverVegetable2.ToString());
			text = text.Replace("[EVENTITEM2]", GameStrings.GetUIString(this._pacifistEvent.request.vegetable2.itemName));
			text = text.Replace("[X3]", this._pacifistEvent.amountToDeliverVegetable3.ToString());
			text = text.Replace("[EVENTITEM3]", GameStrings.GetUIString(this._pacifistEvent.request.vegetable3.itemName));
		}
		else if (text.Contains("[XENUMITEMSMISSING]") && this._pacifistEvent != null)
		{
			// Only vegetables still short are collected, in order 1, 2, 3, so the numbered
			// placeholders are compacted. If vegetable 1 is complete, vegetable 2 needs 5 with 2
			// delivered and vegetable 3 needs 4 with none delivered, the amounts are [3, 4], the
			// Enum2Items template is inserted, and [X1]/[EVENTITEM1] then describe vegetable 2.
			// The template goes in first, so the numbered placeholders it brings are filled by the
			// steps below.
			List<int> amountsMissing = new List<int>();
			List<string> itemNamesMissing = new List<string>();
			if (this._pacifistEvent.amountDeliveredVegetable1 < this._pacifistEvent.amountToDeliverVegetable1)
			{
				amountsMissing.Add(this._pacifistEvent.amountToDeliverVegetable1 - this._pacifistEvent.amountDeliveredVegetable1);
				itemNamesMissing.Add(GameStrings.GetUIString(this._pacifistEvent.request.vegetable1.itemName));
			}
			if (this._pacifistEvent.amountDeliveredVegetable2 < this._pacifistEvent.amountToDeliverVegetable2)
			{
				amountsMissing.Add(this._pacifistEvent.amountToDeliverVegetable2 - this._pacifistEvent.amountDeliveredVegetable2);
				itemNamesMissing.Add(GameStrings.GetUIString(this._pacifistEvent.request.vegetable2.itemName));
			}
			if (this._pacifistEvent.amountDeliveredVegetable3 < this._pacifistEvent.amountToDeliverVegetable3)
			{
				amountsMissing.Add(this._pacifistEvent.amountToDeliverVegetable3 - this._pacifistEvent.amountDeliveredVegetable3);
				itemNamesMissing.Add(GameStrings.GetUIString(this._pacifistEvent.request.vegetable3.itemName));
			}
			switch (amountsMissing.Count)
			{
			case 1:
				text = text.Replace("[XENUMITEMSMISSING]", GameStrings.GetDialogString("DialogEvent_Pacifist_Enum1Items"));
				break;
			case 2:
				text = text.Replace("[XENUMITEMSMISSING]", GameStrings.GetDialogString("DialogEvent_Pacifist_Enum2Items"));
				break;
			case 3:
				text = text.Replace("[XENUMITEMSMISSING]", GameStrings.GetDialogString("DialogEvent_Pacifist_Enum3Items"));
				break;
			}
			if (amountsMissing.Count >= 1)
			{
				text = text.Replace("[X1]", amountsMissing[0].ToString());
				text = text.Replace("[EVENTITEM1]", itemNamesMissing[0]);
			}
			if (amountsMissing.Count >= 2)
			{
				text = text.Replace("[X2]", amountsMissing[1].ToString());
				text = text.Replace("[EVENTITEM2]", itemNamesMissing[1]);
			}
			if (amountsMissing.Count == 3)
			{
				text = text.Replace("[X3]", amountsMissing[2].ToString());
				text = text.Replace("[EVENTITEM3]", itemNamesMissing[2]);
			}
		}
		this.PlayDialogue(text);
		// Name and face come from the same sentence index as the text, so they match the line
		// being typed.
		this.characterNameText.text = GameStrings.GetCharacterName(sentences[this._currentSentence].speakingCharacter.nameIdentifier);
		GameController.Fix_Size_For_Content(this.characterNameText.gameObject);
		this.faceImage.sprite = sentences[this._currentSentence].speakingCharacter.faceSprite;
	}

	/// <summary>
	/// Closes the dialog and runs its follow-ups. A merchant window opens before the event is told
	/// the dialog ended, and for a merchant event whose dialog is not the last one the early return
	/// skips clearing the event references, resetting the mission list and spawning the raven.
	/// </summary>
	public void EndDialog()
	{
		GameController.dialogIsActive = false;
		// Only plain story dialogs advance lastDialogCompleted, which StartNewDialog adds one to;
		// biome, boss, biome-change and carnival dialogs leave the story position unchanged.
		if (!this._currentDialog.isDialogToChangeBiome && !this._currentDialog.isDialogAfterBoss && !this._currentDialog.isDialogAfterFirstBoss && !this._currentDialog.dialogAboutBiome && !this._currentDialog.dialogAboutBoss && !this._currentDialog.dialogInviteCarnival)
		{
			GameController.lastDialogCompleted = this._currentDialog.id;
		}
		if (this.typeRoutine != null)
		{
			base.StopCoroutine(this.typeRoutine);
		}
		this.audioSourceGroup.PauseAllAudioSources();
		this.dialogArea.gameObject.SetActive(false);
		GameController.RegainControl();
		this.RemoveControls();
		// Only the first mission of the dialog is processed here: its instant rewards are given, a
		// quest notification is added and its Veggiepedia or house unlock is written to the save
		// state. The missions themselves were assigned when the dialog started.
		if (this._currentDialog.hasMissionAfterDialog && this._currentDialog.missions != null && this._currentDialog.missions.Count > 0)
		{
			if (this._currentDialog.missions[0].instantRewards.Count != 0)
			{
				foreach (Reward reward in this._currentDialog.missions[0].instantRewards)
				{
					GameController.GiveReward(reward, GameController.player, true, -1, true);
				}
			}
			GameController.HUD_Controller_Player.AddQuestNotification(this._currentDialog.missions[0].id, 1);
			if (this._currentDialog.missions[0].unlockVeggiepedia)
			{
				SaveStateBehaviour.instance.gameStateSave.veggiepediaIsUnlocked = true;
			}
			if (this._currentDialog.missions[0].unlockHouse)
			{
				SaveStateBehaviour.instance.gameStateSave.houseIsUnlocked = true;
			}
		}
		// The quest window closed by InstantiateDialog reopens when this dialog gave a mission or
		// any mission is already in progress.
		if (this._currentDialog.hasMissionAfterDialog || GameController.currentMissionsList.Count > 0)
		{
			GameController.OpenQuestWindow();
		}
		if (this._currentDialog.isDialogAfterFirstBoss || this._currentDialog.dialogAboutBoss || this._currentDialog.isDialogAfterBoss || this._currentDialog.isDialogToChangeBiome)
		{
			GameController.gameControllerBehaviour.ShowPortal();
		}
		if (this._currentDialog.dialogInviteCarnival)
		{
			GameController.gameControllerBehaviour.ShowCarnivalPortal();
		}
		if (GameController.mailbox.isWatingToEndDialog)
		{
			GameController.mailbox.isWatingToEndDialog = false;
			GameController.mailbox.ShowNotificationOnMailbox();
		}
		// Finishing the final tutorial dialog marks the tutorial done in the game save, unlocks
		// game modes in the options save, writes the options save and unlocks two Steam
		// achievements.
		if (this._currentDialog.finalDialogTutorial)
		{
			SaveStateBehaviour.instance.gameStateSave.finishedTutorial = true;
			SaveStateBehaviour.instance.optionsStateSave.gameOptionsSerializable.gameModesUnlocked = true;
			SaveStateBehaviour.instance.SaveOptionsState();
			SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.TUTORIAL);
			SteamScript.instanceSteamScript.UnlockAchievement(SteamScript.Achievement.GAMEMODES);
		}
		if (this._merchantEvent != null)
		{
			this._merchantEvent.FocusMerchant(this._playerInteracted);
			if (this._playerInteracted.isCoopPlayer)
			{
				GameController.HUD_Controller_Coop.OpenMerchantWindow(this._merchantEvent);
			}
			else
			{
				GameController.HUD_Controller_Player.OpenMerchantWindow(this._merchantEvent);
			}
		}
		// isEventLastDialog decides whether the event finishes; DialogEnded with true ends it.
		if (this._eventInstance != null)
		{
			if (this._merchantEvent != null && !this._currentDialog.isEventLastDialog)
			{
				return;
			}
			this._eventInstance.DialogEnded(this._currentDialog.isEventLastDialog);
		}
		this._eventInstance = null;
		this._merchantEvent = null;
		// A new empty list rather than Clear, so a list passed to StartRandomDialogToReceiveReward
		// is not emptied here.
		this._databaseMissionForRandomDialogBeforeReward = new List<MissionsDatabaseEntry>();
		if (this._currentDialog.isDialogStartPacifist || this._currentDialog.isDialogStartBossRush)
		{
			GameController.gameControllerBehaviour.SpawnMailboxRaven();
		}
	}

	/// <summary>
	/// Called by the Start methods after InstantiateDialog; RemoveControls in EndDialog undoes both
	/// the subscription and the enabling, so the two must stay paired.
	/// </summary>
	private void SetControls()
	{
		this._canGoToNextSentence = true;
		this._controlsInputActions.GameControls.NextDialogSentence.performed += this.NextDialogClicked;
		this._controlsInputActions.GameControls.NextDialogSentence.Enable();
	}

	private void RemoveControls()
	{
		this._controlsInputActions.GameControls.NextDialogSentence.performed -= this.NextDialogClicked;
		this._controlsInputActions.GameControls.NextDialogSentence.Disable();
	}

	/// <summary>
	/// Parses the message with DialogueUtility into animation commands and a sound type, then
	/// starts AnimateTextIn; the handle is kept in typeRoutine so EndDialog and the gif path can
	/// stop it.
	/// </summary>
	private void PlayDialogue(string message)
	{
		this.EnsureCoroutineStopped(ref this.typeRoutine);
		this.dialogueVertexAnimator.textAnimating = false;
		string soundType;
		List<DialogueCommand> commandList = DialogueUtility.ProcessInputString(message, out soundType);
		this.typeRoutine = base.StartCoroutine(this.dialogueVertexAnimator.AnimateTextIn(commandList, soundType, this.typingClip, null));
	}

	/// <summary>
	/// Chooses the sentence list, and InstantiateDialog, GetNextSentence and SetDialogUi all call
	/// it so the index and the shown text refer to the same list. A reward copy wins; otherwise a
	/// dialog with hasPartialDialog switches to listOfPartialSentences once the matching tutorial
	/// action is done, for example Planted after hasAlreadyPlanted is set. Any other controller
	/// value keeps the full list.
	/// </summary>
	private void VerifyIfHasPartialDialog(ref List<Sentence> listOfSentences)
	{
		if (this._rewardSentences != null)
		{
			listOfSentences = this._rewardSentences;
			return;
		}
		if (!this._currentDialog.hasPartialDialog)
		{
			return;
		}
		switch (this._currentDialog.tutorialPartialDialogsController)
		{
		default:
			return;
		case TutorialPartialDialogsController.Fainted:
			if (!GameController.gameControllerBehaviour.hasAlreadyFainted)
			{
				return;
			}
			listOfSentences = this._currentDialog.listOfPartialSentences;
			return;
		case TutorialPartialDialogsController.Planted:
			if (!GameController.gameControllerBehaviour.hasAlreadyPlanted)
			{
				return;
			}
			listOfSentences = this._currentDialog.listOfPartialSentences;
			return;
		case TutorialPartialDialogsController.Fished:
			if (!GameController.gameControllerBehaviour.hasAlreadyFished)
			{
				return;
			}
			listOfSentences = this._currentDialog.listOfPartialSentences;
			return;
		case TutorialPartialDialogsController.BuildWell:
			if (!GameController.gameControllerBehaviour.hasAlreadyBuildWell)
			{
				return;
			}
			listOfSentences = this._currentDialog.listOfPartialSentences;
			return;
		}
	}

	public TextMeshProUGUI sentenceText;

	public TextMeshProUGUI characterNameText;

	public Image faceImage;

	public GameObject dialogArea;

	public TutorialHolder tutorialHolder;

	private DialogueVertexAnimator dialogueVertexAnimator;

	public AudioClip typingClip;

	public AudioSourceGroup audioSourceGroup;

	private Coroutine typeRoutine;

	private GameControlsInputActions _controlsInputActions;

	/// <summary>
	/// Dialog being shown; when null, input presses and InstantiateDialog do nothing.
	/// </summary>
	private DialogsDatabaseEntry _currentDialog;

	private bool _canGoToNextSentence;

	/// <summary>
	/// Missions whose rewards fill reward sentences, indexed by sentence minus one. Starts null;
	/// set by StartRandomDialogToReceiveReward and replaced with an empty list by EndDialog.
	/// </summary>
	private List<MissionsDatabaseEntry> _databaseMissionForRandomDialogBeforeReward;

	/// <summary>
	/// Non-null only for a reward dialog with more than one mission, and then takes precedence in
	/// VerifyIfHasPartialDialog.
	/// </summary>
	private List<Sentence> _rewardSentences;

	private int _currentSentence;

	private bool _canClick = true;

	private PlayerController _playerInteracted;

	private MerchantEvent _merchantEvent;

	private EventInstance _eventInstance;

	private BulkEvent _bulkEvent;

	private ActionEvent _actionEvent;

	private PacifistEvent _pacifistEvent;
}
