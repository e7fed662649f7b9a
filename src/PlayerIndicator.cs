/*
 * Keeps a screen-space label and arrow near a player on a UI canvas. OnEnable sets the label's
 * text and color once from playerAssociated. Each frame, Update picks the orthographic or the
 * perspective routine depending on camera. Both routines project a world position to screen pixels
 * and clamp it to a margin. They then ease the RectTransform toward that point through
 * SetAnchoredPosition and turn the arrow to point away from the canvas center. The tracked
 * position comes from the static GameController.player or GameController.coopPlayer.
 */
using MyBox;
using Player;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class PlayerIndicator : MonoBehaviour {
    public GameObject arrow;
    
    public Camera camera;
    public Canvas canvas;
    public TextMeshProUGUI text;
    public Color p1Color;
    public Color p2Color;
    
    public PlayerController playerAssociated;
    
    public Camera cameraAuxForPerspective;

  
    /// <summary>
    /// This runs on every enable, so playerAssociated must be assigned before then, because its
    /// isCoopPlayer flag picks the label text and color.
    /// </summary>
    private void OnEnable()
    {
        if (playerAssociated.isCoopPlayer)
        {
            text.text = GameStrings.GetUIString("HUD_Player1");;
            text.color = p1Color;
        }
        else
        {
            text.text = GameStrings.GetUIString("HUD_Player2");;
            text.color = p2Color;
        }
  
    }

    private void Update() {
        if (camera.orthographic) {
            BehaviourOrthographic();
        }
        else {
            BehaviourPerspective();
        }
    }

    private void SetAnchoredPosition(Vector2 newPosition) {
        Vector2 radarPosition;

        // Converts the screen pixel into the canvas's local space; an overlay canvas takes a null
        // camera, and the other render modes take the rendering camera.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.GetComponent<RectTransform>(), newPosition,
            canvas.renderMode == RenderMode.ScreenSpaceOverlay ? null : camera, out radarPosition);


        // Eases toward the target instead of snapping. At 60 fps the factor is 5/60 ≈ 0.083, so
        // each frame closes about 8% of the remaining gap, and Lerp clamps the factor to 1 on very
        // long frames.
        GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(GetComponent<RectTransform>().anchoredPosition,
            radarPosition,
            5 * Time.deltaTime);
    }
    
    private void BehaviourOrthographic() {

        // Starts from the main player's position; when this indicator's player is not the co-op
        // one and a co-op player exists, the co-op player's position is used instead.
        Vector3 pos = GameController.player.transform.position;

        if (!playerAssociated.isCoopPlayer && GameController.coopPlayer != null) {
            pos = GameController.coopPlayer.transform.position;
        }
        
        // Projects at a fixed height of 3 so only the player's x and z matter; z is zeroed because
        // only the 2D pixel is used.
        var screenSpace = camera.WorldToScreenPoint(
            new Vector3(pos.x, 3, pos.z));
        screenSpace.z = 0;
        
        // Margin in pixels kept between the indicator and the screen borders.
        var edge = 250;

        if (playerAssociated.isCoopPlayer) {
            if (screenSpace.x <= edge) {
                screenSpace.x = edge;
            }
            // In this branch the right limit is twice the camera width minus the margin, e.g. 2 ×
            // 1920 − 250 = 3590.
            if (screenSpace.x >= camera.pixelWidth * 2 - edge) {
                screenSpace.x = camera.pixelWidth * 2 - edge;
            }
            if (screenSpace.y <= edge) {
                screenSpace.y = edge;
            }
            if (screenSpace.y >= camera.pixelHeight- edge) {
                screenSpace.y = camera.pixelHeight - edge;
            }
            
            //Limit the player indicator to be in view, using the main player
            Vector3 mainPlayerPos = camera.WorldToScreenPoint(playerAssociated.vampireSprite.gameObject.transform.position);
            // Keeps x between 30% of the camera width left of the vampire sprite's screen x and
            // 40% right of it; with a 1920-wide view and the sprite at 960, the range is 384 to
            // 1728.
            screenSpace.x = Mathf.Clamp(screenSpace.x, mainPlayerPos.x - camera.pixelWidth/2f + camera.pixelWidth*.2f, mainPlayerPos.x + camera.pixelWidth/2f - camera.pixelWidth*.1f);

        } 
        else {
            if (screenSpace.x <= edge) {
                screenSpace.x = edge;
            }
            // Here the right limit is one camera width minus the margin, e.g. 1920 − 250 = 1670.
            if (screenSpace.x >= camera.pixelWidth - edge) {
                screenSpace.x = camera.pixelWidth - edge;
            }
            if (screenSpace.y <= edge) {
                screenSpace.y = edge;
            }
            if (screenSpace.y >= camera.pixelHeight- edge) {
                screenSpace.y = camera.pixelHeight - edge;
            }
            

        }
        SetAnchoredPosition(screenSpace);
         
        

        // Offset of the indicator from the canvas rect's center; using it as the up axis in
        // LookRotation turns the arrow to point outward along that direction.
        Vector2 radar_center = new Vector2(this.GetComponent<RectTransform>().anchoredPosition.x - canvas.GetComponent<RectTransform>().rect.center.x,
            this.GetComponent<RectTransform>().anchoredPosition.y - canvas.GetComponent<RectTransform>().rect.center.y);
        arrow.GetComponent<RectTransform>().localRotation = Quaternion.LookRotation(Vector3.forward, radar_center);
    }

    private void BehaviourPerspective() {
        
        Vector3 pos = GameController.player.transform.position;

        if (!playerAssociated.isCoopPlayer && GameController.coopPlayer != null) {
            pos = GameController.coopPlayer.transform.position;
        }
        // Projects through cameraAuxForPerspective, while the clamping below still uses the main
        // camera's pixel size and its projection of the sprite.
        var screenSpace = cameraAuxForPerspective.WorldToScreenPoint(
            new Vector3(pos.x, 3, pos.z));
        screenSpace.z = 0;
        var edge = 250;
        if (playerAssociated.isCoopPlayer) {
            
            
            if (screenSpace.x <= edge) {
                screenSpace.x = edge;
            }
            if (screenSpace.x >= camera.pixelWidth * 2 - edge) {
                screenSpace.x = camera.pixelWidth * 2 - edge;
            }
            if (screenSpace.y <= edge) {
                screenSpace.y = edge;
            }
            if (screenSpace.y >= camera.pixelHeight- edge) {
                screenSpace.y = camera.pixelHeight - edge;
            }
        
            //Limit the player indicator to be in view, using the main player
            Vector3 mainPlayerPos = camera.WorldToScreenPoint(playerAssociated.vampireSprite.gameObject.transform.position);
            screenSpace.x = Mathf.Clamp(screenSpace.x, mainPlayerPos.x - camera.pixelWidth/2f + camera.pixelWidth*.2f, mainPlayerPos.x + camera.pixelWidth/2f - camera.pixelWidth*.1f);

        } 
        else {
            if (screenSpace.x <= edge) {
                screenSpace.x = edge;
            }
            if (screenSpace.x >= camera.pixelWidth - edge) {
                screenSpace.x = camera.pixelWidth - edge;
            }
            if (screenSpace.y <= edge) {
                screenSpace.y = edge;
            }
            if (screenSpace.y >= camera.pixelHeight- edge) {
                screenSpace.y = camera.pixelHeight - edge;
            }
         

        }
        SetAnchoredPosition(screenSpace);
        Vector2 radar_center = new Vector2(this.GetComponent<RectTransform>().anchoredPosition.x - canvas.GetComponent<RectTransform>().rect.center.x,
            this.GetComponent<RectTransform>().anchoredPosition.y - canvas.GetComponent<RectTransform>().rect.center.y);
        arrow.GetComponent<RectTransform>().localRotation = Quaternion.LookRotation(Vector3.forward, radar_center);
    }


}
