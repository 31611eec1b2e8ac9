// Stand-in for the Unity engine: game objects, their components, and named placeholders for art.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// False for null and for an object that has been destroyed, as in the engine.
        /// </summary>
        public static implicit operator bool(Object obj)
        {
            return obj != null && !obj.destroyed;
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            Engine.Destroy(obj, t);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Engine.Copy(original, null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Wake(copy);
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;

        /// <summary>
        /// A new object goes into the active scene, as in the engine.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.roots.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
            if (value)
                Engine.Wake(this);
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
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

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws a
            // UnityException.
            return Engine.Objects().FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public bool CompareTag(string tag)
        {
            return gameObject.CompareTag(tag);
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return gameObject.GetComponents<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return Engine.Tree(gameObject).Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }

        internal virtual Component Copy()
        {
            return (Component)MemberwiseClone();
        }
    }

    /// <summary>
    /// Position is kept relative to the parent; rotation is kept as the object's own Euler angles.
    /// </summary>
    public class Transform : Component
    {
        public Quaternion rotation = Quaternion.identity;
        Vector3 localPosition;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            // The parent's rotation and scale are ignored here: the world position is the parent's
            // position plus the local offset, whereas Unity also rotates and scales that offset by
            // the parent.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                if (parentTransform != null)
                    parentTransform.children.Remove(this);
                else
                    Engine.roots.Remove(gameObject);
                parentTransform = value;
                if (value != null)
                    value.children.Add(this);
                else
                    Engine.roots.Add(gameObject);
                position = world;
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void Rotate(Vector3 eulers)
        {
            // Adds the Euler angles axis by axis, wrapping each into 0..360, whereas Unity
            // composes the turn as a quaternion in local space. The two agree only when the
            // current rotation and the turn share a single axis; for example, y 350 plus 20 gives
            // 10.
            Vector3 angles = rotation.eulerAngles;
            rotation = Quaternion.Euler(angles.x + eulers.x, angles.y + eulers.y, angles.z + eulers.z);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    /// <summary>
    /// The engine calls its messages by name: Awake, Start, Update, FixedUpdate, OnTriggerEnter and
    /// OnApplicationQuit.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time)
        {
            Engine.Invoke(this, methodName, time, 0f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.Invoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke()
        {
            Engine.CancelInvoke(this);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
            return new Coroutine();
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                GameObject camera = GameObject.FindGameObjectWithTag("MainCamera");
                // The Camera's enabled flag is not checked here, whereas Unity's Camera.main
                // returns only an enabled camera.
                return camera ? camera.GetComponent<Camera>() : null;
            }
        }
    }

    public class Canvas : Behaviour
    {
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Material : Object
    {
        public Material(string name)
        {
            this.name = name;
        }
    }

    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    /// <summary>
    /// Counts the times it is played while enabled on an active object.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public int plays;

        public void Play()
        {
            if (enabled && gameObject.activeInHierarchy)
                plays++;
        }
    }

    public class Animator : Behaviour
    {
        public List<string> triggers = new List<string>();
        public Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        internal override Component Copy()
        {
            Animator copy = (Animator)base.Copy();
            copy.triggers = new List<string>(triggers);
            copy.bools = new Dictionary<string, bool>(bools);
            return copy;
        }
    }

    public class ParticleSystem : Component
    {
        public Color startColor = new Color(1f, 1f, 1f, 1f);
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }
    }

    /// <summary>
    /// A box of the given size centred on the object's position.
    /// </summary>
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1f, 1f, 1f);
        public bool isTrigger;
    }

    /// <summary>
    /// Mass 1: a force changes the velocity by force times the fixed step.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;

        public void AddForce(Vector3 force)
        {
            velocity = velocity + force * Engine.fixedStep;
        }
    }
}
