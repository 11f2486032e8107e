// A stand-in for the Unity engine (not Unity): objects, components and the transform hierarchy,
// as far as the scripts in src/ use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // A destroyed object equals null, as in Unity.
        public static implicit operator bool(Object exists)
        {
            return !(exists is null) && !exists.destroyed;
        }

        public static bool operator ==(Object x, Object y)
        {
            if (!x || !y)
            {
                return !x && !y;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        // Taken out at the end of the frame.
        public static void Destroy(Object obj)
        {
            Engine.destroying.Add(obj);
        }

        // Copies the object with its children and components into the scene; references into the
        // original's hierarchy point into the copy's.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<Object, Object>();
            GameObject copy = original.copy(copies);
            foreach (Object o in copies.Values)
            {
                (o as Component)?.remap(copies);
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.awake();
            return copy;
        }

        /// <summary>
        /// Only components are searched here, so asking for GameObject gives an empty array. Unity
        /// returns the active GameObjects.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (GameObject g in Engine.objects)
            {
                if (g.activeInHierarchy)
                {
                    foreach (Component c in g.components)
                    {
                        if (c is T t)
                        {
                            found.Add(t);
                        }
                    }
                }
            }
            return found.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        /// <summary>
        /// This stub accepts any string as a tag. Unity throws when a tag is not defined in the
        /// project.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; private set; }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            if (component is Transform t)
            {
                components.Remove(transform);
                transform = t;
            }
            components.Add(component);
            if (!Engine.loading)
            {
                (component as MonoBehaviour)?.awake();
            }
            return component;
        }

        /// <summary>
        /// Here activation only sends Awake, and deactivating just clears the flag. Unity also
        /// calls OnEnable and OnDisable on the object's enabled behaviours.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value && !Engine.loading)
            {
                awake();
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default;
        }

        /// <summary>
        /// This stub also searches inactive children and an inactive object itself. Unity's
        /// GetComponentInChildren skips inactive GameObjects by default.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
            {
                if (found == null)
                {
                    found = child.gameObject.GetComponentInChildren<T>();
                }
            }
            return found;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.Find(g => g.tag == tag && g.activeInHierarchy);
        }

        internal void awake()
        {
            if (activeInHierarchy)
            {
                foreach (Component c in components.ToArray())
                {
                    (c as MonoBehaviour)?.awake();
                }
                foreach (Transform child in transform.children.ToArray())
                {
                    child.gameObject.awake();
                }
            }
        }

        internal void send(string message, object argument)
        {
            foreach (Component c in components.ToArray())
            {
                (c as MonoBehaviour)?.send(message, argument);
            }
        }

        internal GameObject copy(Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(name) { tag = tag, layer = layer, activeSelf = activeSelf };
            copies[this] = copy;
            copy.components.Clear();
            foreach (Component c in components)
            {
                Component k = c.copy();
                copies[c] = k;
                copy.components.Add(k);
                if (k is Transform t)
                {
                    copy.transform = t;
                }
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.copy(copies);
            }
            return copy;
        }

        internal void destroy()
        {
            if (destroyed)
            {
                return;
            }
            destroyed = true;
            Engine.objects.Remove(this);
            transform.parent?.children.Remove(transform);
            foreach (Component c in components)
            {
                c.destroyed = true;
            }
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.destroy();
            }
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

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        internal virtual Component copy()
        {
            return (Component)MemberwiseClone();
        }

        // Points every field that refers into the original's hierarchy at the copy's.
        internal virtual void remap(Dictionary<Object, Object> copies)
        {
            for (Type type = GetType(); type != typeof(Object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.GetValue(this) is Object o && copies.TryGetValue(o, out Object copy))
                    {
                        field.SetValue(this, copy);
                    }
                }
            }
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Changing enabled here calls neither OnEnable nor OnDisable, unlike Unity.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        class Routine
        {
            public IEnumerator steps;
            public string methodName;
            public int frame;
            public double time;
        }

        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        bool awoken;
        bool started;
        List<Routine> routines = new List<Routine>();

        /// <summary>
        /// This returns nothing, while Unity's StartCoroutine returns a Coroutine handle.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            step(new Routine { steps = routine });
        }

        public void StartCoroutine(string methodName)
        {
            step(new Routine { steps = (IEnumerator)method(methodName).Invoke(this, null), methodName = methodName });
        }

        public void StopCoroutine(string methodName)
        {
            routines.RemoveAll(r => r.methodName == methodName);
        }

        internal bool running
        {
            get { return !destroyed && enabled && gameObject.activeInHierarchy; }
        }

        internal void awake()
        {
            if (!awoken && gameObject.activeInHierarchy)
            {
                awoken = true;
                send("Awake", null);
            }
        }

        internal void start()
        {
            if (!started && running)
            {
                started = true;
                send("Start", null);
            }
        }

        // Calls a message such as Update by its name, whether the method is private or not.
        internal void send(string message, object argument)
        {
            MethodInfo m = method(message);
            try
            {
                m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }

        // Goes on with the coroutines whose wait is over.
        internal void resume()
        {
            foreach (Routine r in routines.ToArray())
            {
                if (!destroyed && Engine.frame >= r.frame && Engine.now >= r.time - 1e-6)
                {
                    step(r);
                }
            }
        }

        internal override Component copy()
        {
            var copy = (MonoBehaviour)base.copy();
            copy.awoken = false;
            copy.started = false;
            copy.routines = new List<Routine>();
            return copy;
        }

        MethodInfo method(string methodName)
        {
            var key = (GetType(), methodName);
            if (!messages.TryGetValue(key, out MethodInfo m))
            {
                messages[key] = m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            return m;
        }

        void step(Routine r)
        {
            routines.Remove(r);
            try
            {
                if (!r.steps.MoveNext())
                {
                    return;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return;
            }
            r.frame = Engine.frame + 1;
            // Anything yielded other than WaitForSeconds, including a nested IEnumerator, only
            // waits for the next frame here. Unity runs a yielded IEnumerator as a nested
            // coroutine and waits for it to finish.
            r.time = r.steps.Current is WaitForSeconds wait ? Engine.now + wait.seconds : 0;
            routines.Add(r);
        }
    }

    public class Transform : Component
    {
        Vector3 localPosition;
        Quaternion localRotation = Quaternion.identity;
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        // Setting the parent keeps the world position and rotation.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            // No scale is kept, so world positions here ignore parent scaling, unlike Unity's
            // Transform.
            get { return parentTransform is null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
            set { localPosition = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
        }

        public Quaternion rotation
        {
            get { return parentTransform is null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        internal Transform root { get { return parentTransform is null ? this : parentTransform.root; } }

        public void LookAt(Transform target)
        {
            rotation = Quaternion.LookRotation(target.position - position);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        internal override Component copy()
        {
            var copy = (Transform)base.copy();
            copy.children = new List<Transform>();
            return copy;
        }

        internal override void remap(Dictionary<Object, Object> copies)
        {
            base.remap(copies);
            parentTransform?.children.Add(this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
    }
}
