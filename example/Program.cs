using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The host: what Unity does for the game. It builds the scenes and prefabs, loads "MainMenu", then
/// takes one command a line from standard input, as a player's clicks, until the input ends.
/// </summary>
public static class Program
{
    const BindingFlags any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene("MainMenu");
        Engine.Run(0);
        Console.WriteLine("Commands: open <Prefab> | <Object>.<Method> [arg] | <Object or Class>.<field> = <value> | scene <name> | wait <seconds> | show");
        Console.WriteLine("Prefabs: " + string.Join(", ", Scenes.prefabs.Keys));
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line == "" || line.StartsWith("#"))
            {
                continue;
            }
            Console.WriteLine("> " + line);
            try
            {
                Execute(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: " + (e.InnerException ?? e).Message);
            }
        }
    }

    /// <summary>Runs one command; every command but wait and show is followed by one frame, as a click is.</summary>
    public static void Execute(string line)
    {
        string[] words = line.Split(' ', 2);
        string rest = words.Length > 1 ? words[1].Trim() : null;
        switch (words[0])
        {
            case "open":
                UnityEngine.Object.Instantiate(Scenes.prefabs[rest]);
                break;
            case "scene":
                SceneManager.LoadScene(rest);
                break;
            case "wait":
                Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture));
                return;
            case "show":
                foreach (var root in Engine.Roots())
                {
                    Show(root.transform, 0);
                }
                return;
            default:
                int equals = line.IndexOf('=');
                if (equals > 0)
                {
                    Set(line.Substring(0, equals).Trim(), line.Substring(equals + 1).Trim());
                }
                else
                {
                    Call(words[0], rest);
                }
                break;
        }
        Engine.Run(0);
    }

    /// <summary>A method of a component of the named live object, or else of the named class.</summary>
    static void Call(string target, string arg)
    {
        var (on, near, type, member) = Resolve(target);
        MethodInfo method = type.GetMethod(member, any) ?? throw new ArgumentException("no method " + target);
        ParameterInfo[] parameters = method.GetParameters();
        object result = method.Invoke(on, parameters.Length == 0 ? null : new[] { Value(arg, parameters[0].ParameterType, near) });
        if (method.ReturnType != typeof(void))
        {
            Console.WriteLine(result);
        }
    }

    static void Set(string target, string text)
    {
        var (on, near, type, member) = Resolve(target);
        FieldInfo field = type.GetField(member, any);
        if (field != null)
        {
            field.SetValue(on, Value(text, field.FieldType, near));
        }
        else
        {
            PropertyInfo property = type.GetProperty(member, any) ?? throw new ArgumentException("no field " + target);
            property.SetValue(on, Value(text, property.PropertyType, near));
        }
    }

    /// <summary>Owner.member: the component of a live object named Owner that has the member, or the class Owner (its live instance for an instance member).</summary>
    static (object on, GameObject near, Type type, string member) Resolve(string target)
    {
        int dot = target.LastIndexOf('.');
        string owner = target.Substring(0, dot), member = target.Substring(dot + 1);
        GameObject named = GameObject.Find(owner);
        Component component = named?.GetComponents<Component>().FirstOrDefault(c => c.GetType().GetMember(member, any).Length > 0);
        if (component != null)
        {
            return (component, named, component.GetType(), member);
        }
        Type type = typeof(CoreGame).Assembly.GetType(owner) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + owner) ?? throw new ArgumentException("nothing named " + owner);
        bool isStatic = type.GetMember(member, any).All(m => m is FieldInfo f ? f.IsStatic : m is MethodInfo mi ? mi.IsStatic : m is PropertyInfo p && p.GetMethod.IsStatic);
        return (isStatic ? null : UnityEngine.Object.FindObjectOfType(type), named, type, member);
    }

    /// <summary>An argument from its text: a GameObject or component by its object's name (in the same menu first), else a number, flag, enum or text.</summary>
    static object Value(string text, Type type, GameObject near)
    {
        if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
        {
            GameObject found = near?.transform.root.gameObject.GetComponentsInChildren<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == text) ?? GameObject.Find(text);
            return type == typeof(GameObject) ? found : found?.GetComponents<Component>().FirstOrDefault(type.IsInstanceOfType);
        }
        if (type.IsEnum)
        {
            return Enum.Parse(type, text);
        }
        return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    static void Show(Transform t, int depth)
    {
        var label = t.GetComponent<UILabel>();
        var sprite = t.GetComponent<UISprite>();
        Console.WriteLine(new string(' ', depth * 2) + t.gameObject.name + (label != null ? " \"" + label.text + "\"" : "") + (sprite != null && sprite.spriteName != "" ? " [" + sprite.spriteName + "]" : ""));
        for (int i = 0; i < t.childCount; i++)
        {
            if (t.GetChild(i).gameObject.activeSelf)
            {
                Show(t.GetChild(i), depth + 1);
            }
        }
    }
}
