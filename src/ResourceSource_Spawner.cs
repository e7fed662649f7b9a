/*
 * Populates an area with resource sources in one of two modes. With useList set, each entry
 * switches on a random set of distinct children under its group, at Start and again whenever the
 * daytime value becomes 0. Otherwise Start instantiates numToSpawn prefab copies at random x/z
 * spots inside the BoxCollider's bounds, and copies after the first numWithResources get no drops.
 */
using System.Collections.Generic;
using UnityEngine;
using static GameController;

[System.Serializable]
public class ResourceSourceSpawned {
    public GameObject prefabResource;
    public Transform groupObjects;
    public int minAmount;
    public int maxAmount;
}

public class ResourceSource_Spawner : MonoBehaviour {
    private BoxCollider box;
    
    public int numToSpawn = 4;
    public int numWithResources = 2;
    public GameObject objResourceSource;
    
    public List<ResourceSourceSpawned> listObjResourceSource;
    
    public bool useList;

    void Start() {
        box = GetComponent<BoxCollider>();
        GenerateSpawns();
        
        GameController.OnDaytimeChanged += OnDaytimeChanged;
    }
    
    private void OnDestroy() {
        GameController.OnDaytimeChanged -= OnDaytimeChanged;
    }

    private void OnDaytimeChanged(int time) {
        // Only daytime value 0 triggers a respawn, and only in list mode.
        if (time != 0) {
            return;
        }

        if (useList) {
            GenerateSpawns();
        }
    }
    
    private void GenerateSpawns() {
        if (useList) {
            foreach (var sp in listObjResourceSource) {
                // The int overload of Range excludes its upper bound, so the +1 makes maxAmount
                // reachable; min 1 and max 3 yield 1, 2 or 3.
                int amount = UnityEngine.Random.Range(sp.minAmount, sp.maxAmount + 1);
                
                List<int> randomNumbers = new List<int>();
                // Draws child indices until amount distinct ones are collected; amount must not
                // exceed the group's child count or this loop never ends.
                while (randomNumbers.Count < amount) {
                    int randomNum = UnityEngine.Random.Range(0, sp.groupObjects.childCount);
                    if (!randomNumbers.Contains(randomNum)) {
                        randomNumbers.Add(randomNum);
                    }
                }
                
                if (randomNumbers.Count <= 0) {
                    continue;
                }
                
                for (int i = 0; i < randomNumbers.Count; i++) {
                    sp.groupObjects.GetChild(randomNumbers[i]).gameObject.SetActive(true);
                }
            }
            
        } else {
            //spawn X, but only N of them have resources
            int index = 0;
            for (int i = 0; i < numToSpawn; i++) {
                GameObject resObj = Instantiate(objResourceSource, transform);
                ResourceSource source = resObj.GetComponent<ResourceSource>();

                RandomizePosition(resObj);

                index++;
                // index counts from 1, so with numWithResources 2 and numToSpawn 4, the third and
                // fourth copies get maxDrops 0.
                if (index > numWithResources) {
                    source.maxDrops = 0;
                }
            }
        }
    }

    private void RandomizePosition(GameObject go) {
        var x = UnityEngine.Random.Range(box.bounds.min.x, box.bounds.max.x);
        // Keeps the object's own height; only x and z are randomized.
        var y = go.transform.position.y;
        var z = UnityEngine.Random.Range(box.bounds.min.z, box.bounds.max.z);
        Vector3 pos = new Vector3(x, y, z);
        go.transform.position = pos;
        
        ResourceSource resourceSource = go.GetComponent<ResourceSource>();
        int bb = UnityEngine.Random.Range(0, 2); //random true/false
        
        if (resourceSource && bb == 1) {
            if (resourceSource.spriteRenderer) {
                resourceSource.spriteRenderer.transform.Rotate(new Vector3(0, 1, 0), 180);
            }
        }
    }

}
