/*
 * Runs the client's start-up and update flow end to end against Host's local CDN and checks what
 * it shows, which files it fetches, what it leaves in the data folder and whether it loads the
 * main code. Each test builds a Host, which empties the data folder and points the web proxy at
 * the CDN. It sets up the server's files with Offer and the local files directly, then calls Start
 * and turns frames with RunUntil until a condition holds. Requests are checked by path through
 * Cdn.Count; for example, PatchPath("1.0.0", "1.0.1") gives "/Android/1_0_1/v100_v101.zip", and
 * the partial download is kept in the data folder as "v100_v101.zip".
 */
using System.IO;
using System.Reflection;
using System.Threading;
using com.game.module;
using com.game.start;
using UnityEngine;
using Xunit;

public class ClientUpdateTests
{
    [Fact]
    public void ClientStartBuildsUiRootAndOpensUpdateView()
    {
        using (Host host = new Host())
        {
            host.Start();
            // RunUntil returns false after its ten seconds if the label never shows the checking
            // text, so a stuck start fails here instead of hanging.
            Assert.True(host.RunUntil(() => host.Text.Contains("[versionLabel] 正在检查更新…")));
            Assert.True(UpdateView.Instance.obj.activeInHierarchy);
            Assert.Same(ViewTree.go, UpdateView.Instance.obj.transform.parent.gameObject);
            Assert.Equal("viewtree", ViewTree.go.name);
            Assert.Null(GameObject.Find("Logo"));
            Assert.False(UpdateView.Instance.button.activeSelf);
        }
    }

    [Fact]
    public void UpdateDownloadsUnpacksStoresVersionAndStartsMainCodeThenNextStartSkipsDownload()
    {
        using (Host host = new Host())
        {
            // With no local version file, the server offers assets 1.0.1 and a patch from 1.0.0,
            // the version this test expects the client to start at.
            host.Offer("1.0.0", "1.0.1", "1.0.0");
            host.Start();
            Assert.True(host.RunUntil(host.MainStarted));
            Assert.Contains("[versionLabel] 最新版本：1.0.1", host.Text);
            Assert.Contains("[labelLoading] 正在下载更新…", host.Text);
            // After the update, the patch's code entry is unpacked under Code, the partial zip is
            // gone and the server's version file is stored byte for byte.
            Assert.True(File.Exists(Host.Data + "/Code/Assembly-CSharp.assetbundle"));
            Assert.False(File.Exists(Host.Data + "/v100_v101.zip"));
            Assert.Equal(host.Cdn.Files["/Android/Version.assetbundle"], File.ReadAllBytes(Host.Data + "/Version.assetbundle"));
            Assert.NotNull(AppStart.MainAssembly.GetType("com.game.Main"));
            int patchRequests = host.Cdn.Count(Host.PatchPath("1.0.0", "1.0.1"));

            // This file was not made by the update; it checks that the second start, with local
            // and server versions now equal, clears nothing.
            File.WriteAllText(Host.Data + "/stale.txt", "kept");
            host.Start();
            Assert.True(host.RunUntil(() => AppStart.UpdateFinished));
            // Two version requests in all show that the second start fetched the version file
            // again; the unchanged patch count shows it fetched no patch.
            Assert.Equal(2, host.Cdn.Count("/Android/Version.assetbundle"));
            Assert.Equal(patchRequests, host.Cdn.Count(Host.PatchPath("1.0.0", "1.0.1")));
            Assert.True(File.Exists(Host.Data + "/stale.txt"));
        }
    }

    [Fact]
    public void OlderLocalAssetsAreClearedWhenThePackedOnesAreNewer()
    {
        using (Host host = new Host())
        {
            // A local version file at 0.9.0 and a Code folder play assets left by an older
            // install; the final check shows both are removed and nothing is written back when the
            // server's assets equal 1.0.0.
            File.WriteAllText(Host.Data + "/Version.assetbundle", "apk:0.9.0\nassets:0.9.0");
            Directory.CreateDirectory(Host.Data + "/Code");
            host.Offer("1.0.0", "1.0.0", "1.0.0");
            host.Start();
            Assert.True(host.RunUntil(() => AppStart.UpdateFinished));
            Assert.Empty(Directory.GetFileSystemEntries(Host.Data));
        }
    }

    [Fact]
    public void ServerFailureShowsItsTextAndLoadsTheMainCode()
    {
        using (Host host = new Host())
        {
            // The main code is put in the data folder first, and the CDN's listener is stopped
            // before the start, so the version request fails and the client must still reach the
            // main code.
            Host.UnpackedCode();
            host.Cdn.Dispose();
            host.Start();
            Assert.True(host.RunUntil(host.MainStarted));
            Assert.Contains("[labelLoading] 无法连接更新服务器", host.Text);
        }
    }

    [Fact]
    public void MissingPatchShowsTheServerFailureAndLoadsTheMainCode()
    {
        using (Host host = new Host())
        {
            File.WriteAllText(Host.Data + "/Version.assetbundle", "apk:1.0.0\nassets:1.0.1");
            Host.UnpackedCode();
            // Local assets are 1.0.1 and the server's are 1.0.2, but Offer names the patch from
            // 1.0.0, so a request for /Android/1_0_2/v101_v102.zip gets the CDN's 404; this must
            // show the same "cannot connect to update server" text as a failed connection.
            host.Offer("1.0.0", "1.0.2", "1.0.0");
            host.Start();
            Assert.True(host.RunUntil(host.MainStarted));
            Assert.Contains("[labelLoading] 无法连接更新服务器", host.Text);
        }
    }

    [Fact]
    public void ATwoDigitVersionPartIsNewerThanAOneDigitOne()
    {
        using (Host host = new Host())
        {
            File.WriteAllText(Host.Data + "/Version.assetbundle", "apk:1.0.0\nassets:1.0.9");
            // Version parts compare as numbers, so 10 is after 9 even though "1.0.10" sorts before
            // "1.0.9" as text; the client must ask for /Android/1_0_10/v109_v1010.zip.
            host.Offer("1.0.0", "1.0.10", "1.0.9");
            host.Start();
            Assert.True(host.RunUntil(() => AppStart.UpdateFinished));
            Assert.NotEqual(0, host.Cdn.Count(Host.PatchPath("1.0.9", "1.0.10")));
        }
    }

    [Fact]
    public void NewInstallPackageOnAndroidStopsTheUpdateAndItsButtonOpensTheAddress()
    {
        using (Host host = new Host())
        {
            // The server's apk version 1.1.0 comes with a url line, and the update must stop at
            // the install-package prompt without fetching the offered patch.
            host.Offer("1.1.0", "1.0.1", "1.0.0", url: "http://download.example/client.apk");
            host.Start();
            Assert.True(host.RunUntil(() => GameObject.Find("button") != null));
            // SendMessage runs the button's OnClick; opening the address shows in the captured
            // output as an Application.OpenURL line.
            GameObject.Find("button").SendMessage("OnClick");
            Assert.Contains("[labelLoading] 有新的安装包，请点击按钮下载", host.Text);
            Assert.Contains("Application.OpenURL http://download.example/client.apk", host.Text);
            Assert.Equal(0, host.Cdn.Count(Host.PatchPath("1.0.0", "1.0.1")));
            Assert.False(AppStart.UpdateFinished);
        }
    }

    [Fact]
    public void NoNetworkWaitsAndMobileNetworkWaitsForATapBeforeDownloading()
    {
        using (Host host = new Host())
        {
            host.Offer("1.0.0", "1.0.1", "1.0.0");
            // With no network, the client shows the network-failure text and, over the next 0.2
            // seconds of frames, still sends no version request.
            Application.internetReachability = NetworkReachability.NotReachable;
            host.Start();
            Assert.True(host.RunUntil(() => host.Text.Contains("[labelLoading] 网络连接失败，请检查网络设置")));
            // A condition that never holds makes RunUntil turn frames for the given seconds only.
            host.RunUntil(() => false, 0.2);
            Assert.Equal(0, host.Cdn.Count("/Android/Version.assetbundle"));

            // Switching to a carrier network mid-run lets the client go on without a restart, but
            // it must wait for a tap, so no partial zip appears before the click.
            Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
            Assert.True(host.RunUntil(() => GameObject.Find("button") != null));
            Assert.Contains("[labelLoading] 当前不是WiFi网络，更新会消耗流量，点击按钮继续", host.Text);
            host.RunUntil(() => false, 0.2);
            Assert.False(File.Exists(Host.Data + "/v100_v101.zip"));

            GameObject.Find("button").SendMessage("OnClick");
            // The click removes the button at once, before any further frame.
            Assert.Null(GameObject.Find("button"));
            Assert.True(host.RunUntil(host.MainStarted));
        }
    }

    [Fact]
    public void StoppedDownloadGoesOnFromThePartialFileAtTheNextStart()
    {
        using (Host host = new Host())
        {
            string partial = Host.Data + "/v100_v101.zip";
            // 256 KB of random filler, with a 20 ms pause after each 4 KB sent, makes the filler
            // alone take about 64 × 20 ms, long enough to stop the download midway.
            host.Offer("1.0.0", "1.0.1", "1.0.0", 256);
            host.Cdn.Delay = 20;
            host.Start();
            // The message shows the output and the CDN's requests if no bytes ever reach the
            // partial file.
            Assert.True(host.RunUntil(() => File.Exists(partial) && new FileInfo(partial).Length > 0), host.Text + string.Join("\n", host.Cdn.Requests));
            ClientUpdate.StopDownload();
            // The download thread is read from ClientUpdate's private static threadDownload field
            // and joined, so the partial file's length is final before it is read.
            FieldInfo thread = typeof(ClientUpdate).GetField("threadDownload", BindingFlags.NonPublic | BindingFlags.Static);
            Assert.True(((Assets.Plugins.ThreadDownloadPoint)thread.GetValue(null)).downloadThread.Join(5000));
            long done = new FileInfo(partial).Length;
            Assert.InRange(done, 1, host.Cdn.Files[Host.PatchPath("1.0.0", "1.0.1")].Length - 1);

            host.Cdn.Delay = 0;
            host.Start();
            Assert.True(host.RunUntil(host.MainStarted));
            // The CDN records a ranged request as the path, a space and the range value, so a
            // resumed request reads like "/Android/1_0_1/v100_v101.zip 1234-" when 1234 bytes are
            // already on disk.
            Assert.Contains(host.Cdn.Requests, r => r.StartsWith(Host.PatchPath("1.0.0", "1.0.1") + " " + done + "-"));
        }
    }

    [Fact]
    public void ACutDownloadFinishesOnceFromItsPartialFileAndNotAtAllAtTheRetryLimit()
    {
        using (Host host = new Host())
        {
            host.Offer("1.0.0", "1.0.1", "1.0.0", 64);
            string path = Host.PatchPath("1.0.0", "1.0.1"), local = Host.Data + "/v100_v101.zip";
            int finished = 0;
            // ThreadDownloadPoint is driven directly, with the CDN's address and the partial
            // file's path; finished counts how often the completion callback runs.
            Assets.Plugins.ThreadDownloadPoint download = new Assets.Plugins.ThreadDownloadPoint
            {
                updatePatchUrl = "http://127.0.0.1:" + host.Cdn.Port + path, localPatchUrl = local, updateCallback = () => finished++
            };
            // Cut = 1 makes the CDN send half of the first ranged answer and then close the
            // connection, so the full file can only come from resuming after what was written.
            host.Cdn.Cut = 1;
            // The call returns only after the whole download, retries included, as the checks
            // right after it show.
            download.DownloadFileBreakPoint();
            Assert.Equal(1, finished);
            Assert.Equal(host.Cdn.Files[path], File.ReadAllBytes(local));

            File.Delete(local);
            host.Cdn.Cut = int.MaxValue;
            // With every ranged answer cut and _tryTimes set to 99 through reflection, the second
            // download gives up: the callback does not run again and UpdateStatu is left at
            // DownLoadError.
            typeof(Assets.Plugins.ThreadDownloadPoint).GetField("_tryTimes", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(download, 99);
            download.DownloadFileBreakPoint();
            Assert.Equal(1, finished);
            Assert.Equal(download.DownLoadError, download.UpdateStatu);
        }
    }

    [Fact]
    public void TestAssetUpdateRunsToTheGivenVersionThenQuits()
    {
        using (Host host = new Host())
        {
            File.WriteAllText(Host.Data + "/Version.assetbundle", "apk:1.0.0\nassets:1.0.1");
            Host.UnpackedCode();
            host.Offer("1.0.0", "1.0.1", "1.0.0");
            // The 1.0.0 to 1.0.1 patch bytes are served again as the 1.0.1 to 1.0.2 patch, so the
            // test update to 1.0.2 has a file to fetch.
            host.Cdn.Files[Host.PatchPath("1.0.1", "1.0.2")] = host.Cdn.Files[Host.PatchPath("1.0.0", "1.0.1")];
            AppStart app = host.Start();
            Assert.True(host.RunUntil(host.MainStarted));

            // TestAssetUpdate is sent as a message carrying the target version; the update ends
            // with the engine's quit request.
            app.gameObject.SendMessage("TestAssetUpdate", "1.0.2");
            Assert.True(host.RunUntil(() => Engine.quitRequested));
            Assert.NotEqual(0, host.Cdn.Count(Host.PatchPath("1.0.1", "1.0.2")));
        }
    }
}
