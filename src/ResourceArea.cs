/*
 * Holds inspector-set lists of resource sources and dig slots, and also runs in edit mode.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class ResourceArea : MonoBehaviour
{
    public List<ResourceSource> resources;
    public List<DigSlot> digSlots;

    private void Start()
    {
    }
}
