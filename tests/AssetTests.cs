/*
 * Checks two asset paths: a StreamingAssetInfo loaded by a coroutine that a bare MonoBehaviour
 * advances frame by frame and then freed by reference count, and a bundle's load and unload tasks,
 * polled by hand while a named pipe holds the load back.
 */
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;
using WelreNor;
using Xunit;

public class AssetTests
{
    [Fact]
    public void StreamingAssetLoadsItsTextAndUnloadsOnceNothingHoldsIt()
    {
        string oldPath = Application.streamingAssetsPath;
        // A fresh temp folder holds only words.txt; the old path is put back before the first
        // assertion, so a failure still leaves later tests on the default.
        Application.streamingAssetsPath = Directory.CreateTempSubdirectory().FullName;
        File.WriteAllText(Path.Combine(Application.streamingAssetsPath, "words.txt"), "hello");
        MonoBehaviour runner = new MonoBehaviour();
        // Coroutines started through AppInterface go to this runner and advance only inside its
        // RunFrame.
        AppInterface.StartCoroutine = runner.StartCoroutine;
        StreamingAssetInfo info = new StreamingAssetInfo("words.txt");
        info.LoadAssetAsync();
        for (int frame = 0; frame < 5000 && !info.IsLoaded(); frame++)
        {
            runner.RunFrame();
            Thread.Sleep(1);
        }
        Application.streamingAssetsPath = oldPath;
        Assert.Equal("hello", info.GetText());

        // One reference held keeps TryUnload from unloading; after DelRef the next TryUnload
        // unloads and GetText gives null.
        info.AddRef();
        info.TryUnload();
        Assert.True(info.IsLoaded());
        info.DelRef();
        info.TryUnload();
        Assert.True(info.IsUnloaded());
        Assert.Null(info.GetText());
    }

    [Fact]
    public void BundleTasksLoadTheFileAndUnloadOnlyOnceLoaded()
    {
        // A named pipe: the load cannot finish before the test writes to it.
        string path = Path.Combine(Directory.CreateTempSubdirectory().FullName, "ui.bundle");
        Process.Start("mkfifo", path).WaitForExit();
        AssetBundleInfo info = new AssetBundleInfo(path);
        LoadBundleTask load = new LoadBundleTask(info);
        UnLoadBundleTask unload = new UnLoadBundleTask(info);
        Assert.False(load.Update());
        Assert.False(unload.Update());

        File.WriteAllText(path, "bundle bytes");
        for (int step = 0; step < 5000 && !load.Update(); step++)
        {
            Thread.Sleep(1);
        }
        Assert.Equal("bundle bytes", System.Text.Encoding.UTF8.GetString(info.Bundle.bytes));
        AssetBundle bundle = info.Bundle;
        Assert.True(unload.Update());
        Assert.Null(info.Bundle);
        // The bundle kept aside lost its bytes, so unloading called Unload on it and did not just
        // drop the reference.
        Assert.Null(bundle.bytes);
    }
}
