/*
 * Listens for GameController daytime changes from Start onward and reactivates every listed
 * ResourceSource object whenever the new period is not night; the handler is removed on disable.
 */
using System.Collections.Generic;
using UnityEngine;
using static GameController;

public class ResourceAreaBlackberryBushReplaceThis : MonoBehaviour {
    
    public List<ResourceSource> resources;
    
    private void Start() {
        GameController.OnDaytimeChanged += OnDaytimeChanged;
    }

    private void OnDaytimeChanged(int time) {
        if (time == (int)TimePeriod.Night) {
            return;
        }
        
        foreach (var res in resources) {
            res.gameObject.SetActive(true);
        }
    }
    
    private void OnDisable() {
        GameController.OnDaytimeChanged -= OnDaytimeChanged;
    }
}
