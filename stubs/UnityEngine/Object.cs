// Stand-in for the Unity engine (not the engine itself): objects, components and the hierarchy,
// with only the members this project calls. A destroyed object compares equal to null, as in Unity.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private static readonly List<GameObject> _live = new List<GameObject>();
        internal bool _destroyed;

        public virtual string name { get; set; }

        internal virtual bool destroyed { get { return _destroyed; } }

        /// <summary>
        /// Unity destroys objects at the end of the frame. This stub marks the object at once, so
        /// it compares equal to null right after the call, and a GameObject is detached from its
        /// parent.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj._destroyed = true;
            if (obj is GameObject)
                ((GameObject)obj).transform.parent = null;
            else
                ((Component)obj).gameObject._components.Remove((Component)obj);
        }

        /// <summary>
        /// Builds a fresh copy of the hierarchy, binds the root components' public fields to the
        /// objects of the same name, then calls Awake on each MonoBehaviour.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            // Unlike Unity, field values of the original's components are not copied. The fresh
            // components get only the binding by name.
            List<Component> created = new List<Component>();
            GameObject copy = Clone(original, created);
            foreach (Component root in copy._components)
                foreach (FieldInfo field in root.GetType().GetFields())
                {
                    Transform found = FindByName(copy.transform, field.Name);
                    if (found == null || field.GetValue(root) != null)
                        continue;
                    if (field.FieldType == typeof(GameObject))
                        field.SetValue(root, found.gameObject);
                    else if (typeof(Component).IsAssignableFrom(field.FieldType))
                        field.SetValue(root, found.gameObject.GetComponent(field.FieldType));
                }
            foreach (Component c in created)
            {
                // Awake runs even on inactive objects here, while Unity waits until the object is
                // first active.
                MethodInfo awake = c.GetType().GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (awake != null && c is MonoBehaviour)
                    awake.Invoke(c, null);
            }
            return copy;
        }

        /// <summary>
        /// The most recently instantiated live object that has a component of type T.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Component
        {
            _live.RemoveAll(go => go == null);
            // Unity skips inactive objects and searches every object in the scene. This stub also
            // returns components on inactive objects but looks only at instantiated copies.
            for (int i = _live.Count - 1; i >= 0; i--)
            {
                T found = _live[i].GetComponent<T>();
                if (found != null)
                    return found;
            }
            return null;
        }

        private static GameObject Clone(GameObject original, List<Component> created)
        {
            GameObject copy = new GameObject(original.name);
            copy.activeSelf = original.activeSelf;
            copy.transform.localPosition = original.transform.localPosition;
            _live.Add(copy);
            foreach (Component c in original._components)
                if (!(c is Transform))
                    created.Add(copy.AddComponent(c.GetType()));
            foreach (Transform child in original.transform._children)
                Clone(child.gameObject, created).transform.parent = copy.transform;
            return copy;
        }

        private static Transform FindByName(Transform parent, string name)
        {
            foreach (Transform child in parent._children)
            {
                Transform found = child.name == name ? child : FindByName(child, name);
                if (found != null)
                    return found;
            }
            return null;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aDead = ReferenceEquals(a, null) || a.destroyed;
            bool bDead = ReferenceEquals(b, null) || b.destroyed;
            return aDead || bDead ? aDead && bDead : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return this == other as Object;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        public readonly Transform transform;
        public bool activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            // Unity gives a new GameObject a plain Transform; this stub gives it a RectTransform.
            transform = AddComponent<RectTransform>();
        }

        internal override bool destroyed
        {
            get { return _destroyed || (transform.parent != null && transform.parent.gameObject.destroyed); }
        }

        public void SetActive(bool value)
        {
            // Unlike Unity, no OnEnable or OnDisable is called.
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in _components)
                if (c is T)
                    return (T)(object)c;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            return _components.Find(type.IsInstanceOfType);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            _components.Add(c);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        internal override bool destroyed { get { return _destroyed || gameObject.destroyed; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
        internal readonly List<Transform> _children = new List<Transform>();
        private Transform _parent;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return _parent; }
            set
            {
                // Assigning a parent in Unity keeps the world position. This stub keeps
                // localPosition, so the world position moves.
                if (!ReferenceEquals(_parent, null))
                    _parent._children.Remove(this);
                _parent = value;
                if (!ReferenceEquals(value, null))
                    value._children.Add(this);
            }
        }

        public Vector3 position
        {
            // Parent rotation and scale are ignored here, while Unity applies them.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public int childCount { get { return _children.Count; } }

        public Transform GetChild(int index)
        {
            return _children[index];
        }

        /// <summary>
        /// Follows a path of child names such as "A/B/C"; null where a name is missing.
        /// </summary>
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                current = current._children.Find(c => c.name == part);
                if (current == null)
                    return null;
            }
            return current;
        }

        public Transform FindChild(string path)
        {
            return Find(path);
        }
    }

    public class RectTransform : Transform
    {
        public Rect rect;
    }
}
