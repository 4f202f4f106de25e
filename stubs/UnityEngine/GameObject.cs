// Stand-in for the Unity engine: UnityEngine.GameObject (active flag, components, SendMessage, Find).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, kept, live;

        public GameObject() : this("New Game Object", true) { }
        public GameObject(string name) : this(name, true) { }

        // live = in the scene; views read by Resources.Load are templates (live false, no lifecycle).
        internal GameObject(string name, bool live)
        {
            this.name = name;
            this.live = live;
            transform = (Transform)Attach(typeof(RectTransform));
            if (live) Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        internal bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy) Engine.Activate(this);
            else if (was && !activeInHierarchy) Engine.Deactivate(this);
        }

        internal Component Attach(Type t)
        {
            var c = (Component)Activator.CreateInstance(t);
            // As Unity's serializer: a serialized string or array left unset is "" or empty, never null.
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && f.GetValue(c) == null)
                {
                    if (f.FieldType == typeof(string)) f.SetValue(c, "");
                    else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                }
            c.gameObject = this;
            c.bornFrame = Engine.frame;
            components.Add(c);
            return c;
        }

        public Component AddComponent(Type t)
        {
            Component c = Attach(t);
            Engine.Wake(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        // Engine view components (Text, Image, ...) are made blank when missing: the art isn't here.
        public Component GetComponent(Type t)
        {
            foreach (Component c in components)
                if (t.IsInstanceOfType(c)) return c;
            return Array.IndexOf(Engine.ViewTypes, t) >= 0 ? AddComponent(t) : null;
        }

        // First MonoBehaviour with a method of that name (any visibility) receives it, as Unity logs a missing receiver.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToArray())
            {
                MethodInfo m = c is MonoBehaviour ? Engine.FindMethod(c.GetType(), methodName, value == null ? 0 : 1, 1) : null;
                if (m == null) continue;
                Engine.Invoke(c, m, m.GetParameters().Length == 1 ? new[] { value } : null);
                return;
            }
            Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        // "a/b": a root named a (blank placeholder when missing), then its child path.
        public static GameObject Find(string name)
        {
            string[] p = name.Split('/', 2);
            GameObject r = null;
            foreach (GameObject g in Engine.Roots())
                if (g.name == p[0] && (r == null || !r.active && g.active)) r = g;
            r = r ?? new GameObject(p[0]);
            return p.Length == 1 ? r : r.transform.Find(p[1]).gameObject;
        }
    }
}
