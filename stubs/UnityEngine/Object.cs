// Stand-in for the Unity engine's object model: GameObjects with children, tags, active flags and
// components. Only what the game's scripts and the example call; no rendering, no physics.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        internal virtual bool Alive => true;

        public static implicit operator bool(Object o) => o != null && o.Alive;

        /// <summary>
        /// Unlike Unity, the rotation argument is never read, so every copy keeps the prefab's own
        /// rotation. Only the position is applied, after the copy is added to the roots.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = original.CloneTree(map);
            copy.name = original.name + "(Clone)";
            // References inside the prefab point at the copy's own parts, as Unity's do.
            foreach (Component c in map.Values.OfType<Component>())
            {
                for (System.Type t = c.GetType(); t != null; t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object mapped))
                        {
                            f.SetValue(c, mapped);
                        }
                    }
                }
            }
            Engine.roots.Add(copy);
            copy.transform.position = position;
            Engine.Wake(copy);
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.All().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((target as Component)?.gameObject ?? (GameObject)target).persistent = true;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool persistent;
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.roots.Add(this);
        }

        internal override bool Alive => !destroyed;

        public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Unlike Unity, a name containing '/' is not read as a path through parents here; it only
        /// matches an object whose whole name is that string.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.All().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            if (!Engine.loading && activeInHierarchy)
            {
                Engine.Awake(c);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            return Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            if (!value && activeInHierarchy)
            {
                foreach (MonoBehaviour b in Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
                {
                    if (b.awoken && b.enabled)
                    {
                        Engine.Send(b, "OnDisable");
                    }
                }
            }
            activeSelf = value;
            if (!Engine.loading)
            {
                Engine.Wake(this);
            }
        }

        /// <summary>This object and all below it.</summary>
        public IEnumerable<GameObject> Tree()
        {
            yield return this;
            foreach (Transform child in transform.children.ToList())
            {
                foreach (GameObject g in child.gameObject.Tree())
                {
                    yield return g;
                }
            }
        }

        internal GameObject CloneTree(Dictionary<Object, Object> map)
        {
            GameObject copy = (GameObject)MemberwiseClone();
            map[this] = copy;
            copy.components = new List<Component>();
            foreach (Component c in components)
            {
                Component cc = c.Copy();
                cc.gameObject = copy;
                map[c] = cc;
                copy.components.Add(cc);
            }
            copy.transform = (Transform)map[transform];
            copy.transform.children = new List<Transform>();
            foreach (Transform child in transform.children)
            {
                GameObject cg = child.gameObject.CloneTree(map);
                cg.transform.parent = copy.transform;
                copy.transform.children.Add(cg.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        internal override bool Alive => gameObject.Alive;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);

        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        public Transform parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;

        /// <summary>
        /// Unlike Unity, the world position here is only the parent's position plus localPosition.
        /// Parent rotation and scale play no part.
        /// </summary>
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// Unity accepts null to move an object back to the root, but here null fails at the last
        /// line. Unity also keeps the world position by default, while this stub keeps
        /// localPosition, so the world position shifts by the new parent's position.
        /// </summary>
        public void SetParent(Transform parent)
        {
            if (this.parent == null)
            {
                Engine.roots.Remove(gameObject);
            }
            else
            {
                this.parent.children.Remove(this);
            }
            this.parent = parent;
            parent.children.Add(this);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Step(this, routine);
        }

        public void StartCoroutine(string methodName)
        {
            StartCoroutine((IEnumerator)Engine.Method(this, methodName).Invoke(this, null));
        }

        public void Invoke(string methodName, float time)
        {
            Engine.Later(this, null, methodName, time);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
