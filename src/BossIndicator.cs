/*
 * Keeps a screen-edge marker pointing toward a boss that the associated player's camera cannot
 * see. Each frame Update asks IsVisible, which also picks the boss object by bossNumber, and then
 * either hides the marker or shows and positions it. Positioning projects the boss onto the ground
 * plane and clamps the point inside a pixel margin of the screen. It then eases the marker toward
 * that point on the canvas and turns the arrow away from the canvas centre. The orthographic and
 * perspective paths differ only in which camera projects the boss.
 */
using Enemies;
using MyBox;
using UnityEngine;
using UnityEngine.UI;

public class BossIndicator : MonoBehaviour
{
    public Image indicatorImage;

    public GameObject arrow;

    public Camera camera;

    public Canvas canvas;

    public Player.PlayerController playerAssociated;

    [Separator("Variables")] public float originalOffset = 250f;
    /// <summary>
    /// Pixel margin kept between the marker and the screen edges during clamping. For example, with
    /// offset 250 and a 1920-wide camera, a single player's marker x is limited to 250..1670.
    /// </summary>
    public float offset = 250f;

    public float clampMin = 100f;

    public float clampMax = 150f;
        
    public Camera cameraAuxPerspective;

    /// <summary>
    /// Selects the boss slot: 2, 3 and 4 map to the extra boss prefabs, and any other value maps to
    /// the main bossPrefab.
    /// </summary>
    public int bossNumber;

    /// <summary>
    /// Reassigned on every IsVisible call, so a value set in the inspector is overwritten each
    /// frame.
    /// </summary>
    public GameObject boss;

    void Update()
    {
        // A true result also covers cases where the marker should simply not appear, such as no
        // boss or a player without control.
        if (IsVisible())
        {
            indicatorImage.enabled = false;
            arrow.SetActive(false);
        }
        else
        {
            indicatorImage.enabled = true;
            arrow.SetActive(true);

            if (camera.orthographic)
            {
                BehaviourOrthographic();
            }
            else
            {
                BehaviourPerspective();
            }
        }
    }

    private void SetAnchoredPosition(Vector2 newPosition)
    {
        // Converts the clamped screen point to canvas-local coordinates. An overlay canvas needs a
        // null camera here; other render modes need the rendering camera.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(
            canvas.GetComponent<RectTransform>(),
            newPosition,
            canvas.renderMode == RenderMode.ScreenSpaceOverlay ? null : camera,
            out var localPoint);

        // Moves 20% of the remaining distance each frame, so the marker eases toward its target at
        // a frame-rate-dependent speed.
        GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(GetComponent<RectTransform>().anchoredPosition, localPoint, .2f);
    }
    
    bool IsVisible()
    {
        // Returning true makes Update hide the marker, so being indoors or without control
        // suppresses it.
        if (playerAssociated._isInsideHouse || GameController.PlayerHasControlRemoved(playerAssociated))
        {
            return true;

        }

        // The boss must be resolved here before the null check, because both behaviour methods
        // read this field later in the same frame.
        boss = GameController.gameControllerBehaviour.bossPrefab;

        switch (bossNumber)
        {
            case 2:
                boss = GameController.gameControllerBehaviour.secondExtraBossPrefab;
                break;
            case 3:
                boss = GameController.gameControllerBehaviour.thirdExtraBossPrefab;
                break;
            case 4:
                boss = GameController.gameControllerBehaviour.fourthExtraBossPrefab;
                break;
        }

        if (boss == null)
        {
            return true;
        }
        
        
        // A Dracula boss in its BatCircle state counts as visible, so no marker is shown during
        // that state.
        if (boss.GetComponent<EnemyBehaviour>().enemyInstance.enemyInformation.bossName == Database.Scripts.Boss.Dracula && boss.GetComponent<EnemyBehaviour>()._draculaState == DraculaState.BatCircle)
        {
            return true;
        }
        
        return GameController.IsRenderVisible(camera,boss.GetComponent<Renderer>());
    }

    void BehaviourOrthographic()
    {
        if (boss == null)
        {
            return;
        }
        // The boss is projected at height zero so its vertical movement does not shift the marker.
        // z is then dropped since only screen x and y matter.
        Vector3 viewPortPosition = camera.WorldToScreenPoint(new Vector3(boss.transform.position.x,0,boss.transform.position.z));

        viewPortPosition.z = 0;
        
        if (playerAssociated.isCoopPlayer)
        {
            if (viewPortPosition.x <= offset)
            {
                viewPortPosition.x = offset;
            }

            // For a co-op player the right bound is twice the camera's pixel width minus the
            // margin.
            if (viewPortPosition.x >= camera.pixelWidth * 2 - offset)
            {
                viewPortPosition.x = camera.pixelWidth * 2 - offset;
            }

            if (viewPortPosition.y <= offset)
            {
                viewPortPosition.y = offset;
            }

            if (viewPortPosition.y >= camera.pixelHeight - offset)
            {
                viewPortPosition.y = camera.pixelHeight - offset;
            }
            
            
            
            var screenplayerPosition = camera.WorldToScreenPoint(playerAssociated.vampireSprite.gameObject.transform.position);
            
            
            
            // This second clamp keeps x between 30% of the camera width left of the player and 40%
            // right of it. For example, width 800 with the player at x 400 gives 160..720. It runs
            // after the margin clamp and can override it.
            viewPortPosition.x = 
                Mathf.Clamp(viewPortPosition.x, 
                    screenplayerPosition.x - camera.pixelWidth/2f + 
                    camera.pixelWidth * 0.2f,screenplayerPosition.x + 
                    camera.pixelWidth/2f - camera.pixelWidth * 0.1f);
        }
        else
        {
            if (viewPortPosition.x <= offset)
            {
                viewPortPosition.x = offset;
            }

            if (viewPortPosition.x >= camera.pixelWidth - offset)
            {
                viewPortPosition.x = camera.pixelWidth - offset;
            }

            if (viewPortPosition.y <= offset)
            {
                viewPortPosition.y = offset;
            }

            if (viewPortPosition.y >= camera.pixelHeight - offset)
            {
                viewPortPosition.y = camera.pixelHeight - offset;
            }
        }

        SetAnchoredPosition(viewPortPosition);

        // The direction is taken from the canvas centre to the marker's position after
        // SetAnchoredPosition has eased it.
        var dir = GetComponent<RectTransform>().anchoredPosition - canvas.GetComponent<RectTransform>().rect.center;
        
        // LookRotation with forward along z turns the arrow's local up axis toward dir, rotating
        // it within the canvas plane.
        arrow.GetComponent<RectTransform>().localRotation = Quaternion.LookRotation(Vector3.forward, dir);
        
    }

    void BehaviourPerspective()
    {
        if (boss == null)
        {
            return;
        }
        
        // The boss is projected through cameraAuxPerspective, while the margins, co-op bounds and
        // player position still use camera.
        Vector3 viewPortPosition = cameraAuxPerspective.WorldToScreenPoint(new Vector3(boss.transform.position.x,0,boss.transform.position.z));

        viewPortPosition.z = 0;
        
        if (playerAssociated.isCoopPlayer)
        {
            if (viewPortPosition.x <= offset)
            {
                viewPortPosition.x = offset;
            }

            if (viewPortPosition.x >= camera.pixelWidth * 2 - offset)
            {
                viewPortPosition.x = camera.pixelWidth * 2 - offset;
            }

            if (viewPortPosition.y <= offset)
            {
                viewPortPosition.y = offset;
            }

            if (viewPortPosition.y >= camera.pixelHeight - offset)
            {
                viewPortPosition.y = camera.pixelHeight - offset;
            }
            
            var screenplayerPosition = camera.WorldToScreenPoint(playerAssociated.vampireSprite.gameObject.transform.position);
            
            viewPortPosition.x = 
                Mathf.Clamp(viewPortPosition.x, 
                    screenplayerPosition.x - camera.pixelWidth/2f + 
                    camera.pixelWidth * 0.2f,screenplayerPosition.x + 
                    camera.pixelWidth/2f - camera.pixelWidth * 0.1f);
        }
        else
        {
            if (viewPortPosition.x <= offset)
            {
                viewPortPosition.x = offset;
            }

            if (viewPortPosition.x >= camera.pixelWidth - offset)
            {
                viewPortPosition.x = camera.pixelWidth - offset;
            }

            if (viewPortPosition.y <= offset)
            {
                viewPortPosition.y = offset;
            }

            if (viewPortPosition.y >= camera.pixelHeight - offset)
            {
                viewPortPosition.y = camera.pixelHeight - offset;
            }
        }
        
        SetAnchoredPosition(viewPortPosition);

        var dir = GetComponent<RectTransform>().anchoredPosition - canvas.GetComponent<RectTransform>().rect.center;
        
        arrow.GetComponent<RectTransform>().localRotation = Quaternion.LookRotation(Vector3.forward, dir);
    }
}
