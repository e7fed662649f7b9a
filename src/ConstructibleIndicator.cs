/*
 * Shows an off-screen marker for one of the current biome's constructibles, chosen by index, with
 * an icon for the resource it yields and an arrow toward it. Each physics step, FixedUpdate
 * decides whether to show or hide the marker and caches the constructible and its position. It
 * then always runs BehaviourPerspective, which clamps the projected position to the screen and
 * eases both the marker and the arrow. The position is refreshed only while the marker is shown,
 * so a hidden marker keeps following the last cached position.
 */
using MyBox;
using Player;
using UnityEngine;
using UnityEngine.UI;

public class ConstructibleIndicator : MonoBehaviour
{
    public Sprite waterSprite;
    public Sprite woodSprite;
    public Sprite stoneSprite;
    public Sprite dustSprite;
    public Sprite scrapSprite;
    

    public Image backgroundImage;
    
    public Image resourceImage;

    public GameObject arrow;

    public Camera camera;
    public Canvas canvas;

    public PlayerController playerAssociated;

    public float originalOffset = 250f;
    public float offset = 250f;
    
    public float clampMin = 100f; 

    public float clampMax = 150f;

    /// <summary>
    /// index picks the biome constructible: 1 to 6 map to constructibles[0] to constructibles[5].
    /// Any other value leaves the marker without a target, and it stays hidden.
    /// </summary>
    [Separator("Variables")] 
    public int index;

    /// <summary>
    /// Once found, the reference is kept; the lookup in FixedUpdate runs again only while this is
    /// null.
    /// </summary>
    private ConstructibleController constructible;

    public Vector3 constructiblePosition;
    /// <summary>
    /// Holds the clamped position during BehaviourPerspective, then the unclamped projection after
    /// SetAnchoredPositionForPerspective recomputes it.
    /// </summary>
    public Vector3 constructibleScreenPosition;
        
    public Camera cameraAuxForPerspective;

    void FixedUpdate()
    {
        
        // At night the marker is hidden, but positioning still runs against the last cached
        // position.
        if (GameController.currentTime == (int)TimePeriod.Night)
        {
            Hide();   
            BehaviourPerspective();
            return;
        }

        if (!GameController.gameControllerBehaviour.biomeLoaded)
        {
            Hide();    
        }
        else
        {
            // On the step the constructible is found the marker still hides; the checks below
            // apply from the next step.
            if (constructible == null)
            {
                Hide();    

                switch (index)
                {
                    case 1:
                        constructible = GameController.currentBiomePrefab.constructibles[0];
                        break;
                    case 2:
                        constructible = GameController.currentBiomePrefab.constructibles[1];
                        break;
                    case 3:
                        constructible = GameController.currentBiomePrefab.constructibles[2];
                        break;
                    case 4:
                        constructible = GameController.currentBiomePrefab.constructibles[3];
                        break;
                    case 5:
                        constructible = GameController.currentBiomePrefab.constructibles[4];
                        break;
                    case 6:
                        constructible = GameController.currentBiomePrefab.constructibles[5];
                        break;
                }
                
            }
            else if (constructible.stage != ConstructibleStage.Built)
            {
                Hide();    
            } 
            else if (!constructible.constructible.canInteractOnThisDay)
            {
                Hide();
            }
            else if (constructible.constructible.worldConstruction.constructibleType == ConstructibleType.Shrine ||
                     constructible.constructible.worldConstruction.constructibleType ==
                     ConstructibleType.RangedStatue ||
                     constructible.constructible.worldConstruction.constructibleType ==
                     ConstructibleType.UndertidePortal ||
                     constructible.constructible.worldConstruction.constructibleType ==
                     ConstructibleType.DemonicArchway)
            {
                // Shrine, RangedStatue, UndertidePortal and DemonicArchway constructibles never
                // get a marker.
                Hide();
            }
            else if (IsVisible())
            {
                Hide();
            }
            else
            {
                // Only a built constructible that can be used today, is of none of the excluded
                // types and is off screen reaches this switch.
                switch (constructible.constructible.worldConstruction.constructibleType)
                {
                    case ConstructibleType.Well:
                        resourceImage.sprite = waterSprite;
                        break;
                    case ConstructibleType.Mine:
                        resourceImage.sprite = stoneSprite;
                        break;
                    case ConstructibleType.LumberMill:
                        resourceImage.sprite = woodSprite;
                        break;
                    case ConstructibleType.SoulsCollector:

                        // A souls collector shows scrap once its kill count reaches 10 and dust
                        // below that. For example, 9 kills gives dust and 10 gives scrap.
                        resourceImage.sprite = constructible.constructible.gameObject
                            .GetComponent<SoulCollectorConstructible>().numberOfKills >= 10
                            ? scrapSprite
                            : dustSprite;
                        break;
                    case ConstructibleType.Shrine:
                        break;
                    case ConstructibleType.RangedStatue:
                        break;
                }

                Show();
                // The position is cached only here, so while hidden the marker uses the last shown
                // location, or the zero vector before the first show.
                constructiblePosition = constructible.gameObject.transform.position;
            }
        }
        
        
        BehaviourPerspective();
    }

    void Show()
    {
        resourceImage.enabled = true;
        backgroundImage.enabled = true;
        arrow.SetActive(true);
    }
    
    void Hide()
    {
        resourceImage.enabled = false;
        backgroundImage.enabled = false;
        arrow.SetActive(false);
    }
    
    bool IsVisible()
    {
        // Any of these conditions counts as visible, which makes FixedUpdate hide the marker.
        if (playerAssociated._isInsideHouse || playerAssociated._insideCarnival || GameController.PlayerHasControlRemoved(playerAssociated))
        {
            return true;
        }

        // Only reached with constructible set, because FixedUpdate checks it for null first.
        return GameController.IsRenderVisible(camera,constructible.constructible.spriteRenderer);
    }
    
    void BehaviourPerspective()
    {
        // The constructible is projected at ground height through cameraAuxForPerspective, while
        // the clamping bounds come from camera.
        constructibleScreenPosition = cameraAuxForPerspective.WorldToScreenPoint(new Vector3(constructiblePosition.x,0,constructiblePosition.z));

        constructibleScreenPosition.z = 0;
        
        if (playerAssociated.isCoopPlayer)
        {
            if (constructibleScreenPosition.x <= offset)
            {
                constructibleScreenPosition.x = offset;
            }

            if (constructibleScreenPosition.x >= camera.pixelWidth * 2 - offset)
            {
                constructibleScreenPosition.x = camera.pixelWidth * 2 - offset;
            }

            if (constructibleScreenPosition.y <= offset)
            {
                constructibleScreenPosition.y = offset;
            }

            if (constructibleScreenPosition.y >= camera.pixelHeight - offset)
            {
                constructibleScreenPosition.y = camera.pixelHeight - offset;
            }
            
            var screenplayerPosition = camera.WorldToScreenPoint(playerAssociated.vampireSprite.gameObject.transform.position);
            
            // Keeps x between 30% of the camera width left of the player and 40% right of it. For
            // example, width 1000 with the player at 500 gives 200..900.
            constructibleScreenPosition.x = 
                Mathf.Clamp(constructibleScreenPosition.x, 
                    screenplayerPosition.x - camera.pixelWidth/2f + 
                    camera.pixelWidth * 0.2f,screenplayerPosition.x + 
                    camera.pixelWidth/2f - camera.pixelWidth * 0.1f);
        }
        else
        {
            if (constructibleScreenPosition.x <= offset)
            {
                constructibleScreenPosition.x = offset;
            }

            if (constructibleScreenPosition.x >= camera.pixelWidth - offset)
            {
                constructibleScreenPosition.x = camera.pixelWidth - offset;
            }

            if (constructibleScreenPosition.y <= offset)
            {
                constructibleScreenPosition.y = offset;
            }

            if (constructibleScreenPosition.y >= camera.pixelHeight - offset)
            {
                constructibleScreenPosition.y = camera.pixelHeight - offset;
            }
        }

        SetAnchoredPositionForPerspective(constructibleScreenPosition);
    }
    
    
    private void SetAnchoredPositionForPerspective(Vector2 newPosition)
    {
        var rectTransform = GetComponent<RectTransform>();
        RectTransformUtility.ScreenPointToLocalPointInRectangle(
            canvas.GetComponent<RectTransform>(),
            new Vector2(newPosition.x,newPosition.y),
            canvas.renderMode == RenderMode.ScreenSpaceOverlay ? null : camera,
            out var localPoint);

        // Called from FixedUpdate, where Time.deltaTime returns the fixed timestep. At the default
        // 0.02 s, each step covers 10% of the remaining distance.
        rectTransform.anchoredPosition = Vector2.Lerp(rectTransform.anchoredPosition, localPoint, 5 * Time.deltaTime);


        // The constructible is projected again without clamping, so the arrow aims at its true
        // location rather than at the clamped marker spot.
        constructibleScreenPosition = cameraAuxForPerspective.WorldToScreenPoint(new Vector3(constructiblePosition.x,0,constructiblePosition.z));

        constructibleScreenPosition.z = 0;
        
        RectTransformUtility.ScreenPointToLocalPointInRectangle(
            canvas.GetComponent<RectTransform>(),
            new Vector2(constructibleScreenPosition.x,constructibleScreenPosition.y),
            canvas.renderMode == RenderMode.ScreenSpaceOverlay ? null : camera,
            out var constructibleLocalPoint);


        
        // The direction runs from the marker's current position to the constructible's real canvas
        // point.
        var dir = constructibleLocalPoint - rectTransform.anchoredPosition ;
        
        // The rotation eases toward the target at the same 5 × timestep rate as the position.
        arrow.GetComponent<RectTransform>().localRotation = Quaternion.Lerp(arrow.GetComponent<RectTransform>().localRotation,Quaternion.LookRotation(Vector3.forward, dir), 5 * Time.deltaTime);
    }
}
