// Stand-in for the Unity engine: Transform and RectTransform (hierarchy, local/world position, scale, rotation).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion localRotation;

        public Transform parent => parentT;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        internal Transform Top => parentT == null ? this : parentT.Top;

        // World position is the parent's position plus the local one (no rotation or scale applied).
        public Vector3 position
        {
            get => parentT == null ? localPosition : parentT.position + localPosition;
            set
            {
                Vector3 p = parentT == null ? new Vector3() : parentT.position;
                localPosition = new Vector3(value.x - p.x, value.y - p.y, value.z - p.z);
            }
        }

        public Quaternion rotation => localRotation;
        public Vector3 eulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value.x, value.y, value.z); }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            GameObject go = gameObject;
            bool was = go.activeInHierarchy;
            Vector3 world = position;
            Attach(p);
            if (worldPositionStays) position = world;
            if (!was && go.activeInHierarchy) Engine.Activate(go);
            else if (was && !go.activeInHierarchy) Engine.Deactivate(go);
        }

        internal void Attach(Transform p)
        {
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
        }

        // "a/b" below this transform; missing parts become blank placeholder children.
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform c = t.children.Find(x => x.name == part);
                if (c == null)
                {
                    c = new GameObject(part, gameObject.live).transform;
                    c.Attach(t);
                }
                t = c;
            }
            return t;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
