// Stand-in for Unity's player and the scene files: builds each scene's objects with their inspector
// values, runs frames, and lets a user press buttons by typing (see README.md for the commands).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace UnityPlayer
{
    public static class Player
    {
        public static int Main(string[] args)
        {
            string build = args.Length > 0 ? args[0] : string.Empty;
            if (!Builds.All.ContainsKey(build))
            {
                Console.Error.WriteLine("usage: Game <" + string.Join("|", Builds.All.Keys) + ">");
                return 2;
            }
            PlayerPrefs.path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-playerprefs");
            Launch(build);
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                Console.WriteLine("> " + line);
                Type(line);
            }
            Engine.Quit();
            return 0;
        }

        /// <summary>Starts the build as a fresh launch of the app: no object or singleton is left from before.</summary>
        public static void Launch(string build)
        {
            Engine.Reset();
            // Only static fields named _Instance that are not readonly are cleared here, so every
            // other static field keeps its value into the next launch, unlike a real start of a
            // Unity app, where each static begins anew.
            foreach (var type in typeof(Player).Assembly.GetTypes())
            {
                FieldInfo instance = type.GetField("_Instance", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                if (instance != null && !instance.IsInitOnly)
                {
                    instance.SetValue(null, null);
                }
            }
            Builds.Scene[] scenes = Builds.All[build];
            Engine.SceneCount = scenes.Length;
            Engine.BuildScene = index => Build(scenes[index]);
            Engine.LoadScene(0);
            Engine.Run();
        }

        /// <summary>Carries out one typed line, then runs frames until nothing is due.</summary>
        public static void Type(string line)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                if (words.Length == 0)
                {
                    return;
                }
                if (words[0] == "show")
                {
                    Show();
                }
                else if (words[0] == "set" && words.Length >= 3 && words[1].Contains('.'))
                {
                    string[] target = words[1].Split('.');
                    Set(Find(target[0], true), target[1], string.Join(" ", words.Skip(2)));
                }
                else if (words.Length >= 2)
                {
                    Press(Find(words[0], false), words[1], words.Skip(2).ToArray());
                }
                else
                {
                    Console.WriteLine("Commands: <Component> <method> [args] | set <Component>.<field> <value> | show | quit");
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: " + (e.InnerException ?? e).Message);
            }
            Engine.Run();
        }

        /// <summary>
        /// A component of the loaded scene; the managers kept across scenes have no buttons, so only
        /// their inspector values can be set.
        /// </summary>
        static Component Find(string name, bool withKept)
        {
            Component component = Engine.Objects.Where(o => o.activeInHierarchy && (withKept || !o.root.dontDestroyOnLoad))
                .SelectMany(o => o.components).FirstOrDefault(c => c.GetType().Name == name);
            if (component == null)
            {
                throw new ArgumentException("no " + name + (withKept ? "" : " with buttons") + " in the loaded scene");
            }
            return component;
        }

        /// <summary>Calls a public method of the component, as the button wired to it would.</summary>
        static void Press(Component component, string name, string[] args)
        {
            MethodInfo method = component.GetType().GetMethods().FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
            if (method == null)
            {
                throw new ArgumentException(component.GetType().Name + " has no method " + name + " taking " + args.Length + " arguments");
            }
            method.Invoke(component, method.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray());
        }

        /// <summary>Types into an InputField, picks in a Dropdown, or sets a plain inspector value.</summary>
        static void Set(Component component, string name, string value)
        {
            FieldInfo field = component.GetType().GetField(name);
            if (field == null)
            {
                throw new ArgumentException(component.GetType().Name + " has no field " + name);
            }
            object current = field.GetValue(component);
            if (current is InputField input)
            {
                input.text = value;
            }
            else if (current is Dropdown dropdown)
            {
                dropdown.value = int.Parse(value, CultureInfo.InvariantCulture);
            }
            else
            {
                field.SetValue(component, Convert(value, field.FieldType));
            }
        }

        static object Convert(string value, System.Type type)
        {
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        /// <summary>Prints each active object that shows something: text, button, toggle, field, image, animator state.</summary>
        public static void Show()
        {
            foreach (var root in Engine.Objects.Where(o => o.transform.parent == null).ToList())
            {
                Show(root, 0);
            }
        }

        static void Show(GameObject gameObject, int depth)
        {
            if (!gameObject.activeInHierarchy)
            {
                return;
            }
            var parts = new List<string>();
            foreach (var component in gameObject.components)
            {
                switch (component)
                {
                    case Text text:
                        parts.Add("\"" + text.text.Replace("\n", "\\n") + "\"");
                        break;
                    case Button button:
                        parts.Add(button.interactable ? "[button]" : "[button, disabled]");
                        break;
                    case Toggle toggle:
                        parts.Add(toggle.isOn ? "[toggle on]" : "[toggle off]");
                        break;
                    case InputField input:
                        parts.Add("[input \"" + input.text + "\"]");
                        break;
                    case Dropdown dropdown:
                        parts.Add("[dropdown " + dropdown.value + "]");
                        break;
                    case Image image:
                        parts.Add(image.sprite == null ? "[image]" : "[image " + image.sprite.name + "]");
                        break;
                    case Animator animator:
                        parts.AddRange(animator.bools.Where(b => b.Value).Select(b => "[" + b.Key + "]"));
                        break;
                }
            }
            if (parts.Count > 0)
            {
                Console.WriteLine(new string(' ', depth * 2) + gameObject.name + " " + string.Join(" ", parts));
            }
            foreach (var child in gameObject.transform.children.ToList())
            {
                Show(child.gameObject, depth + 1);
            }
        }

        /// <summary>
        /// Builds one scene: each listed component on its own object; each null public field filled as
        /// the inspector would (a component of the scene, else a new child named after the field);
        /// then the scene's own inspector values.
        /// </summary>
        static void Build(Builds.Scene scene)
        {
            var components = scene.Components.Select(type => new GameObject(type.Name).AddComponent(type)).ToList();
            var candidates = components.Concat(Engine.Objects.Where(o => o.dontDestroyOnLoad).SelectMany(o => o.components))
                .Where(c => !(c is Transform)).ToList();
            foreach (var component in components)
            {
                foreach (var field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    System.Type type = field.FieldType;
                    if (field.GetValue(component) != null || !(type == typeof(GameObject) || type.IsSubclassOf(typeof(Component))))
                    {
                        continue;
                    }
                    object value = candidates.FirstOrDefault(c => type.IsInstanceOfType(c));
                    if (value == null)
                    {
                        // A public field left unassigned gets a new child object, or a new
                        // component on one, so it is never null; in Unity, a reference not set in
                        // the inspector stays null and nothing is created for it.
                        var child = new GameObject(field.Name);
                        child.transform.SetParent(component.transform);
                        if (type == typeof(GameObject))
                        {
                            // A panel or a button: an object with a background image.
                            child.AddComponent<Image>();
                            value = child;
                        }
                        else
                        {
                            value = typeof(Transform).IsAssignableFrom(type) ? child.transform : child.AddComponent(type);
                        }
                    }
                    field.SetValue(component, value);
                }
            }
            scene.Values?.Invoke(new Builds.Objects(components));
        }
    }
}
