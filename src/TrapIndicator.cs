/*
 * Keeps a trap preview on the floor point under the player's cursor. OnEnable stops following
 * until Initializer supplies the player, cursor and camera. Update then casts a ray each frame
 * from the camera through the gamepad cursor or the mouse onto the Floor layer.
 */
using Player;
using UnityEngine;

public class TrapIndicator : MonoBehaviour
{
    private PlayerController _playerController;
    private GameObject _playerCursor;
    private Camera _playerCamera;

    private int _hitLayer;

    private bool _canFollow;

    private void OnEnable()
    {
        _hitLayer = LayerMask.GetMask("Floor");
        _canFollow = false;
    }

    public void Initializer(PlayerController playerController, GameObject playerCursor, Camera playerCamera)
    {
        _playerController = playerController;
        _playerCursor = playerCursor;
        _playerCamera = playerCamera;
        // Following starts only after the references are set, so Update never uses them before
        // this call.
        _canFollow = true;
    }

    private void Update()
    {
        if (!_canFollow)
            return;

        var mouseRay = _playerCamera.ScreenPointToRay
            (GameController.IsThisPlayerPlayingWithGamepad(_playerController)
                ? (Vector3) GameController.GetCursorPosition(_playerCursor, _playerCamera)
                : Input.mousePosition);

        // A hit counts only on the Floor layer and only when the hit rigidbody's object is also
        // tagged Floor; otherwise the indicator keeps its last position.
        if (Physics.Raycast(mouseRay, out RaycastHit hit, float.MaxValue, _hitLayer) && hit.rigidbody.gameObject.tag.Equals("Floor"))
        {
            Vector3 truePos = hit.point;
            // Raised by 0.1 so the indicator sits just above the floor surface it hit.
            truePos += new Vector3(0, 0.1f, 0);
            transform.position = truePos;
        }
    }

    private void OnDisable()
    {
        _canFollow = false;
    }
}
