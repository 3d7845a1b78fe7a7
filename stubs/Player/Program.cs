// Stand-in for the Unity player on the phone: the program's start. It loads the first scene
// (its argument, default Logo) and reads the player's commands, one a line:
//   click NAME     a button pressed and released (a GUI.Button with that text, else the current
//                  scene's SceneBase.OnSceneGUI(NAME), the path every touch button ends in)
//   type TEXT      text for the fields OnGUI draws; successive lines fill them in drawn order
//   key escape     the phone's back key
//   wait SECONDS   lets the game run
//   quit
// What the screen shows is printed by the engine stand-in.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Player
{
    public static int Main(string[] args)
    {
        string first = args.Length > 0 ? args[0] : "Logo";
        string table = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "scenes.json");
        Engine.Boot(table, first);
        Engine.Frame();
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            if (Console.IsInputRedirected) Engine.Print("> " + line);
            if (!Run(line)) Engine.Print("? commands: click NAME, type TEXT, key escape, wait SECONDS, quit");
        }
        return 0;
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
                Engine.Wait(seconds);
                return true;
            case "quit": Application.Quit(); return true;
        }
        return false;
    }

    public static void Click(string name)
    {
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
