using System;
using System.Windows.Forms;

namespace Obsalin
{
    public partial class ListingScraperForm : FrmWithCallBack
    {

        #region Load Data

        private async void btn_load_Click(object sender, EventArgs e)
        {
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
