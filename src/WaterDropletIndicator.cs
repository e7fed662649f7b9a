using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Screen-space arrow that points toward dropletTarget while its renderer is off camera, and hides
/// itself once the target becomes visible.
/// </summary>
public class WaterDropletIndicator : MonoBehaviour
{
    public GameObject dropletTarget;
    public GameObject arrow;
    public Camera camera;
    public Canvas canvas;
    public Player.PlayerController playerAssociated;
    public Camera cameraAuxForPerspective;

    public void Start()
    {
        // Placing it first among its siblings makes it draw behind the other UI under the same
        // parent.
        transform.SetAsFirstSibling();
    }

    void Update()
    {
        if (IsVisible())
        {
            arrow.SetActive(false);
            return;
        }
        arrow.SetActive(true);

        if (camera.orthographic) BehaviourOrthographic();
        else BehaviourPerspective();
    }

    bool IsVisible()
    {
        var wp = dropletTarget.GetComponent<Renderer>();
        return GameController.IsRenderVisible(camera, wp);
    }

    /// <summary>
    /// Converts a screen point into canvas-local space. Overlay canvases need a null camera. The
    /// result is eased 20% toward the target each call, so the arrow glides rather than jumping.
    /// </summary>
    void SetAnchoredPosition(Vector2 newPosition)
    {
        RectTransformUtility.ScreenPointToLocalPointInRectangle(
            canvas.GetComponent<RectTransform>(),
            newPosition,
            canvas.renderMode == RenderMode.ScreenSpaceOverlay ? null : camera,
            out Vector2 position);

        GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(GetComponent<RectTransform>().anchoredPosition, position, 0.2f);
    }

    /// <summary>
    /// Projects the target at a fixed height of y = 3 and clamps it to a 100 px border inside the
    /// player's view.
    /// </summary>
    void BehaviourOrthographic()
    {
        //Get Position of the object related to player
        Vector3 targetPos = dropletTarget.transform.position;
        //Convert to screen point
        Vector3 pos = camera.WorldToScreenPoint(new Vector3(targetPos.x,3,targetPos.z));
        float border = 100;

        // In co-op the x range spans twice the camera width, on the assumption that this camera
        // covers half of a side-by-side split.
        if (playerAssociated.isCoopPlayer)
        {
            if (pos.x <= border)
            {
                pos.x = border;
            }
            if (pos.x >= (camera.pixelWidth*2) - border)
            {
                pos.x = (camera.pixelWidth*2) - border;
            }

            if (pos.y <= border)
            {
                pos.y = border;
            }
            if (pos.y >= camera.pixelHeight - border)
            {
                pos.y = camera.pixelHeight - border;
            }
        }
        else
        {
            if (pos.x <= border)
            {
                pos.x = border;
            }
            if (pos.x >= (camera.pixelWidth) - border)
            {
                pos.x = (camera.pixelWidth) - border;
            }

            if (pos.y <= border)
            {
                pos.y = border;
            }
            if (pos.y >= camera.pixelHeight - border)
            {
                pos.y = camera.pixelHeight - border;
            }
        }
        
        Vector3 arrowPos;
        //Check player on Coop Mode
        arrowPos = playerAssociated.isCoopPlayer? new Vector3(camera.pixelWidth / 2f + Screen.width / 2f,camera.pixelHeight / 2f,0) : new Vector3(camera.pixelWidth / 2f, camera.pixelHeight / 2f, 0);

        pos.z = 0;
        // Limits the point to a 300 by 200 px box around the anchor.
        pos.x = Mathf.Clamp(pos.x , arrowPos.x - 150, arrowPos.x + 150);
        pos.y = Mathf.Clamp(pos.y , arrowPos.y - 100, arrowPos.y + 100);
        SetAnchoredPosition(pos);
        // The eased position is used only to read a direction from the canvas centre. The arrow is
        // then moved to the anchor and rotated to face along that direction.
        Vector2 dir = GetComponent<RectTransform>().anchoredPosition - canvas.GetComponent<RectTransform>().rect.center;
        SetAnchoredPosition(arrowPos);
        GetComponent<RectTransform>().localRotation = Quaternion.LookRotation(Vector3.forward,dir);
    }
    
    /// <summary>
    /// Same as the orthographic path, except the target is projected through
    /// cameraAuxForPerspective while clamping still uses the main camera's size.
    /// </summary>
    void BehaviourPerspective()
    {
        //Get Position of the object related to player
        Vector3 targetPos = dropletTarget.transform.position;
        //Convert to screen point
        Vector3 pos = cameraAuxForPerspective.WorldToScreenPoint(new Vector3(targetPos.x,3,targetPos.z));
        float border = 100;

        if (playerAssociated.isCoopPlayer)
        {
            if (pos.x <= border)
            {
                pos.x = border;
            }
            if (pos.x >= (camera.pixelWidth*2) - border)
            {
                pos.x = (camera.pixelWidth*2) - border;
            }

            if (pos.y <= border)
            {
                pos.y = border;
            }
            if (pos.y >= camera.pixelHeight - border)
            {
                pos.y = camera.pixelHeight - border;
            }
        }
        else
        {
            if (pos.x <= border)
            {
                pos.x = border;
            }
            if (pos.x >= (camera.pixelWidth) - border)
            {
                pos.x = (camera.pixelWidth) - border;
            }

            if (pos.y <= border)
            {
                pos.y = border;
            }
            if (pos.y >= camera.pixelHeight - border)
            {
                pos.y = camera.pixelHeight - border;
            }
        }
        
        Vector3 arrowPos;
        //Check player on Coop Mode
        arrowPos = playerAssociated.isCoopPlayer? new Vector3(camera.pixelWidth / 2f + Screen.width / 2f,camera.pixelHeight / 2f,0) : new Vector3(camera.pixelWidth / 2f, camera.pixelHeight / 2f, 0);

        pos.z = 0;
        pos.x = Mathf.Clamp(pos.x , arrowPos.x - 150, arrowPos.x + 150);
        pos.y = Mathf.Clamp(pos.y , arrowPos.y - 100, arrowPos.y + 100);
        SetAnchoredPosition(pos);
        Vector2 dir = GetComponent<RectTransform>().anchoredPosition - canvas.GetComponent<RectTransform>().rect.center;
        SetAnchoredPosition(arrowPos);
        GetComponent<RectTransform>().localRotation = Quaternion.LookRotation(Vector3.forward,dir);
    }
}
