// Stands in for ForceFieldController of the force field effect pack, the component that draws a
// farm field's dome (the pack is not in the project). ForceField only switches it on and off
// through Behaviour.enabled, which it keeps; nothing is drawn.
using UnityEngine;

public class ForceFieldController : MonoBehaviour
{
}
