/*
 * Draws a HUD marker with an arrow that points to an unlocked treasure chest when the chest is off
 * screen. Each frame it hides itself if IsVisible reports that no marker is needed. Otherwise it
 * projects the chest's ground position to the screen, through the player camera when orthographic
 * or through the auxiliary camera when perspective. It then clamps that point inside the screen
 * margins, eases the marker toward it, and turns the arrow away from the canvas centre.
 * TreasureEnemyCamp.SetTreasureNotLocked activates it and sets its fields, and daytime 0
 * deactivates it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TreasureIndicator : MonoBehaviour
{
	public Image treasureImage;
	public GameObject arrow;
	public Camera camera;
	public Canvas canvas;
	public Player.PlayerController playerAssociated;
	/// <summary>
	/// Margin in screen pixels kept between the marker and the screen edges.
	/// </summary>
	public float offset = 250;

	public TreasureEnemyCamp treasure;
	public Camera cameraAuxForPerspective;

    // Start is called before the first frame update
    void Start()
    {
		// Being the first sibling makes the marker draw behind the rest of its parent's UI.
		transform.SetAsFirstSibling();

        GameController.OnDaytimeChanged += ChangeTime;
    }

    private void OnDestroy()
    {
        GameController.OnDaytimeChanged -= ChangeTime;
    }

    private void ChangeTime(int time)
    {
        if (time == 0)
        {
            // Matches the chest resetting to locked at daytime 0; SetTreasureNotLocked turns the
            // marker on again.
            gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (IsVisible())
        {
			treasureImage.enabled = false;
			arrow.SetActive(false);
			return;
		}

		treasureImage.enabled = true;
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

	/// <summary>
	/// Projects the chest at height 0 and clamps it to the margins. For the co-op player, the x
	/// limit is twice the camera width, and x is then held from 0.3 widths left to 0.4 widths right
	/// of the player sprite. With width 960 and the player at x 1440, that is 1152 to 1824.
	/// </summary>
	private void BehaviourOrthographic()
    {
		Vector3 worldPosition = this.treasure.transform.position;

		Vector3 screenPosition = camera.WorldToScreenPoint(new Vector3(worldPosition.x, 0, worldPosition.z));

		screenPosition.z = 0;

		if (playerAssociated.isCoopPlayer)
		{
			if (screenPosition.x <= offset)
			{
				screenPosition.x = offset;
			}

			if (screenPosition.x >= camera.pixelWidth * 2 - offset)
			{
				screenPosition.x = camera.pixelWidth * 2 - offset;
			}

			if (screenPosition.y <= offset)
			{
				screenPosition.y = offset;
			}

			if (screenPosition.y >= camera.pixelHeight - offset)
			{
				screenPosition.y = camera.pixelHeight - offset;
			}

			Vector3 playerPos = camera.WorldToScreenPoint(playerAssociated.vampireSprite.gameObject.transform.position);

			screenPosition.x = Mathf.Clamp(screenPosition.x, playerPos.x - camera.pixelWidth / 2f + camera.pixelWidth * 0.2f, playerPos.x + camera.pixelWidth / 2f - (camera.pixelWidth * 0.1f));
		}
		else
		{
			if (screenPosition.x <= this.offset)
			{
				screenPosition.x = this.offset;
			}

			if (screenPosition.x >= this.camera.pixelWidth - this.offset)
			{
				screenPosition.x = this.camera.pixelWidth - this.offset;
			}

			if (screenPosition.y <= this.offset)
			{
				screenPosition.y = this.offset;
			}

			if (screenPosition.y >= this.camera.pixelHeight - this.offset)
			{
				screenPosition.y = this.camera.pixelHeight - this.offset;
			}
		}

		this.SetAnchoredPosition(screenPosition);

		// The arrow's up axis is aimed along the vector from the canvas centre to the marker, so
		// it points outward toward the chest.
		Vector3 direction = this.GetComponent<RectTransform>().anchoredPosition - this.canvas.GetComponent<RectTransform>().rect.center;
		this.arrow.GetComponent<RectTransform>().localRotation = Quaternion.LookRotation(Vector3.forward, direction);
	}

	/// <summary>
	/// Same as the orthographic path, but the chest is projected through the auxiliary perspective
	/// camera. The clamp limits still come from the player camera's pixel size.
	/// </summary>
	private void BehaviourPerspective()
	{
		Vector3 enemyCampWorldPosition = this.treasure.transform.position;

		Vector3 screenPosition = this.cameraAuxForPerspective.WorldToScreenPoint(new Vector3(enemyCampWorldPosition.x, 0, enemyCampWorldPosition.z));

		screenPosition.z = 0;

		if (playerAssociated.isCoopPlayer)
		{
			if (screenPosition.x <= offset)
			{
				screenPosition.x = offset;
			}

			if (screenPosition.x >= camera.pixelWidth * 2 - offset)
			{
				screenPosition.x = camera.pixelWidth * 2 - offset;
			}

			if (screenPosition.y <= offset)
			{
				screenPosition.y = offset;
			}

			if (screenPosition.y >= camera.pixelHeight - offset)
			{
				screenPosition.y = camera.pixelHeight - offset;
			}

			Vector3 playerScreenPos = camera.WorldToScreenPoint(playerAssociated.vampireSprite.gameObject.transform.position);

			screenPosition.x = Mathf.Clamp(screenPosition.x, playerScreenPos.x - camera.pixelWidth / 2f + camera.pixelWidth * 0.2f, playerScreenPos.x + camera.pixelWidth / 2f - (camera.pixelWidth * 0.1f));
		}
		else
		{
			if (screenPosition.x <= offset)
			{
				screenPosition.x = offset;
			}

			if (screenPosition.x >= camera.pixelWidth - offset)
			{
				screenPosition.x = camera.pixelWidth - offset;
			}

			if (screenPosition.y <= offset)
			{
				screenPosition.y = offset;
			}

			if (screenPosition.y >= camera.pixelHeight - offset)
			{
				screenPosition.y = camera.pixelHeight - offset;
			}
		}

		this.SetAnchoredPosition(screenPosition);

		Vector3 arrowDirection = this.GetComponent<RectTransform>().anchoredPosition - this.canvas.GetComponent<RectTransform>().rect.center;
		this.arrow.GetComponent<RectTransform>().localRotation = Quaternion.LookRotation(Vector3.forward, arrowDirection);
	}

	/// <summary>
	/// Converts the screen point into canvas-local coordinates; overlay canvases need a null
	/// camera. The Lerp at 0.2 closes 20% of the gap each frame, so a 100-pixel gap becomes 80,
	/// then 64.
	/// </summary>
	private void SetAnchoredPosition(Vector2 newPosition)
	{
		Vector2 anchoredPosition;

		RectTransformUtility.ScreenPointToLocalPointInRectangle(this.canvas.GetComponent<RectTransform>(), newPosition, this.canvas.renderMode == RenderMode.ScreenSpaceOverlay ? null : this.camera, out anchoredPosition);

		this.GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(this.GetComponent<RectTransform>().anchoredPosition, anchoredPosition, 0.2f);
	}

	/// <summary>
	/// Returning true hides the marker. This happens when the player is indoors, at the carnival or
	/// without control, when there is no chest, when the chest is locked, or when the chest's
	/// renderer is already seen by the camera.
	/// </summary>
	private bool IsVisible()
    {
		if(playerAssociated._isInsideHouse || playerAssociated._insideCarnival || GameController.PlayerHasControlRemoved(playerAssociated))
        {
			return true;
        }

		if (treasure == null)
        {
            return true;
        }

		if(treasure.GetComponent<TreasureEnemyCamp>().IsLocked())
        {
			return true;
        }

        if (GameController.IsRenderVisible(camera, treasure.GetComponent<Renderer>()))
        {
			return true;
        }

		return false;
    }
}
