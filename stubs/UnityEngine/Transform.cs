// Stand-in for the Unity engine's Transform: a position, rotation and scale relative to a parent.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        /// <summary>
        /// True at creation and whenever this transform or a parent moves.
        /// </summary>
        public bool hasChanged = true;

        void changed()
        {
            hasChanged = true;
            foreach (Transform c in children) c.changed();
        }

        public Vector3 localPosition { get { return localPos; } set { localPos = value; changed(); } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value; changed(); } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; changed(); } }

        public Vector3 lossyScale
        {
            get { return parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        public Vector3 TransformPoint(Vector3 p)
        {
            return position + rotation * Vector3.Scale(lossyScale, p);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale;
            Vector3 r = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(div(r.x, s.x), div(r.y, s.y), div(r.z, s.z));
        }

        static float div(float a, float b) { return b == 0 ? 0 : a / b; }

        /// <summary>
        /// Setting the parent keeps the world position, rotation and scale.
        /// </summary>
        public Transform parent { get { return parentTransform; } set { SetParent(value); } }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scl = lossyScale;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                localScl = p == null ? scl : new Vector3(div(scl.x, p.lossyScale.x), div(scl.y, p.lossyScale.y), div(scl.z, p.lossyScale.z));
                localRot = p == null ? rot : Quaternion.Inverse(p.rotation) * rot;
                localPos = p == null ? pos : p.InverseTransformPoint(pos);
            }
            changed();
            if (p != null && gameObject.activeInHierarchy) Engine.awakeHierarchy(gameObject);
        }

        internal void attach(Transform p)
        {
            parentTransform = p;
            if (p != null) p.children.Add(this);
        }

        public int childCount { get { return children.Count; } }

        /// <summary>
        /// A direct child by name, inactive ones too.
        /// </summary>
        public Transform Find(string n)
        {
            // Compares the whole string with the names of direct children only. Unity's
            // Transform.Find also accepts a slash-separated path such as "Attack/AttackEffect" to
            // reach deeper children.
            foreach (Transform c in children)
            {
                if (!c.gameObject.destroyed && c.gameObject.name == n) return c;
            }
            return null;
        }

        public IEnumerator GetEnumerator()
        {
            return children.FindAll(c => !c.gameObject.destroyed).GetEnumerator();
        }

        public void Rotate(float x, float y, float z)
        {
            localRotation = localRot * Quaternion.Euler(x, y, z);
        }

        public void LookAt(Vector3 target)
        {
            Vector3 d = target - position;
            float yaw = Mathf.Rad2Deg * (float)System.Math.Atan2(d.x, d.z);
            float pitch = -Mathf.Rad2Deg * (float)System.Math.Atan2(d.y, System.Math.Sqrt(d.x * d.x + d.z * d.z));
            rotation = Quaternion.Euler(pitch, yaw, 0);
        }

        internal override Component cloneFor(GameObject owner)
        {
            Transform t = (Transform)base.cloneFor(owner);
            t.parentTransform = null;
            t.children = new List<Transform>();
            return t;
        }
    }
}
