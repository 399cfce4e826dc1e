// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): plain C# objects in the scene list that Engine runs.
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

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj, float t = 0f) => Engine.later.Add((Time.time + t, () => Engine.Remove(obj)));

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Unity copies the whole hierarchy with every field value and keeps the original's
            // active state. Here the clone gets fresh components of the same types minus the
            // Transform, has no children, and is active even when the original is hidden.
            var clone = new GameObject(original.name + "(Clone)", original.components.Skip(1).Select(c => c.GetType()).ToArray()) { tag = original.tag };
            clone.transform.position = position;
            clone.transform.localRotation = rotation;
            return clone;
        }

        public static T FindObjectOfType<T>() => Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            this.components.Add(transform);
            foreach (var type in components)
            {
                AddComponent(type);
            }
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only the flag changes here; Unity would also call OnEnable or OnDisable on the object's
        /// behaviours.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T[] GetComponentsInChildren<T>() => components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();

        // Like the engine's, these find active objects only.
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
    }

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

        // Runs the routine to its first yield at once; Engine resumes it when its wait is over.
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                Engine.routines.Add((this, routine));
            }
        }

        public void StopCoroutine(IEnumerator routine) => Engine.routines.RemoveAll(r => r.body == routine);

        public void Invoke(string methodName, float time) => Engine.later.Add((Time.time + time, () =>
        {
            if (this != null)
            {
                Engine.Send(this, methodName);
            }
        }));
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        // Nothing here moves under a moved parent, so world and local position are the same.
        public Vector3 position { get => localPosition; set => localPosition = value; }
        public Quaternion localRotation = Quaternion.identity;
        public Transform parent { get; private set; }
        public readonly List<Transform> children = new List<Transform>();

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }
    }
}
