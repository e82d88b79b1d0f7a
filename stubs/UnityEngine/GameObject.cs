// Plain stand-in for the Unity engine: objects, components, the scene's active state and script messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Only a null reference is false here; in Unity a destroyed object also tests false.
        /// </summary>
        public static implicit operator bool(Object o)
        {
            return o != null;
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type type;
        public RequireComponent(Type type)
        {
            this.type = type;
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool live = true; // whether its scripts were last told that it is active
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            all.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            activeSelf = value;
            Propagate();
        }

        // Tells the scripts of this object and its children that they became active or inactive.
        internal void Propagate()
        {
            bool now = activeInHierarchy;
            if (live != now)
            {
                live = now;
                foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
                {
                    if (now)
                    {
                        Wake(script);
                    }
                    else
                    {
                        script.StopAllCoroutines();
                        if (script.enabled)
                        {
                            script.Call("OnDisable");
                        }
                    }
                }
            }
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.Propagate();
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes<RequireComponent>(true))
            {
                if (components.All(c => !required.type.IsInstanceOfType(c)))
                {
                    AddComponent(required.type);
                }
            }
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (live && component is MonoBehaviour script)
            {
                Wake(script);
            }
            return component;
        }

        // Awake once, then OnEnable while the script is enabled and the object still active.
        void Wake(MonoBehaviour script)
        {
            if (!script.awoken)
            {
                script.awoken = true;
                script.Call("Awake");
            }
            if (script.enabled && live)
            {
                script.Call("OnEnable");
            }
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// The options argument is ignored and a message with no receiver passes silently; Unity
        /// logs an error under RequireReceiver when no script has the method.
        /// </summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
            {
                script.Call(methodName, value);
            }
        }

        /// <summary>
        /// Any tag is accepted and an unused one gives an empty array; Unity throws for a tag that
        /// is not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return all.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInParent<T>() where T : Component
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public void SendMessage(string methodName, object value = null)
        {
            gameObject.SendMessage(methodName, value);
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                {
                    return;
                }
                isEnabled = value;
                if (gameObject.live && this is MonoBehaviour script)
                {
                    script.Call(value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal bool awoken, started;

        // Calls a message by name, public or not, declared here or in a base class.
        internal void Call(string methodName, object value = null)
        {
            Type type = GetType();
            if (!methods.TryGetValue((type, methodName), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
                }
                methods[(type, methodName)] = method;
            }
            if (method != null)
            {
                try
                {
                    method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
                }
                catch (TargetInvocationException e)
                {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
        }

        public Coroutine StartCoroutine(System.Collections.IEnumerator routine)
        {
            if (!gameObject.live)
            {
                return null; // as in Unity, an inactive object starts no coroutine
            }
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            Coroutine.running.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopCoroutine(Coroutine coroutine)
        {
            if (coroutine != null)
            {
                coroutine.Stop();
            }
        }

        public void StopCoroutine(System.Collections.IEnumerator routine)
        {
            Coroutine.running.Where(c => c.routine == routine).ToList().ForEach(c => c.Stop());
        }

        public void StopAllCoroutines()
        {
            Coroutine.running.Where(c => c.owner == this).ToList().ForEach(c => c.Stop());
        }
    }

    public class Transform : Component, System.Collections.IEnumerable
    {
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;
        Vector3 euler;
        public Vector3 localPosition;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
                gameObject.Propagate();
            }
        }

        public Vector3 position
        {
            // Only the parents' positions add up here; Unity also applies each parent's rotation
            // and scale.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Vector3 eulerAngles
        {
            get { return euler; }
            set { euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
        }

        public Quaternion rotation
        {
            get { return new Quaternion { eulerAngles = euler }; }
            set { eulerAngles = value.eulerAngles; }
        }

        static float Wrap(float angle)
        {
            return (angle % 360 + 360) % 360;
        }

        /// <summary>
        /// Only a direct child with that exact name is found; Unity's Find also takes a path split
        /// by slashes, which is why GameTest.Get splits the path itself.
        /// </summary>
        public Transform Find(string name)
        {
            return children.FirstOrDefault(c => c.name == name);
        }

        // foreach gives the children in order.
        public System.Collections.IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }
    }
}
