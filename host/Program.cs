/*
 * Sets up Unity's scenes, then runs a line-based command loop over standard input. Main loads
 * stored prefs when a path follows --prefs, registers the scene builders, opens "map" and hands
 * each input line to Commands.Run. Run trims and echoes the line, splits it with Tokens and
 * dispatches on the first token in Execute. The call and set commands reach game code by
 * reflection: Subject, Target and FindType pick an object's component or a static class, Parse
 * turns text tokens into typed values, and Text formats results. Any exception is printed as an
 * error line and the loop goes on.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Facebook.Unity;
using GoogleMobileAds.Api;
using GooglePlayGames;
using Spine.Unity;
using TheNextFlow.UnityPlugins;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UI.ProceduralImage;

/// <summary>
/// Does Unity's part: builds the scenes, then reads one command a line from standard input and
/// prints what each did (see README.md for the commands).
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        // The path must be the token right after --prefs; a trailing --prefs with nothing after it
        // is ignored.
        int prefs = Array.IndexOf(args, "--prefs");
        if (prefs >= 0 && prefs + 1 < args.Length)
        {
            PlayerPrefs.Load(args[prefs + 1]);
        }
        // The scene builders must be registered before LoadScene can look up "map" by name.
        Scenes.Register();
        Engine.LoadScene("map");
        // One frame runs before the ready line, so the first command meets a scene that has
        // already had a frame.
        Engine.Frames(1);
        Console.WriteLine("Host: scene map ready; reading commands");
        string line;
        // ReadLine returns null only at end of input, which is the only way this loop ends.
        while ((line = Console.ReadLine()) != null)
        {
            Commands.Run(line);
        }
        // Prefs are written once, after input ends, and not after each command.
        PlayerPrefs.Save();
    }
}

public static class Commands
{
    /// <summary>
    /// Non-public is included so call and set can reach private members; Instance or Static is
    /// added at each use, depending on whether a component or a class is the target.
    /// </summary>
    private const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic;

    public static void Run(string line)
    {
        // The line is trimmed before the checks, so an indented "# note" is also skipped as a
        // comment.
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#"))
        {
            return;
        }
        // The command is echoed first, so every output or error line follows the command that
        // caused it.
        Console.WriteLine("> " + line);
        try
        {
            // A trimmed, non-empty line always yields at least one token, so t[0] exists; a
            // missing later argument throws an index error, which the catch below prints.
            Execute(Tokens(line));
        }
        catch (Exception e)
        {
            // Reflection wraps exceptions thrown inside invoked game code in
            // TargetInvocationException, possibly more than once, so the loop peels them off to
            // print the real message.
            while (e is TargetInvocationException && e.InnerException != null)
            {
                e = e.InnerException;
            }
            Console.WriteLine("Error: " + e.Message);
        }
    }

    /// <summary>
    /// Splits on whitespace outside double quotes; quote characters toggle quoting and are dropped.
    /// For example, set A b "hello world" gives the tokens set, A, b and hello world, and ab"c d"
    /// gives the single token abc d. An unclosed quote runs to the end of the line.
    /// </summary>
    private static List<string> Tokens(string line)
    {
        List<string> tokens = new List<string>();
        string token = null;
        bool quoted = false;
        foreach (char c in line)
        {
            if (c == '"')
            {
                quoted = !quoted;
                // A quote starts a token even with nothing inside it, so "" on its own becomes an
                // empty token rather than nothing.
                token = token ?? "";
            }
            else if (char.IsWhiteSpace(c) && !quoted)
            {
                if (token != null)
                {
                    tokens.Add(token);
                }
                token = null;
            }
            else
            {
                token = (token ?? "") + c;
            }
        }
        // The last token has no whitespace after it and is flushed here.
        if (token != null)
        {
            tokens.Add(token);
        }
        return tokens;
    }

    private static void Execute(List<string> t)
    {
        switch (t[0])
        {
            case "frames":
                // The count is printed as it was typed, followed by Time.time with two decimals.
                Engine.Frames(int.Parse(t[1]));
                Console.WriteLine("ran " + t[1] + " frames, time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " s");
                break;
            case "wait":
                // Invariant culture means "0.5" always uses a dot, whatever the machine's locale.
                Engine.Wait(float.Parse(t[1], CultureInfo.InvariantCulture));
                Console.WriteLine("waited " + t[1] + " s, time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " s");
                break;
            case "call":
                Call(t);
                break;
            case "set":
                Set(t);
                break;
            case "show":
                // With a path, only that object is shown, even if it is inactive. Without one,
                // every root is shown and inactive objects are skipped. An unknown path is an
                // error rather than empty output.
                GameObject shown = t.Count > 1 ? Find(t[1]) : null;
                if (t.Count > 1 && shown == null)
                {
                    throw new ArgumentException("no object " + t[1]);
                }
                foreach (GameObject root in shown != null ? new[] { shown } : Engine.Roots())
                {
                    Show(root, 0, shown != null);
                }
                break;
            case "pref":
                int number;
                // The value is every token after the key, joined with single spaces, so quotes are
                // optional. A value that parses entirely as an int is stored as an int, so "3" is
                // an int while "3.5" stays a string.
                string value = string.Join(" ", t.Skip(2));
                if (int.TryParse(value, out number))
                {
                    PlayerPrefs.SetInt(t[1], number);
                }
                else
                {
                    PlayerPrefs.SetString(t[1], value);
                }
                Console.WriteLine("pref " + t[1] + " = " + value);
                break;
            case "prefs":
                foreach (KeyValuePair<string, object> pair in PlayerPrefs.All())
                {
                    Console.WriteLine(pair.Key + " = " + Text(pair.Value));
                }
                break;
            case "net":
                // Only the exact word "off" cuts the network; any other argument makes it
                // reachable over the local network.
                Application.internetReachability = t[1] == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                Console.WriteLine("network " + Application.internetReachability);
                break;
            case "lang":
                // The argument must be a SystemLanguage member name with exact case, such as
                // French; Enum.Parse also accepts the enum's numeric value.
                Application.systemLanguage = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), t[1]);
                Console.WriteLine("device language " + Application.systemLanguage);
                break;
            case "version":
                Application.version = t[1];
                Console.WriteLine("version " + t[1]);
                break;
            case "key":
                // The key name must be a KeyCode member name, such as Escape.
                Input.Release((KeyCode)Enum.Parse(typeof(KeyCode), t[1]));
                Console.WriteLine("key " + t[1] + " released in the next frame");
                break;
            case "fb":
                Facebook(t);
                break;
            case "gpg":
                // Only the exact word "on" makes sign-in succeed; any other word makes it fail.
                PlayGamesPlatform.signInSucceeds = t[1] == "on";
                Console.WriteLine("Play Games sign-in " + (PlayGamesPlatform.signInSucceeds ? "succeeds" : "fails"));
                break;
            case "ads":
                // As with gpg, only "on" makes rewarded ads fill.
                RewardedAd.fills = t[1] == "on";
                Console.WriteLine("rewarded ads " + (RewardedAd.fills ? "fill" : "don't fill"));
                break;
            case "store":
                // The catalogue is replaced, not merged, so "store" with no products leaves it
                // empty.
                UnityPurchasing.catalogue.Clear();
                foreach (string product in t.Skip(1))
                {
                    // Each product token is id=price, for example gems_100=0.99. A token without
                    // "=" fails on parts[1] and is printed as an error.
                    string[] parts = product.Split('=');
                    UnityPurchasing.catalogue[parts[0]] = decimal.Parse(parts[1], CultureInfo.InvariantCulture);
                }
                Console.WriteLine("store catalogue: " + UnityPurchasing.catalogue.Count + " products");
                break;
            case "dialog":
                bool pressed = false;
                // The press runs inside Engine.Invoke and writes its result through the captured
                // local; false means no dialog was open or it had no button with that index.
                Engine.Invoke(() => pressed = MobileNativePopups.Press(int.Parse(t[1])));
                Console.WriteLine(pressed ? "pressed button " + t[1] : "no such dialog button");
                break;
            case "scene":
                SceneManager.LoadScene(t[1]);
                // Two frames run after the load request before the active scene's name is read and
                // printed.
                Engine.Frames(2);
                Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
                break;
            default:
                throw new ArgumentException("unknown command " + t[0]);
        }
    }

    /// <summary>
    /// "fb cancel" makes the next login a cancelled one. Otherwise the form is fb ID FIRSTNAME
    /// followed by friends as id:name tokens. For example, fb 42 Ann 7:Bob 8:Cy sets up Ann (42)
    /// with two friends.
    /// </summary>
    private static void Facebook(List<string> t)
    {
        if (t[1] == "cancel")
        {
            FB.nextAccount = null;
            Console.WriteLine("the next Facebook login is cancelled");
            return;
        }
        FacebookAccount account = new FacebookAccount { id = t[1], firstName = t[2] };
        foreach (string friend in t.Skip(3))
        {
            // Only the text between the first and second colon becomes the friend's name; a token
            // without a colon fails on parts[1].
            string[] parts = friend.Split(':');
            account.friends.Add(new KeyValuePair<string, string>(parts[0], parts[1]));
        }
        FB.nextAccount = account;
        Console.WriteLine("the next Facebook login is " + account.firstName + " (" + account.id + ") with " + account.friends.Count + " friends");
    }

    /// <summary>
    /// An object by its path from a root, such as "CanvasGlobal/MenuPlay", active or not.
    /// </summary>
    public static GameObject Find(string path)
    {
        // The count of 2 splits off only the root name. The rest, such as "MenuPlay/Level" in
        // "CanvasGlobal/MenuPlay/Level", goes whole to Transform.Find, which walks slash-separated
        // paths itself.
        string[] parts = path.Split(new[] { '/' }, 2);
        // Roots sharing a name are tried in turn until one has the child path; a bare root name
        // returns the first root with that name.
        foreach (GameObject root in Engine.Roots())
        {
            if (root.name == parts[0])
            {
                if (parts.Length == 1)
                {
                    return root;
                }
                Transform found = root.transform.Find(parts[1]);
                if (found != null)
                {
                    return found.gameObject;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// The object a "call" or "set" acts on: PATH and COMPONENT when they name an object and a
    /// component class, else null for a static member of CLASS.
    /// </summary>
    private static GameObject Subject(List<string> t)
    {
        // The object form is call PATH COMPONENT MEMBER args. It needs at least four tokens, so
        // the member name is present, and t[2] must be "GameObject" or a known class name. When
        // both readings are possible, the object form wins.
        GameObject obj = Find(t[1]);
        return obj != null && t.Count > 3 && (t[2] == "GameObject" || IsType(t[2])) ? obj : null;
    }

    private static bool IsType(string name)
    {
        try
        {
            // This turns FindType's "no class" exception into false, so Subject can test a token
            // without failing.
            return FindType(name) != null;
        }
        catch (ArgumentException)
        {
            return false;
        }
    }

    private static Type FindType(string name)
    {
        // The game's assembly (the one holding LevelManager) is searched before the host's. Types
        // match on their simple Name only, ignoring namespace, so the first same-named type found
        // is the one used.
        foreach (Assembly assembly in new[] { typeof(LevelManager).Assembly, typeof(Program).Assembly })
        {
            foreach (Type type in assembly.GetTypes())
            {
                if (type.Name == name)
                {
                    return type;
                }
            }
        }
        throw new ArgumentException("no class " + name);
    }

    private static object Target(GameObject obj, string component)
    {
        // "GameObject" in the component position targets the object itself, so members such as
        // SetActive can be called.
        if (component == "GameObject")
        {
            return obj;
        }
        // When an object holds several components of the type, GetComponent returns the first one.
        object target = obj.GetComponent(FindType(component));
        if (target == null)
        {
            throw new ArgumentException(obj.name + " has no " + component);
        }
        return target;
    }

    private static void Call(List<string> t)
    {
        GameObject obj = Subject(t);
        object target = obj != null ? Target(obj, t[2]) : null;
        // For a component, the runtime type is used, so members declared on a subclass are found.
        Type type = target != null ? target.GetType() : FindType(t[1]);
        // The member name is t[3] in the object form and t[2] in the static form; the arguments
        // follow it.
        string name = t[obj != null ? 3 : 2];
        List<string> args = t.Skip(obj != null ? 4 : 3).ToList();
        MethodInfo method = null;
        // Walks from the target's type up the base classes, asking each class only for methods it
        // declares itself. This makes private methods of base classes reachable. Methods match on
        // name and parameter count only, so among overloads with the same count the first one
        // returned wins.
        for (Type each = type; each != null && method == null; each = each.BaseType)
        {
            method = each.GetMethods(Members | (target != null ? BindingFlags.Instance : BindingFlags.Static) | BindingFlags.DeclaredOnly)
                .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Count);
        }
        if (method == null)
        {
            throw new ArgumentException(type.Name + " has no method " + name + " with " + args.Count + " arguments");
        }
        ParameterInfo[] parameters = method.GetParameters();
        object[] values = new object[args.Count];
        for (int i = 0; i < args.Count; i++)
        {
            // Each argument token is converted to its parameter's declared type, so an int
            // parameter needs "3" and a Vector2 needs "1,2".
            values[i] = Parse(args[i], parameters[i].ParameterType);
        }
        object result = null;
        // The method runs inside Engine.Invoke, and its return value is captured through the local
        // variable.
        Engine.Invoke(() => result = method.Invoke(target, values));
        // A void method prints no result; any other result goes through Text, so a list prints one
        // element per line.
        Console.WriteLine("called " + type.Name + "." + name + (method.ReturnType == typeof(void) ? "" : " => " + Text(result)));
    }

    private static void Set(List<string> t)
    {
        GameObject obj = Subject(t);
        object target = obj != null ? Target(obj, t[2]) : null;
        Type type = target != null ? target.GetType() : FindType(t[1]);
        string name = t[obj != null ? 3 : 2];
        // Every token after the name is joined into the value, so strings with spaces need no
        // quotes.
        string value = string.Join(" ", t.Skip(obj != null ? 4 : 3));
        BindingFlags flags = Members | (target != null ? BindingFlags.Instance : BindingFlags.Static);
        // At each class level a field is tried before a property, and the first level that
        // declares either one is used.
        for (Type each = type; each != null; each = each.BaseType)
        {
            FieldInfo field = each.GetField(name, flags | BindingFlags.DeclaredOnly);
            PropertyInfo property = each.GetProperty(name, flags | BindingFlags.DeclaredOnly);
            if (field != null)
            {
                // The text is parsed into the field's type inside the invoked action, at the
                // moment the value is set.
                Engine.Invoke(() => field.SetValue(target, Parse(value, field.FieldType)));
            }
            else if (property != null)
            {
                Engine.Invoke(() => property.SetValue(target, Parse(value, property.PropertyType)));
            }
            else
            {
                continue;
            }
            Console.WriteLine("set " + type.Name + "." + name + " = " + value);
            return;
        }
        // This message is used when neither a field nor a property of that name is found anywhere
        // in the chain.
        throw new ArgumentException(type.Name + " has no field " + name);
    }

    private static object Parse(string text, Type type)
    {
        CultureInfo culture = CultureInfo.InvariantCulture;
        // Comma lists are read up front for value types, so "1,2,3" becomes {1, 2, 3} for the
        // vector, Rect and Color cases below. Text without a comma leaves n null, so those cases
        // need at least one comma.
        float[] n = type.IsValueType && text.Contains(",") ? text.Split(',').Select(s => float.Parse(s, culture)).ToArray() : null;
        if (type.IsArray)
        {
            // An array's elements are separated by commas and each one is parsed on its own. For
            // int[], "4,5" gives {4, 5}, which means an element cannot itself contain a comma.
            string[] parts = text.Split(',');
            Array array = Array.CreateInstance(type.GetElementType(), parts.Length);
            for (int i = 0; i < parts.Length; i++)
            {
                array.SetValue(Parse(parts[i], type.GetElementType()), i);
            }
            return array;
        }
        if (type == typeof(string)) return text;
        if (type == typeof(int)) return int.Parse(text, culture);
        if (type == typeof(float)) return float.Parse(text, culture);
        if (type == typeof(double)) return double.Parse(text, culture);
        // bool.Parse accepts True or False in any case.
        if (type == typeof(bool)) return bool.Parse(text);
        if (type.IsEnum) return Enum.Parse(type, text);
        if (type == typeof(Vector2)) return new Vector2(n[0], n[1]);
        // A Vector3 may have two numbers, so "1,2" gives (1, 2, 0); likewise "1,0,0" as a Color
        // gets alpha 1.
        if (type == typeof(Vector3)) return new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0);
        if (type == typeof(Vector4)) return new Vector4(n[0], n[1], n[2], n[3]);
        if (type == typeof(Rect)) return new Rect(n[0], n[1], n[2], n[3]);
        if (type == typeof(Color)) return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1);
        // A GameObject is read as a path through Find; an unknown path gives null for a GameObject
        // but fails for a component parameter.
        if (type == typeof(GameObject)) return Find(text);
        if (typeof(Component).IsAssignableFrom(type)) return Find(text).GetComponent(type);
        throw new ArgumentException("can't read a " + type.Name + " from " + text);
    }

    /// <summary>
    /// Turns a value into output text. Null becomes "null", floats use invariant culture, Unity
    /// objects print their name, and collections other than strings print one element per line,
    /// each formatted recursively.
    /// </summary>
    private static string Text(object value)
    {
        if (value == null)
        {
            return "null";
        }
        if (value is float)
        {
            return ((float)value).ToString(CultureInfo.InvariantCulture);
        }
        if (value is UnityEngine.Object)
        {
            return ((UnityEngine.Object)value).name;
        }
        if (value is System.Collections.IEnumerable && !(value is string))
        {
            return string.Join(Environment.NewLine, ((System.Collections.IEnumerable)value).Cast<object>().Select(Text));
        }
        return value.ToString();
    }

    /// <summary>
    /// Prints an object and its active children, one a line, with what a player would see.
    /// </summary>
    private static void Show(GameObject obj, int depth, bool evenInactive)
    {
        // evenInactive only applies to the object named in the command. Its children get false,
        // and if the named object is inactive all its children are inactive in the hierarchy too,
        // so only its own line prints.
        if (!obj.activeInHierarchy && !evenInactive)
        {
            return;
        }
        List<string> seen = new List<string>();
        // Components that Describe doesn't recognise return null and are left out of the line.
        foreach (Component part in obj.GetComponents<Component>())
        {
            string what = Describe(part);
            if (what != null)
            {
                seen.Add(what);
            }
        }
        Vector3 scale = obj.transform.localScale;
        // Each line is indented two spaces per depth. It shows scale only when it isn't one,
        // position only when it isn't zero, and then the descriptions joined by " | ".
        Console.WriteLine(new string(' ', depth * 2) + obj.name + (obj.activeInHierarchy ? "" : " (inactive)") + (scale != Vector3.one ? " scale " + scale : "") + (obj.transform.localPosition != Vector3.zero ? " at " + obj.transform.localPosition : "") + (seen.Count > 0 ? ": " + string.Join(" | ", seen) : ""));
        foreach (Transform child in obj.transform)
        {
            Show(child.gameObject, depth + 1, false);
        }
    }

    /// <summary>
    /// Only the first matching case describes a component, so Text is tested before the general
    /// Graphic checks. The color suffix appears only for a non-white Graphic. The vertex count
    /// appears only when a BaseMeshEffect sits on the same object and the mesh isn't null.
    /// "disabled" is appended only for Image and RawImage.
    /// </summary>
    private static string Describe(Component part)
    {
        Graphic graphic = part as Graphic;
        string color = graphic != null && graphic.color != Color.white ? " color " + graphic.color : "";
        string vertices = graphic != null && part.GetComponent<BaseMeshEffect>() != null && graphic.mesh != null ? " vertices " + graphic.mesh.Count : "";
        string disabled = graphic != null && !graphic.enabled ? " disabled" : "";
        if (part is Text) return "Text \"" + ((Text)part).text.Replace("\n", "\\n") + "\"" + color + vertices;
        if (part is Image) return "Image " + Text(((Image)part).sprite) + color + disabled;
        if (part is RawImage) return "RawImage " + Text(((RawImage)part).texture) + color + disabled;
        if (part is TextMesh) return "TextMesh \"" + ((TextMesh)part).text + "\" size " + ((TextMesh)part).characterSize.ToString(CultureInfo.InvariantCulture);
        if (part is Slider) return "Slider " + Text(((Slider)part).value);
        if (part is Button) return "Button " + (((Button)part).interactable ? "interactable" : "not interactable");
        if (part is AudioSource) return "AudioSource " + (((AudioSource)part).enabled ? "on" : "off") + (((AudioSource)part).lastPlayed != null ? " last " + ((AudioSource)part).lastPlayed.name : "");
        if (part is SkeletonGraphic)
        {
            Spine.TrackEntry entry;
            // Only track 0 is reported; with nothing on it the skeleton reads "none".
            return "Skeleton " + (((SkeletonGraphic)part).AnimationState.tracks.TryGetValue(0, out entry) ? entry.animation : "none");
        }
        if (part is ParticleSystem) return "Particles played " + ((ParticleSystem)part).plays;
        // An Animator without a state and an Animation without a clip return null here and are not
        // listed.
        if (part is Animator && ((Animator)part).state != null) return "Animator " + ((Animator)part).state;
        if (part is Animation && ((Animation)part).clip != null)
        {
            // The state is looked up by the clip's own name, and its time and speed are printed
            // through Text.
            AnimationState state = ((Animation)part)[((Animation)part).clip.name];
            return "Animation " + state.name + " time " + Text(state.time) + " speed " + Text(state.speed);
        }
        if (part is ProceduralImageModifier)
        {
            // The radius comes from the modifier's CalculateRadius for the object's current rect,
            // and the modifier is labelled with the Name from its ModifierID attribute.
            Rect rect = ((RectTransform)part.transform).rect;
            ModifierID id = (ModifierID)Attribute.GetCustomAttribute(part.GetType(), typeof(ModifierID));
            return "Modifier \"" + id.Name + "\" " + new ProceduralImageMaterialInfo(rect.width, rect.height, 1, ((ProceduralImageModifier)part).CalculateRadius(rect), 0);
        }
        return null;
    }
}
