// Stand-in for the Unity engine: objects, game objects, components and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Game objects join Engine's list when built, with their Transform as first component; adding
    /// a component or changing activity calls Engine, which runs the message methods, and
    /// DontDestroyOnLoad marks the target's root.
    /// </summary>
    public class Object
    {
        internal bool destroyed;
        string objectName;
        public string name
        {
            get { return this is Component c ? c.gameObject.name : objectName; }
            set { if (this is Component c) c.gameObject.name = value; else objectName = value; }
        }

        public static implicit operator bool(Object o) { return o is not null && !o.destroyed; }

        public static void DontDestroyOnLoad(Object target)
        {
            Transform t = target is Component c ? c.transform : ((GameObject)target).transform;
            while (t.parent) t = t.parent;
            t.gameObject.keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, keep;
        public Transform transform { get; }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = Attach(new Transform());
            Engine.objects.Add(this);
        }

        T Attach<T>(T c) where T : Component
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return Engine.Added(Attach(new T()));
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) Engine.HierarchyChanged(this, !was);
        }

        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
                received |= Engine.Call(b, methodName, value, true);
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }

        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>(gameObject.components.OfType<T>());
            foreach (Transform child in transform.children)
                if (child.gameObject.activeSelf) found.AddRange(child.GetComponentsInChildren<T>());
            return found.ToArray();
        }
    }

    public class Behaviour : Component
    {
        internal bool awoken, started;
        bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (awoken && gameObject.activeInHierarchy) Engine.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }
        internal bool isActiveAndEnabled { get { return !destroyed && isEnabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return Engine.StartCoroutine(this, (IEnumerator)Engine.Find(GetType(), methodName).Invoke(this, null), methodName); }
        public void StopCoroutine(IEnumerator routine) { Engine.coroutines.RemoveAll(c => c.owner == this && c.routines.Last() == routine); }
        public void StopCoroutine(string methodName) { Engine.coroutines.RemoveAll(c => c.owner == this && c.method == methodName); }
        public void Invoke(string methodName, float time) { Engine.invokes.Add(Tuple.Create(this, methodName, Engine.now + time)); }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            // Only parent positions are added, so a parent's rotation and scale move nothing,
            // unlike Unity.
            get { return parent ? parent.position + localPosition : localPosition; }
            set { localPosition = parent ? value - parent.position : value; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            // Setting the parent keeps localPosition, so the world position changes; Unity's
            // parent setter keeps the world position instead.
            set
            {
                if (parentTransform) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value) value.children.Add(this);
            }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        /// <summary>
        /// Only a direct child whose name matches exactly is found; Unity also accepts a path such
        /// as a/b.
        /// </summary>
        public Transform FindChild(string childName) { return children.Find(c => c.gameObject.name == childName); }
        public void Rotate(Vector3 eulers) { localRotation = Quaternion.Euler(localRotation.eulerAngles + eulers); }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
    }
}
