// The host's part of the client, which the engine and the Lua side play in the game: it gives the
// channel SDK stand-in its channel, sets the network, creates the start component and runs frames
// until Application.Quit; typed "ok" and "cancel" press the open dialog's buttons. With "bt" it
// plays the behaviour-tree runtime on a GenericAgent instead.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using WelreNor;
using behaviac;

static class Program
{
    /// <summary>
    /// Main has two modes. "bt" as the first argument runs the behaviour tree and returns 0.
    /// Otherwise "--channel" must be followed by a value, or Main prints usage and returns 2.
    /// </summary>
    static int Main(string[] args)
    {
        if (args.Length > 0 && args[0] == "bt")
        {
            RunBehaviorTree();
            return 0;
        }
        int channelAt = Array.IndexOf(args, "--channel");
        // A trailing "--channel" has no value after it. For example, args {"--channel"} gives
        // channelAt 0, and 0 + 1 >= 1, so usage is printed.
        if (channelAt < 0 || channelAt + 1 >= args.Length)
        {
            Console.WriteLine("usage: Example --channel ID [--carrier] | Example bt");
            return 2;
        }
        // The channel is set before the launcher exists, so anything that reads it during the
        // frames sees this value.
        Singleton<SdkHelper>.Instance.SetDitchID(args[channelAt + 1]);
        if (Array.IndexOf(args, "--carrier") >= 0)
        {
            Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
        }
        Console.WriteLine("persistent data: " + Application.persistentDataPath);

        bool quit = false;
        // Any Application.Quit raises quitting, which flips this flag and ends the frame loop
        // below.
        Application.quitting += () => quit = true;
        ConcurrentQueue<string> typed = new ConcurrentQueue<string>();
        // Console.ReadLine blocks, so a separate reader thread fills a concurrent queue and the
        // frame loop never waits for input. IsBackground lets the process end while this thread
        // still waits on a line.
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                typed.Enqueue(line.Trim());
            }
        }) { IsBackground = true }.Start();

        GameLauncher launcher = new GameLauncher();
        while (!quit)
        {
            // Each pass runs one frame and then handles every line typed since. A press therefore
            // acts between frames, never inside one.
            launcher.RunFrame();
            string line;
            while (typed.TryDequeue(out line))
            {
                Press(line);
            }
            // Sleeping about 16 ms paces the loop near 60 frames a second.
            Thread.Sleep(16);
        }
        Console.WriteLine("Application.Quit");
        return 0;
    }

    /// <summary>
    /// "ok" goes first to an open message box, and only then to the loading view's prompt. "cancel"
    /// reaches only the prompt. Any other text, or a press with nothing open, does nothing. box is
    /// null when GInitView is not a message box.
    /// </summary>
    static void Press(string button)
    {
        InitModule init = Singleton<InitModule>.Instance;
        InitMsgBoxView box = init.GInitView as InitMsgBoxView;
        if (button == "ok" && box != null && box.IsOpen)
        {
            box.OnOkClick();
        }
        else if (button == "ok" && init.GInitLoadingView.IsTipsOpen)
        {
            init.GInitLoadingView.OnTipsOkClick();
        }
        else if (button == "cancel" && init.GInitLoadingView.IsTipsOpen)
        {
            init.GInitLoadingView.OnTipsCancelClick();
        }
    }

    static void RunBehaviorTree()
    {
        new BehaviorLoaderImplement().Load();
        AgentMeta meta = AgentMeta._AgentMetas_[2782606170u];
        GenericAgent agent = new GenericAgent();
        agent.SetVariable("list", new List<object>());

        // The Lua side's part: each call prints what reaches it; set values are kept for the gets.
        Dictionary<string, object> values = new Dictionary<string, object>();
        // lua echoes the typed parameter string back as the result, so the parameter becomes the
        // return value. For example, a bool method given "true" returns true through bool.Parse.
        // Text that fails to parse throws, and the catch below reports it.
        Func<string, string, string, string> lua = (kind, funcName, paramStr) =>
        {
            Console.WriteLine("lua " + kind + " " + funcName + "(" + paramStr + ")");
            return paramStr;
        };
        agent.AddGenericDelegateReturnsBool((f, p) => bool.Parse(lua("bool", f, p)));
        agent.AddGenericDelegateReturnsEBTS((f, p) => Enum.Parse<EBTStatus>(lua("EBTS", f, p)));
        agent.AddGenericDelegateReturnsFloat((f, p) => float.Parse(lua("float", f, p)));
        agent.AddGenericDelegateReturnsInt((f, p) => int.Parse(lua("int", f, p)));
        agent.AddGenericDelegateReturnsString((f, p) => lua("string", f, p));
        agent.AddGenericDelegateReturnsVoid((f, p) => lua("void", f, p));
        Action<string, object> set = (name, value) =>
        {
            Console.WriteLine("lua set " + name + " = " + value);
            values[name] = value;
        };
        agent.AddSetBoolDelegate((name, value) => set(name, value));
        agent.AddSetFloatDelegate((name, value) => set(name, value));
        agent.AddSetIntDelegate((name, value) => set(name, value));
        agent.AddSetStringDelegate((name, value) => set(name, value));
        // A get answers the last value set under that name, or the type's default. A value set as
        // one type and read as another makes the unboxing cast throw; for example, an int set then
        // read by the float getter.
        Func<string, object, object> get = (name, fallback) => values.TryGetValue(name, out object value) ? value : fallback;
        agent.AddGetBoolDelegate((name) => (bool)get(name, false));
        agent.AddGetFloatDelegate((name) => (float)get(name, 0.0f));
        agent.AddGetIntDelegate((name) => (int)get(name, 0));
        agent.AddGetStringDelegate((name) => (string)get(name, string.Empty));

        Console.WriteLine("GenericAgent ready, list variable \"list\"; type <method id> <param>...");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // RemoveEmptyEntries keeps repeated spaces from producing empty parameters. A blank
            // line yields zero parts and is skipped.
            string[] parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            uint id;
            if (parts.Length == 0)
            {
                continue;
            }
            // A non-numeric id and an unknown id both end in "no method".
            IMethod method = uint.TryParse(parts[0], out id) ? meta.GetMethod(id) : null;
            if (method == null)
            {
                Console.WriteLine("no method " + parts[0]);
                continue;
            }
            try
            {
                method = method.Clone();
                // parts[1..] is every word after the id, and it is an empty array when only the id
                // was typed.
                method.Load(null, parts[1..]);
                method.Run(agent);
                Console.WriteLine("=> " + (method.ReturnValue ?? "(void)"));
            }
            catch (Exception e)
            {
                // Any failure, including a bad parse inside a delegate, is printed and the loop
                // goes on to the next line.
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
        }
    }
}
