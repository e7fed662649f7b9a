/*
 * Registers itself in the shared house's indicator list, then on each physics tick hides or shows
 * an icon and arrow that point at mailboxPosition. The icon is hidden while the player is inside
 * the house or carnival, has lost control, or can see either the house reference renderer or the
 * mailbox renderer. Its sprite comes from global mailbox and portal state. Position is found by
 * projecting the target to screen, clamping it inside margins, and converting it to canvas-local
 * coordinates. The perspective path projects through an auxiliary camera and eases both position
 * and arrow rotation.
 */
using MyBox;
using UnityEngine;
using UnityEngine.UI;

public class HouseIndicator : MonoBehaviour {
   [SeparatorAttribute("Variables", false)]
   public float originalOffset = 250f;

   /// <summary>
   /// Pixel margin kept between the indicator and each screen edge when clamping.
   /// </summary>
   public float offset = 250f;
   public float clampMin = 100f;
   public float clampMax = 150f;

   public Sprite hasMail;
   public Sprite defaultHouseSprite;
   public Sprite portalSprite;
   public Image houseImage;
   public GameObject arrow;

   public Camera camera;
   public Canvas canvas;

   public Player.PlayerController playerAssociated;
   private House house;

   /// <summary>
   /// World point the indicator tracks; only x and z are read, and y is forced to 0 before
   /// projecting.
   /// </summary>
   public Vector3 mailboxPosition;
   /// <summary>
   /// Working screen position, overwritten more than once per tick, with z zeroed so only x and y
   /// matter.
   /// </summary>
   public Vector3 houseScreenPosition;

   /// <summary>
   /// Read only by the perspective path, so it must be assigned whenever the main camera is not
   /// orthographic.
   /// </summary>
   public Camera cameraAuxForPerspective = null;

   /// <summary>
   /// Creates the list on the shared house lazily and then appends this indicator, so calling it
   /// twice registers the same indicator twice.
   /// </summary>
   public void Initialize() {
      var house = GameController.house;
      if (house.houseIndicators == null) {
         house.houseIndicators = new();
      }
      GameController.house.houseIndicators.Add(this);
   }

   void FixedUpdate() {
      // The logic is inverted: when IsVisible is true, no pointer is needed and the icon and arrow
      // are hidden.
      if (IsVisible()) {
         houseImage.enabled = false;
         arrow.SetActive(false);
      } else {
         houseImage.enabled = true;
         arrow.SetActive(true);
      }

      // IsVisible already returned true for a null mailbox, so the icon stays hidden here, and the
      // sprite and position updates are skipped.
      if (GameController.mailbox == null) {
         return;
      }

      // Icone da House
      houseImage.sprite = GameController.mailbox.mailboxIsActive && GameController.mailbox.notificationMark.activeInHierarchy ? hasMail : defaultHouseSprite;

      // Checked after the mail test, so an active portal overrides both the mail and default
      // sprites.
      if (GameController.currentBiomePrefab != null && GameController.currentBiomePrefab.portal != null && GameController.currentBiomePrefab.portal.activeInHierarchy) {
         houseImage.sprite = portalSprite;
      }

      // Setando a setinha na direção da casa
      if (camera.orthographic) {
         // The orthographic path projects with the main camera and snaps into place, while the
         // perspective path uses cameraAuxForPerspective and smoothing.
         BehaviourOrthographic();
      } else {
         BehaviourPerspective();
      }
   }

   /// <summary>
   /// Snaps the indicator to the clamped screen point converted into canvas space. It then
   /// re-projects the unclamped target, so the arrow aims at the real target and not at the clamped
   /// spot. An overlay canvas needs a null camera for the conversion.
   /// </summary>
   private void SetAnchoredPosition(Vector2 newPosition) {
      var rectTransform = this.GetComponent<RectTransform>();
      Vector2 pos;
      RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.GetComponent<RectTransform>(), new Vector2(newPosition.x, newPosition.y),
         canvas.renderMode == RenderMode.ScreenSpaceOverlay ? null : camera, out pos);
      rectTransform.anchoredPosition = new Vector2(pos.x, pos.y);

      // Overwrites the clamped value in the field with the raw projection used for aiming.
      houseScreenPosition = camera.WorldToScreenPoint(new Vector3(mailboxPosition.x, 0, mailboxPosition.z));
      houseScreenPosition.z = 0;

      RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.GetComponent<RectTransform>(), new Vector2(houseScreenPosition.x, houseScreenPosition.y),
         canvas.renderMode == RenderMode.ScreenSpaceOverlay ? null : camera, out pos);

      Vector2 toPosition = pos - rectTransform.anchoredPosition;
      // Using Vector3.forward as the view axis and toPosition as up turns the arrow about z so its
      // local up points at the target. For example, a target straight to the right turns the arrow
      // -90 degrees.
      arrow.GetComponent<RectTransform>().localRotation = Quaternion.LookRotation(Vector3.forward, toPosition);
   }

   /// <summary>
   /// Returns true whenever the indicator should be hidden. The checks short-circuit in order, and
   /// the null mailbox check keeps GetComponent off a null reference.
   /// </summary>
   private bool IsVisible() {
      if (playerAssociated._isInsideHouse || playerAssociated._insideCarnival || GameController.PlayerHasControlRemoved(playerAssociated)) {
         return true;
      }

      if (GameController.mailbox == null) {
         return true;
      }

      return GameController.IsRenderVisible(camera, GameController.house.houseReferenceToIndicator) || GameController.IsRenderVisible(camera, GameController.mailbox.GetComponent<Renderer>());
   }

   private void BehaviourOrthographic() {
      houseScreenPosition = camera.WorldToScreenPoint(new Vector3(mailboxPosition.x, 0, mailboxPosition.z));
      houseScreenPosition.z = 0;

      // Coop limits use twice the camera width. With pixelWidth 960 and offset 250, x is held in
      // [250, 1670].
      if (playerAssociated.isCoopPlayer) {
         if (houseScreenPosition.x <= offset) {
            houseScreenPosition.x = offset;
         }

         if (houseScreenPosition.x >= (camera.pixelWidth * 2) - offset) {
            houseScreenPosition.x = (camera.pixelWidth * 2) - offset;
         }

         if (houseScreenPosition.y <= offset) {
            houseScreenPosition.y = offset;
         }

         if (houseScreenPosition.y >= camera.pixelHeight - offset) {
            houseScreenPosition.y = camera.pixelHeight - offset;
         }

         var playerCameraScreenPosition = camera.WorldToScreenPoint(playerAssociated.vampireSprite.gameObject.transform.position);

         // Runs after the edge clamps and wins if they conflict. With pixelWidth 1000 and the
         // player at screen x 500, x is kept in [200, 900], which gives a 20% margin on the left
         // and 10% on the right of the player's view.
         houseScreenPosition.x = 
            Mathf.Clamp(
               houseScreenPosition.x,
               playerCameraScreenPosition.x - (camera.pixelWidth / 2f) + (camera.pixelWidth * 0.2f),
               playerCameraScreenPosition.x + (camera.pixelWidth / 2f) - (camera.pixelWidth * 0.10f));
      } else {
         // Single-player limits: with pixelWidth 1920 and offset 250, x stays in [250, 1670].
         if (houseScreenPosition.x <= offset) {
            houseScreenPosition.x = offset;
         }

         if (houseScreenPosition.x >= camera.pixelWidth - offset) {
            houseScreenPosition.x = camera.pixelWidth - offset;
         }

         if (houseScreenPosition.y <= offset) {
            houseScreenPosition.y = offset;
         }

         if (houseScreenPosition.y >= (camera.pixelHeight - offset)) {
            houseScreenPosition.y = camera.pixelHeight - offset;
         }
      }

      SetAnchoredPosition(
         new Vector2(
            houseScreenPosition.x,
            houseScreenPosition.y
         )
      );
   }

   /// <summary>
   /// Uses the same clamping rules as the orthographic path, but projects the target through the
   /// auxiliary camera while the limits still come from the main camera's pixel size.
   /// </summary>
   private void BehaviourPerspective() {
      houseScreenPosition = cameraAuxForPerspective.WorldToScreenPoint(new Vector3(mailboxPosition.x, 0, mailboxPosition.z));
      houseScreenPosition.z = 0;

      if (playerAssociated.isCoopPlayer) {
         if (houseScreenPosition.x <= offset) {
            houseScreenPosition.x = offset;
         }

         if (houseScreenPosition.x >= (camera.pixelWidth * 2) - offset) {
            houseScreenPosition.x = (camera.pixelWidth * 2) - offset;
         }

         if (houseScreenPosition.y <= offset) {
            houseScreenPosition.y = offset;
         }

         if (houseScreenPosition.y >= camera.pixelHeight - offset) {
            houseScreenPosition.y = camera.pixelHeight - offset;
         }

         // The player's reference point comes from the main camera, not the auxiliary one.
         var playerCameraScreenPosition = camera.WorldToScreenPoint(playerAssociated.vampireSprite.gameObject.transform.position);

         houseScreenPosition.x = 
            Mathf.Clamp(
               houseScreenPosition.x,
               playerCameraScreenPosition.x - (camera.pixelWidth / 2f) + (camera.pixelWidth * 0.2f),
               playerCameraScreenPosition.x + (camera.pixelWidth / 2f) - (camera.pixelWidth * 0.10f));
      } else {
         if (houseScreenPosition.x <= offset) {
            houseScreenPosition.x = offset;
         }

         if (houseScreenPosition.x >= camera.pixelWidth - offset) {
            houseScreenPosition.x = camera.pixelWidth - offset;
         }

         if (houseScreenPosition.y <= offset) {
            houseScreenPosition.y = offset;
         }

         if (houseScreenPosition.y >= (camera.pixelHeight - offset)) {
            houseScreenPosition.y = camera.pixelHeight - offset;
         }
      }

      SetAnchoredPositionForPerspective(
         new Vector2(
            houseScreenPosition.x,
            houseScreenPosition.y
         )
      );
   }

   /// <summary>
   /// Eases instead of snapping. Inside FixedUpdate, Time.deltaTime returns the fixed step, so with
   /// a 0.02 s step each call closes 10% of the remaining gap.
   /// </summary>
   private void SetAnchoredPositionForPerspective(Vector2 newPosition) {
      var rectTransform = this.GetComponent<RectTransform>();
      Vector2 pos;
      RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.GetComponent<RectTransform>(), new Vector2(newPosition.x, newPosition.y),
         canvas.renderMode == RenderMode.ScreenSpaceOverlay ? null : camera, out pos);
      rectTransform.anchoredPosition = Vector2.Lerp(rectTransform.anchoredPosition, pos, 5f * Time.deltaTime);

      // Re-projects the raw target with the auxiliary camera to find the arrow's aim point.
      houseScreenPosition = cameraAuxForPerspective.WorldToScreenPoint(new Vector3(mailboxPosition.x, 0, mailboxPosition.z));
      houseScreenPosition.z = 0;

      RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.GetComponent<RectTransform>(), new Vector2(houseScreenPosition.x, houseScreenPosition.y),
         canvas.renderMode == RenderMode.ScreenSpaceOverlay ? null : camera, out pos);

      // Measured from the eased position, so the arrow aims from where the icon currently is.
      Vector2 toPosition = pos - rectTransform.anchoredPosition;
      // Rotation is eased with the same 5 × deltaTime factor as the position.
      arrow.GetComponent<RectTransform>().localRotation = Quaternion.Lerp(arrow.GetComponent<RectTransform>().localRotation, Quaternion.LookRotation(Vector3.forward, toPosition), 5f * Time.deltaTime);
   }
}
