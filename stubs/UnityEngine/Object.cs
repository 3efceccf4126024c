// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): only the members the game and the start call. A destroyed object equals null.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;
        internal virtual bool Dead => destroyed;

        public static implicit operator bool(Object o) => !(o is null) && !o.Dead;
        public static bool operator ==(Object a, Object b) => (!a || !b) ? !a && !b : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && !this;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        /// <summary>
        /// Unity adds the type in parentheses after the name; this stub gives the name alone.
        /// </summary>
        public override string ToString() => name;

        public static void Destroy(Object obj, float t = 0f) => Host.Destroy(obj, t);
        public static void DontDestroyOnLoad(Object obj)
        {
            Transform t = obj is Component c ? c.transform : ((GameObject)obj).transform;
            while (t.parent != null) t = t.parent;
            t.gameObject.kept = true;
        }
        /// <summary>
        /// Unity places the copy where the original stands and can clone any object; this stub
        /// accepts only a Prefab from Resources.Load and puts the copy at the origin with no
        /// rotation.
        /// </summary>
        public static Object Instantiate(Object original) => Instantiate(original, Vector3.zero, Quaternion.identity);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = ((Prefab)original).make();
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Host.Wake();
            return copy;
        }
        public static T[] FindObjectsOfType<T>() where T : Component =>
            GameObject.all.Where(g => g && g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        public static T FindObjectOfType<T>() where T : Component => FindObjectsOfType<T>().FirstOrDefault();
    }

    // What Resources.Load hands back: the host's factory for one prefab.
    internal class Prefab : Object
    {
        internal System.Func<GameObject> make;
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool self = true, kept;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name, params System.Type[] types)
        {
            this.name = name;
            all.Add(this);
            // Listed types other than RectTransform are ignored, while Unity adds a component for
            // each listed type.
            transform = types.Contains(typeof(RectTransform)) ? AddComponent<RectTransform>() : AddComponent<Transform>();
        }

        public bool activeSelf => self;
        public bool activeInHierarchy => self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            self = value;
            if (!was && activeInHierarchy) Host.Activate(this);
            // Deactivating stops coroutines but sends no OnDisable, which Unity does send.
            if (was && !value) Host.StopRoutines();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            // Awake waits for the next Host.Wake, whereas Unity wakes a component added to an
            // active object at once.
            Host.pending.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.Where(c => c).OfType<T>().FirstOrDefault();
        public bool CompareTag(string t) => tag == t;

        // Calls the method on every behaviour of this object, disabled ones too.
        public void SendMessage(string methodName, object value)
        {
            // Nothing is printed when no behaviour has the method, unlike Unity's default
            // RequireReceiver option, which logs an error.
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) Host.Call(b, methodName, value);
        }

        public static GameObject FindGameObjectWithTag(string tag) => all.FirstOrDefault(g => g && g.tag == tag && g.activeInHierarchy);
        public static GameObject Find(string name) => all.FirstOrDefault(g => g && g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal int state; // 0 being built, 1 built and asleep, 2 awake
        internal override bool Dead => destroyed || gameObject.destroyed;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string t) => gameObject.CompareTag(t);
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get => on;
            set
            {
                bool was = on;
                on = value;
                // Turning a behaviour off sends no OnDisable, unlike Unity.
                if (!was && value && state == 2 && gameObject.activeInHierarchy) Host.Call(this, "OnEnable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        public void StartCoroutine(IEnumerator routine) => Host.StartRoutine(this, routine);
        public void Invoke(string methodName, float time) => Host.AddTimer(this, methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Host.AddTimer(this, methodName, time, repeatRate);
        public void CancelInvoke(string methodName) => Host.timers.RemoveAll(t => t.target == this && t.method == methodName);
    }

    public class Transform : Component
    {
        Transform up;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            get => up == null ? localPosition : up.rotation * localPosition + up.position;
            set => localPosition = up == null ? value : Quaternion.Inverse(up.rotation) * (value - up.position);
        }
        public Quaternion rotation
        {
            get => up == null ? localRotation : up.rotation * localRotation;
            set => localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value;
        }
        public Vector3 localEulerAngles { set => localRotation = Quaternion.Euler(value); }

        // Setting the parent keeps the world pose.
        public Transform parent
        {
            get => up;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                up?.children.Remove(this);
                up = value;
                up?.children.Add(this);
                position = p;
                rotation = r;
            }
        }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Only direct children with that exact name match; Unity's Find also follows paths such as
        /// "a/b".
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c && c.gameObject.name == n);
        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);
    }

    public class RectTransform : Transform { }
}
