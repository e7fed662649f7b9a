/*
 * Switches on a dropped object when its trigger touches something tagged Floor. It enables the
 * animator, enemy script and box collider, and makes the rigidbody kinematic so physics stops
 * moving it.
 */
using System;
using Enemies;
using UnityEngine;

public class Cornpop : MonoBehaviour
{
    public Enemy enemyBehaviour;
    public Rigidbody rigidbody;
    public BoxCollider boxCollider;
    
    public Animator animator;

    

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("Floor"))
        {
            animator.enabled = true;
            enemyBehaviour.enabled = true;
            rigidbody.isKinematic = true;
            boxCollider.enabled = true;
        }
    }
}
