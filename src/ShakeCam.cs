/*
 * Shakes a transform with random offsets around the local position captured on enable, for as long
 * as shakeDuration stays positive.
 */
using UnityEngine;

public class ShakeCam : MonoBehaviour
{
    public Transform camTransform;

    public float shakeDuration;
    public float shakeAmount = 0.7f;
    public float decreaseFactor = 1.0f;
    Vector3 originalPos = Vector3.zero;
    bool originalPosCaptured;

    void Awake()
    {
        if (camTransform == null)
        {
            // Falls back to this object's own transform.
            camTransform = GetComponent(typeof(Transform)) as Transform;
        }
    }

    void OnEnable()
    {
        // Recaptured on every enable, so moving the camera while disabled changes its rest
        // position.
        originalPos = camTransform.localPosition;
        originalPosCaptured = true;
    }

    void Update()
    {
        // Nothing is done until the rest position has been captured.
        if (!originalPosCaptured)
        {
            return;
        }

        if (shakeDuration > 0)
        {
            // The offset is applied to camTransform.
            camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
            shakeDuration -= Time.deltaTime * decreaseFactor;
            // The amplitude drops as fast as the duration and is not restored afterwards. With 0.7
            // and decreaseFactor 1, it reaches zero after 0.7 seconds.
            shakeAmount -= Time.deltaTime * decreaseFactor;
            if (shakeAmount <= 0f)
            {
                shakeAmount = 0f;
            }
        }
        else
        {
            shakeDuration = 0f;
            // While idle, this pins camTransform to its rest position every frame.
            camTransform.localPosition = originalPos;
        }
    }
}
