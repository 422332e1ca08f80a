/*
 * A harness for the whole client: TestServer serves strings by path over HttpListener and records
 * every request, and TestGame makes each Start look like a new process by clearing chosen
 * singletons and the client config through reflection, while keeping the player's saved values.
 * Tests drive it frame by frame through RunUntil and read the entered states back from the log.
 * Parallel tests are turned off because Application, PlayerPrefs and the singletons are static and
 * shared.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using WelreNor;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A loopback HTTP server: answers each path from Files, 404 otherwise, and records each request.
/// </summary>
sealed class TestServer : IDisposable
{
    private readonly HttpListener mListener = new HttpListener();
    public readonly ConcurrentDictionary<string, string> Files = new ConcurrentDictionary<string, string>();
    public readonly ConcurrentQueue<string> Requests = new ConcurrentQueue<string>();
    public readonly string Url = "http://127.0.0.1:" + FreePort() + "/";

    public TestServer()
    {
        mListener.Prefixes.Add(Url);
        mListener.Start();
        Task.Run(async () =>
        {
            while (true)
            {
                HttpListenerContext context = await mListener.GetContextAsync();
                // The path with its query is recorded, such as /info?channel=1001&..., so tests
                // can check what was asked.
                Requests.Enqueue(context.Request.Url.PathAndQuery);
                string text;
                // Lookup uses AbsolutePath, which drops the query, so /info?channel=1001 is
                // answered from Files["/info"]; an unknown path gets 404 with an empty body.
                context.Response.StatusCode = Files.TryGetValue(context.Request.Url.AbsolutePath, out text) ? 200 : 404;
                context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(text ?? string.Empty));
                context.Response.Close();
            }
        });
    }

    public static int FreePort()
    {
        // Port 0 lets the system pick a free port, which is read and then released for the caller.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    public void Dispose()
    {
        mListener.Close();
    }
}

/// <summary>
/// The client started afresh through its start component, against a TestServer holding a
/// resource version 3, two resource files and one script; Log collects what the client shows.
/// </summary>
sealed class TestGame : IDisposable
{
    public readonly TestServer Server = new TestServer();
    public readonly List<string> Log = new List<string>();
    public readonly string DataPath = Directory.CreateTempSubdirectory().FullName;
    private GameLauncher mLauncher;

    public TestGame()
    {
        // The PlayerPrefs stub reloads whenever this path changes, so each game starts with empty
        // saved values and its own download folder.
        Application.persistentDataPath = DataPath;
        Application.logMessageReceived += OnLog;
        ServerInfo("1");
        Server.Files["/res/version.txt"] = "3";
        Server.Files["/res/filelist.txt"] = ListLine("ui/a.bundle", "bundle-a", 1) + ListLine("cfg/b.json", "{}", 2);
        Server.Files["/res/scriptlist.txt"] = ListLine("scripts/main.lua", "print(1)", 1);
    }

    public void ServerInfo(string info)
    {
        Server.Files["/info"] = "{\"info\":\"" + info + "\",\"admin_url\":\"" + Server.Url + "\",\"pos_url\":\"pos\",\"res_url\":\""
            + Server.Url + "res/\",\"shenhe\":\"0\"}";
    }

    private string ListLine(string path, string content, int priority)
    {
        Server.Files["/res/" + path] = content;
        // A line reads path, MD5, length, priority, e.g. ui/a.bundle with its hash, 8 and 1;
        // Length counts chars, equal to bytes for this ASCII text.
        return string.Format("{0},{1},{2},{3}\n", path, GameTool.GetMD5(content), content.Length, priority);
    }

    /// <summary>
    /// A new start of the program: fresh singletons, the shipped client config, the component.
    /// </summary>
    public void Start()
    {
        // UserRecord is not reset, so values saved through it carry across Starts as on a real
        // restart.
        foreach (Type type in new[] { typeof(GameStateMachine), typeof(ResDownloadMgr), typeof(InitModule), typeof(SdkHelper) })
        {
            typeof(Singleton<>).MakeGenericType(type).GetField("mInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }
        typeof(GameConfig).GetField("mClientConfig", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        GameConfig.ClearServerConfig();
        Application.streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        GameConfig.SetClientConfig("RootUrl", Server.Url + "info");
        Singleton<SdkHelper>.Instance.SetDitchID("1001");
        // Clearing the log limits States to this start.
        Log.Clear();
        mLauncher = new GameLauncher();
    }

    /// <summary>
    /// The states entered since Start, by class name.
    /// </summary>
    public string[] States
    {
        // "WelreNor UpdateResState Enter!" gives UpdateResState at index 1, and dropping State
        // leaves UpdateRes.
        get { return Log.Where(l => l.EndsWith("State Enter!")).Select(l => l.Split(' ')[1].Replace("State", "")).ToArray(); }
    }

    public void RunUntil(Func<bool> done)
    {
        DateTime deadline = DateTime.Now.AddSeconds(10);
        while (!done())
        {
            // After 10 seconds the test fails, printing everything shown so far.
            Assert.True(DateTime.Now < deadline, "timed out; shown: " + string.Join(" | ", Log));
            mLauncher.RunFrame();
            // The short sleep gives the background downloads time between frames.
            Thread.Sleep(1);
        }
    }

    public void RunUntilState(string state)
    {
        RunUntil(() => States.Contains(state));
    }

    private void OnLog(string condition, string stackTrace, LogType type)
    {
        Log.Add(condition);
    }

    public void Dispose()
    {
        // Unhooked so later games don't keep writing into this Log.
        Application.logMessageReceived -= OnLog;
        Server.Dispose();
    }
}
