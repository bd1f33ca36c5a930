// Stand-in for the Unity engine: game objects, their components and scripts, and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public bool activeSelf = true;
        public readonly List<Component> components = new List<Component>();
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        /// <summary>
        /// Only the flag changes here; Unity also calls OnEnable or OnDisable on the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public Component AddComponent(Type componentType)
        {
            var component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public T GetComponent<T>() where T : class
        {
            foreach (var component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return null;
        }
    }

    public class Component
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.Euler(0, 0, 0);
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 eulerAngles => rotation.eulerAngles;
    }

    public class MonoBehaviour : Component
    {
        // The running coroutines, each with the time at which its wait has passed.
        public readonly List<(IEnumerator routine, float resumeAt)> coroutines = new List<(IEnumerator, float)>();

        public void StartCoroutine(string methodName)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Step((IEnumerator)method.Invoke(this, null));
        }

        public void StopAllCoroutines() => coroutines.Clear();

        // The host calls this once a frame: each coroutine whose wait has passed runs to its next yield.
        public void ResumeCoroutines()
        {
            foreach (var coroutine in coroutines.ToArray())
            {
                if (Time.time >= coroutine.resumeAt && coroutines.Remove(coroutine))
                {
                    Step(coroutine.routine);
                }
            }
        }

        void Step(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                // Any yield other than WaitForSeconds is due at once, so a routine started before
                // ResumeCoroutines runs again in the same frame; Unity waits a frame, and runs a
                // yielded IEnumerator as a nested routine.
                coroutines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
            }
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        // The host sets both each frame.
        public static float deltaTime;
        public static float time;
    }
}
