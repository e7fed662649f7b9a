/*
 * Works alongside a Critter and destroys that critter when night begins. When its trigger touches
 * an ActionEvent already in the interacted stage, it hands the critter to that event and sends it
 * to park beside the touching object.
 */
using MyBox;
using UnityEngine;
using UnityEngine.AI;
using Player;

public class EventCritter : MonoBehaviour
{
    public Critter parentGameObject;

    public void Start()
    {
        GameController.OnDaytimeChanged += ChangedTime;
    }

    private void OnDestroy()
    {
        GameController.OnDaytimeChanged -= ChangedTime;
    }

    private void ChangedTime(int time)
    {
        if(time == (int)TimePeriod.Night)
        {
            Destroy(parentGameObject.gameObject);
        }
    }
    
    private void OnTriggerEnter(Collider other)
    {
        var e = other.transform.parent.GetComponent<ActionEvent>();
        if (e != null)
        {
            if (e.actionStage == ActionStage.AlreadyInteracted)
            {
                e.CatchPet(parentGameObject.gameObject);
                parentGameObject.SetOwnerDestination(other.transform.position);
            }
        }
    }
}
