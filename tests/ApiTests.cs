/*
 * Drives the game's public calls as a caller would: each test builds the scene with
 * GameScene.Build, reaches managers through mgr and moves game time with Engine.Run and
 * Engine.Step. Timing checks use game seconds, so a window such as an effect's lifetime is pinned
 * between two Run totals. The web tests start a Server on a free loopback port, point a setting or
 * NKWWW at one of its paths, and wait with until, which steps frames for up to ten seconds of real
 * time. The server's Received string lets a test check what a request carried.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

// The public calls, from a caller's code.
public class ApiTests
{
    /// <summary>
    /// Shorthand for a manager's singleton; every test here calls it only after GameScene.Build.
    /// </summary>
    static T mgr<T>() where T : MonoBehaviour
    {
        return SingletonMonoBehaviour<T>.Instance;
    }

    [Fact]
    public void PlayCountAndSettingsAreKeptOnceFlushed()
    {
        GameScene.Build();
        var save = mgr<SaveMgr>();
        // After ResetSave the play count reads 1, not 0, and one CountUpAndSavePlayCount makes it
        // 2.
        save.ResetSave();
        Assert.Equal(1, save.LoadPlayCount());
        save.CountUpAndSavePlayCount();
        Assert.Equal(2, save.LoadPlayCount());

        var file = new SaveSettingFile("settings.txt");
        file.Save("level", 3);
        file.Save("volume", 0.5f);
        file.Save("name", "bull");
        // Only what Flush wrote survives Engine.Clear: "unsaved", set after the Flush, must be
        // gone from the SaveSettingFile made afresh on the same name.
        file.Flush();
        file.Save("unsaved", 1);
        Engine.Clear();
        file = new SaveSettingFile("settings.txt");
        Assert.Equal(3, file.Load("level", 0));
        Assert.Equal(0.5f, file.Load("volume", 0f));
        Assert.Equal("bull", file.Load("name", ""));
        Assert.False(file.HasKey("unsaved"));
        // ResetSave clears the flushed keys as well.
        file.ResetSave();
        Assert.False(file.HasKey("level"));
    }

    [Fact]
    public void SoundTurnsOnAndOffAndEffectsKeepTheirWindow()
    {
        var scene = GameScene.Build();
        // Turning sound back on restores fixed levels, 0.6 for music and 0.8 for effects, rather
        // than leaving them at 0.
        mgr<BGMMgr>().SetVolumeOnOff(false);
        Assert.Equal(0, scene.Music.volume);
        mgr<BGMMgr>().SetVolumeOnOff(true);
        Assert.Equal(0.6f, scene.Music.volume);
        var se = mgr<SoundEffectMgr>();
        se.SetVolumeOnOff(false);
        Assert.Equal(0, scene.Effects.volume);
        se.SetVolumeOnOff(true);
        Assert.Equal(0.8f, scene.Effects.volume);

        // The same effect is held back for a short window: the second Bom in the frame and the Bom
        // two frames later are dropped, so only Bom and Dead are heard, while one more Step lets
        // the third Bom through; the window is longer than two frame times and at most three.
        se.Set(SoundEffectMgr.SEType.Bom);
        se.Set(SoundEffectMgr.SEType.Bom);
        se.Set(SoundEffectMgr.SEType.Dead);
        Engine.Run(2 * Engine.FrameTime);
        se.Set(SoundEffectMgr.SEType.Bom);
        Assert.Equal(2, scene.Effects.oneShots.Count);
        Engine.Step();
        se.Set(SoundEffectMgr.SEType.Bom);
        Assert.Equal(new[] { "Bom", "Dead", "Bom" }, scene.Effects.oneShots.Select(c => c.name));
    }

    [Fact]
    public void EffectsGoBackToThePoolAfterTheirLifeTime()
    {
        GameScene.Build();
        var effects = mgr<EffectMgr>();
        var hit = effects.Set<HitEffect>(Vector3.zero, Quaternion.identity);
        var particles = effects.Set<ParticleSystemEffect>(Vector3.zero, Quaternion.identity);
        Assert.True(particles.GetComponent<ParticleSystem>().isPlaying);
        // At 0.9 s both effects are still out, by 1.1 s the hit effect is back in the pool, and by
        // 1.6 s the particle effect is too, with its ParticleSystem stopped.
        Engine.Run(0.9f);
        Assert.Equal(2, effects.CurrentSpawnedNum);
        Engine.Run(0.2f);
        Assert.False(hit.gameObject.activeSelf);
        Assert.True(particles.gameObject.activeSelf);
        Engine.Run(0.5f);
        Assert.False(particles.gameObject.activeSelf);
        Assert.False(particles.GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal(0, effects.CurrentSpawnedNum);
        // A pooled object is handed out again rather than a new one.
        Assert.Same(hit, effects.Set<HitEffect>(Vector3.zero, Quaternion.identity));
    }

    [Fact]
    public void PanelsOpenByTypeAndStatesEndBeforeTheNextInits()
    {
        var scene = GameScene.Build();
        var gui = mgr<GUIManagerEx>();
        gui.Open<GamePanel>();
        Assert.True(gui.IsOpen<GamePanel>());
        Assert.Same(scene.GamePanel, gui.GetPanel<GamePanel>());
        gui.Close<GamePanel>();
        Assert.False(gui.IsOpen<GamePanel>());
        // Sub panels open and close inside TitlePanel; CloseAllSubPanel also closes TitleMain,
        // which is open on the title.
        var warning = scene.TitlePanel.OpenSubPanel<TitleWarningPanel>();
        Assert.True(warning.IsOpen && warning.gameObject.activeSelf);
        scene.TitlePanel.CloseSubPanel<TitleWarningPanel>();
        Assert.False(warning.gameObject.activeSelf);
        scene.TitlePanel.CloseAllSubPanel();
        Assert.False(scene.TitlePanel.GetSubPanel<TitleMain>().IsOpen);

        var calls = new List<string>();
        var events = mgr<GameEventSender>();
        // The Title end event must run before the InGame init event, and a second OnInitGame while
        // already in game adds no calls.
        events.SetEndEvent(GameState.Title, () => calls.Add("end Title"));
        events.SetEvent(GameState.InGame, () => calls.Add("init InGame"));
        mgr<GameMgr>().OnInitGame();
        mgr<GameMgr>().OnInitGame();
        Assert.Equal(new[] { "end Title", "init InGame" }, calls);
    }

    // A web server on this machine that answers by path.
    sealed class Server : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        public readonly string Url;
        /// <summary>
        /// Set by the server thread to the last answered request's method, X-Game header and
        /// content type, then its body on the next line.
        /// </summary>
        public string Received;

        public Server()
        {
            // Port 0 makes the system pick a free port; the probe is stopped at once so the
            // HttpListener can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            listener.Prefixes.Add(Url);
            listener.Start();
            // A background thread, so the blocking GetContext loop does not keep the test process
            // alive.
            new Thread(serve) { IsBackground = true }.Start();
        }

        void serve()
        {
            // Dispose closes the listener, which makes GetContext throw HttpListenerException; the
            // empty catch ends the thread there.
            try
            {
                while (true)
                {
                    var context = listener.GetContext();
                    var request = context.Request;
                    // A /slow request is never answered and its context stays open, so the client
                    // waits until it gives up on its own.
                    if (request.Url.AbsolutePath == "/slow")
                    {
                        continue;
                    }
                    Received = request.HttpMethod + " " + request.Headers["X-Game"] + " " + request.ContentType + "\n" + new StreamReader(request.InputStream).ReadToEnd();
                    // /missing gets 404 and any other path 200; every answered body is "7".
                    context.Response.StatusCode = request.Url.AbsolutePath == "/missing" ? 404 : 200;
                    var body = Encoding.UTF8.GetBytes("7");
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            }
            catch (HttpListenerException)
            {
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }

    class ServedSetting : SettingFromWebMgrBase<ServedSetting>
    {
        /// <summary>
        /// Static so the test can set it before the component exists; each web test sets it to its
        /// own server.
        /// </summary>
        public static string Url;

        protected override string settingFileURL
        {
            get { return Url; }
        }
    }

    class MissingSetting : SettingFromWebMgrBase<MissingSetting>
    {
        protected override string settingFileURL
        {
            // The same server with the path /missing, which answers 404.
            get { return ServedSetting.Url.Replace("number", "missing"); }
        }
    }

    static void until(Func<bool> done)
    {
        // The limit is ten seconds of real time, since the reply comes from another thread; each
        // pass steps the engine so code run in a frame can see it. On timeout it simply returns
        // and the asserts that follow fail.
        var watch = Stopwatch.StartNew();
        while (!done() && watch.Elapsed.TotalSeconds < 10)
        {
            Engine.Step();
            Thread.Sleep(1);
        }
    }

    [Fact]
    public void WebSettingGivesTheServedIntOrOneOnAnError()
    {
        using (var server = new Server())
        {
            GameScene.Build();
            ServedSetting.Url = server.Url + "number";
            // 0 stands for no callback yet, so the wait ends only once both callbacks have given
            // nonzero numbers: 7 from the body, and 1 for the 404.
            int served = 0, missing = 0;
            new GameObject("served").AddComponent<ServedSetting>().GetInt(n => served = n);
            new GameObject("missing").AddComponent<MissingSetting>().GetInt(n => missing = n);
            until(() => served != 0 && missing != 0);
            Assert.Equal(7, served);
            Assert.Equal(1, missing);
        }
    }

    [Fact]
    public void RequestTimesOutAfterItsTimeOut()
    {
        using (var server = new Server())
        {
            GameScene.Build();
            // TimeOut is measured in engine time: 0.9 s of Run is short of 1, 1.1 s is past it,
            // and since /slow never answers neither the success nor the error callback runs.
            var www = new NKWWW(server.Url + "slow", mgr<GameEventSender>()) { TimeOut = 1 };
            bool timedOut = false, answered = false;
            www.Request(w => answered = true, e => answered = true, () => timedOut = true);
            Engine.Run(0.9f);
            Assert.False(timedOut);
            Engine.Run(0.2f);
            Assert.True(timedOut);
            Assert.False(answered);
        }
    }

    [Fact]
    public void PostCarriesItsFieldsDataAndHeaders()
    {
        using (var server = new Server())
        {
            GameScene.Build();
            var www = new NKWWW(server.Url + "post", mgr<GameEventSender>());
            www.AddField("player", "bull");
            www.AddBinaryData("photo", Encoding.UTF8.GetBytes("PNGDATA"), "run.png", "image/png");
            www.AddHeader("X-Game", "run");
            string text = null;
            www.Request(w => text = w.text);
            until(() => text != null);
            // The content type is multipart because binary data was added, the header part shows
            // AddHeader reaches the request, and the body must hold the field value, the file name
            // and the bytes.
            Assert.StartsWith("POST run multipart/form-data", server.Received);
            Assert.Contains("bull", server.Received);
            Assert.Contains("filename=run.png", server.Received);
            Assert.Contains("PNGDATA", server.Received);
        }
    }
}
