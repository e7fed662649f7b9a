/*
 * When a collider whose parent has a House component enters, stops the linked root from spawning
 * children. It then damages the house one second later and every five seconds after that.
 */
using UnityEngine;

public class RootAttackCollider : MonoBehaviour
{
    public RootBehaviour rootBehaviour;
    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.parent == null)
        {
            return;
        }
        
        if (other.transform.parent.GetComponent<House>())
        {
            rootBehaviour.StopGrowing();
            InvokeRepeating(nameof(InflictDamageToHouse), 1f, 5f);
        }
    }

    private void InflictDamageToHouse()
    {
        GameController.house.TakeDamage();
    }
}
