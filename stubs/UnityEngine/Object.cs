// Stand-in for the Unity engine: UnityEngine.Object (== null once destroyed, Instantiate, Destroy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objName = "";

        public virtual string name { get => objName; set => objName = value; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => o is Object x ? this == x : o == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static void Destroy(Object o) => Engine.QueueDestroy(o);
        public static void DestroyObject(Object o) => Engine.QueueDestroy(o);
        public static void DestroyImmediate(Object o) => Engine.DestroyNow(o);

        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o as GameObject ?? (o as Component)?.gameObject;
            if (go != null) go.transform.Top.gameObject.kept = true;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            T copy = Copy(original, null, Tr(original).position);
            Engine.Activate(Tr(copy).gameObject);
            return copy;
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays = false) where T : Object
        {
            Transform src = Tr(original);
            T copy = Copy(original, parent, null);
            if (worldPositionStays) Tr(copy).position = src.position;
            Engine.Activate(Tr(copy).gameObject);
            return copy;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            T copy = Copy(original, parent, position);
            Tr(copy).localRotation = rotation;
            Engine.Activate(Tr(copy).gameObject);
            return copy;
        }

        static Transform Tr(Object o) => o is GameObject g ? g.transform : ((Component)o).transform;

        // Copies the hierarchy (Unity names the copy "<name>(Clone)"), then the serialized fields with
        // references inside the hierarchy pointing at the copies. Awake/OnEnable are left to the caller.
        static T Copy<T>(T original, Transform parent, Vector3? world) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            GameObject src = Tr(original).gameObject;
            GameObject root = CloneTree(src, parent, map);
            root.name = src.name + "(Clone)";
            foreach (var p in map)
                if (p.Key is Component) CopyFields(p.Key, p.Value, map);
            if (world.HasValue) root.transform.position = world.Value;
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, true);
            go.active = src.activeSelf;
            if (parent != null) go.transform.Attach(parent);
            map[src] = go;
            foreach (Component c in src.components)
                map[c] = c is Transform ? go.transform : go.Attach(c.GetType());
            foreach (Transform ch in src.transform.children)
                CloneTree(ch.gameObject, go.transform, map);
            return go;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                    Type ft = f.FieldType;
                    object v = f.GetValue(from);
                    if (ft.IsValueType || ft == typeof(string)) f.SetValue(to, v);
                    else if (typeof(Object).IsAssignableFrom(ft)) f.SetValue(to, Remap(v, map));
                    else if (v is Array a)
                    {
                        Array b = Array.CreateInstance(ft.GetElementType(), a.Length);
                        for (int i = 0; i < a.Length; i++) b.SetValue(Remap(a.GetValue(i), map), i);
                        f.SetValue(to, b);
                    }
                    else if (v != null && ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        var l = (IList)Activator.CreateInstance(ft);
                        foreach (object e in (IList)v) l.Add(Remap(e, map));
                        f.SetValue(to, l);
                    }
                }
        }

        static object Remap(object v, Dictionary<Object, Object> map) =>
            v is Object o && (object)o != null && map.TryGetValue(o, out Object c) ? c : v;
    }
}
