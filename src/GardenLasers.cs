using UnityEngine;

public class GardenLasers : MonoBehaviour
{
    LineRenderer lr;

    // Start is called before the first frame update
    void Start()
    {
        lr = GetComponent<LineRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // The beam starts at this object and is cast forward with no range limit.
        Ray ray = new Ray(transform.position, transform.forward);

        lr.SetPosition(0, transform.position);

        if (Physics.Raycast(ray, out RaycastHit hit, Mathf.Infinity))
        {
            // The end point moves only when the ray hits an object tagged Dracula; otherwise it
            // keeps its last position.
            if(hit.transform.gameObject.tag == "Dracula")
            {
                lr.SetPosition(1, hit.point);
            }

        }


    }
}
