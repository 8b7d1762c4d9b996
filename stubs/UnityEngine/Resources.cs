// Stand-in for the Unity engine's Resources (not the engine itself). It reads the project's
// Resources/ folder beside the build output. A prefab is plain text, one line an object: its path
// below the root (the root's line is its name), the class names of its components, and optionally
// "@x,y" for its local position. Sprites, textures and materials are missing art: each load gives a
// blank placeholder named after its path.
using System;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly string _root = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (systemTypeInstance == typeof(GameObject))
                return LoadPrefab(Path.Combine(_root, path + ".prefab"));
            if (systemTypeInstance == typeof(TextAsset))
            {
                string file = new[] { ".json", ".txt" }.Select(ext => Path.Combine(_root, path + ext)).FirstOrDefault(File.Exists);
                return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) };
            }
            Object placeholder = (Object)Activator.CreateInstance(systemTypeInstance);
            placeholder.name = path;
            return placeholder;
        }

        /// <summary>
        /// The prefab as a template that is not awake: Object.Instantiate makes the live copy.
        /// </summary>
        private static GameObject LoadPrefab(string file)
        {
            if (!File.Exists(file))
                return null;
            GameObject root = null;
            foreach (string line in File.ReadAllLines(file).Where(l => l.Trim().Length > 0))
            {
                string[] words = line.Trim().Split(' ');
                GameObject go;
                if (root == null)
                    go = root = new GameObject(words[0]);
                else
                {
                    int slash = words[0].LastIndexOf('/');
                    go = new GameObject(words[0].Substring(slash + 1));
                    go.transform.parent = slash < 0 ? root.transform : root.transform.Find(words[0].Substring(0, slash));
                }
                foreach (string word in words.Skip(1))
                {
                    if (word.StartsWith("@"))
                    {
                        float[] xy = word.Substring(1).Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                        go.transform.localPosition = new Vector3(xy[0], xy[1]);
                    }
                    else
                        go.AddComponent(typeof(Component).Assembly.GetTypes().First(t => t.Name == word && typeof(Component).IsAssignableFrom(t)));
                }
            }
            return root;
        }
    }
}
