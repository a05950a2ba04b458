// Stand-in for the Unity engine (UnityEngine), the host that does not run here: the objects and
// components that the scripts use, with only the members that they call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // As in Unity, a destroyed object is false and equals null.
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b) { return ReferenceEquals(a, b) || (!a && !b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return base.Equals(o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// With t of 0 the object goes at once in this stub; Unity destroys it only after the
        /// current Update loop, so it still tests true until then.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            Player.Destroy(obj, t);
        }

        public static Object FindObjectOfType(Type type)
        {
            return Player.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;

        // Of the component types, only RectTransform is taken: it stands in for the Transform.
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            Player.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy)
            {
                Player.Activate(this, !was);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy)
            {
                Player.Wake(component);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            found.AddRange(components.OfType<T>());
            foreach (Transform child in transform.children)
            {
                child.gameObject.Collect(found, includeInactive);
            }
        }

        public void SendMessage(string methodName, object value)
        {
            // A name that no component has is dropped silently here; Unity's default
            // RequireReceiver option logs an error for it.
            foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
            {
                Player.Call(behaviour, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return gameObject.GetComponentsInChildren<T>();
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 worldPosition;
        public Vector3 localScale = Vector3.one;
        /// <summary>
        /// A plain field in this stub: unlike Unity, setting it neither turns nor moves the
        /// children.
        /// </summary>
        public Quaternion rotation = Quaternion.identity;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
            }
        }

        // World position; children move with their parent.
        public Vector3 position
        {
            get { return worldPosition; }
            set
            {
                Vector3 delta = value - worldPosition;
                worldPosition = value;
                foreach (Transform child in children)
                {
                    child.position += delta;
                }
            }
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }
    }

    public class RectTransform : Transform
    {
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(System.Collections.IEnumerator routine)
        {
            Player.StartCoroutine(this, routine);
        }

        public void Invoke(string methodName, float time)
        {
            Player.Invoke(this, methodName, time);
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            // Here the first active Camera in creation order, with no tag or enabled check; Unity
            // returns the first enabled camera tagged MainCamera.
            get { return (Camera)FindObjectOfType(typeof(Camera)); }
        }

        public float aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }
    }

    // Nothing is drawn here: a renderer keeps its material and whether it is on.
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class Material
    {
        public Color color = new Color(1, 1, 1);
        public Vector2 mainTextureOffset;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class PolygonCollider2D : Behaviour
    {
    }

    // Clips are known by name only; a clip plays until it is stopped or another takes its place.
    public class Animation : Behaviour
    {
        public string clip;
        public string playing { get; private set; }

        public bool Play()
        {
            return Play(clip);
        }

        /// <summary>
        /// Always true here, even for a clip never added; Unity's Play returns false when the
        /// animation can't be played.
        /// </summary>
        public bool Play(string animation)
        {
            playing = animation;
            return true;
        }

        public void Stop()
        {
            playing = null;
        }

        /// <summary>
        /// fadeLength is ignored: the new clip takes over at once, where Unity blends over that
        /// time.
        /// </summary>
        public void CrossFade(string animation, float fadeLength)
        {
            playing = animation;
        }

        public bool IsPlaying(string animation)
        {
            return playing == animation;
        }
    }

    // Particles are counted, not simulated: they live until cleared.
    public class ParticleSystem : Component
    {
        public int particleCount { get; private set; }

        public void Emit(int count)
        {
            particleCount += count;
        }

        // Stops emission, which only Emit makes here.
        public void Stop()
        {
        }

        public void Clear()
        {
            particleCount = 0;
        }
    }
}
