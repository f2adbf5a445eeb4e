// Stand-in for Unity's engine (UnityEngine), which is not rebuilt here: its objects and components,
// with only the members that this game, its start (example/) and its tests call, under Unity's names.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Like Unity's, a destroyed object compares equal to null and is false as a bool.
    /// </summary>
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool Alive(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static implicit operator bool(Object o)
        {
            return Alive(o);
        }

        public static bool operator ==(Object a, Object b)
        {
            if (!Alive(a) || !Alive(b))
            {
                return Alive(a) == Alive(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object ? this == (Object)other : other == null && !Alive(this);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        /// <summary>
        /// Makes a new scene object with fresh components of the original's types.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            // Unity's Instantiate copies the original's field values and transform. This stub
            // gives the clone fresh components of the same types with default values and a new
            // transform, and it throws for an original that is not a GameObject.
            GameObject source = (GameObject)original;
            GameObject copy = new GameObject(source.name + "(Clone)");
            foreach (Component component in source.components)
            {
                if (!(component is Transform))
                {
                    copy.AddComponent(component.GetType());
                }
            }
            return copy;
        }

        public static void Destroy(Object obj)
        {
            if (!Alive(obj))
            {
                return;
            }
            // The object is marked destroyed and taken out of the scene at once, whereas Unity
            // destroys it only after the current frame's updates.
            obj.destroyed = true;
            GameObject gameObject = obj as GameObject;
            if (gameObject != null)
            {
                gameObject.components.ForEach(component => component.destroyed = true);
                Player.scene.Remove(gameObject);
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;
        public bool activeSelf { get; private set; }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            activeSelf = true;
            transform = AddComponent<Transform>();
            foreach (Type type in components)
            {
                AddComponent(type);
            }
            Player.scene.Add(this);
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
            {
                if (component is T)
                {
                    return (T)component;
                }
            }
            return null;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public void SetActive(bool value)
        {
            // Unlike Unity, changing activeSelf here calls no OnEnable or OnDisable.
            activeSelf = value;
        }

        /// <summary>
        /// Finds an active, live scene object by name.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Player.scene.Find(gameObject => gameObject.activeSelf && gameObject.name == name);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;

        /// <summary>
        /// Runs the routine to its first yield at once; the player loop steps it from then on.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Player.Step(this, routine);
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Transform parent;

        public void Rotate(Vector3 eulers)
        {
            localEulerAngles = new Vector3(localEulerAngles.x + eulers.x, localEulerAngles.y + eulers.y, localEulerAngles.z + eulers.z);
        }
    }
}
