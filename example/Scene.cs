// Does the engine's part for the game's scene: builds its objects as the editor would have saved
// them, runs its frames, takes the player's taps and tells what changed on screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Engine's lists are static and the constructor clears them, so only the most recently built Scene
/// is live. The shown and positions fields carry the last report from one Run to the next.
/// </summary>
public class Scene
{
    // Entries of each array field, as many as the code indexes; for a list of lists, the size of
    // each inner list.
    private static readonly Dictionary<string, int[]> Counts = new Dictionary<string, int[]>
    {
        { "sceneCanvas", new[] { 38 } },
        { "sceneListList", Enumerable.Repeat(5, 38).ToArray() },
        { "itemGetTrriger", new[] { 9 } },
        { "ItemGimmickTrriger", new[] { 4 } },
        { "ItemGimmickByItemTrriger", new[] { 6 } },
        { "SpecialGimmickTrriger", new[] { 7 } },
        { "OpenDoorTrriger", new[] { 4 } },
        { "KeyButtonListList", new[] { 3, 4, 3, 4, 3, 3 } },
        { "KeyTextListList", new[] { 3, 4, 3, 4, 3, 3 } },
        { "itemImage", new[] { 18 } },
        { "itemSquareImage", new[] { 2 } },
        { "PCImage", new[] { 3 } },
        { "PhoneImage", new[] { 2 } },
        { "soundButton", new[] { 4 } },
        { "soundMask", new[] { 2 } },
        { "itemButton", new[] { 5 } },
        { "itemButtonImage", new[] { 5 } },
    };

    // The objects that the code asks for an Image.
    private static readonly string[] WithImage = { "mainImage", "itemButton", "itemButtonImage", "itemBigImage", "PCImageObject", "PhoneImageObject", "fadeInFadeOut" };

    // The objects that the code only switches on when needed.
    private static readonly string[] StartOff = { "EventDatabase.eventCanvas", "GameManager.clearCanvas", "GameManager.fadeInFadeOut", "GameManager.ShakeSensor" };

    /// <summary>
    /// Holds the four manager scripts; Fill gives this object to any serialized field named
    /// gameManager instead of making a new one.
    /// </summary>
    private readonly GameObject gameManager;
    /// <summary>
    /// Every script the constructor adds. Do looks scripts up here by type name, so a command can
    /// reach only these seven.
    /// </summary>
    private readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
    /// <summary>
    /// The last Screen snapshot. Keys are object names, alone or followed by " sprite", " text" or
    /// " source"; Changes compares against it and then replaces it.
    /// </summary>
    private Dictionary<string, string> shown;
    /// <summary>
    /// The position each object had at the last report, so Changes can tell which objects moved.
    /// </summary>
    private readonly Dictionary<GameObject, Vector3> positions = new Dictionary<GameObject, Vector3>();

    public Scene(string saveFile)
    {
        // The save is opened before any frame runs, so scripts read the file's values from their
        // first frame on.
        PlayerPrefs.Open(saveFile);
        // Clears the object list, so every GameObject made below, including those from Make, lands
        // in a fresh Engine.Objects.
        Engine.NewScene();
        gameManager = new GameObject("GameManager");
        // These four share one object, so a GetComponent call on it can reach any of them.
        foreach (Type type in new[] { typeof(GameManager), typeof(EventDatabase), typeof(HintDatabaseScript), typeof(IDScript) })
        {
            scripts.Add((MonoBehaviour)gameManager.AddComponent(type));
        }
        foreach (Type type in new[] { typeof(SoundButtonScript), typeof(PCGimmickScript), typeof(UnityAdsButton) })
        {
            // Each of these gets an object named after its type, which is the name a command such
            // as click UnityAdsButton finds.
            scripts.Add((MonoBehaviour)new GameObject(type.Name).AddComponent(type));
        }
        // Runs only once all seven scripts exist. Make adds further objects as it goes, each named
        // after its script type and field.
        scripts.ForEach(Fill);
        // Each object gets x equal to its index, so no two objects share a position at first; the
        // object at index 3 sits at (3, 0, 0).
        for (int i = 0; i < Engine.Objects.Count; i++)
        {
            Engine.Objects[i].transform.position = new Vector3(i, 0, 0);
            positions[Engine.Objects[i]] = Engine.Objects[i].transform.position;
        }
        // The first snapshot is taken before any frame, so Start reports what its frames changed.
        shown = Screen();
    }

    public GameObject Find(string name)
    {
        // Takes the first object with exactly that name. A missing name throws, and Do turns that
        // into a cannot run message.
        return Engine.Objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("no object " + name);
    }

    // Runs the first frames.
    public string Start()
    {
        RunFrames();
        return Changes();
    }

    // Runs one command and the frames after it, and tells what changed on screen.
    public string Run(string command)
    {
        // A refused command returns at once, so no frames run and shown keeps its old snapshot.
        string error = Do(command);
        if (error != null)
        {
            return error + "\n";
        }
        RunFrames();
        return Changes();
    }

    // A tap or a reading of the devices, with no frame run; says why it can't be run, or null.
    public string Do(string command)
    {
        // Splitting on spaces means an argument cannot contain a space. A blank command leaves
        // words empty, and words[0] then throws into the catch below.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words[0])
            {
                case "click":
                    // The engine sends no tap to a button that is off or not interactable.
                    Button button = Find(words[1]).GetComponent<Button>();
                    if (button.gameObject.activeSelf && button.interactable)
                    {
                        button.onClick.Invoke();
                    }
                    return null;
                case "accel":
                    // Reads every word after accel; fewer than three words make xyz[2] throw, and
                    // extra words are parsed but not used.
                    float[] xyz = words.Skip(1).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
                    Input.acceleration = new Vector3(xyz[0], xyz[1], xyz[2]);
                    return null;
                case "key":
                    // Nothing reads the key until the frames that Run goes on to run.
                    Engine.PressKey(words[1]);
                    return null;
            }
            // Any other first word must be Script.Method, as in GameManager.PushNumberKey; with no
            // dot, names[1] throws and the command is refused.
            string[] names = words[0].Split('.');
            MonoBehaviour script = scripts.FirstOrDefault(s => s.GetType().Name == names[0]) ?? throw new ArgumentException("no script " + names[0]);
            // Only public instance methods qualify. If a name has overloads, GetMethod throws,
            // which also becomes a cannot run message.
            MethodInfo method = script.GetType().GetMethod(names[1], BindingFlags.Instance | BindingFlags.Public) ?? throw new ArgumentException("no public method " + names[1]);
            ParameterInfo[] parameters = method.GetParameters();
            if (parameters.Length != words.Length - 1)
            {
                throw new ArgumentException(method.Name + " takes " + parameters.Length + " argument(s)");
            }
            // Each word is converted to the type of its parameter, in order. For example,
            // GameManager.OtherCanvas GameManager.SettingCanvas passes the object with that name.
            method.Invoke(script, parameters.Select((p, i) => Argument(p.ParameterType, words[i + 1])).ToArray());
            return null;
        }
        catch (Exception e)
        {
            // Invoke wraps an exception thrown by a script, so the inner exception gives the
            // message.
            return "cannot run " + command + ": " + (e is TargetInvocationException ? e.InnerException : e).Message;
        }
    }

    private object Argument(Type type, string word)
    {
        if (type == typeof(GameObject))
        {
            return Find(word);
        }
        // A GameObject parameter takes an object name and a bool takes true or false; any other
        // parameter is read as an int.
        return type == typeof(bool) ? bool.Parse(word) : int.Parse(word, CultureInfo.InvariantCulture);
    }

    private static void RunFrames()
    {
        // Runs at least one frame, then keeps going while any coroutine waits. A WaitForSeconds of
        // 2 s takes about 120 frames at 1/60 s each before the report.
        do
        {
            Engine.Frame();
        }
        while (Engine.Waiting);
    }

    // Fills the [SerializeField] fields as the engine's serializer does.
    private void Fill(MonoBehaviour script)
    {
        foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            if (field.IsDefined(typeof(SerializeField)))
            {
                // A field named gameManager gets the shared object. Any other field is made from
                // its type and named after the script and field, as GameManager.BGMSource.
                object value = field.Name == "gameManager" ? gameManager : Make(field.FieldType, script.GetType().Name + "." + field.Name, field.Name);
                // Make returns null for types it does not handle, which leaves the field at its
                // initial value.
                if (value != null)
                {
                    field.SetValue(script, value);
                }
            }
        }
    }

    private object Make(Type type, string name, string field)
    {
        if (type == typeof(GameObject))
        {
            GameObject made = new GameObject(name);
            if (WithImage.Contains(field))
            {
                made.AddComponent<Image>();
            }
            // The ShakeSensor object also gets a ShakeScript, filled at once. That script is not
            // in scripts, so no command can call it by name.
            if (field == "ShakeSensor")
            {
                Fill(made.AddComponent<ShakeScript>());
            }
            // StartOff is matched against the full name, so only those exact script.field objects
            // start switched off.
            made.SetActive(!StartOff.Contains(name));
            return made;
        }
        if (type.IsSubclassOf(typeof(Component)))
        {
            // A component field gets a new object of its own, named like the field, holding that
            // component and any components it requires.
            return new GameObject(name).AddComponent(type);
        }
        if (type == typeof(Sprite) || type == typeof(AudioClip))
        {
            // Sprites and clips are plain named objects, and Screen prints that name as the sprite
            // shown.
            UnityEngine.Object placeholder = (UnityEngine.Object)Activator.CreateInstance(type);
            placeholder.name = name;
            return placeholder;
        }
        if (type.IsArray)
        {
            // The size comes from Counts by field name only, and a field missing there throws.
            // Element names end in [i], so they never match StartOff and start switched on.
            Array array = Array.CreateInstance(type.GetElementType(), Counts[field][0]);
            for (int i = 0; i < array.Length; i++)
            {
                array.SetValue(Make(type.GetElementType(), name + "[" + i + "]", field), i);
            }
            return array;
        }
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
        {
            // A list of lists: each entry, such as a ValueList, wraps a list of its own.
            Type entry = type.GetGenericArguments()[0];
            // The entry type needs a field ListInList whose type is a List<>; that list's element
            // type decides what each inner entry is made as.
            Type inner = entry.GetField("ListInList").FieldType;
            IList list = (IList)Activator.CreateInstance(type);
            // One size per inner list: sceneListList gives 38 inner lists of 5, and
            // KeyButtonListList gives 6 lists of 3, 4, 3, 4, 3 and 3.
            int[] sizes = Counts[field];
            for (int i = 0; i < sizes.Length; i++)
            {
                IList items = (IList)Activator.CreateInstance(inner);
                for (int j = 0; j < sizes[i]; j++)
                {
                    items.Add(Make(inner.GetGenericArguments()[0], name + "[" + i + "][" + j + "]", field));
                }
                // Each entry is built with its filled inner list as the only constructor argument.
                list.Add(Activator.CreateInstance(entry, items));
            }
            return list;
        }
        return null;
    }

    // What the screen shows, a line each: objects on or off, sprites, texts, sources.
    private static Dictionary<string, string> Screen()
    {
        Dictionary<string, string> screen = new Dictionary<string, string>();
        foreach (GameObject o in Engine.Objects)
        {
            // A + marks an active object and a - an inactive one, judged by activeSelf.
            screen[o.name] = (o.activeSelf ? "+" : "-") + o.name;
            Image image = o.GetComponent<Image>();
            if (image != null)
            {
                screen[o.name + " sprite"] = o.name + ": " + (image.sprite == null ? "none" : image.sprite.name);
            }
            TextMeshProUGUI text = o.GetComponent<TextMeshProUGUI>();
            if (text != null)
            {
                // Newlines are escaped so that each text stays on one output line.
                screen[o.name + " text"] = o.name + ": " + text.text.Replace("\n", "\\n");
            }
            AudioSource source = o.GetComponent<AudioSource>();
            if (source != null)
            {
                screen[o.name + " source"] = o.name + (source.enabled ? ": on" : ": off");
            }
        }
        return screen;
    }

    private string Changes()
    {
        Dictionary<string, string> now = Screen();
        StringBuilder lines = new StringBuilder();
        // Indexing shown needs every key to exist already, so every object reported must have
        // existed when the constructor took the first snapshot.
        foreach (KeyValuePair<string, string> line in now.Where(line => shown[line.Key] != line.Value))
        {
            lines.AppendLine(line.Value);
        }
        shown = now;
        // A moved object is listed once, then its stored position is updated so that it is not
        // listed again.
        foreach (GameObject moved in Engine.Objects.Where(o => !positions[o].Equals(o.transform.position)))
        {
            positions[moved] = moved.transform.position;
            // The object underneath is whichever other object has a stored position equal to the
            // new one; a mask moved to its button's x prints as GameManager.soundMask[0]: over
            // GameManager.soundButton[0].
            GameObject under = Engine.Objects.FirstOrDefault(o => o != moved && positions[o].Equals(moved.transform.position));
            lines.AppendLine(moved.name + ": over " + (under == null ? "nothing" : under.name));
        }
        return lines.ToString();
    }
}
