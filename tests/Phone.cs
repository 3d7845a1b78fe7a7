using System;
using System.IO;
using System.Net;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as the player program does, on a phone with empty PlayerPrefs, and returns what
/// the screen printed.
/// </summary>
public static class Phone
{
    static StringWriter screen = new StringWriter();
    static GameServer server;

    /// The game servers' stand-in, started once for the run on the scene table the game reads;
    /// the code's fixed hosts reach it through the proxy setting, as the start command sets it.
    public static GameServer Server
    {
        get
        {
            if (server != null) return server;
            server = new GameServer(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "scenes.json"));
            server.Start(0);
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + server.HttpPort);
            return server;
        }
    }

    public static void Start(string scene, bool keepPrefs = false)
    {
        string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + System.Diagnostics.Process.GetCurrentProcess().Id + ".txt");
        if (!keepPrefs && File.Exists(prefs)) File.Delete(prefs);
        Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
        if (!keepPrefs) PlayerPrefs.DeleteAll();
        WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + Server.HttpPort);
        screen = new StringWriter();
        Engine.Out = screen;
        Engine.Errors.Clear();
        Time.timeScale = 1f;
        // The chat and billing servers' addresses come with the sign-in: on this machine, never the code's fixed ones.
        ChatServer.IP = BillingServer.IP = "127.0.0.1";
        if (server != null) { ChatServer.Port = server.ChatPort; BillingServer.Port = server.BillingPort; }
        Engine.Boot(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "scenes.json"), scene);
        Engine.Frame();
    }

    /// Runs the player's commands; returns what the screen printed meanwhile.
    public static string Do(params string[] commands)
    {
        int mark = screen.GetStringBuilder().Length;
        foreach (string c in commands) Assert.True(Player.Run(c), "not a command: " + c);
        return screen.ToString().Substring(mark);
    }

    public static string Screen { get { return screen.ToString(); } }
}
