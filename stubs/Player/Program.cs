// Stand-in for the Unity player on the phone: the program's start. It loads the first scene
// (its argument, default Logo) and reads the player's commands, one a line:
//   click NAME     a button pressed and released (a GUI.Button with that text, else the current
//                  scene's SceneBase.OnSceneGUI(NAME), the path every touch button ends in;
//                  not when the MyGUIBtns of that name are all turned off)
//   type TEXT      text for the fields OnGUI draws; successive lines fill them in drawn order
//   key escape     the phone's back key
//   wait SECONDS   lets the game run
//   touch AT       a finger taps the screen (down one frame, up the next)
//   drag AT AT SECONDS  a finger goes down at the first point, moves to the second, stays there
//                  for the seconds given and lifts (the battle HUD's stick)
//   quit
// AT is "X Y" in screen pixels (640 x 960, from the bottom left) or the name of an object drawn on
// the screen (a GUITexture; "NAME(Clone)" answers to NAME), as the battle HUD's buttons.
// What the screen shows is printed by the engine stand-in.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Player
{
    /// Whether wait takes the clock's time (the program) or only runs the frames (the tests).
    static bool RealTime;

    public static int Main(string[] args)
    {
        RealTime = true;
        string first = args.Length > 0 ? args[0] : "Logo";
        // The servers on this machine, for a start that skips the sign-in whose reply names them.
        Setting("CHAT_SERVER", ref ChatServer.IP, ref ChatServer.Port);
        Setting("BILLING_SERVER", ref BillingServer.IP, ref BillingServer.Port);
        string table = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "scenes.json");
        Engine.Boot(table, first);
        Engine.Frame();
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            if (Console.IsInputRedirected) Engine.Print("> " + line);
            if (!Run(line)) Engine.Print("? commands: click NAME, type TEXT, key escape, wait SECONDS, touch AT, drag AT AT SECONDS, quit");
        }
        return 0;
    }

    static void Setting(string name, ref string ip, ref int port)
    {
        string v = Environment.GetEnvironmentVariable(name);
        if (string.IsNullOrEmpty(v)) return;
        ip = v.Substring(0, v.LastIndexOf(':'));
        port = int.Parse(v.Substring(v.LastIndexOf(':') + 1));
    }

    /// Carries out one command; false when it is not one.
    public static bool Run(string line)
    {
        int space = line.IndexOf(' ');
        string verb = space < 0 ? line : line.Substring(0, space);
        string arg = space < 0 ? "" : line.Substring(space + 1);
        if (verb != "type") Engine.EndTyping();
        switch (verb)
        {
            case "type": Engine.TypeText(arg); return true;
            case "click": Click(arg.Trim()); return true;
            case "key":
                if (arg.Trim() != "escape") return false;
                Engine.Key(KeyCode.Escape);
                return true;
            case "wait":
                float seconds;
                if (!float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds)) return false;
                // On the phone the game's time is the clock's: the network's threads and servers
                // get the same seconds.
                for (float t = 0; t < seconds && !Engine.QuitRequested; t += Time.FrameStep)
                {
                    Engine.Frame();
                    if (RealTime) System.Threading.Thread.Sleep((int)(Time.FrameStep * 1000));
                }
                return true;
            case "touch":
            case "drag":
                string[] words = arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                int at = 0;
                Vector2? from = Point(words, ref at), to = verb == "drag" ? Point(words, ref at) : from;
                float hold = 0f;
                if (from == null || to == null || (verb == "drag" && (at != words.Length - 1 || !float.TryParse(words[at], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out hold))))
                    return false;
                Engine.Touch(TouchPhase.Began, from.Value);
                if (verb == "drag") Engine.Touch(TouchPhase.Moved, to.Value);
                for (float t = 0; t < hold && !Engine.QuitRequested; t += Time.FrameStep) Engine.Touch(TouchPhase.Stationary, to.Value);
                Engine.Touch(TouchPhase.Ended, to.Value);
                return true;
            case "quit": Application.Quit(); return true;
        }
        return false;
    }

    /// A point on the screen from words[at..]: two numbers, or the name of a drawn object.
    static Vector2? Point(string[] words, ref int at)
    {
        float x, y;
        System.Globalization.CultureInfo c = System.Globalization.CultureInfo.InvariantCulture;
        if (at + 1 < words.Length && float.TryParse(words[at], System.Globalization.NumberStyles.Float, c, out x)
            && float.TryParse(words[at + 1], System.Globalization.NumberStyles.Float, c, out y))
        {
            at += 2;
            return new Vector2(x, y);
        }
        if (at >= words.Length) return null;
        string name = words[at++];
        GUITexture shown = Engine.FindAll<GUITexture>().LastOrDefault(g => g.gameObject.name == name || g.gameObject.name == name + "(Clone)");
        if (shown == null) { Engine.Print("(nothing named " + name + " on the screen)"); return null; }
        Vector3 p = shown.transform.position;
        return new Vector2(p.x * Screen.width, p.y * Screen.height);
    }

    public static void Click(string name)
    {
        // A MyGUIBtn turned off (SetBtnEnable(false), or the component disabled) ignores the finger.
        System.Reflection.FieldInfo enabled = typeof(MyGUIBtn).GetField("_enabled", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        MyGUIBtn[] buttons = Engine.FindAll<MyGUIBtn>().Where(b => b._name == name).ToArray();
        if (buttons.Length > 0 && !buttons.Any(b => b.enabled && (bool)enabled.GetValue(b)))
        { Engine.Print("(button " + name + " is not there)"); return; }
        if (Engine.PressGuiButton(name)) return;
        SceneBase root = Engine.FindAll<SceneBase>().FirstOrDefault(s => !string.IsNullOrEmpty(s._sceneScriptName));
        if (root == null) { Engine.Print("(no scene root takes clicks here)"); return; }
        try { root.OnSceneGUI(name); }
        catch (Exception e)
        {
            Engine.Errors.Add(e);
            Engine.Print("Exception in " + root._sceneScriptName + ".OnSceneGUI: " + e.GetType().Name + ": " + e.Message);
            Console.Error.WriteLine(e);
        }
        Engine.Frame();
    }
}
