/*
 * Builds the environment each test runs in. DbTest points AppPaths at two database files in a new
 * temp folder, registers a RecordingRoller as the host's IRollerHost and clears the sync version
 * map; its Dispose, which xUnit calls after each test, undoes all three. RecordingRoller
 * implements the roller interface with no-ops and keeps only the tip and toast texts. FakeApi runs
 * an HttpListener on a background thread that decodes each request with PayloadCodec, records it
 * and writes the reply a callback chooses.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace FenvaVio.Tests
{
    /// <summary>
    /// Each test's own user and resource DBs (made by the program from its schema) in a temp
    /// folder, and a recording roller; Dispose puts AppHost and AppPaths back.
    /// </summary>
    public abstract class DbTest : IDisposable
    {
        /// <summary>
        /// One per test; tests assert on its Tips to see which tip codes the services raised.
        /// </summary>
        protected readonly RecordingRoller Roller = new RecordingRoller();
        /// <summary>
        /// The "N" format gives 32 hex digits with no dashes, so each test instance gets its own
        /// folder.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "fenvavio-tests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Read when the field is initialized, before the constructor overwrites the paths, so
        /// Dispose can put them back.
        /// </summary>
        readonly string oldUserDb = AppPaths.UserDbPath, oldResDb = AppPaths.ResDbPath;

        protected DbTest()
        {
            AppPaths.UserDbPath = Path.Combine(dir, "user.db");
            AppPaths.ResDbPath = Path.Combine(dir, "res.db");
            // A fresh registration per test means tips raised in earlier tests never reach this
            // test's Roller.
            AppHost.GetInstance().Register<IRollerHost>(Roller);
            // The version map lives in the AppHost instance and outlasts each test, so a test must
            // start with it empty.
            AppHost.GetInstance().GetSyncVersions().Clear();
        }

        /// <summary>
        /// Tests wrap every call in using, so each session is closed before the next one opens.
        /// </summary>
        protected static DbSession UserDb() { return AppHost.GetInstance().GetUserDb(); }
        protected static DbSession ResDb() { return AppHost.GetInstance().GetResourceDb(); }
        /// <summary>
        /// Tests write into this map (such as a stored version of 150) and expect the sync code to
        /// read the value they wrote.
        /// </summary>
        protected static Dictionary<string, int> Versions { get { return AppHost.GetInstance().GetSyncVersions(); } }

        public void Dispose()
        {
            AppPaths.UserDbPath = oldUserDb;
            AppPaths.ResDbPath = oldResDb;
            // Registering null keeps a later caller from reaching this test's roller.
            AppHost.GetInstance().Register<IRollerHost>(null);
            AppHost.GetInstance().GetSyncVersions().Clear();
            // A file still held open makes the delete throw IOException; the folder is then left
            // behind rather than failing the test.
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }
    }

    public sealed class RecordingRoller : IRollerHost
    {
        /// <summary>
        /// Texts in call order. Every other member is a no-op that returns null, false or an empty
        /// list.
        /// </summary>
        public readonly List<string> Tips = new List<string>();
        public readonly List<string> Toasts = new List<string>();
        public void ShowTip(string text) { Tips.Add(text); }
        public void ShowToast(string text, System.Windows.Media.Brush color = null) { Toasts.Add(text); }
        public void HideBottomTips() { }
        public void PauseRollerSpawning() { }
        public void ResumeRollerSpawning() { }
        public Views.ReviewPopup GetMenu() { return null; }
        public void SaveConfig() { }
        public void MarkAdded(Dashboard.WordRoller roller) { }
        public void RemoveAdded(Dashboard.WordRoller roller) { }
        public void ShowBottomTips(Newtonsoft.Json.Linq.JObject jObj, string no) { }
        public void ShowPopupAt(FenvaVio.Plug.Model.Spirit4.ReviewPlan style, System.Windows.Point location, FenvaVio.Plug.CallBackInt timeOut = null) { }
        public void HidePopupWindow() { }
        public void ShowWordRoller(Views.ReviewPopup2 element) { }
        public Views.ReviewPopup2 FindRollerByWord(string word) { return null; }
        public void RemoveRollerItem(Dashboard.FloatWindowBase element) { }
        public void AddRollerItem(Dashboard.FloatWindowBase element) { }
        public void DelWordEle(Dashboard.FloatWindowBase element) { }
        public void RemoveRollerItemAndRefresh(Dashboard.FloatWindowBase element) { }
        /// <summary>
        /// A new empty list on each call, so callers see no rollers.
        /// </summary>
        public List<FenvaVio.Plug.IRoller> GetRollers() { return new List<FenvaVio.Plug.IRoller>(); }
        public void RefreshRollerAnimations() { }
        public Dashboard.MindMapPanel GetNotifier() { return null; }
        public void UpdateContextDots(Dashboard.FloatWindowBase el, bool isRed, bool isGreen) { }
        public void HideContextMenu() { }
        public void ShowPopupView() { }
        public void HidePopupView() { }
        public ReviewInterval HitTestPopupView(double x, double y) { return null; }
        public bool SetSidePanelVisible(bool visible) { return false; }
        public void ClearMessageRollers() { }
        public void ToggleClickThrough() { }
        public void SelectNextRoller() { }
        public void SelectPreviousRoller() { }
        public void ActivateActiveRoller() { }
        public void ShowActiveRollerPopup() { }
        public void ShowDimOverlay() { }
        public void HideDimOverlay() { }
        public bool IsDimOverlayVisible() { return false; }
        public ChatRoller GetBarrage() { return null; }
        public string GetSelectedWord() { return null; }
    }

    /// <summary>
    /// The web API on 127.0.0.1 (the address in App.config): decodes each request, records it and
    /// sends answer(name, payload). It serves at most maxCalls requests and stops by itself after
    /// 20 s without one, or on Dispose.
    /// </summary>
    public sealed class FakeApi : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly Func<string, JToken, string> answer;
        readonly Thread thread;
        /// <summary>
        /// Written on the server thread and read on the test thread, so every access goes through
        /// lock(calls).
        /// </summary>
        readonly List<KeyValuePair<string, JToken>> calls = new List<KeyValuePair<string, JToken>>();

        /// <summary>
        /// After maxCalls requests, Serve returns and later requests get no answer.
        /// </summary>
        public FakeApi(Func<string, JToken, string> answer, int maxCalls = 5)
        {
            this.answer = answer;
            // Start throws if another listener still holds this prefix, which is why each FakeApi
            // must be disposed.
            listener.Prefixes.Add("http://127.0.0.1:47813/api/");
            listener.Start();
            // A background thread, so a server that is still waiting cannot keep the test process
            // alive.
            thread = new Thread(() => Serve(maxCalls)) { IsBackground = true };
            thread.Start();
        }

        /// <summary>
        /// A copy taken under the lock, so the test can enumerate it while the server thread keeps
        /// adding.
        /// </summary>
        public List<KeyValuePair<string, JToken>> Calls { get { lock (calls) return new List<KeyValuePair<string, JToken>>(calls); } }

        /// <summary>A success reply carrying data, encoded as the program expects.</summary>
        public static string Ok(object data) { return Reply("1", JsonConvert.SerializeObject(data)); }

        /// <summary>The reply {"-712777634": status, "-712777653": encoded text}.</summary>
        public static string Reply(string status, string text) { return new JObject { ["-712777634"] = status, ["-712777653"] = PayloadCodec.Encode(text) }.ToString(); }

        void Serve(int maxCalls)
        {
            for (int i = 0; i < maxCalls; i++)
            {
                HttpListenerContext ctx;
                try
                {
                    var pending = listener.BeginGetContext(null, null);
                    // Returns after 20 s without a request, which ends the server even if Dispose
                    // is never called.
                    if (!pending.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(20))) return;
                    ctx = listener.EndGetContext(pending);
                }
                catch (Exception) { return; }
                string body = new System.IO.StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                // After decoding, a request is a JSON object whose first property is named for the
                // call and holds the payload.
                var request = (JProperty)JObject.Parse(PayloadCodec.Decode(body)).First;
                lock (calls) calls.Add(new KeyValuePair<string, JToken>(request.Name, request.Value));
                // The answer callback runs on the server thread, not the test thread.
                byte[] bytes = Encoding.UTF8.GetBytes(answer(request.Name, request.Value));
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                // Closing the response sends it and lets the client's Post return.
                ctx.Response.Close();
            }
        }

        public void Dispose()
        {
            try { listener.Close(); } catch (ObjectDisposedException) { }
            // Waits up to 5 s for Serve to leave its loop after the listener closes.
            thread.Join(TimeSpan.FromSeconds(5));
        }
    }
}
