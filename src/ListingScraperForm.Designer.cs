using System.Windows.Forms;

namespace Obsalin
{
    public partial class ListingScraperForm
    {
        private ComboBox Category = new ComboBox(), SaveToList = new ComboBox();
        private NumericUpDown LimitResults = new NumericUpDown { Value = 10 };
        private Button BtnLoad = new Button { Text = "Load" }, BtnProses = new Button(), BtnContinue = new Button { Visible = false }, BtnAddList = new Button(), BtnRefreshList = new Button(), BtnOtherOptions = new Button(), BtnActions = new Button(), BtnExportToExcel = new Button();
        private ProgressBar Progres = new ProgressBar();
        private Label Waiting = new Label { Text = "Loading..." };
        private Timer TimerWaiting = new Timer(), timerSaveSetting = new Timer(), timerSaveToDb = new Timer();

        private void InitializeComponent()
        {
            var panel = new FlowLayoutPanel { Dock = DockStyle.Top };
            panel.Controls.AddRange(new Control[] { Category, BtnLoad, LimitResults, SaveToList, BtnProses, BtnContinue, Progres, Waiting });
            Controls.Add(Browser.WebView);
            Controls.Add(panel);
            BtnLoad.Click += btn_load_Click;
            BtnProses.Click += BtnProses_Click;
            Load += ListingScraperForm_Load;
        }
    }
}
