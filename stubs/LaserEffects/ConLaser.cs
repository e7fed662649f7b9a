// Stands in for ConLaser, a beam component of the laser effects pack that the Dracula statues and
// the laser attack drive (the pack is not in the project). The pack draws the beam; nothing is
// drawn here, so the calls change nothing.
using UnityEngine;

public class ConLaser : MonoBehaviour
{
    public void OnMouseButtonDown() { }

    public void OnMouseButtonHeld() { }
}
