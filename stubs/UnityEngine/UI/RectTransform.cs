// Stand-in for UnityEngine.RectTransform and RectTransformUtility: a Transform with anchors, pivot
// and size, whose rect and anchored position are worked out from its parent's rect as Unity does.
// Adding a RectTransform to a GameObject puts it in the place of the plain Transform.
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class RectTransform : Transform
    {
        Vector2 anchorMinValue = new Vector2(0.5f, 0.5f), anchorMaxValue = new Vector2(0.5f, 0.5f);
        Vector2 pivotValue = new Vector2(0.5f, 0.5f), sizeDeltaValue = new Vector2(100f, 100f);

        public Vector2 anchorMin { get => anchorMinValue; set => anchorMinValue = value; }
        public Vector2 anchorMax { get => anchorMaxValue; set => anchorMaxValue = value; }
        public Vector2 pivot { get => pivotValue; set => pivotValue = value; }
        public Vector2 sizeDelta { get => sizeDeltaValue; set => sizeDeltaValue = value; }

        public Rect rect
        {
            get
            {
                Rect p = ParentRect;
                Vector2 size = sizeDeltaValue + Vector2.Scale(anchorMaxValue - anchorMinValue, new Vector2(p.width, p.height));
                return new Rect(-pivotValue.x * size.x, -pivotValue.y * size.y, size.x, size.y);
            }
        }

        // The pivot's position relative to the anchors' reference point in the parent.
        public Vector2 anchoredPosition
        {
            get => (Vector2)localPosition - AnchorReference;
            set { Vector2 p = value + AnchorReference; localPosition = new Vector3(p.x, p.y, localPosition.z); }
        }

        Rect ParentRect => parent is RectTransform p ? p.rect : new Rect(0f, 0f, 0f, 0f);

        Vector2 AnchorReference
        {
            get
            {
                Rect r = ParentRect;
                Vector2 a = anchorMinValue + Vector2.Scale(anchorMaxValue - anchorMinValue, pivotValue);
                return new Vector2(r.x + a.x * r.width, r.y + a.y * r.height);
            }
        }
    }

    public partial class Transform
    {
        // Gives this Transform's place in the hierarchy and its local values to the one replacing it.
        internal void HandOverTo(Transform t)
        {
            t.localPos = localPos; t.localRot = localRot; t.localScl = localScl;
            t.parentTransform = parentTransform;
            if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf(this)] = t;
            t.children = children;
            foreach (Transform c in children) c.parentTransform = t;
            parentTransform = null;
            children = new List<Transform>();
        }
    }

    public sealed partial class GameObject
    {
        // Unity's GameObject has one Transform: an added RectTransform takes the plain one's place.
        // Returns true when the component took that place (AddComponent then adds it no further).
        internal bool ReplaceTransform(Component c)
        {
            if (!(c is RectTransform rt) || components.Count == 0 || components[0] is RectTransform) return false;
            Transform old = (Transform)components[0];
            old.HandOverTo(rt);
            components[0] = rt;
            old.destroyed = true;
            return true;
        }
    }

    public static class RectTransformUtility
    {
        // The screen point on the rectangle's plane, in its local space; the camera is null for a
        // screen-space overlay canvas.
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            Vector3 origin = new Vector3(screenPoint.x, screenPoint.y, -100f), direction = Vector3.forward;
            if (cam != null)
            {
                Ray ray = cam.ScreenPointToRay(screenPoint);
                origin = ray.origin;
                direction = ray.direction;
            }
            Vector3 normal = rect.rotation * Vector3.back;
            float denom = Vector3.Dot(direction, normal);
            if (Mathf.Abs(denom) < 1e-6f) return false;
            float distance = Vector3.Dot(rect.position - origin, normal) / denom;
            if (distance < 0f) return false;
            localPoint = rect.InverseTransformPoint(origin + direction * distance);
            return true;
        }
    }
}
