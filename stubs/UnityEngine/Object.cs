// Stand-in for the Unity engine, not Unity's code: Object, GameObject, Component, Behaviour and
// MonoBehaviour, with only the members that the game, its plug-in stand-ins and the host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's Object, GameObject and MonoBehaviour on top of the host's Engine lists; the
    /// notes below mark where it behaves differently from Unity.
    /// </summary>
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null and tests false.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => o != null;

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        public static Object FindObjectOfType(Type type) => Engine.ActiveComponents().FirstOrDefault(type.IsInstanceOfType);

        public static T[] FindObjectsOfType<T>() where T : Object => Engine.ActiveComponents().OfType<T>().ToArray();

        /// <summary>
        /// Destroy and DontDestroyOnLoad cast to GameObject, so passing a component throws here,
        /// unlike Unity, which removes that component or keeps its game object.
        /// </summary>
        public static void Destroy(Object obj, float t = 0) => Engine.destroys.Add(((GameObject)obj, Time.time + t));

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).persistent = true;

        /// <summary>
        /// Copies the object with its children and their components; references into the copied
        /// hierarchy are pointed at the copies.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be copied here, unlike Unity, which also takes a component; of
            // the field values, only single Object references and Object arrays are remapped to
            // the copies, so references held in lists keep pointing at the original.
            var copies = new Dictionary<Object, Object>();
            Engine.defer++;
            GameObject copy = Copy((GameObject)original, null, copies);
            Engine.defer--;
            copy.name += "(Clone)";
            foreach (Component c in copies.Values.OfType<Component>())
            {
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        f.SetValue(c, Remap(f.GetValue(c), copies));
                    }
                }
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Activate(copy);
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            var go = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            copies[original] = go;
            copies[original.transform] = go.transform;
            go.transform.parent = parent;
            go.transform.localPosition = original.transform.localPosition;
            go.transform.localRotation = original.transform.localRotation;
            go.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components.Skip(1))
            {
                var copy = (Component)c.MemberwiseClone();
                copy.gameObject = go;
                if (copy is MonoBehaviour b)
                {
                    b.awoken = b.started = false;
                }
                go.components.Add(copy);
                copies[c] = copy;
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, go.transform, copies);
            }
            return go;
        }

        static object Remap(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object o && copies.TryGetValue(o, out Object copy))
            {
                return copy;
            }
            if (value is Object[] list)
            {
                var array = (Object[])list.Clone();
                for (int i = 0; i < array.Length; i++)
                {
                    array[i] = (Object)Remap(array[i], copies);
                }
                return array;
            }
            return value;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool persistent, isAsset = Engine.assets > 0;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (!isAsset)
            {
                Engine.objects.Add(this);
            }
        }

        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf != value)
            {
                activeSelf = value;
                Engine.Activate(this);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (c is MonoBehaviour b && Engine.Live(this))
            {
                Engine.Enable(b);
            }
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Matches the exact name only, unlike Unity, which also accepts a path with slashes.
        /// </summary>
        public static GameObject Find(string name) => Engine.Active().FirstOrDefault(g => g.name == name);

        /// <summary>
        /// A tag that is not defined gives null or an empty array here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Active().Where(g => g.tag == tag).ToArray();

        /// <summary>Calls the named method on every MonoBehaviour of this object that has it.</summary>
        public void SendMessage(string methodName, SendMessageOptions options)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Send(b, methodName);
            }
        }
    }

    public enum SendMessageOptions { DontRequireReceiver }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>Calls the named method, private ones too, after the given seconds of game time.</summary>
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => ReferenceEquals(i.target, this) && i.method == methodName);

        /// <summary>Runs the routine up to its first yield now, then one step a frame.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                Engine.coroutines.Add((this, routine));
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
}
