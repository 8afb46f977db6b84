// Helpers for the scene builders: what the scene files and the inspector would hold, made in code.
using System;
using System.Reflection;
using Farming;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Stands in for scene files and inspector edits: objects are built in code, and fields the
    /// inspector would assign are set by reflection, private ones included.
    /// </summary>
    public static class Build
    {
        /// <summary>
        /// Used with DeclaredOnly on each class in turn, because a lookup on a derived type does
        /// not return private fields declared by its base classes.
        /// </summary>
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// With no parent the object sits at the scene root. With a parent, worldPositionStays
        /// false keeps its local position at zero under that parent. Components are added in the
        /// order given.
        /// </summary>
        public static GameObject Object(string name, Transform parent = null, params Type[] components)
        {
            GameObject go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            foreach (Type t in components) go.AddComponent(t);
            return go;
        }

        public static T Add<T>(string name, Transform parent = null) where T : Component =>
            Object(name, parent).AddComponent<T>();

        public static Text Text(string name, Transform parent, string text = "")
        {
            Text t = Add<Text>(name, parent);
            t.text = text;
            return t;
        }

        public static Button Button(string name, Transform parent, UnityAction onClick)
        {
            GameObject go = Object(name, parent, typeof(Image));
            Button b = go.AddComponent<Button>();
            if (onClick != null) b.onClick.AddListener(onClick);
            return b;
        }

        // Sets or reads a field, public or private, as the inspector would.
        public static void Set(object target, string field, object value) => Field(target, field).SetValue(target, value);

        /// <summary>
        /// The cast must match the field's type, and value types must match exactly, or it throws
        /// InvalidCastException.
        /// </summary>
        public static T Get<T>(object target, string field) => (T)Field(target, field).GetValue(target);

        static FieldInfo Field(object target, string field)
        {
            // Walks from the runtime type up to object, so the first class that declares the name
            // wins and a field in a derived class shadows a base one. When no class declares it,
            // the MissingFieldException below reaches the caller of Set or Get.
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, Fields | BindingFlags.DeclaredOnly);
                if (f != null) return f;
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        // Fills each still-empty serialized reference to a component or GameObject with a new child
        // object of its type, named after the field.
        public static T Fill<T>(T target) where T : Component
        {
            // Stops at the first class from the assembly that holds MonoBehaviour, so only fields
            // declared by the classes above it are filled.
            for (Type t = target.GetType(); t != null && t.Assembly != typeof(MonoBehaviour).Assembly; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields | BindingFlags.DeclaredOnly))
                {
                    // Unity's serialization rule: public or marked SerializeField, not static and
                    // not NonSerialized.
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsStatic || f.IsNotSerialized) continue;
                    // Unity's bool test treats destroyed objects as empty too. A live reference is
                    // left alone, so values set before Fill win over placeholders.
                    if (f.GetValue(target) is UnityEngine.Object o && o) continue;
                    // A GameObject field gets a bare child. Other component fields get a child
                    // carrying that type, except abstract types, which cannot be added, and
                    // controller types, which stay empty. A Transform field gets the child's own
                    // transform, since a Transform cannot be added as a component.
                    if (f.FieldType == typeof(GameObject)) f.SetValue(target, Object(f.Name, target.transform));
                    else if (typeof(Component).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract
                             && !typeof(Controller).IsAssignableFrom(f.FieldType) && f.FieldType != typeof(MainController))
                        f.SetValue(target, f.FieldType == typeof(Transform) ? Object(f.Name, target.transform).transform
                            : Object(f.Name, target.transform).AddComponent(f.FieldType));
                }
            return target;
        }

        // A screen: its object stays active (GUIController finds it), its canvas is shown and hidden.
        public static T Screen<T>(Transform parent, string name = null) where T : Farming.Screen
        {
            // The name defaults to the screen type's name. The hidden Canvas child becomes
            // canvases[0], which Canvas below returns, so any canvas added later comes after it.
            T screen = Add<T>(name ?? typeof(T).Name, parent);
            GameObject canvas = Object("Canvas", screen.transform, typeof(Canvas));
            canvas.SetActive(false);
            screen.canvases.Add(canvas);
            return screen;
        }

        public static Transform Canvas(Farming.Screen screen) => screen.canvases[0].transform;
    }
}
