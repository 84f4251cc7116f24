/*
 * Keeps per-type settings and session state in JSON files, and wraps a WebView2 so a caller can
 * navigate and wait for completion or a timeout. Each BaseConfig subclass passes itself as T, so
 * Current is loaded from its own file and Save writes it back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using Newtonsoft.Json;

namespace Obsalin
{
    public class FrmWithCallBack : Form
    {
    }

    public static class Module1
    {
        public static string SERT(string text, int key) => text;
    }

    public class BaseConfig<T> where T : new()
    {
        /// <summary>
        /// The path is relative to the working directory; ScrapeSession, for example, maps to
        /// ScrapeSession.json.
        /// </summary>
        private static string FileName => typeof(T).Name + ".json";

        /// <summary>
        /// Runs once, when the subclass's statics first initialize; with no file present, Current
        /// is a fresh default instance.
        /// </summary>
        public static T Current = File.Exists(FileName) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(FileName)) : new T();

        public static void Save() => File.WriteAllText(FileName, JsonConvert.SerializeObject(Current));
    }

    public class UiTextConfig : BaseConfig<UiTextConfig>
    {
        public string Start = "Start", Stop = "Stop";
    }

    public class ScrapeSession : BaseConfig<ScrapeSession>
    {
        public string Category, LastProcess;
        public bool IsProcessing, IsStopScroll;
        public DateTime LastUpdate;
        public ScrapeConfig Cfg = new ScrapeConfig();
    }

    public class ScrapeConfig
    {
        public string UrlUtama, FilterUrls;
    }

    public class ScrapeResult : BaseConfig<ScrapeResult>
    {
        public List<string> Datas = new List<string>();
    }

    public class WebViewBrowser
    {
        public WebView2 WebView = new WebView2 { Dock = DockStyle.Fill };

        public async Task NavigateAndWaitAsync(string url, int timeout)
        {
            var completed = new TaskCompletionSource<bool>();
            WebView.NavigationCompleted += (sender, e) => completed.TrySetResult(true);
            WebView.Source = new Uri(url);
            // Whichever task ends first releases the await, so a timeout in milliseconds returns
            // normally and looks the same to the caller as completion.
            await Task.WhenAny(completed.Task, Task.Delay(timeout));
        }

        public void InitFilterUrl(string[] filters, CoreWebView2WebResourceContext context)
        {
        }
    }
}
