// Stand-in for the Unity engine's Resources folder and prefabs: files under Resources/ beside the
// program, with prefabs written in the plain text format that the README describes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static readonly string[] extensions = { ".prefab", ".xml", ".txt", ".json", ".png", ".wav", ".physicsMaterial2D" };

        /// <summary>
        /// The file Resources/&lt;path&gt;.&lt;ext&gt; beside the program, or null. One path gives one
        /// asset object.
        /// </summary>
        public static Object Load(string path)
        {
            if (assets.TryGetValue(path, out Object asset)) return asset;
            string baseName = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string file = extensions.Select(e => baseName + e).FirstOrDefault(File.Exists);
            if (file == null) return null;
            string name = Path.GetFileName(path);
            string text = File.ReadAllText(file);
            switch (Path.GetExtension(file))
            {
                case ".prefab":
                    asset = new GameObject(name, true) { prefab = Prefab.Parse(text) };
                    break;
                case ".png":
                    // Sprites and clips here carry only a name, with no pixels or samples, unlike
                    // Unity's assets, which hold the imported image and audio data.
                    asset = new Sprite { name = name };
                    break;
                case ".wav":
                    asset = new AudioClip { name = name };
                    break;
                case ".physicsMaterial2D":
                    asset = new PhysicsMaterial2D { name = name, bounciness = text.Trim() == "" ? 0 : float.Parse(text, CultureInfo.InvariantCulture) };
                    break;
                default:
                    asset = new TextAsset(text) { name = name };
                    break;
            }
            assets[path] = asset;
            return asset;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }
    }

    /// <summary>
    /// Prefab text: one object a line, two spaces of indent per level,
    /// "Name[: Type Type ... field=value ...]"; a leading '!' makes the object inactive.
    /// </summary>
    internal static class Prefab
    {
        internal static bool building;
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        internal class Node
        {
            public string name;
            public bool active = true;
            public List<string> types = new List<string>();
            public List<(string field, string value)> fields = new List<(string, string)>();
            public List<Node> children = new List<Node>();
        }

        internal static Node Parse(string text)
        {
            List<Node> stack = new List<Node>();
            Node root = null;
            foreach (string raw in text.Split('\n'))
            {
                string line = raw.TrimEnd('\r');
                if (line.Trim() == "" || line.TrimStart().StartsWith("#")) continue;
                int depth = (line.Length - line.TrimStart(' ').Length) / 2;
                line = line.Trim();
                Node node = new Node();
                if (line.StartsWith("!"))
                {
                    node.active = false;
                    line = line.Substring(1);
                }
                int colon = line.IndexOf(':');
                node.name = (colon < 0 ? line : line.Substring(0, colon)).Trim();
                if (colon >= 0)
                {
                    foreach (Match m in Regex.Matches(line.Substring(colon + 1), "\\S+=\"[^\"]*\"|\\S+"))
                    {
                        int eq = m.Value.IndexOf('=');
                        if (eq < 0) node.types.Add(m.Value);
                        else node.fields.Add((m.Value.Substring(0, eq), m.Value.Substring(eq + 1)));
                    }
                }
                if (depth == 0) root = node;
                else stack[depth - 1].children.Add(node);
                if (stack.Count > depth) stack.RemoveRange(depth, stack.Count - depth);
                stack.Add(node);
            }
            return root;
        }

        /// <summary>
        /// Builds the whole tree and sets every field before any Awake runs.
        /// </summary>
        internal static GameObject Build(Node rootNode, string rootName)
        {
            Dictionary<Node, GameObject> built = new Dictionary<Node, GameObject>();
            bool wasBuilding = building;
            building = true;
            GameObject root;
            try
            {
                root = Create(rootNode, null, built);
                root.name = rootName;
                foreach (KeyValuePair<Node, GameObject> pair in built)
                {
                    foreach ((string field, string value) in pair.Key.fields) SetField(pair.Value, root, field, value);
                }
            }
            finally
            {
                building = wasBuilding;
            }
            root.AwakeTree();
            return root;
        }

        static GameObject Create(Node node, Transform parent, Dictionary<Node, GameObject> built)
        {
            GameObject go = new GameObject(node.name);
            if (parent != null) go.transform.SetParent(parent);
            go.SetActive(node.active);
            foreach (string typeName in node.types) go.AddComponent(FindType(typeName));
            built[node] = go;
            foreach (Node child in node.children) Create(child, go.transform, built);
            return go;
        }

        static Type FindType(string name)
        {
            if (types.TryGetValue(name, out Type type)) return type;
            type = AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(a => a.GetTypes())
                .FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
            if (type == null) throw new ArgumentException("Prefab: unknown component type " + name);
            types[name] = type;
            return type;
        }

        static void SetField(GameObject go, GameObject root, string fieldName, string value)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public;
            foreach (Component c in go.components)
            {
                FieldInfo field = c.GetType().GetField(fieldName, flags);
                PropertyInfo property = field == null ? c.GetType().GetProperty(fieldName, flags) : null;
                if (field == null && (property == null || !property.CanWrite)) continue;
                Type type = field != null ? field.FieldType : property.PropertyType;
                object converted = Convert(type, value, root);
                if (field != null) field.SetValue(c, converted);
                else property.SetValue(c, converted);
                return;
            }
            throw new ArgumentException("Prefab: no component of " + go.name + " has a field " + fieldName);
        }

        static object Convert(Type type, string value, GameObject root)
        {
            if (type.IsArray)
            {
                string[] parts = value.Split(',');
                Array array = Array.CreateInstance(type.GetElementType(), parts.Length);
                for (int i = 0; i < parts.Length; i++) array.SetValue(Convert(type.GetElementType(), parts[i], root), i);
                return array;
            }
            string plain = value.Trim('"');
            if (type == typeof(string)) return plain;
            if (type == typeof(bool)) return bool.Parse(plain);
            if (type.IsEnum) return Enum.Parse(type, plain);
            if (type.IsPrimitive) return System.Convert.ChangeType(plain, type, CultureInfo.InvariantCulture);
            if (plain.StartsWith("@")) return Resources.Load(plain.Substring(1));
            Transform target = plain == "" || plain == "." ? root.transform : root.transform.Find(plain);
            if (target == null) throw new ArgumentException("Prefab: no object at path " + plain);
            if (type == typeof(GameObject)) return target.gameObject;
            return target.gameObject.GetComponent(type);
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; private set; }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }
}
