/*
 * Moves the camera toward a followed transform each frame with eased motion, and runs the zoom
 * changes used for fishing. Start records the gap between the camera and its target. Update adds
 * that gap and the adjustable offset to the target position, then lerps there, skipping frames
 * while the game is paused. The fishing coroutines change the target and the offset, and step the
 * child camera's local z one unit per frame toward a limit. Saved options turn chromatic
 * aberration on or off and choose eased or snapped motion.
 */
using Player;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using Random = UnityEngine.Random;

public class CameraFollow : MonoBehaviour
{
    public float smoothness;
    public Transform targetObject;
    public Vector3 offset;
    public Camera realCamera;

    private Vector3 initalOffset;
    private Vector3 cameraPosition;
    private const float ZOOM_FISHING = 30f;
    private const float DECREASE_CAMERA_SIZE = 1f;

    private const float X_OFFSET = 26;
    private const float Y_OFFSET = -21;
    private const float Z_OFFSET = 24;

    private void Start()
    {
        // This gap is captured only once, so targetObject must already be assigned here. Later
        // target changes keep this gap and vary only offset.
        initalOffset = transform.position - targetObject.position;

        ChromaticAberration _chromaticAberration;
        realCamera.GetComponent<PostProcessVolume>().profile.TryGetSettings(out _chromaticAberration);
        // The effect stays on unless the options disable it. TryGetSettings must find a
        // ChromaticAberration in the profile for this line to work.
        _chromaticAberration.enabled.value = !SaveStateBehaviour.instance.optionsStateSave.gameOptionsSerializable.disableAberration;

        if (SaveStateBehaviour.instance.optionsStateSave.gameOptionsSerializable.disableSmoothCamera)
        {
            // A factor this large pushes the Lerp weight past 1, and Lerp clamps that to 1, so the
            // camera snaps to the target. At 0.02 s per frame, 999 gives 19.98 (clamped to
            // 1), while 6 gives 0.12, closing 12% of the gap each frame.
            smoothness = 999;
            return;
        }
        
        smoothness = 6;
    }

    void Update()
    {
        if (GameStateManager.Instance.CurrentGameState == GameState.Pause) return;
        
        cameraPosition = targetObject.position + initalOffset + offset;
        transform.position = Vector3.Lerp(transform.position, cameraPosition, smoothness * Time.deltaTime);
    }

    public System.Collections.IEnumerator FocusFishing(Transform target, PlayerController playerDidAction)
    {
        targetObject = target;
        offset = new Vector3(Z_OFFSET, -14f, 22f);

        var cameraComponent = realCamera.GetComponent<Camera>();
        // The loop keeps stepping while z is at most 30, so it ends one step past the limit. From
        // z = 20 it takes 11 frames to reach 31, and the line after the loop snaps it back to 30,
        // also zeroing local x and y.
        while (cameraComponent.transform.localPosition.z <= ZOOM_FISHING)
        {
            cameraComponent.transform.localPosition += new Vector3(0f, 0f, DECREASE_CAMERA_SIZE);
            yield return new WaitForEndOfFrame();
        }

        cameraComponent.transform.localPosition = new Vector3(0f, 0f, ZOOM_FISHING);
    }

    public void UnfocusFishing(Transform target, PlayerController player)
    {
        StartCoroutine(UnfocusFishingCoroutine(target, player));
    } 
    
    public System.Collections.IEnumerator UnfocusFishingCoroutine(Transform target, PlayerController player)
    {
        targetObject = target;
        offset = new Vector3(X_OFFSET, Y_OFFSET, Z_OFFSET);

        var cameraComponent = realCamera.GetComponent<Camera>();
        // Steps z down until it falls below player._cameraSize, then snaps to that value. Starting
        // at 30 with a size of 20, it stops at 19 and is set to 20.
        while(cameraComponent.transform.localPosition.z >= player._cameraSize)
        {
            cameraComponent.transform.localPosition -= new Vector3(0f, 0f, DECREASE_CAMERA_SIZE);
            yield return new WaitForEndOfFrame();
        }

        cameraComponent.transform.localPosition = new Vector3(0f, 0f, player._cameraSize);
    }

    public void ChangeFocus(GameObject newFocus, Vector3 newOffset)
    {
        Vector3 standardOffset;

        // A perspective camera gets the base (26, -22, 24) plus the request, so newOffset (0, 5,
        // 0) gives (26, -17, 24). An orthographic camera uses newOffset unchanged.
        standardOffset = new Vector3(X_OFFSET + newOffset.x, -22 + newOffset.y, Z_OFFSET + newOffset.z);

        targetObject = newFocus.transform;
        offset = realCamera.orthographic ? newOffset : standardOffset;
    }

    public void DisableSmoothCamera()
    {
        smoothness = 999;
    }
    
    public void EnableSmoothCamera()
    {
        if (GameController.coopPlayer != null)
        {
            smoothness = 6f;
            return;
        }

        smoothness = 6f;
    }
    
    /// <summary>
    /// Reapplies the same saved options as Start, so changes made at runtime take effect.
    /// </summary>
    public void SetBlurryAndSmooth()
    {
        ChromaticAberration _chromaticAberration;
        realCamera.GetComponent<PostProcessVolume>().profile.TryGetSettings(out _chromaticAberration);
        _chromaticAberration.enabled.value = !SaveStateBehaviour.instance.optionsStateSave.gameOptionsSerializable.disableAberration;

        if (SaveStateBehaviour.instance.optionsStateSave.gameOptionsSerializable.disableSmoothCamera)
        {
            smoothness = 999;
            return;
        }
        
        smoothness = 6;
    }

    public void ResetOffset()
    {
        offset = new Vector3(X_OFFSET, Y_OFFSET, Z_OFFSET);
    }
}
