/*
 * Loads a category search page in the embedded WebView2 browser, then collects page titles from
 * the links on that page into the shared result list. Session and result state come from the
 * static Current instances and are shared by the start/stop toggle, the idle and processing states
 * and the collection loop in GetDetail. The processing state starts GetDetail, which checks
 * Session.IsProcessing before each link and returns to the idle state when it ends. The idle state
 * re-enables the controls, stops both save timers and saves the session and the results.
 */
using AngleSharp;
using AngleSharp.Dom;
using AngleSharp.Html.Dom;
using AngleSharp.Html.Parser;
using Mapster;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Size = System.Drawing.Size;

namespace Obsalin
{
    public partial class ListingScraperForm : FrmWithCallBack
    {
        [STAThread]
        private static void Main() => Application.Run(new ListingScraperForm());

        private ScrapeSession Session = ScrapeSession.Current;
        private ScrapeResult Result = ScrapeResult.Current;
        private WebViewBrowser Browser = new WebViewBrowser();

        public ListingScraperForm() => InitializeComponent();

        private string UrlUtama => Session.Cfg.UrlUtama;

        /// <summary>
        /// Trims, lowercases, then turns each space into a hyphen, so " Used Cars" becomes
        /// "used-cars" and "New  York" becomes "new--york".
        /// </summary>
        private string GetCategoryId(string category) => category.Trim().ToLower().Replace(' ', '-');

        /// <summary>
        /// Appends one line to log.txt in the working directory, made of the current time, the tag
        /// and the message.
        /// </summary>
        private void AddLog(string message, string tag, bool show) => System.IO.File.AppendAllText("log.txt", $"{DateTime.Now} {tag} {message}\n");

        private void SaveSession(bool force)
        {
            ScrapeSession.Save();
            ScrapeResult.Save();
        }

        private async void GetDetail()
        {
            // Fetches the current page address again through AngleSharp's default loader, so it
            // parses a fresh download and not the DOM shown in the WebView.
            var document = await BrowsingContext.New(Configuration.Default.WithDefaultLoader()).OpenAsync(Browser.WebView.Source + "");
            Progres.Maximum = (int)LimitResults.Value;
            Progres.Value = 0;
            // Take caps the loop at the limit, and TakeWhile is checked lazily before each link,
            // so a stop ends the run after the current title. With a limit of 5 on a page with 20
            // anchors, 5 titles are added and the progress goes from 0 to 5.
            foreach (var link in document.QuerySelectorAll<IHtmlAnchorElement>("a").Take(Progres.Maximum).TakeWhile(link => Session.IsProcessing))
            {
                // Each link is opened and awaited in turn, so titles are added in the order the
                // anchors appear.
                Result.Datas.Add((await document.Context.OpenAsync(link.Href)).Title);
                AdvanceProgress();
            }
            ShowIdleState();
        }

        private void BtnProses_Click(object sender, EventArgs e)
        {
            // ApplyProcessingState only goes ahead when LastProcess equals this same SERT result,
            // so it must be set before the toggle runs.
            Session.LastProcess = Module1.SERT("\u2663\u2665\u2666\u2660", 1516779889);
            if (Session.IsProcessing)
                ShowIdleState();
            else
                ApplyProcessingState();
        }

        private Task SetDataList(bool refresh) => Task.CompletedTask;

        private async void ListingScraperForm_Load(object sender, EventArgs e)
        {
            ShowIdleState();
            // The browser core has to be ready before btn_load_Click can navigate. The waiting
            // indicator is hidden only after that.
            await Browser.WebView.EnsureCoreWebView2Async();
            HideWaitingIndicator();
        }

        private void ApplyProcessingState()
        {
            BtnContinue.Visible = false;
            if (Session.LastProcess == Module1.SERT("\u2663\u2665\u2666\u2660", 1516779889))
            {
                Category.Enabled = false;
                LimitResults.Enabled = false;
                SaveToList.Enabled = false;
                BtnOtherOptions.Enabled = false;
                BtnActions.Enabled = false;
                Progres.Visible = true;
                BtnExportToExcel.Visible = false;
                Session.IsProcessing = true;
                Session.IsStopScroll = true;
                BtnProses.Text = BaseConfig<UiTextConfig>.Current.Stop;
                BtnProses.Enabled = true;
                timerSaveSetting.Enabled = true;
                timerSaveToDb.Enabled = true;

                GetDetail();
            }
        }

        private void HideWaitingIndicator()
        {
            TimerWaiting.Stop();
            Waiting.Visible = false;
        }

        private void ApplyFilterUrls()
        {
            if (!string.IsNullOrEmpty(Session.Cfg.FilterUrls))
            {
                // StringSplitOptions.None keeps empty entries, so two separators in a row give an
                // empty filter.
                var filters = Session.Cfg.FilterUrls.Split(new[] { Module1.SERT("ꖌ", 1322886640) }, StringSplitOptions.None);
                Browser.InitFilterUrl(filters, CoreWebView2WebResourceContext.All);
            }
        }

        private void ShowIdleState()
        {
            Session.IsStopScroll = true;
            // Clearing this flag is what makes the TakeWhile in GetDetail end the loop.
            Session.IsProcessing = false;

            Category.Enabled = true;
            LimitResults.Enabled = true;
            SaveToList.Enabled = true;
            BtnAddList.Enabled = true;
            BtnRefreshList.Enabled = true;
            BtnOtherOptions.Enabled = true;
            BtnActions.Enabled = true;

            BtnProses.Text = BaseConfig<UiTextConfig>.Current.Start;
            BtnProses.Enabled = true;

            Progres.Visible = false;
            // Export is only offered when at least one title has been collected.
            BtnExportToExcel.Visible = Result.Datas.Count > 0;

            timerSaveSetting.Enabled = false;
            timerSaveToDb.Enabled = false;

            Session.LastUpdate = DateTime.Now;
            SaveSession(false);
        }

        private void AdvanceProgress()
        {
            // Take(Progres.Maximum) in GetDetail keeps this increment from going past Maximum.
            Progres.Value += 1;
        }

        #region Load Data

        private async void btn_load_Click(object sender, EventArgs e)
        {
            // Records which stage was reached, so a failure is logged as, for example, "3 -
            // message".
            int currentStep = 0;
            try
            {
                currentStep = 1;
                // Setting category ke dalam variabel session
                Session.Category = Category.Text;

                currentStep = 2;
                //cari Id dari category
                string categoryId = GetCategoryId(Session.Category);

                currentStep = 3;
                //deklarasikan url target 
                string targetUrl = $"{UrlUtama}/?sp=1&clickName=search-submit&slug={categoryId}";

                currentStep = 4;
                // Stop Browser sebelum menavigasi
                if (Browser != null)
                {
                    // Stops any page still loading before it navigates and waits, with 30000 as
                    // the timeout value passed on.
                    Browser.WebView.Stop();
                    await Browser.NavigateAndWaitAsync(targetUrl, 30000);
                }

            }
            catch (Exception ex)
            {
                AddLog($"{currentStep} - {ex.Message}", "【info】", true);
            }
        }

        private async void ImportDataList()
        {
            await SetDataList(true);
        }
        #endregion
    }
}
