using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps at most one fishing orbit alive by day. A new one spawns at a random spot whenever the
/// period changes to non-night.
/// </summary>
public class FishingSpotSpawner : MonoBehaviour
{
    public List<Transform> fishingSpots;
    public GameObject prefabWaterOrbit;

    private WaterOrbit currentWaterOrbit; 

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(EnableRandomFishingSpot(waitToEnable:false));
    }

    private void OnEnable()
    {
        GameController.OnDaytimeChanged += OnDaytimeChanged;
    }

    private void OnDisable()
    {
        GameController.OnDaytimeChanged -= OnDaytimeChanged;
        
        // Removes the live orbit immediately when the spawner is disabled, so it is not left
        // behind.
        if (currentWaterOrbit == null) return;
        currentWaterOrbit.DestroyNow();
        currentWaterOrbit = null;
    }
    
    private void OnDaytimeChanged(int time)
    {
        if (time == ((int)TimePeriod.Night))
        {
            // Skips shrinking when there is no orbit (the spawner was re-enabled by day) or it is
            // already shrinking, so its coroutine is not started twice.
            if (currentWaterOrbit != null && currentWaterOrbit.coroutineShrinking == null) StartCoroutine(currentWaterOrbit.ShrinkAndDestroy(enableNewSpot:false));
            currentWaterOrbit = null;
        }
        else StartCoroutine(EnableRandomFishingSpot(waitToEnable:false));
    }

    public void EnableSpot(int previousIndex = -1, bool waitToEnable = true)
    {
        StartCoroutine(EnableRandomFishingSpot(previousIndex, waitToEnable));
    }
    
    public IEnumerator EnableRandomFishingSpot(int previousIndex = -1, bool waitToEnable = true)
    {
        if (waitToEnable)
        {
            yield return new WaitForSeconds(3f);
        }

        if (fishingSpots.Count == 0) yield break;

        int randomIndex;
        // Rerolls until the index differs from previousIndex. With a single spot that spot is
        // reused.
        do
        {
            randomIndex = Random.Range(0, fishingSpots.Count);
        } while (randomIndex == previousIndex && fishingSpots.Count > 1);
           
        
        GameObject waterOrbitGO = Instantiate(prefabWaterOrbit);
        waterOrbitGO.transform.position = fishingSpots[randomIndex].position;
        var waterOrbit = waterOrbitGO.transform.GetComponent<WaterOrbit>();
        currentWaterOrbit = waterOrbit;
        waterOrbit.fishingSpotSpawner = this;
        waterOrbit.indexSpot = randomIndex;
    }
}
