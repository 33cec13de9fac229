// A plain stand-in for the Unity engine: the frame loop and the input that the host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Player
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroying = new List<GameObject>();
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
        private static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        private static readonly List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
        internal static int? sceneToLoad;
        /// <summary>
        /// The host's scene builders, by build index.
        /// </summary>
        public static Action[] scenes;
        /// <summary>
        /// Set by Application.Quit.
        /// </summary>
        public static bool quit;

        /// <summary>
        /// Every live object, in the order they were made.
        /// </summary>
        public static IReadOnlyList<GameObject> Objects
        {
            get { return objects; }
        }

        /// <summary>
        /// Start for behaviours not started yet, Update, coroutines, destroys and a pending scene load, then 1/60 s passes.
        /// </summary>
        public static void Frame()
        {
            keysDown = keysPressed;
            keysPressed = new HashSet<KeyCode>();
            // A fixed step of timeScale / 60, whereas Unity measures the real length of the frame.
            Time.deltaTime = Time.timeScale / 60f;
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject obj in objects)
            {
                if (obj.activeInHierarchy)
                {
                    behaviours.AddRange(obj.GetComponents<MonoBehaviour>());
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (isRunning(behaviour) && started.Add(behaviour))
                {
                    // Only Start and Update are sent; Awake, OnEnable, LateUpdate, OnDisable and
                    // OnDestroy never run, unlike Unity.
                    send(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (isRunning(behaviour) && started.Contains(behaviour))
                {
                    send(behaviour, "Update");
                }
            }
            foreach (KeyValuePair<MonoBehaviour, IEnumerator> coroutine in coroutines.ToArray())
            {
                WaitForSecondsRealtime wait = coroutine.Value.Current as WaitForSecondsRealtime;
                if (!coroutine.Key || !coroutine.Key.gameObject.activeInHierarchy)
                {
                    coroutines.Remove(coroutine);
                }
                else if ((wait == null || Time.realtime >= wait.until) && !run(coroutine.Value.MoveNext))
                {
                    coroutines.Remove(coroutine);
                }
            }
            foreach (GameObject obj in destroying)
            {
                remove(obj);
            }
            destroying.Clear();
            if (sceneToLoad != null)
            {
                int index = sceneToLoad.Value;
                sceneToLoad = null;
                foreach (GameObject obj in objects.ToArray())
                {
                    remove(obj);
                }
                coroutines.Clear();
                started.Clear();
                scenes[index]();
            }
            Time.time += Time.deltaTime;
            Time.realtime += 1f / 60f;
        }

        /// <summary>
        /// One frame, then more while a scene load or a Start is pending, so that what the player did has settled.
        /// </summary>
        public static void Step()
        {
            Frame();
            while (sceneToLoad != null || objects.Exists(obj => obj.activeInHierarchy && Array.Exists(obj.GetComponents<MonoBehaviour>(), behaviour => behaviour.enabled && !started.Contains(behaviour))))
            {
                Frame();
            }
        }

        public static void Press(KeyCode key)
        {
            keysPressed.Add(key);
        }

        public static void Click(GameObject target)
        {
            PointerEventData data = new PointerEventData();
            // Only the target's own components receive the click, unlike Unity, which passes it up
            // to the nearest parent that handles it.
            send<IPointerClickHandler>(target, handler => handler.OnPointerClick(data));
        }

        /// <summary>
        /// Drags one object and drops it on another, the pointer moving onto the target.
        /// </summary>
        public static void Drag(GameObject dragged, GameObject target)
        {
            PointerEventData data = new PointerEventData();
            send<IBeginDragHandler>(dragged, handler => handler.OnBeginDrag(data));
            Input.mousePosition = target.transform.position;
            send<IDragHandler>(dragged, handler => handler.OnDrag(data));
            // The drop goes to the given object, not to one found by a raycast under the pointer
            // as in Unity.
            send<IDropHandler>(target, handler => handler.OnDrop(data));
            send<IEndDragHandler>(dragged, handler => handler.OnEndDrag(data));
        }

        internal static void startCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (run(routine.MoveNext))
            {
                coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(owner, routine));
            }
        }

        private static bool isRunning(MonoBehaviour behaviour)
        {
            return behaviour && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        private static void send(MonoBehaviour behaviour, string message)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method != null)
            {
                run(() => { method.Invoke(behaviour, null); return true; });
            }
        }

        /// <summary>
        /// Calls each enabled component of an active object that handles the event.
        /// </summary>
        private static void send<T>(GameObject target, Action<T> call)
        {
            if (!target.activeInHierarchy)
            {
                return;
            }
            foreach (Component component in target.components.ToArray())
            {
                if (component is T handler && (!(component is Behaviour behaviour) || behaviour.enabled))
                {
                    run(() => { call(handler); return true; });
                }
            }
        }

        /// <summary>
        /// As in Unity, a script's exception is logged and the frame goes on.
        /// </summary>
        private static bool run(Func<bool> call)
        {
            try
            {
                return call();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e is TargetInvocationException ? e.InnerException : e);
                return false;
            }
        }

        private static void remove(GameObject obj)
        {
            obj.transform.SetParent(null, false);
            foreach (Transform part in obj.GetComponentsInChildren<Transform>())
            {
                part.gameObject.destroyed = true;
                objects.Remove(part.gameObject);
            }
        }
    }
}
