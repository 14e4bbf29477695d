// Stand-in for the Unity engine (not Unity's code): the host's part, used by the start
// (stubs/UnityPlayer) and the tests: start from a prefab, run frames, click, tap, hit, trigger,
// press keys, and print the screen and the scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Host
    {
        public static readonly List<string> Output = new List<string>();
        public static bool QuitRequested => Application.quitRequested;

        internal static void Print(string line)
        {
            Output.Add(line);
            Console.WriteLine(line);
        }

        public static GameObject Start(string prefab)
        {
            var asset = (GameObject)Resources.Load(prefab);
            var root = (GameObject)Object.Instantiate(asset);
            root.name = asset.name;
            Frame(2);
            return root;
        }

        public static void Frame(int count = 1)
        {
            for (int i = 0; i < count && !Application.quitRequested; i++) Engine.Frame();
        }

        public static void Wait(float seconds)
        {
            float end = Time.time + seconds;
            while (Time.time < end - 1e-4f && !Application.quitRequested) Engine.Frame();
        }

        // A button by its name (texture name or text) or "#N", its number on the last screen.
        public static void Click(string button)
        {
            GUIControl c = button.StartsWith("#") && int.TryParse(button.Substring(1), out int n)
                ? GUI.screen.FirstOrDefault(x => x.number == n)
                : GUI.screen.FirstOrDefault(x => x.number > 0 && x.text == button);
            if (c == null) { Print("no button " + button + " on the screen"); return; }
            GUI.pendingClick = c.number;
            Frame(2);
        }

        public static void Slide(float value)
        {
            GUI.pendingSlider = value;
            Frame();
        }

        public static void Tap(float x, float y)
        {
            Mouse(x, y, true, true, false);
            Mouse(x, y, false, false, true);
        }

        public static void Drag(float x1, float y1, float x2, float y2)
        {
            Mouse(x1, y1, true, true, false);
            Mouse(x2, y2, false, true, false);
            Mouse(x2, y2, false, false, true);
        }

        static void Mouse(float x, float y, bool down, bool held, bool up)
        {
            Input.position = new Vector3(x, y, 0);
            Input.down = down;
            Input.held = held;
            Input.up = up;
            Frame();
        }

        // An active object by its name, or by a path below one ("piece2/Trigger").
        static GameObject Named(string name)
        {
            string[] path = name.Split('/', 2);
            return Engine.SceneObjects().Where(g => g.activeInHierarchy && g.name == path[0])
                .Select(g => path.Length == 1 ? g : g.transform.FindChild(path[1])?.gameObject)
                .FirstOrDefault(g => g != null && g.activeInHierarchy) ?? throw new ArgumentException("no active object " + name);
        }

        // The next raycast hits the named object's collider; a tap at the screen's centre casts it.
        public static void Hit(string name)
        {
            Physics.nextHit = Named(name).GetComponent<Collider>() ?? throw new ArgumentException(name + " has no collider");
            Tap(UnityEngine.Screen.width / 2, UnityEngine.Screen.height / 2);
        }

        public static void Trigger(string trigger, string other)
        {
            Collider c = Named(other).GetComponent<Collider>() ?? throw new ArgumentException(other + " has no collider");
            foreach (MonoBehaviour b in Named(trigger).components.OfType<MonoBehaviour>().Where(b => b.enabled).ToArray())
                Engine.Invoke(b, "OnTriggerEnter", new object[] { c });
            Frame();
        }

        public static void Key(string name)
        {
            Input.keyUp = name;
            Frame();
        }

        public static IReadOnlyList<GUIControl> Controls => GUI.screen;

        public static string Screen() => string.Join("\n", GUI.screen.Select(c => c.ToString()));

        public static string Scene()
        {
            var sb = new StringBuilder();
            foreach (GameObject g in Engine.SceneObjects().Where(g => g.transform.parent == null)) Describe(g, 0, sb);
            return sb.ToString().TrimEnd();
        }

        static void Describe(GameObject g, int depth, StringBuilder sb)
        {
            if (!g.activeSelf) return;
            var comps = g.components.Where(c => !(c is Transform)).Select(c => c.GetType().Name + (c is AudioSource a && a.isPlaying ? "(playing)" : ""));
            sb.Append(new string(' ', depth * 2)).Append(g.name).Append(g.tag != "Untagged" ? " #" + g.tag : "").Append(' ')
              .Append(g.transform.position).Append(" [").Append(string.Join(", ", comps)).AppendLine("]");
            foreach (Transform c in g.transform.children) Describe(c.gameObject, depth + 1, sb);
        }

        public static void Reset()
        {
            Engine.Reset();
            Output.Clear();
        }
    }
}
