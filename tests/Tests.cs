/*
 * Drives ListingScraperForm by reading its private fields through reflection. It sets a local base
 * URL and a category, then loads, and processes until IsProcessing clears. It passes only if the
 * browser URL and the collected results both match, and the exit code reflects that.
 */
using System.Reflection;
using Obsalin;

var form = new ListingScraperForm();
Func<string, dynamic> field = name => form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
form.Show();
field("Session").Cfg.UrlUtama = "http://localhost:8000";
field("Category").Text = "Mobil Bekas";
field("BtnLoad").PerformClick();
bool passed = (field("Browser").WebView.Source + "").EndsWith("slug=mobil-bekas");
field("BtnProses").PerformClick();
while (field("Session").IsProcessing)
    System.Windows.Forms.Application.DoEvents();
passed &= string.Join(",", field("Result").Datas).EndsWith("Mobil A,Mobil B");
Console.WriteLine(passed ? "1 passed, 0 failed" : "0 passed, 1 failed");
Environment.Exit(passed ? 0 : 1);
