/*
 * Tests for the asset loader, driven through its static helpers. Each test starts a load, pumps
 * engine frames until the completion or error callback fires, and then checks the returned data,
 * the loaded-data map and how often the local HTTP server was hit. One background HttpListener
 * serves every web load: it answers "web:" plus the requested path and counts hits per path in a
 * shared dictionary. Those counts show whether a load went to the network or came from a local
 * copy or an earlier bridged load. The constructor resets the loader config to that server's URL,
 * and xUnit builds a new instance for each test.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;
using static BRAVOLIA_Loader;

public class LoaderTests
{
    /// <summary>
    /// Request counts keyed by path without the leading slash. The server thread writes them and
    /// tests read them, so both sides lock on this dictionary.
    /// </summary>
    static readonly Dictionary<string, int> hits = new Dictionary<string, int>();
    /// <summary>
    /// Base URL of the local server, without a trailing slash, started once for the whole class.
    /// </summary>
    static readonly string web = StartServer();
    /// <summary>
    /// CreateDirectory returns the folder even when it already exists, so this makes sure the
    /// streaming-assets folder exists and also yields its full path.
    /// </summary>
    static readonly string sa = Directory.CreateDirectory(Application.streamingAssetsPath).FullName;
    /// <summary>
    /// Folder for Load_Local files and for the local copies written by web-cache and updatable
    /// loads.
    /// </summary>
    static readonly string local = Application.persistentDataPath;

    public LoaderTests()
    {
        // Points every test at the local server, undoing any config an earlier test set.
        Api.SetConfig(new T70L_Config { urlConfig = new T70L_URLConfig { webURL = web } });
    }

    // Answers "web:" + path (404 for "missing*") and counts hits.
    static string StartServer()
    {
        // Binding to port 0 lets the OS pick a free port. Stopping the probe at once frees that
        // port for HttpListener, which cannot choose a port itself.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        var server = new HttpListener();
        server.Prefixes.Add(url);
        server.Start();
        // Background thread, so the endless serving loop never keeps the test process alive. It
        // handles one request at a time.
        new Thread(() =>
        {
            while (true)
            {
                var ctx = server.GetContext();
                // For example, "/wc1" becomes "wc1", which is both the hit key and the body
                // suffix.
                var id = ctx.Request.Url.AbsolutePath.Substring(1);
                lock (hits)
                    hits[id] = hits.GetValueOrDefault(id) + 1;
                // Paths starting with "missing" get 404 but still get a body, e.g. "missing2"
                // answers 404 with "web:missing2".
                ctx.Response.StatusCode = id.StartsWith("missing") ? 404 : 200;
                ctx.Response.OutputStream.Write(Encoding.UTF8.GetBytes("web:" + id));
                ctx.Response.Close();
            }
        }) { IsBackground = true }.Start();
        // HttpListener prefixes must end in "/", but the base URL handed to the loader drops it.
        return url.TrimEnd('/');
    }

    static int Hits(string id)
    {
        lock (hits)
            return hits.GetValueOrDefault(id);
    }

    static void RunUntil(Func<bool> done)
    {
        // Up to 1000 frames with a 5 ms sleep each gives the server thread and the loader a few
        // seconds. The final assert fails the test if the condition never held.
        for (int i = 0; i < 1000 && !done(); i++)
        {
            Engine.Frame();
            Thread.Sleep(5);
        }
        Assert.True(done());
    }

    static T Get<T>(T70L_AssetT<T> asset, bool fails = false) where T : class
    {
        T data = null;
        string error = null;
        // The callbacks only capture the result or the message, and RunUntil stops as soon as
        // either one is set.
        asset.Set_OnComplete(d => data = d).Set_OnError(e => error = e);
        RunUntil(() => data != null || error != null);
        TestSetup.Frames(1);
        // An error must be reported exactly when fails is true.
        Assert.Equal(fails, error != null);
        return data;
    }

    static T Mapped<T>(T70L_AssetT<T> asset) where T : class
    {
        var data = Get(asset);
        // A completed asset must be registered under its globalId, both its data and the asset
        // object, compared by reference.
        Assert.Same(data, Api.GetLoadedData<T>(asset.globalId));
        Assert.Same(asset, Api.GetAsset<T>(asset.globalId));
        return data;
    }

    /// <summary>
    /// Copy of a Resources text file in the test output folder, used as the expected content.
    /// </summary>
    static string Resource(string name) => File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", name + ".txt"));

    [Fact]
    public void EachLocationBringsItsFileToOnCompleteAndTheMap()
    {
        // Each location uses its own file name, so no result can come from another load's
        // globalId.
        File.WriteAllText(Path.Combine(sa, "sa1.txt"), "streaming");
        File.WriteAllText(Path.Combine(local, "local1.txt"), "local");
        File.WriteAllBytes(Path.Combine(sa, "bundle1"), new byte[] { 1, 2, 3 });
        Assert.Equal(Resource("Global"), Mapped(Load_Resources<TextAsset>("Global")).text);
        Assert.Equal("streaming", Mapped(Load_StreamingAssets<string>("sa1.txt")));
        Assert.Equal("local", Mapped(Load_Local<string>("local1.txt")));
        Assert.Equal("web:web1", Mapped(Load_Web<string>("web1")));
        // AssetBundle results are compared by their raw bytes.
        Assert.Equal(new byte[] { 1, 2, 3 }, Mapped(Load_AssetBundle<AssetBundle>("bundle1")).bytes);
    }

    [Fact]
    public void WebCacheKeepsTheWebResultAndThenReadsItsLocalCopy()
    {
        // The first load hits the server and saves the body in the local folder under the id.
        Assert.Equal("web:wc1", Mapped(Load_WebCache<string>("wc1")));
        Assert.Equal("web:wc1", File.ReadAllText(Path.Combine(local, "wc1")));
        // Overwriting the local copy proves that the next load reads it instead of the server.
        File.WriteAllText(Path.Combine(local, "wc1"), "cached");
        var again = Load_WebCache<string>("wc1");
        // A new globalId keeps this load from being bridged to the already mapped first one.
        again.globalId = "wc1b";
        Assert.Equal("cached", Mapped(again));
        Assert.Equal(1, Hits("wc1"));
    }

    [Fact]
    public void UpdatableLoadsTheirSourceOrLocalCopyThenRefreshTheCopyFromTheWeb()
    {
        File.WriteAllText(Path.Combine(sa, "us1.txt"), "streaming");
        LoadsThenRefreshes(id => Load_UpdatableStreamingAssets<string>(id), "us1.txt", "streaming", d => d);
        LoadsThenRefreshes(id => Load_UpdatableResources<TextAsset>(id), "Depth", Resource("Depth"), d => d.text);
    }

    static void LoadsThenRefreshes<T>(Func<string, T70L_AssetT<T>> load, string id, string first, Func<T, string> text) where T : class
    {
        var path = Path.Combine(local, id);
        // First pass: no local copy yet, so the source content loads. Second pass: a local copy
        // saying "cached" wins. Each pass then waits until the web refresh overwrites the copy
        // with "web:" plus the id.
        foreach (var expected in new[] { first, "cached" })
        {
            if (expected == "cached")
                File.WriteAllText(path, "cached");
            var asset = load(id);
            // Distinct ids per pass avoid bridging, e.g. "us1.txt9" ("streaming" has 9 letters)
            // and then "us1.txt6".
            asset.globalId = id + expected.Length;
            Assert.Equal(expected, text(Mapped(asset)));
            RunUntil(() => File.Exists(path) && File.ReadAllText(path) == "web:" + id);
        }
        // One server request per pass.
        Assert.Equal(2, Hits(id));
    }

    [Fact]
    public void FailedLoadReachesOnErrorAndNeverTheMap()
    {
        Fails(Load_StreamingAssets<string>("missing1.txt"));
        Fails(Load_Web<string>("missing2"));
    }

    static void Fails(T70L_AssetT<string> asset)
    {
        Assert.Null(Get(asset, true));
        Assert.Null(Api.GetLoadedData<string>(asset.globalId));
    }

    [Fact]
    public void SecondLoadOfAGlobalIdIsBridgedUnlessItsTypeDiffers()
    {
        // A second string load of "br1" returns the same object and makes no request. It also adds
        // no second log entry.
        var first = Get(Load_Web<string>("br1"));
        Assert.Same(first, Get(Load_Web<string>("br1")));
        Assert.Equal(1, Hits("br1"));
        Assert.Single(T70L_Log.logs, l => l.assetId == "br1");
        // A byte[] load of the same id is a separate request, and its bytes equal the UTF-8 of the
        // string body.
        Assert.Equal(Encoding.UTF8.GetBytes(first), Get(Load_Web<byte[]>("br1")));
        Assert.Equal(2, Hits("br1"));
        // The byte[] load leaves the earlier string entry readable.
        Assert.Same(first, Api.GetLoadedData<string>("br1"));
    }

    [Fact]
    public void HigherPriorityLoadsFirstWithinMaxLoadersAndSetConfigCanKeepTheUrl()
    {
        // Loads below still reach the test server, so passing false keeps the URL already set.
        // maxLoaders 1 runs loads one at a time, so the completion order reflects priority.
        Api.SetConfig(new T70L_Config { urlConfig = new T70L_URLConfig { webURL = "http://127.0.0.1:9" }, maxLoaders = 1 }, false);
        var order = new List<string>();
        // All three are queued in the order 1, 3, 2 before any frame runs, so setting priority
        // after the call still counts.
        foreach (var (id, priority) in new[] { ("pr1", 1), ("pr3", 3), ("pr2", 2) })
            Load_Web<string>(id, d => order.Add(d)).priority = priority;
        RunUntil(() => order.Count == 3);
        // Restores the URL config held by T70L_AssetUpdater before the assert, so it is in place
        // even if the assert fails.
        Api.SetConfig(new T70L_Config { urlConfig = T70L_AssetUpdater.config });
        Assert.Equal(new[] { "web:pr3", "web:pr2", "web:pr1" }, order);
    }

    [Fact]
    public void RoutineRunsOneStepPerFrameThenLeavesTheLoop()
    {
        int steps = 0;
        // The first step raises steps to 1 and yields, the second to 2 and yields, and the third
        // to 3 and ends.
        IEnumerator Count()
        {
            while (++steps < 3)
                yield return null;
        }
        new T70L_Routine(Count());
        var log = TestSetup.Log(() =>
        {
            // Frames four and five leave steps at 3, so the finished routine is no longer stepped,
            // and the log check shows it left without an error message.
            foreach (var expected in new[] { 1, 2, 3, 3, 3 })
            {
                Engine.Frame();
                Assert.Equal(expected, steps);
            }
        });
        Assert.DoesNotContain("Something wrong", log);
    }

    [Fact]
    public void LogsRecordEachLoadAndQuitClearsThem()
    {
        // LOG_ENABLE is static, so it is switched on only around this load.
        LOG_ENABLE = true;
        var printed = TestSetup.Log(() => Get(Load_Web<string>("log1")));
        LOG_ENABLE = false;
        Assert.Contains("[T70L] COMPLETE Web log1", printed);
        Assert.Contains(T70L_Log.logs, l => l.assetId == "log1" && l.status == T70L_LogStatus.COMPLETE);
        Application.Quit();
        Assert.Empty(T70L_Log.logs);
    }

    [Fact]
    public void CryptTwiceWithOneKeyRestoresTheBytes()
    {
        var data = new byte[2000];
        // Over zero bytes the key shows where it lands: "key" fills only the first three bytes, so
        // it is not repeated along the data.
        Crypt(data, "key");
        Assert.Equal(Encoding.UTF8.GetBytes("key"), data[..3]);
        Assert.All(data[3..], b => Assert.Equal(0, b));
        Crypt(data, "key");
        // A 1500-character key changes only 1024 bytes, so the key reaches at most the first 1024
        // bytes. Crypting again with the same key restores all zeros.
        Crypt(data, new string('k', 1500));
        Assert.Equal(1024, data.Count(b => b != 0));
        Crypt(data, new string('k', 1500));
        Assert.All(data, b => Assert.Equal(0, b));
    }

    [Theory]
    [InlineData("file:///a", true)]
    [InlineData("http://a", true)]
    [InlineData("https://a", true)]
    [InlineData("jar:file:///a!/b", true)]
    [InlineData("a/b.txt", false)]
    public void IsAbsoluteURLByPrefix(string url, bool absolute)
    {
        // The scheme prefix alone decides: file, http, https and jar:file are absolute, a relative
        // path is not.
        Assert.Equal(absolute, IsAbsoluteURL(url));
    }

    [Fact]
    public void CompressRoundTripsAndDeCompressWaitsForTheLoaderLoop()
    {
        string src = Path.Combine(local, "gz.src"), gz = src + ".gz", back = src + ".out";
        // 500 repeats of "fish " give 2500 very repetitive bytes, so the .gz must come out
        // smaller.
        var bytes = Encoding.UTF8.GetBytes(string.Concat(Enumerable.Repeat("fish ", 500)));
        File.WriteAllBytes(src, bytes);
        Compress(src, gz);
        Assert.True(new FileInfo(gz).Length < bytes.Length);
        // While canDecompress is false, DeCompress returns false and writes nothing. After one
        // frame it succeeds.
        canDecompress = false;
        Assert.False(DeCompress(gz, back));
        Assert.False(File.Exists(back));
        TestSetup.Frames(1);
        Assert.True(DeCompress(gz, back));
        Assert.Equal(bytes, File.ReadAllBytes(back));
    }
}
