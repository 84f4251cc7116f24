// A stand-in for the WebView2 control, whose Edge runtime is Windows-only.
using System;
using System.Threading.Tasks;

namespace Microsoft.Web.WebView2.Core
{
    public enum CoreWebView2WebResourceContext
    {
        All
    }
}

namespace Microsoft.Web.WebView2.WinForms
{
    public class WebView2 : System.Windows.Forms.Label
    {
        private Uri source;

        public event EventHandler NavigationCompleted;

        public Uri Source
        {
            get => source;
            set
            {
                source = value;
                Text = value + "";
                // Raises NavigationCompleted at once, unlike WebView2, which raises it when
                // navigation finishes.
                NavigationCompleted?.Invoke(this, EventArgs.Empty);
            }
        }

        public Task EnsureCoreWebView2Async() => Task.CompletedTask;

        public void Stop()
        {
        }
    }
}
