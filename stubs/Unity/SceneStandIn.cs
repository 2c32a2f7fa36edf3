// Stand-in for the Unity engine's scenes (the project's scene files are not written): builds in
// code the objects a scene would hold. Create makes a GameObject with a component and fills each
// of that component's serialized fields that is still null with a new child named after the field.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class SceneStandIn
    {
        /// <summary>How many elements an array field gets, by field name; others get DefaultCount.</summary>
        public static readonly Dictionary<string, int> ArrayCounts = new Dictionary<string, int>();
        public static int DefaultCount = 2;

        /// <summary>A new object with a RectTransform under the parent.</summary>
        public static GameObject Child(Transform parent, string name, bool active = true)
        {
            var g = new GameObject(name);
            g.SetActive(false);
            g.AddComponent(typeof(RectTransform));
            g.transform.SetParent(parent, false);
            if (active) g.SetActive(true);
            return g;
        }

        /// <summary>
        /// Creates the object with the component, fills the component's empty fields, and only then
        /// switches it on, so Awake sees a filled object as it would in a loaded scene.
        /// </summary>
        public static T Create<T>(string name, Transform parent, bool active = true) where T : Component
        {
            var g = Child(parent, name, false);
            var c = Add<T>(g);
            if (active) g.SetActive(true);
            return c;
        }

        /// <summary>Adds the component to an object and fills the component's empty fields.</summary>
        public static T Add<T>(GameObject g) where T : Component => (T)Add(g, typeof(T), 0);

        static Component Add(GameObject g, Type type, int depth)
        {
            var c = type == typeof(Transform) || type == typeof(RectTransform) ? g.transform : g.GetComponent(type) ?? g.AddComponent(type);
            if (c is Button && g.GetComponent<Image>() == null) g.AddComponent<Image>();
            Fill(c, depth);
            return c;
        }

        /// <summary>Fills each serialized field that is still null (not [HideInInspector]).</summary>
        public static void Fill(Component c, int depth = 0)
        {
            if (depth > 6) return;
            foreach (var f in Cloner.SerializedFields(c.GetType()))
            {
                if (f.IsDefined(typeof(HideInInspector), false) || f.GetValue(c) != null && !(f.GetValue(c) is Array a && a.Length == 0)) continue;
                var ft = f.FieldType;
                if (ft.IsArray && Makeable(ft.GetElementType()))
                {
                    int n = ArrayCounts.TryGetValue(f.Name, out var count) ? count : DefaultCount;
                    var array = Array.CreateInstance(ft.GetElementType(), n);
                    for (int i = 0; i < n; i++) array.SetValue(Make(c.transform, ft.GetElementType(), f.Name + i, depth), i);
                    f.SetValue(c, array);
                }
                else if (Makeable(ft))
                {
                    f.SetValue(c, Make(c.transform, ft, f.Name, depth));
                }
            }
        }

        static bool Makeable(Type t) => t == typeof(Sprite) || t == typeof(GameObject) || t == typeof(AudioClip) || typeof(Component).IsAssignableFrom(t) && !t.IsAbstract;

        static object Make(Transform parent, Type type, string name, int depth)
        {
            if (type == typeof(Sprite)) return Sprite.Blank(name);
            if (type == typeof(AudioClip)) return new AudioClip { name = name };
            var g = Child(parent, name, false);
            object made = type == typeof(GameObject) ? g : (object)Add(g, type, depth + 1);
            g.SetActive(true);
            return made;
        }
    }
}
