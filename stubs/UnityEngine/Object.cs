// Stand-in for the Unity engine: its objects, components and behaviours, with only the members the
// project calls, doing what Unity does with them. The frames, scenes and coroutines are in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// There is no == override here, so a destroyed object still compares unequal to null, unlike
    /// Unity, where it equals null.
    /// </summary>
    public class Object
    {
        string _name;

        internal bool destroyed;

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject root = original is Component c ? c.gameObject : (GameObject)(Object)original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = root.CloneTree(null, map);
            copy.name = root.name + "(Clone)";
            // MemberwiseClone copied every field, private and non-serialized ones too, while Unity
            // copies only serialized fields into the clone.
            foreach (var component in map.Values.OfType<Component>())
            {
                for (Type type = component.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(component) is Object target && map.TryGetValue(target, out Object mapped))
                        {
                            field.SetValue(component, mapped);
                        }
                    }
                }
            }
            Engine.Wake(copy);
            return (T)map[original];
        }

        /// <summary>
        /// This acts at once and calls no OnDestroy, while Unity delays destruction to the end of
        /// the frame and calls OnDestroy.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                gameObject.DestroyTree();
            }
            else if (obj is Component component)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject gameObject = target is Component c ? c.gameObject : (GameObject)target;
            // This marks the top of the hierarchy, while Unity accepts only root objects and warns
            // on others.
            gameObject.root.dontDestroyOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        internal bool dontDestroyOnLoad;

        bool _activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            // Every new object gets a RectTransform here, where Unity gives a plain Transform.
            components.Add(new RectTransform { gameObject = this });
            Engine.Objects.Add(this);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        /// <summary>The top object of this one's hierarchy.</summary>
        internal GameObject root
        {
            get { return transform.parent == null ? this : transform.parent.gameObject.root; }
        }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get { return _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            _activeSelf = value;
            Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            Engine.Wake(this);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        internal GameObject CloneTree(Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name);
            copy._activeSelf = _activeSelf;
            copy.components.Clear();
            map[this] = copy;
            foreach (var component in components)
            {
                Component clone = component.Clone();
                clone.gameObject = copy;
                copy.components.Add(clone);
                map[component] = clone;
            }
            copy.transform.SetParent(parent);
            foreach (var child in transform.children.ToList())
            {
                child.gameObject.CloneTree(copy.transform, map);
            }
            return copy;
        }

        internal void DestroyTree()
        {
            foreach (var child in transform.children.ToList())
            {
                child.gameObject.DestroyTree();
            }
            destroyed = true;
            components.ForEach(c => c.destroyed = true);
            transform.SetParent(null);
            Engine.Objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component Clone()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field, while Unity's property also calls OnEnable or OnDisable.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;

        internal bool started;

        internal override Component Clone()
        {
            var clone = (MonoBehaviour)base.Clone();
            clone.awoken = clone.started = false;
            return clone;
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();

        public Transform parent { get; internal set; }

        public Vector3 localScale = new Vector3(1, 1, 1);

        public void SetParent(Transform parent)
        {
            if (this.parent != null)
            {
                this.parent.children.Remove(this);
            }
            this.parent = parent;
            if (parent != null)
            {
                parent.children.Add(this);
            }
        }

        internal override Component Clone()
        {
            var clone = (Transform)base.Clone();
            clone.children = new List<Transform>();
            clone.parent = null;
            return clone;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }
}
