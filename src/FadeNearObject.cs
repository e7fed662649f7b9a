/*
 * Drives the Animator's "FadeMeOut" flag from trigger contacts: true when a collider with a
 * PlayerController enters, false when it leaves.
 */
using Player;
using UnityEngine;

public class FadeNearObject : MonoBehaviour {
    
    public Animator MyAnim;
    
    private void Start() {
        
    }

    private void Update() {
        
    }

    private void OnTriggerEnter(Collider other) {
        // Colliders without a PlayerController are ignored.
        if (other.GetComponent<PlayerController>() == null) {
            return;
        }
        
        MyAnim.SetBool("FadeMeOut", true);
    }

    private void OnTriggerExit(Collider other) {
        if (other.GetComponent<PlayerController>() == null) {
            return;
        }
        
        MyAnim.SetBool("FadeMeOut", false);
    }
}
