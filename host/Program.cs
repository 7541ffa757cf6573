// The example host: plays Unity's part. It sets the engine stand-in's platform, loads the main scene
// and plays a script of commands (a file, or standard input), one a line.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Static flags set by the command-line switches are all in place before the data folder is made
/// and the scene loads, so the loaded scene sees them.
/// </summary>
public static class HostProgram
{
    public static int Main(string[] args)
    {
        string script = null;
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                // The switches --data and --account take the next argument as their value; if such
                // a switch is the last argument, the index runs past the array and Main throws
                // before anything loads.
                case "--data": Player.PersistentDataPath = args[++i]; break;
                case "--online": Player.InternetReachable = true; break;
                case "--account": Facebook.Unity.FB.AccountFile = args[++i]; break;
                case "--ads": AdsManagerController.VideoReady = AdsManagerController.PopupReady = true; break;
                // Any word that is not a switch becomes the script path, and a later one replaces
                // an earlier one.
                default: script = args[i]; break;
            }
        }
        // CreateDirectory does nothing when the folder already exists, so repeated runs against
        // the same data folder are fine.
        Directory.CreateDirectory(Player.PersistentDataPath);
        MainScene.Load();
        TextReader reader = script == null ? Console.In : new StreamReader(script);
        string line;
        // QuitRequested is checked before each read, so no further line is read once a command has
        // asked to quit; otherwise the loop ends at end of input.
        while (!Player.QuitRequested && (line = reader.ReadLine()) != null)
        {
            // A null separator splits on any whitespace and RemoveEmptyEntries drops runs of it;
            // blank lines and lines whose first word starts with # are skipped without being
            // echoed.
            string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
                continue;
            Console.WriteLine("> " + line.Trim());
            // A failing command only prints an error and the script goes on; methods run through
            // reflection throw TargetInvocationException, so its inner exception's message is the
            // one shown.
            try
            {
                Run(words);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
        }
        // Quits at the end when no command did, so Quit runs exactly once either way.
        if (!Player.QuitRequested)
            Player.Quit();
        return 0;
    }

    /// <summary>
    /// w[0] is the command and the rest its arguments; a missing argument throws
    /// IndexOutOfRangeException, which Main reports; touch, key and call then advance one frame so
    /// their effect is applied before the next line.
    /// </summary>
    static void Run(string[] w)
    {
        switch (w[0])
        {
            case "wait": Player.Run(float.Parse(w[1])); break;
            case "touch":
                // Arguments are finger id, x, y and the phase name, matched case-insensitively,
                // e.g. "touch 0 100 200 began".
                Player.Touch(int.Parse(w[1]), float.Parse(w[2]), float.Parse(w[3]), (TouchPhase)Enum.Parse(typeof(TouchPhase), w[4], true));
                Player.Frame(1);
                break;
            case "key": Player.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); Player.Frame(1); break;
            case "pause": Player.Pause(true); break;
            case "resume": Player.Pause(false); break;
            case "quit": Player.Quit(); break;
            case "call": Call(w[1], w.Skip(2).ToArray()); Player.Frame(1); break;
            case "show": Console.WriteLine(w[1] + " = " + Format(Show(w[1]))); break;
            default: Console.WriteLine("unknown command: " + w[0]); break;
        }
    }

    /// <summary>
    /// The name must be the full name with namespace; assemblies are searched in the order the
    /// domain lists them and the first match wins.
    /// </summary>
    static Type FindType(string name)
    {
        return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null)
            ?? throw new ArgumentException("no type " + name);
    }

    /// <summary>The scene's object of that type, or the type's own static instance (Current, Instance, _this).</summary>
    static object Target(Type type)
    {
        if (typeof(UnityEngine.Object).IsAssignableFrom(type))
            return UnityEngine.Object.FindObjectOfType(type);
        // The first name that exists as a public static property or field decides the result, even
        // when its value is null; a type with none of them gives null.
        foreach (string name in new[] { "Current", "Instance", "_this", "instance" })
        {
            MemberInfo m = type.GetMember(name, BindingFlags.Public | BindingFlags.Static).FirstOrDefault();
            if (m is PropertyInfo p) return p.GetValue(null);
            if (m is FieldInfo f) return f.GetValue(null);
        }
        return null;
    }

    /// <summary>
    /// Presses a button or debug option: a public method of one of the game's own types. Granting a
    /// purchase is the store's answer to a payment, never a press.
    /// </summary>
    static void Call(string what, string[] args)
    {
        // The text after the last dot is the method name and everything before it the full type
        // name; a name with no dot makes Substring throw.
        int dot = what.LastIndexOf('.');
        // Only the assembly holding MainScene is searched here, unlike FindType, which searches
        // every loaded assembly.
        Type type = typeof(MainScene).Assembly.GetType(what.Substring(0, dot)) ?? throw new ArgumentException("no game type " + what.Substring(0, dot));
        // Takes the first public method of that name with at least as many parameters as words
        // given, in reflection order, leaving out BuyIAPProduct by name; First throws when none
        // matches.
        MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance)
            .First(m => m.Name == what.Substring(dot + 1) && m.Name != nameof(HudController.BuyIAPProduct) && m.GetParameters().Length >= args.Length);
        ParameterInfo[] ps = method.GetParameters();
        // Trailing parameters not given take their declared defaults, e.g. words "5" for (int a,
        // int b = 3) give (5, 3); leaving out a parameter that has no default makes Invoke throw.
        object[] values = ps.Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType) : p.DefaultValue).ToArray();
        object result = method.Invoke(method.IsStatic ? null : Target(type), values);
        // A returned IEnumerator is started as a coroutine on the type's scene object so that it
        // actually runs; any other non-void result is printed instead.
        if (result is IEnumerator routine && Target(type) is MonoBehaviour owner)
            owner.StartCoroutine(routine);
        else if (method.ReturnType != typeof(void))
            Console.WriteLine(what + " -> " + Format(result));
    }

    /// <summary>
    /// Converts one script word to a parameter type: "null" gives null for reference types, object
    /// parameters take an int ("42") or a type name whose scene object is passed, and enums match
    /// case-insensitively.
    /// </summary>
    static object Convert(string text, Type type)
    {
        if (text == "null" && !type.IsValueType) return null;
        if (type == typeof(object))
            return int.TryParse(text, out int number) ? number : (object)UnityEngine.Object.FindObjectOfType(FindType(text));
        if (type.IsEnum) return Enum.Parse(type, text, true);
        // The invariant culture makes "0.5" parse the same on every machine locale.
        return System.Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Resolves a dotted path to a value, e.g. "CoinPool._timeShow" finds the scene's CoinPool and
    /// then reads its field, 0.5 by default.
    /// </summary>
    static object Show(string path)
    {
        string[] parts = path.Split('.');
        // The type is the longest leading part that names one, so namespaced types work too.
        int n = Enumerable.Range(1, parts.Length).Last(k => k == 1 || AppDomain.CurrentDomain.GetAssemblies().Any(a => a.GetType(string.Join(".", parts.Take(k))) != null));
        object value = Target(FindType(string.Join(".", parts.Take(n))));
        foreach (string part in parts.Skip(n))
        {
            // A null partway along the path ends the walk with null instead of throwing.
            if (value == null) return null;
            // A numeric part indexes into a list or array, e.g. "AvatarPanel._listAvatar.0".
            if (value is IList list && int.TryParse(part, out int index)) { value = list[index]; continue; }
            Type t = value.GetType();
            const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
            // Public or private, instance or static members are all searched, and the first member
            // with that name is used; a method is called with no arguments.
            MemberInfo m = t.GetMember(part, all).FirstOrDefault() ?? throw new ArgumentException("no member " + part);
            value = m is PropertyInfo p ? p.GetValue(value) : m is FieldInfo f ? f.GetValue(value) : ((MethodInfo)m).Invoke(value, null);
        }
        return value;
    }

    /// <summary>
    /// String is tested before IEnumerable because a string is a sequence of chars; Unity objects
    /// print by name, collections print recursively, other classes as JSON, and structs such as
    /// Vector3 via ToString.
    /// </summary>
    static string Format(object value)
    {
        if (value == null) return "null";
        if (value is string s) return s;
        if (value is UnityEngine.Object o) return o.name;
        if (value is IEnumerable e) return "[" + string.Join(", ", e.Cast<object>().Select(Format)) + "]";
        if (value.GetType().IsClass) return Newtonsoft.Json.JsonConvert.SerializeObject(value);
        return value.ToString();
    }
}
