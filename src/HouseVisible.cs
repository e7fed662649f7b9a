using UnityEngine;

public class HouseVisible : MonoBehaviour
{
    private House _house;

    // Start is called before the first frame update
    void Start()
    {
        // Looks up the House on the root of the hierarchy, so this component must sit under the
        // House object.
        _house = transform.root.GetComponent<House>();
    }
}
