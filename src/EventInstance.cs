/*
 * Keeps a placed random event alive across in-game time: from OnEnable until destruction it
 * follows GameController's daytime changes, hides its popup at night and otherwise counts down or
 * forwards the new day to a sibling BulkEvent or PacifistEvent. EndEvent runs when the countdown
 * runs out or when the dialog controller reports a last dialog through DialogEnded.
 */
using System;
using System.Runtime.CompilerServices;
using MyBox;
using Player;
using UnityEngine;

public class EventInstance : InteractableSlot
{
	public virtual void OnEnable()
	{
		GameController.OnDaytimeChanged += this.OnDayTimeChanged;
		this._animator = base.GetComponent<Animator>();
	}

	private void OnDestroy()
	{
		GameController.OnDaytimeChanged -= this.OnDayTimeChanged;
	}

	/// <summary>
	/// Each change to a period other than night counts down once; pacifist deliveries skip the
	/// countdown. With daysUntilItsGone at 1 the first change leaves 0 and keeps the event, the
	/// next makes it -1 and ends it.
	/// </summary>
	private void OnDayTimeChanged(int time)
	{
		if (time != (int)TimePeriod.Night)
		{
			this.hiddenUI = false;
			this._animator.SetBool("EventCompleted", false);
			if (this.eventEntry.type != RandomEventType.PacifistDelivery)
			{
				int daysLeft = this.daysUntilItsGone - 1;
				this.daysUntilItsGone = daysLeft;
				if (daysLeft < 0)
				{
					this.hiddenUI = true;
					this.ui_popup.SetActive(false);
					this.EndEvent();
					return;
				}
				base.GetComponent<BulkEvent>().NewDay();
				return;
			}
			else
			{
				base.GetComponent<PacifistEvent>().NewDay();
				return;
			}
		}
		else
		{
			this.hiddenUI = true;
			this.ui_popup.SetActive(false);
			this._animator.SetBool("EventCompleted", true);
			return;
		}
	}

	public override void StartInteract(PlayerController playerController)
	{
	}

	public override void EndInteract()
	{
	}

	/// <summary>
	/// At night entering the trigger does nothing, so ui_info stays hidden.
	/// </summary>
	public override void TriggerEnter(PlayerController playerThatDoesAction)
	{
		if (GameController.currentTime == (int)TimePeriod.Night)
		{
			return;
		}
		base.TriggerEnter(playerThatDoesAction);
		this.player = playerThatDoesAction;
		if (!GameController.showUI)
		{
			return;
		}
		if (this.ui_info)
		{
			this.ui_info.gameObject.SetActive(true);
		}
	}

	public override void TriggerExit(PlayerController playerLeaving)
	{
		if (GameController.currentTime == (int)TimePeriod.Night)
		{
			return;
		}
		base.TriggerExit(this.player);
		this.player = null;
		if (this.ui_info)
		{
			this.ui_info.gameObject.SetActive(false);
		}
	}

	public virtual void DialogEnded(bool endDialog)
	{
		this.hiddenUI = false;
		if (endDialog)
		{
			this.EndEvent();
		}
	}

	public virtual void NotFinalDialogEnded()
	{
		this.hiddenUI = false;
	}

	/// <summary>
	/// Frees the controller's event slot at once, while the object is destroyed only after 5
	/// seconds, during which the completed animation runs.
	/// </summary>
	public void EndEvent()
	{
		this.eventController.eventIsActive = false;
		this.eventController.currentEvent = null;
		this._animator.SetBool("EventCompleted", true);
		UnityEngine.Object.Destroy(base.gameObject, 5f);
	}

	[SeparatorAttribute("----- Event Instance -----", false)]
	public int instanceId;

	public Event_Controller eventController;

	public EventDatabaseEntry eventEntry;

	public int daysUntilItsGone;

	public PlayerController player;

	public UI_ResourcesInformation ui_info;

	public GameObject ui_popup;

	public bool hiddenUI;

	private Animator _animator;
}
