/*
 * Hides the credits object and then itself whenever it is enabled.
 */
using UnityEngine;

public class CreditsEnd : MonoBehaviour
{
    public GameObject creditsGO;
    
    private void OnEnable()
    {
        creditsGO.SetActive(false);
        gameObject.SetActive(false);
    }
}
