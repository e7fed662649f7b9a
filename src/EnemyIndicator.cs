/*
 * Draws an on-screen arrow that points a player toward an enemy, and hides it while the enemy is
 * visible, destroyed, or the player is inside a house. Each frame Update checks visibility and,
 * when the arrow is needed, picks the orthographic or perspective path. Both paths project the
 * enemy onto the screen, keep that point within fixed margins around the centre of the player's
 * view, and rotate the indicator toward it. A co-op player's view centre is shifted right by half
 * the screen width. SetAnchoredPosition converts screen points into canvas coordinates and eases
 * the indicator toward them.
 */
using Player;
using UnityEngine;
using UnityEngine.UI;

public class EnemyIndicator : MonoBehaviour
{
    public GameObject enemy;
    public GameObject arrow;
    private Vector2 _screenCenter;
    public Camera camera;
    public Canvas canvas;
    public int numberOfPlayers;
    public PlayerController playerAssociated;
    public Camera cameraAuxForPerspective;

    /// <summary>
    /// Moving to the first sibling makes the indicator render beneath the canvas's other children.
    /// The centre x is the screen width divided by 2 × numberOfPlayers: with a 1920-pixel screen
    /// and two players it is 480, the middle of the left half.
    /// </summary>
    public void SetCenter()
    {
        transform.SetAsFirstSibling();
        _screenCenter = new Vector2(Screen.width / (2f * numberOfPlayers), Screen.height / 2f);
    }

    void Update()
    {
        if (IsVisible())
        {
            arrow.SetActive(false);
            return;
        }

        arrow.SetActive(true);

        if (camera.orthographic)
        {
            BehaviourOrthographic();
            return;
        }

        BehaviourPerspective();
    }

    private bool IsVisible()
    {
        // Being inside a house counts as visible, so the arrow stays hidden there.
        if (playerAssociated._isInsideHouse)
        {
            return true;
        }

        if (enemy == null)
        {
            // A destroyed enemy counts as visible, so the arrow is hidden and the
            // Behaviour methods do not run.
            return true;
        }

        return GameController.IsRenderVisible(camera, enemy.GetComponent<Renderer>());
    }

    private void SetAnchoredPosition(Vector2 newPosition)
    {
        // An overlay canvas takes a null camera in this conversion, and other render modes use the
        // camera.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(
            canvas.GetComponent<RectTransform>(),
            newPosition,
            canvas.renderMode == RenderMode.ScreenSpaceOverlay ? null : camera,
            out var anchoredPosition
        );

        // Each call moves only 20% of the way, so the indicator eases in: from (0,0) toward
        // (100,0) it reaches (20,0).
        GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(
            GetComponent<RectTransform>().anchoredPosition,
            anchoredPosition,
            0.2f
        );
    }

    private void BehaviourOrthographic()
    {
        var enemyPosition = enemy.transform.position;
        // The enemy is projected at a fixed height of 3, so its own height does not shift the
        // screen point.
        var cameraPosition = camera.WorldToScreenPoint(new Vector3(enemyPosition.x, 3f, enemyPosition.z));
        var reductionConstant = 100f; //Reduccion de la distancia entre los bordes y el icono
        //REDUCE BORDERS
        if (playerAssociated.isCoopPlayer)
        {
            // For a co-op player the right limit is 2 × pixelWidth − 100 instead of pixelWidth −
            // 100; the other three limits match the single-player branch.
            if (cameraPosition.x <= reductionConstant)
            {
                cameraPosition.x = reductionConstant;
            }

            if (cameraPosition.x >= camera.pixelWidth * 2 - reductionConstant)
            {
                cameraPosition.x = camera.pixelWidth * 2 -
                                   reductionConstant;
            }

            if (cameraPosition.y <= reductionConstant)
            {
                cameraPosition.y = reductionConstant;
            }

            if (cameraPosition.y >= camera.pixelHeight - reductionConstant)
            {
                cameraPosition.y = camera.pixelHeight - reductionConstant;
            }
        }
        else
        {
            if (cameraPosition.x <= reductionConstant)
            {
                cameraPosition.x = reductionConstant;
            }

            if (cameraPosition.x >= camera.pixelWidth - reductionConstant)
            {
                cameraPosition.x = camera.pixelWidth - reductionConstant;
            }

            if (cameraPosition.y <= reductionConstant)
            {
                cameraPosition.y = reductionConstant;
            }

            if (cameraPosition.y >= camera.pixelHeight - reductionConstant)
            {
                cameraPosition.y = camera.pixelHeight - reductionConstant;
            }
        }

        cameraPosition.z = 0;
        // The centre of the player's view in screen pixels, moved right by half the screen width
        // for a co-op player; a single player's 1920×1080 view gives (960, 540).
        var constantSpawnPoint = playerAssociated.isCoopPlayer
            ? new Vector3(camera.pixelWidth / 2f + Screen.width / 2f, camera.pixelHeight / 2f, 0)
            : new Vector3(camera.pixelWidth / 2f, camera.pixelHeight / 2f, 0);

        //DISTANCE SPAWN POINT-INDICATOR
        cameraPosition.x = Mathf.Clamp(cameraPosition.x, constantSpawnPoint.x - 150,
            constantSpawnPoint.x + 150);
        // Together with the x clamp above, this keeps the point within 150 pixels horizontally and
        // 100 vertically of the view centre: with centre (960, 540), an enemy projected to (2500,
        // 300) becomes (1820, 300) after the border limits and ends at (1110, 440).
        cameraPosition.y = Mathf.Clamp(cameraPosition.y, constantSpawnPoint.y - 100,
            constantSpawnPoint.y + 100);
        // This first move only supplies a direction: the eased position minus the canvas rect
        // centre becomes the up vector for the rotation below.
        SetAnchoredPosition(cameraPosition);
        Vector2 _vectorToCenter = GetComponent<RectTransform>().anchoredPosition - canvas.GetComponent<RectTransform>().rect.center;
        // The second call eases the indicator back toward the view centre, so each frame it is
        // pulled toward the enemy point and then toward the centre; with both targets fixed it
        // settles at (4 × enemy point + 5 × centre) / 9.
        SetAnchoredPosition(constantSpawnPoint);
        // Using Vector3.forward as the forward axis turns the indicator only about z, so its local
        // up points along the direction from the canvas centre.
        transform.GetComponent<RectTransform>().localRotation = Quaternion.LookRotation(Vector3.forward, _vectorToCenter);
    }

    private void BehaviourPerspective()
    {
        var enemyPosition = enemy.transform.position;
        // The projection uses the auxiliary camera, while the border limits and view centre below
        // still come from the main camera's pixel size.
        var cameraPosition =
            cameraAuxForPerspective.WorldToScreenPoint(new Vector3(enemyPosition.x, 3f, enemyPosition.z)); //enemy.transform.position para saber donde esta el icono enemigo.
        var reductionConstant = 100f;
        if (playerAssociated.isCoopPlayer)
        {
            if (cameraPosition.x <= reductionConstant)
            {
                cameraPosition.x = reductionConstant;
            }

            if (cameraPosition.x >= camera.pixelWidth * 2 - reductionConstant)
            {
                cameraPosition.x = camera.pixelWidth * 2 -
                                   reductionConstant; //camera.pixelwidth es la posicion del borde
            }

            if (cameraPosition.y <= reductionConstant)
            {
                cameraPosition.y = reductionConstant;
            }

            if (cameraPosition.y >= camera.pixelHeight - reductionConstant)
            {
                cameraPosition.y = camera.pixelHeight - reductionConstant;
            }
        }
        else
        {
            if (cameraPosition.x <= reductionConstant)
            {
                cameraPosition.x = reductionConstant;
            }

            if (cameraPosition.x >= camera.pixelWidth - reductionConstant)
            {
                cameraPosition.x = camera.pixelWidth - reductionConstant;
            }

            if (cameraPosition.y <= reductionConstant)
            {
                cameraPosition.y = reductionConstant;
            }

            if (cameraPosition.y >= camera.pixelHeight - reductionConstant)
            {
                cameraPosition.y = camera.pixelHeight - reductionConstant;
            }
        }

        cameraPosition.z = 0;
        var constantSpawnPoint = playerAssociated.isCoopPlayer
            ? new Vector3(camera.pixelWidth / 2f + Screen.width / 2f, camera.pixelHeight / 2f, 0)
            : new Vector3(camera.pixelWidth / 2f, camera.pixelHeight / 2f, 0);
        // The same ±150 / ±100 window around the view centre as in the orthographic path.
        cameraPosition.x = Mathf.Clamp(cameraPosition.x, constantSpawnPoint.x - 150,
            constantSpawnPoint.x + 150);
        cameraPosition.y = Mathf.Clamp(cameraPosition.y, constantSpawnPoint.y - 100,
            constantSpawnPoint.y + 100);
        // As in the orthographic path, this move only supplies the direction, and the next call
        // eases back toward the centre.
        SetAnchoredPosition(cameraPosition);
        var vectorToCenter = GetComponent<RectTransform>().anchoredPosition - canvas.GetComponent<RectTransform>().rect.center;
        SetAnchoredPosition(constantSpawnPoint);
        transform.GetComponent<RectTransform>().localRotation =
            Quaternion.LookRotation(Vector3.forward, vectorToCenter);
    }
}
