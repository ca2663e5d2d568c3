// Stand-in for the Unity engine (UnityEngine): the hooks that the host's part uses to run frames,
// register and load scenes, press keys and see that the game quit.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public const float Step = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<string> sceneNames = new List<string>();
        private static readonly List<System.Action> builders = new List<System.Action>();
        internal static int activeScene = -1;
        internal static int sceneToLoad = -1;
        internal static KeyCode? keyDown;
        private static KeyCode? keyNextFrame;
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static bool QuitCalled { get; internal set; }

        // The builder makes the scene's objects and sets their fields; build indexes follow the calls.
        public static void AddScene(string name, System.Action build)
        {
            sceneNames.Add(name);
            builders.Add(build);
        }

        // Takes a GameObject out of the scene, so it only serves Instantiate as a prefab.
        public static GameObject Prefab(GameObject gameObject)
        {
            objects.Remove(gameObject);
            return gameObject;
        }

        public static void PressKey(KeyCode key)
        {
            keyNextFrame = key;
        }

        public static void RunFrame()
        {
            keyDown = keyNextFrame;
            keyNextFrame = null;
            MonoBehaviour[] behaviours = Object.FindObjectsOfType<MonoBehaviour>();
            foreach (MonoBehaviour behaviour in behaviours)
                if (!behaviour.awake)
                {
                    behaviour.awake = true;
                    Send(behaviour, "Awake");
                }
            foreach (MonoBehaviour behaviour in behaviours)
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            SendAll(behaviours, "FixedUpdate");
            Triggers();
            SendAll(behaviours, "Update");
            SendAll(behaviours, "LateUpdate");
            Time.time += Step;
            objects.RemoveAll(gameObject => gameObject.destroyAt <= Time.time);
            if (sceneToLoad >= 0)
            {
                objects.RemoveAll(gameObject => !gameObject.kept);
                activeScene = sceneToLoad;
                sceneToLoad = -1;
                builders[activeScene]();
            }
        }

        private static void SendAll(MonoBehaviour[] behaviours, string message)
        {
            foreach (MonoBehaviour behaviour in behaviours)
                Send(behaviour, message);
        }

        // Messages are found by name on any access level, and reach live, active objects only.
        private static void Send(Component component, string message, params object[] args)
        {
            MethodInfo method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null && objects.Contains(component.gameObject) && component.gameObject.activeSelf)
                method.Invoke(component, args);
        }

        // Boxes that overlap now and did not on the last step call OnTriggerEnter2D on each side.
        private static void Triggers()
        {
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            BoxCollider2D[] boxes = Object.FindObjectsOfType<BoxCollider2D>();
            for (int i = 0; i < boxes.Length; i++)
                for (int j = i + 1; j < boxes.Length; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    if (System.Math.Abs(a.transform.position.x - b.transform.position.x) * 2 >= a.size.x + b.size.x
                        || System.Math.Abs(a.transform.position.y - b.transform.position.y) * 2 >= a.size.y + b.size.y)
                        continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)))
                        continue;
                    foreach (Component part in a.gameObject.components)
                        Send(part, "OnTriggerEnter2D", b);
                    foreach (Component part in b.gameObject.components)
                        Send(part, "OnTriggerEnter2D", a);
                }
            touching = now;
        }
    }
}
