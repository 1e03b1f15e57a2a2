// Stand-in for the Unity engine: Transform (parent hierarchy with position, rotation and scale),
// RectTransform and RectTransformUtility.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        Vector3 localPos = Vector3.zero, localScl = Vector3.one;
        Quaternion localRot = Quaternion.identity;
        Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; } }
        public Transform parent { get { return parentT; } set { SetParent(value, true); } }
        public Transform GetChild(int index) { return children[index]; }

        public Vector3 lossyScale { get { return parentT == null ? localScl : Vector3.Scale(parentT.lossyScale, localScl); } }

        public Quaternion rotation
        {
            get { return parentT == null ? localRot : parentT.rotation * localRot; }
            set { localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }

        public Vector3 position
        {
            get { return parentT == null ? localPos : parentT.TransformPoint(localPos); }
            set { localPos = parentT == null ? value : parentT.InverseTransformPoint(value); }
        }

        /// <summary>
        /// Scales p by lossyScale, then rotates it. When a rotated object sits under a
        /// non-uniformly scaled parent, this differs from Unity, which applies the full chain of
        /// parent matrices and can shear.
        /// </summary>
        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
            return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
        }
        static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, parentT)) return;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            if (parentT != null) parentT.children.Remove(this);
            parentT = null;
            if (p != null) Link(p);
            if (worldPositionStays) {
                position = pos;
                rotation = rot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            Engine.Sync(gameObject, true);
        }

        internal void Link(Transform p)
        {
            parentT = p;
            p.children.Add(this);
        }
        internal void Unlink()
        {
            if (parentT != null) parentT.children.Remove(this);
            parentT = null;
        }

        internal virtual void CopyLocal(Transform t)
        {
            localPos = t.localPos;
            localRot = t.localRot;
            localScl = t.localScl;
        }
    }

    // The pivot is the centre: the rect spans sizeDelta around the local origin.
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        // Bottom-left, top-left, top-right, bottom-right, in world space.
        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            float w = sizeDelta.x / 2, h = sizeDelta.y / 2;
            fourCornersArray[0] = TransformPoint(new Vector3(-w, -h, 0));
            fourCornersArray[1] = TransformPoint(new Vector3(-w, h, 0));
            fourCornersArray[2] = TransformPoint(new Vector3(w, h, 0));
            fourCornersArray[3] = TransformPoint(new Vector3(w, -h, 0));
        }

        internal override void CopyLocal(Transform t)
        {
            base.CopyLocal(t);
            if (t is RectTransform r) sizeDelta = r.sizeDelta;
        }
    }

    public static class RectTransformUtility
    {
        // No camera: an overlay canvas, where world units are screen pixels.
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            return cam == null ? new Vector2(worldPoint.x, worldPoint.y) : (Vector2)cam.WorldToScreenPoint(worldPoint);
        }
    }
}
