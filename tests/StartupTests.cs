/*
 * Drives whole startups of the client through TestGame against its loopback server and judges each
 * by the states entered, what it showed, the files written under DataPath, the stored ResVersion
 * and the requests the server saw. Cases cover a first full update and later starts that skip
 * ahead, a failing server-info request retried from the message box, update disabled or in review,
 * a carrier-network size prompt, a failed file list or download, and a download at a narrower
 * priority.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using UnityEngine;
using WelreNor;
using Xunit;

public class StartupTests
{
    [Fact]
    public void FirstStartUpdatesEverythingAndLaterStartsSkipAhead()
    {
        using TestGame game = new TestGame();
        // Left by an older build: its AppDate and version, and an asset path cache.
        Singleton<UserRecord>.Instance.SetString("AppDate", "old build");
        // The server also offers version 3, so a version difference is not what sends this start
        // through the whole chain.
        Singleton<UserRecord>.Instance.SetInt("ResVersion", 3);
        File.WriteAllText(Path.Combine(game.DataPath, "AssetPathCache.db"), "cache");

        game.Start();
        game.RunUntilState("Loading");
        Assert.Equal(new[] { "FirstEnter", "GetServerInfo", "CheckRes", "GetFileList", "CompareFileList", "UpdateRes",
            "GetScriptList", "CheckScriptList", "Loading" }, game.States);
        Assert.Contains("[Loading] " + GameConstant.LoadingWords[7], game.Log);
        Assert.False(File.Exists(Path.Combine(game.DataPath, "AssetPathCache.db")));
        Assert.Equal("bundle-a", File.ReadAllText(Path.Combine(game.DataPath, "ui/a.bundle")));
        Assert.Equal("{}", File.ReadAllText(Path.Combine(game.DataPath, "cfg/b.json")));
        // The download left nothing at priority 0, so UpdateResState stored the new version, which
        // is again 3.
        Assert.Equal(3, Singleton<UserRecord>.Instance.GetInt("ResVersion", 0));
        Assert.Equal(game.Server.Url + "res/", GameConfig.GetServerConfig("res_url"));
        Assert.Equal("[Loading] " + GameConstant.LoadingWords[0], game.Log.Last());
        string infoRequest = game.Server.Requests.First(r => r.StartsWith("/info?"));
        // The ticket must be the lowercase hex MD5 of the channel, the request's own time and the
        // client's HttpSecretkey joined together; channel 1001 is the id TestGame.Start gives
        // SdkHelper.
        var query = HttpUtility.ParseQueryString(new Uri(game.Server.Url + infoRequest.TrimStart('/')).Query);
        string key = GameConfig.GetClientConfig("HttpSecretkey", string.Empty);
        Assert.Equal(HashOf("channel=1001&time=" + query["time"] + key), query["ticket"]);
        string script = Path.Combine(game.DataPath, "scripts/main.lua");
        // The script may still be on its way when Loading is entered, so the test waits for the
        // file.
        game.RunUntil(() => File.Exists(script));
        Assert.Equal("print(1)", File.ReadAllText(script));

        // A newer version whose files are all here already: nothing to download, version stored.
        game.Server.Files["/res/version.txt"] = "4";
        game.Start();
        game.RunUntilState("Loading");
        Assert.Equal(new[] { "FirstEnter", "GetServerInfo", "CheckRes", "GetFileList", "CompareFileList", "Loading" }, game.States);
        Assert.DoesNotContain("[Loading] " + GameConstant.LoadingWords[7], game.Log);
        Assert.Equal(4, Singleton<UserRecord>.Instance.GetInt("ResVersion", 0));

        // With version 4 now stored, the third start goes from CheckRes straight to Loading.
        game.Start();
        game.RunUntilState("Loading");
        Assert.Equal(new[] { "FirstEnter", "GetServerInfo", "CheckRes", "Loading" }, game.States);
    }

    /// <summary>
    /// MD5 of the UTF-8 bytes as 32 lowercase hex digits.
    /// </summary>
    private static string HashOf(string text)
    {
        return Convert.ToHexString(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(text))).ToLowerInvariant();
    }

    [Fact]
    public void FailedServerInfoShowsMessageBoxWhoseOkAsksAgain()
    {
        using TestGame game = new TestGame();
        game.Start();
        // Set after Start, which resets RootUrl to the server; FreePort releases its port, so
        // nothing listens there and the first request fails.
        GameConfig.SetClientConfig("RootUrl", "http://127.0.0.1:" + TestServer.FreePort() + "/info");
        Func<int> boxes = () => game.Log.Count(l => l == "[MsgBox] " + GameConstant.LoadingWords[3]);
        game.RunUntil(() => boxes() == 1);

        // Not JSON, then refused: OK asks again each time, and the server answers "info" "0".
        GameConfig.SetClientConfig("RootUrl", game.Server.Url + "info");
        game.Server.Files["/info"] = "<html>busy</html>";
        ((InitMsgBoxView)Singleton<InitModule>.Instance.GInitView).OnOkClick();
        game.RunUntil(() => boxes() == 2);
        game.ServerInfo("0");
        ((InitMsgBoxView)Singleton<InitModule>.Instance.GInitView).OnOkClick();
        game.RunUntil(() => boxes() == 3);
        // Answer "0" counts as a failure too: a third box, only two requests reaching the server
        // (the first went to the dead port), and no info stored.
        Assert.Equal(2, game.Server.Requests.Count(r => r.StartsWith("/info?")));
        Assert.Equal(string.Empty, GameConfig.GetServerConfig("info"));

        game.ServerInfo("1");
        ((InitMsgBoxView)Singleton<InitModule>.Instance.GInitView).OnOkClick();
        game.RunUntilState("CheckRes");
        Assert.False(Singleton<InitModule>.Instance.GInitView.IsOpen);
        Assert.Equal("1", GameConfig.GetServerConfig("info"));
    }

    [Theory]
    [InlineData("UpdateResEnable", "false", "0")]
    [InlineData("UpdateResEnable", "true", "1")]
    public void UpdateIsSkippedWhenDisabledOrInReview(string key, string value, string shenhe)
    {
        using TestGame game = new TestGame();
        game.Server.Files["/info"] = game.Server.Files["/info"].Replace("\"shenhe\":\"0\"", "\"shenhe\":\"" + shenhe + "\"");
        game.Start();
        // Set after Start because Start drops the client settings of the previous run.
        GameConfig.SetClientConfig(key, value);
        game.RunUntilState("Loading");
        Assert.Equal(new[] { "FirstEnter", "GetServerInfo", "CheckRes", "Loading" }, game.States);
        // The pos request still goes out; once it has, version.txt must never have been asked for.
        game.RunUntil(() => game.Server.Requests.Any(r => r.StartsWith("/pos?channel=1001&dev=")));
        Assert.DoesNotContain("/res/version.txt", game.Server.Requests);
    }

    [Fact]
    public void OffTheLanThePromptShowsTheSizeAndCancelQuits()
    {
        using TestGame game = new TestGame();
        bool quit = false;
        Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        game.Start();
        Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
        game.RunUntil(() => Singleton<InitModule>.Instance.GInitLoadingView.IsTipsOpen);
        int frames = 0;
        game.RunUntil(() => ++frames > 10);
        // The files total 10 bytes, "bundle-a" 8 and "{}" 2, passed as about 0.0000095 MB; the ten
        // extra frames show the prompt appears once.
        Assert.Single(game.Log, "[Tips] " + string.Format(GameConstant.LoadingWords[9], 10 / 1024.0f / 1024.0f) + " [OK] [Cancel]");
        // Cancel reaches Application.Quit, whose quitting event sets quit; the handler is removed
        // before the asserts.
        Singleton<InitModule>.Instance.GInitLoadingView.OnTipsCancelClick();
        Application.quitting -= onQuit;
        Assert.True(quit);
        Assert.DoesNotContain("UpdateRes", game.States);
    }

    [Theory]
    [InlineData("/res/filelist.txt", new[] { "GetFileList", "Loading" })]
    [InlineData("/res/cfg/b.json", new[] { "CompareFileList", "UpdateRes", "Loading" })]
    public void FailedFileListOrDownloadGoesToLoadingWithoutTheVersion(string missing, string[] lastStates)
    {
        using TestGame game = new TestGame();
        // A removed path answers 404: the file list fails in GetFileList, or cfg/b.json fails
        // inside UpdateRes.
        game.Server.Files.TryRemove(missing, out _);
        game.Start();
        game.RunUntilState("Loading");
        Assert.Equal(lastStates, game.States.Skip(game.States.Length - lastStates.Length));
        // DataPath is a new folder, so 0 means no version was ever stored.
        Assert.Equal(0, Singleton<UserRecord>.Instance.GetInt("ResVersion", 0));
    }

    [Fact]
    public void DownloadAtAPriorityLeavesTheRestAndTheVersionForLater()
    {
        using TestGame game = new TestGame();
        game.Start();
        // At priority 1 only ui/a.bundle is fetched; cfg/b.json has priority 2 and stays behind,
        // so the version is not stored, though GetScriptList still follows.
        GameConfig.SetClientConfig("DownloadPriority", "1");
        game.RunUntilState("Loading");
        Assert.Contains("GetScriptList", game.States);
        Assert.True(File.Exists(Path.Combine(game.DataPath, "ui/a.bundle")));
        Assert.False(File.Exists(Path.Combine(game.DataPath, "cfg/b.json")));
        Assert.Equal(0, Singleton<UserRecord>.Instance.GetInt("ResVersion", 0));
    }
}
