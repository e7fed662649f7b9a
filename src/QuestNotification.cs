/*
 * Shows a quest's name as a timed notification tied to a HUD's quest list. Each enable restarts a
 * real-time countdown: after 5 seconds the animator's Hide flag is set, and 2 seconds later the
 * notification removes itself from the list and destroys its object. DestroyNow skips the first
 * wait.
 */
using System.Collections;
using Player;
using TMPro;
using UnityEngine;

public class QuestNotification : MonoBehaviour
{
    public TextMeshProUGUI nameText;
    public TextMeshProUGUI completedText;
    public MissionsDatabaseEntry quest;
    private HUD_Controller hud_Controller;
    private Coroutine destroy;
    public bool destroyThisNow;
    

    public void PopulateInfo(int id, HUD_Controller hud_Controller)
    {
        var quest = GameController.databasesController.GetMissionById(id);
        this.quest = quest;
        this.hud_Controller = hud_Controller;
        nameText.text = quest.missionName;

    }

    private void OnEnable()
    {
        if (destroy != null)
        {
            StopCoroutine(destroy);
        }
        destroy = StartCoroutine(DestroyThis());
    }

    private void Update()
    {
    }

    IEnumerator DestroyThis()
    {
        yield return new WaitForSecondsRealtime(5f);
        GetComponent<Animator>().SetBool("Hide",true);
        yield return new WaitForSecondsRealtime(2f);
        DestroyThisNow();

    }

    void DestroyThisNow()
    {
        // PopulateInfo must run first, because hud_Controller is only set there.
        hud_Controller.listCurrentQuests.Remove(this);
        Destroy(gameObject);
    }

    /// <summary>
    /// Being an iterator, this does nothing unless it is run with StartCoroutine.
    /// </summary>
    public IEnumerator DestroyNow()
    {
        if (destroy != null)
        {
            StopCoroutine(destroy);
        }
        GetComponent<Animator>().SetBool("Hide",true);
        yield return new WaitForSecondsRealtime(2f);
        DestroyThisNow();

    }

    /// <summary>
    /// Disabling destroys the object directly, without the list removal that DestroyThisNow
    /// performs.
    /// </summary>
    private void OnDisable()
    {
        Destroy(gameObject);
    }
}
