/*
 * Each frame moves the RectTransform's local position by direction × speed × Time.deltaTime, so
 * speed is in units per second.
 */
using UnityEngine;

public class TesteMoverDireccaoCanvasObject : MonoBehaviour
{
    public float speed;

    public Vector3 direction;

    public bool show;

    private void Update()
    {
        var currentPos = GetComponent<RectTransform>().localPosition;
        currentPos += direction * speed * Time.deltaTime;

        GetComponent<RectTransform>().localPosition = currentPos;

    }
}
