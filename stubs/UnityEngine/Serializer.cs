// Stand-in for the Unity engine (not Unity's code): Resources (JSON prefabs, text assets, blank
// art placeholders), Instantiate as a deep copy, and the serializer's defaults for unset fields.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path)
        {
            if (cache.TryGetValue(path, out Object cached)) return cached;
            string file = Path.Combine(Root, path);
            Object result = null;
            if (File.Exists(file + ".json")) result = Serializer.LoadPrefab(File.ReadAllText(file + ".json"));
            else if (File.Exists(file + ".xml")) result = new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file + ".xml") };
            else if (File.Exists(file + ".txt")) result = new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file + ".txt") };
            if (result != null) cache[path] = result;
            return result;
        }

        public static Object Load(string path, Type type)
        {
            Object o = Load(path);
            if (o != null && type.IsInstanceOfType(o)) return o;
            // A Texture2D, Texture, AudioClip, Font or Material that is not found gives a blank
            // placeholder named from the path here; Unity returns null instead.
            return Serializer.IsArt(type) ? Serializer.Placeholder(type, path) : null;
        }

        public static Object[] LoadAll(string folder)
        {
            string dir = Path.Combine(Root, folder);
            if (!Directory.Exists(dir)) return new Object[0];
            return Directory.GetFiles(dir, "*.*", SearchOption.AllDirectories)
                .Where(f => f.EndsWith(".json") || f.EndsWith(".xml") || f.EndsWith(".txt"))
                .OrderBy(f => Path.GetFileNameWithoutExtension(f), StringComparer.Ordinal)
                .Select(f => Load(Path.GetRelativePath(Root, f).Replace('\\', '/').Substring(0, Path.GetRelativePath(Root, f).Length - Path.GetExtension(f).Length)))
                .ToArray();
        }

        /// <summary>
        /// Does nothing and returns void here, while Unity unloads assets no longer referenced and
        /// returns an AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    internal static class Serializer
    {
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static bool IsEngine(Type t) => t.Assembly == typeof(Object).Assembly;
        internal static bool IsArt(Type t) => t == typeof(Texture2D) || t == typeof(Texture) || t == typeof(AudioClip) || t == typeof(Font) || t == typeof(Material);
        static bool IsSerializableClass(Type t) =>
            t.IsClass && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !IsEngine(t);
        static bool IsSerializableType(Type t) =>
            t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || (t.IsValueType && IsEngine(t)) ||
            (t.IsArray && IsSerializableType(t.GetElementType())) || IsSerializableClass(t);

        // Scripts keep their serialized fields (public or [SerializeField]); engine components all theirs.
        internal static FieldInfo[] Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out FieldInfo[] cached)) return cached;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (IsEngine(t) || (!f.IsInitOnly && (f.Attributes & FieldAttributes.NotSerialized) == 0 && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && IsSerializableType(f.FieldType)))
                        list.Add(f);
            return fieldCache[type] = list.ToArray();
        }

        internal static void ApplyDefaults(object target, int depth = 0)
        {
            if (depth > 7 || IsEngine(target.GetType())) return;
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                Type t = f.FieldType;
                object v = f.GetValue(target);
                if (v == null)
                {
                    if (t == typeof(string)) f.SetValue(target, "");
                    else if (t.IsArray) f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
                    else if (IsSerializableClass(t)) f.SetValue(target, v = Activator.CreateInstance(t, true));
                }
                if (v != null && IsSerializableClass(t)) ApplyDefaults(v, depth + 1);
            }
        }

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(source, null, map);
            foreach (var pair in map.ToArray())
                if (pair.Key is Component c && !(c is Transform))
                    foreach (FieldInfo f in Fields(c.GetType())) f.SetValue(pair.Value, CloneValue(f.GetValue(c), map));
            copy.name = source.name + "(Clone)";
            if (position.HasValue) copy.transform.localPosition = position.Value;
            if (rotation.HasValue) copy.transform.localRotation = rotation.Value;
            Engine.Awaken(copy);
            return original is Component oc ? (Object)map[oc] : copy;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            var g = new GameObject(source.name) { tag = source.tag };
            g.SetActiveSilently(source.activeSelf);
            map[source] = g;
            map[source.transform] = g.transform;
            Transform s = source.transform, d = g.transform;
            d.localPosition = parent == null ? s.position : s.localPosition;
            d.localRotation = parent == null ? s.rotation : s.localRotation;
            d.localScale = s.localScale;
            d.SetParentKeepLocal(parent);
            foreach (Component c in source.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                g.Attach(n);
                map[c] = n;
            }
            foreach (Transform child in s.children) CopyTree(child.gameObject, d, map);
            return g;
        }

        static object CloneValue(object v, Dictionary<object, object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
            if (v is Array a)
            {
                Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CloneValue(a.GetValue(i), map), i);
                return n;
            }
            if (v != null && IsSerializableClass(v.GetType()))
            {
                object n = Activator.CreateInstance(v.GetType(), true);
                foreach (FieldInfo f in Fields(v.GetType())) f.SetValue(n, CloneValue(f.GetValue(v), map));
                return n;
            }
            return v;
        }

        internal static Object Placeholder(Type type, string name)
        {
            string[] parts = name.Split(' ');
            Object art = type == typeof(AudioClip) ? new AudioClip() : type == typeof(Font) ? new Font() : type == typeof(Material) ? (Object)new Material() : new Texture2D(100, 100);
            art.name = parts[0];
            if (art is Texture2D tex && parts.Length > 1 && parts[1].Split('x') is string[] wh && wh.Length == 2)
            {
                tex.width = int.Parse(wh[0]);
                tex.height = int.Parse(wh[1]);
            }
            return art;
        }

        // A prefab file holds one GameObject (see the README); fields are set once the tree exists,
        // so a field may name any object inside the same prefab.
        internal static GameObject LoadPrefab(string json)
        {
            using JsonDocument doc = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip });
            var fields = new List<(Component, JsonElement)>();
            GameObject root = Build(doc.RootElement, null, fields);
            foreach (var (c, e) in fields)
            {
                Fill(c, e, root);
                ApplyDefaults(c);
            }
            return root;
        }

        static GameObject Build(JsonElement e, Transform parent, List<(Component, JsonElement)> fields)
        {
            var g = new GameObject(e.GetProperty("name").GetString(), true);
            if (e.TryGetProperty("tag", out JsonElement tag)) g.tag = tag.GetString();
            if (e.TryGetProperty("active", out JsonElement active)) g.SetActiveSilently(active.GetBoolean());
            if (e.TryGetProperty("position", out JsonElement p)) g.transform.localPosition = Vec(p);
            if (e.TryGetProperty("rotation", out JsonElement r)) g.transform.localRotation = Quaternion.Euler(Vec(r));
            if (e.TryGetProperty("scale", out JsonElement s)) g.transform.localScale = Vec(s);
            g.transform.SetParentKeepLocal(parent);
            if (e.TryGetProperty("components", out JsonElement comps))
                foreach (JsonElement ce in comps.EnumerateArray())
                {
                    var c = (Component)Activator.CreateInstance(Engine.FindType(ce.GetProperty("type").GetString()), true);
                    g.Attach(c);
                    fields.Add((c, ce));
                }
            if (e.TryGetProperty("children", out JsonElement children))
                foreach (JsonElement ch in children.EnumerateArray()) Build(ch, g.transform, fields);
            return g;
        }

        static Vector3 Vec(JsonElement e) => new Vector3(e[0].GetSingle(), e[1].GetSingle(), e[2].GetSingle());

        static void Fill(object target, JsonElement e, GameObject root)
        {
            foreach (JsonProperty p in e.EnumerateObject())
            {
                if (p.Name == "type") continue;
                FieldInfo f = null;
                for (Type t = target.GetType(); f == null && t != null; t = t.BaseType)
                    f = t.GetField(p.Name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f == null) throw new ArgumentException(target.GetType().Name + " has no field " + p.Name);
                f.SetValue(target, Convert(p.Value, f.FieldType, root));
            }
        }

        static object Convert(JsonElement v, Type t, GameObject root)
        {
            if (v.ValueKind == JsonValueKind.Null) return null;
            if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
            if (t == typeof(int)) return v.GetInt32();
            if (t == typeof(float)) return v.GetSingle();
            if (t == typeof(bool)) return v.GetBoolean();
            if (t.IsEnum) return v.ValueKind == JsonValueKind.Number ? Enum.ToObject(t, v.GetInt32()) : Enum.Parse(t, v.GetString());
            if (t == typeof(Vector3)) return Vec(v);
            if (t.IsArray)
            {
                Array a = Array.CreateInstance(t.GetElementType(), v.GetArrayLength());
                int i = 0;
                foreach (JsonElement item in v.EnumerateArray()) a.SetValue(Convert(item, t.GetElementType(), root), i++);
                return a;
            }
            if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
            {
                string path = v.GetString();
                GameObject g = root.transform.FindChild(path)?.gameObject ?? (Resources.Load(path) as GameObject);
                if (g == null) throw new ArgumentException("no object or prefab " + path);
                return t == typeof(GameObject) ? g : g.GetComponent(t);
            }
            if (IsArt(t)) return Placeholder(t, v.GetString());
            if (t == typeof(TextAsset)) return Resources.Load(v.GetString()) as TextAsset;
            if (IsSerializableClass(t))
            {
                object o = Activator.CreateInstance(t, true);
                Fill(o, v, root);
                return o;
            }
            throw new ArgumentException("can't read a " + t.Name + " from a prefab");
        }
    }
}
