/*
 * Keeps the minimap camera yOffset above the player, easing toward that point with SmoothDamp
 * after each frame's movement.
 */
using UnityEngine;

public class MinimapCameraController : MonoBehaviour
{
    public Transform player;
    public float yOffset = 20f;
    public float smoothTime = 0.3f;

    private Vector3 velocity = Vector3.zero;

    void LateUpdate()
    {
        Vector3 targetPosition = player.position;
        targetPosition.y += yOffset;
        transform.position = Vector3.SmoothDamp(transform.position, targetPosition, ref velocity, smoothTime);
    }
}
