using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// The tests share one scene (the engine's statics), so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the start program does: a local clock server on 127.0.0.1, a fresh data
/// folder, the scene's roots, then frames until the main menu has the time.
/// </summary>
public static class TestGame
{
    static HttpListener server;
    static Player player;

    public static Player Start()
    {
        if (server == null)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server = new HttpListener();
            server.Prefixes.Add("http://127.0.0.1:" + port + "/");
            server.Start();
            Task.Run(() =>
            {
                while (true)
                {
                    HttpListenerContext context = server.GetContext();
                    context.Response.Headers["Date"] = DateTime.UtcNow.ToString("r");
                    context.Response.Close();
                }
            });
            Environment.SetEnvironmentVariable("HOSPITAL_WEB_HOST", "http://127.0.0.1:" + port);
        }
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            if (t && t.parent == null)
            {
                UnityEngine.Object.Destroy(t.gameObject);
            }
        }
        Environment.SetEnvironmentVariable("HOSPITAL_DATA_PATH", Path.Combine(Path.GetTempPath(), "hg-test-" + Guid.NewGuid().ToString("N")));
        player = new Player(TextWriter.Null);
        player.Boot();
        for (int i = 0; i < 300 && !player.Screen().Contains("processText: 100%"); i++)
        {
            player.Wait(0.05f);
        }
        return player;
    }

    /// <summary>
    /// Starts the game and begins a new hospital with the given name.
    /// </summary>
    public static Player NewGame(string name = "测试")
    {
        Player p = Start();
        Play(p, "press MainUI.Begin", "type inputUI/plane/inputNode/InputField " + name, "press InputUI.BtnClickEvent 0");
        return p;
    }

    /// <summary>
    /// Runs typed commands; a command that throws fails the test.
    /// </summary>
    public static string Play(Player p, params string[] lines)
    {
        foreach (string line in lines)
        {
            Assert.True(p.Run(line), line);
        }
        return p.Screen();
    }
}
