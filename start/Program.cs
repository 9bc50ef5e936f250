using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The start: does Unity's part for the game. It builds the scene's root objects, runs the frame
/// loop and takes typed commands, one a line (see README.md).
/// </summary>
public class Player
{
    private readonly TextWriter output;
    private readonly List<GameObject> roots = new List<GameObject>();

    public Player(TextWriter output)
    {
        this.output = output;
    }

    public bool IsQuit
    {
        get { return PlayerLoop.QuitRequested; }
    }

    /// <summary>
    /// The scene's root objects: the ad and music players, then Game, which brings its managers
    /// and panels. The first frame runs the Starts.
    /// </summary>
    public void Boot()
    {
        roots.Add(new GameObject("AdsManager", typeof(AdsManager)));
        roots.Add(new GameObject("MusicManager", typeof(MusicManager)));
        roots.Add(new GameObject("Game", typeof(Game)));
        PlayerLoop.RunFrame();
    }

    /// <summary>
    /// Runs one typed command; false when it failed.
    /// </summary>
    public bool Run(string line)
    {
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return true;
        }
        string rest = words.Length > 1 ? words[1].Trim() : "";
        string[] args = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words[0])
            {
                case "press": Press(args); break;
                case "cell": Cell(args[0], int.Parse(args[1]), int.Parse(args[2]), args.Length > 3 ? args[3] : "button"); break;
                case "click": Click(args[0]); break;
                case "type": Type(args[0], rest.Substring(args[0].Length).Trim()); break;
                case "toggle": Find(args[0]).GetComponent<Toggle>().isOn = bool.Parse(args[1]); break;
                case "slider": Find(args[0]).GetComponent<Slider>().value = float.Parse(args[1], CultureInfo.InvariantCulture); break;
                case "frames": Frames(int.Parse(args[0])); break;
                case "wait": Wait(float.Parse(args[0], CultureInfo.InvariantCulture)); break;
                case "show": output.Write(Screen()); break;
                case "quit": Application.Quit(); break;
                default: output.WriteLine("? press Panel.Method [args] | cell Panel row type [button] | click path | type path text | toggle path true|false | slider path value | frames N | wait seconds | show | quit"); return false;
            }
            return true;
        }
        catch (Exception e)
        {
            output.WriteLine("! " + (e is TargetInvocationException ? e.InnerException : e));
            return false;
        }
    }

    /// <summary>
    /// Calls a panel's public handler, as a button wired to it in the scene would.
    /// </summary>
    private void Press(string[] args)
    {
        string[] names = args[0].Split('.');
        Component target = FindComponent(names[0]);
        foreach (MethodInfo method in target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
        {
            ParameterInfo[] parameters = method.GetParameters();
            if (method.Name == names[1] && parameters.Length == args.Length - 1)
            {
                object[] values = new object[parameters.Length];
                for (int i = 0; i < parameters.Length; i++)
                {
                    Type type = parameters[i].ParameterType;
                    values[i] = type.IsEnum ? Enum.Parse(type, args[i + 1]) : Convert.ChangeType(args[i + 1], type, CultureInfo.InvariantCulture);
                }
                method.Invoke(target, values);
                PlayerLoop.RunFrame();
                return;
            }
        }
        throw new MissingMethodException(args[0]);
    }

    /// <summary>
    /// Taps a button of a list's shown row: "Panel" or "Panel/path/to/list", row from 0; the
    /// button (a child of the row) becomes the selected object, and the row hands on the type.
    /// </summary>
    private void Cell(string listPath, int row, int type, string button)
    {
        int slash = listPath.IndexOf('/');
        Component panel = FindComponent(slash < 0 ? listPath : listPath.Substring(0, slash));
        Transform node = slash < 0 ? panel.transform : panel.transform.Find(listPath.Substring(slash + 1));
        ScroViewList list = node.GetComponentsInChildren<ScroViewList>()[0];
        List<ScroViewCell> cells = new List<ScroViewCell>();
        list.GetCellList(cells);
        cells.RemoveAll(c => !c.IsUse);
        cells.Sort((a, b) => b.GetComponent<RectTransform>().anchoredPosition.y.CompareTo(a.GetComponent<RectTransform>().anchoredPosition.y));
        EventSystem.current.SetSelectedGameObject(cells[row].transform.Find(button).gameObject);
        cells[row].OnClick(type);
        PlayerLoop.RunFrame();
    }

    /// <summary>
    /// Taps a Button: it becomes the selected object, then its onClick runs.
    /// </summary>
    private void Click(string path)
    {
        GameObject target = Find(path);
        EventSystem.current.SetSelectedGameObject(target);
        target.GetComponent<Button>().onClick.Invoke();
        PlayerLoop.RunFrame();
    }

    private void Type(string path, string text)
    {
        InputField field = Find(path).GetComponent<InputField>();
        field.text = text;
        field.onEndEdit.Invoke(text);
    }

    public void Frames(int count)
    {
        for (int i = 0; i < count && !IsQuit; i++)
        {
            PlayerLoop.RunFrame();
        }
    }

    /// <summary>
    /// Lets real time pass, one frame each 1/60 s, for ads and web requests.
    /// </summary>
    public void Wait(float seconds)
    {
        float end = Time.realtimeSinceStartup + seconds;
        while (Time.realtimeSinceStartup < end && !IsQuit)
        {
            PlayerLoop.RunFrame();
            Thread.Sleep(16);
        }
    }

    /// <summary>
    /// The texts of the shown objects in hierarchy order: "path: text", a button as "[path]" with
    /// its label, a field as "path <text>", a toggle as "path (on)", a shown empty node as "(path)".
    /// </summary>
    public string Screen()
    {
        StringBuilder sb = new StringBuilder();
        foreach (GameObject root in roots)
        {
            Print(root.transform, "", sb);
        }
        return sb.ToString();
    }

    private void Print(Transform node, string path, StringBuilder sb)
    {
        if (!node.gameObject.activeSelf)
        {
            return;
        }
        if (node.childCount == 0 && node.GetComponents<Component>().Length == 1)
        {
            sb.AppendLine("(" + path + ")");
        }
        if (node.TryGetComponent(out Button button))
        {
            sb.AppendLine("[" + path + "]");
        }
        if (node.TryGetComponent(out InputField field))
        {
            sb.AppendLine(path + " <" + field.text + ">");
        }
        if (node.TryGetComponent(out Toggle toggle))
        {
            sb.AppendLine(path + (toggle.isOn ? " (on)" : " (off)"));
        }
        if (node.TryGetComponent(out Text text) && !string.IsNullOrEmpty(text.text) && field == null)
        {
            sb.AppendLine(path + ": " + text.text);
        }
        for (int i = 0; i < node.childCount; i++)
        {
            Transform child = node.GetChild(i);
            Print(child, path == "" ? child.name : path + "/" + child.name, sb);
        }
    }

    /// <summary>
    /// A panel or scene part by its class name, e.g. FuncUI or PopBox.
    /// </summary>
    private Component FindComponent(string typeName)
    {
        foreach (GameObject root in roots)
        {
            foreach (MonoBehaviour b in root.GetComponentsInChildren<MonoBehaviour>(true))
            {
                if (b.GetType().Name == typeName)
                {
                    return b;
                }
            }
        }
        throw new ArgumentException("no " + typeName);
    }

    /// <summary>
    /// An object by its path as the screen prints it, from below Game (or from a root's name).
    /// </summary>
    private GameObject Find(string path)
    {
        foreach (GameObject root in roots)
        {
            if (path.StartsWith(root.name + "/"))
            {
                return root.transform.Find(path.Substring(root.name.Length + 1)).gameObject;
            }
        }
        return roots[2].transform.Find(path).gameObject;
    }
}

public static class Program
{
    public static int Main()
    {
        Player player = new Player(Console.Out);
        player.Boot();
        string line;
        while (!player.IsQuit && (line = Console.ReadLine()) != null)
        {
            player.Run(line);
        }
        return 0;
    }
}
