using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace ZendaRen.DataAccess
{
    /// <summary>
    /// A small picture of a web page for the saved layout: the page is opened in a hidden
    /// browser control on its own STA thread, drawn, scaled and saved as PNG in the data folder.
    /// </summary>
    public class WebsiteThumbnailImage
    {
        private const int BrowserWidth = 1024;
        private const int BrowserHeight = 768;
        private const int ThumbnailWidth = 256;
        private const int ThumbnailHeight = 192;
        private const int NavigationTimeout = 30000;

        /// <summary>
        /// Returns the PNG's path, or null when the page could not be drawn.
        /// </summary>
        public string SaveWebSiteThumbnailImage(string url)
        {
            string fileName = Path.Combine(FileSystem.DataFolder, "Thumbnails", Guid.NewGuid().ToString("N") + ".png");
            bool saved = false;
            Thread thread = new Thread(() =>
            {
                try
                {
                    saved = SaveThumbnail(url, fileName);
                }
                catch (Exception ex)
                {
                    Log.WriteLine("Thumbnail of " + url + " failed: " + ex.Message);
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            return saved ? fileName : null;
        }

        private static bool SaveThumbnail(string url, string fileName)
        {
            using (WebBrowser browser = new WebBrowser())
            {
                browser.ScrollBarsEnabled = false;
                browser.ScriptErrorsSuppressed = true;
                browser.Size = new System.Drawing.Size(BrowserWidth, BrowserHeight);
                browser.Navigate(url);
                DateTime deadline = DateTime.Now.AddMilliseconds(NavigationTimeout);
                while (browser.ReadyState != WebBrowserReadyState.Complete)
                {
                    if (DateTime.Now > deadline)
                        return false;
                    Application.DoEvents();
                    Thread.Sleep(50);
                }
                using (Bitmap page = new Bitmap(BrowserWidth, BrowserHeight))
                using (Bitmap thumbnail = new Bitmap(ThumbnailWidth, ThumbnailHeight))
                using (Graphics graphics = Graphics.FromImage(thumbnail))
                {
                    browser.DrawToBitmap(page, new Rectangle(0, 0, BrowserWidth, BrowserHeight));
                    graphics.DrawImage(page, 0, 0, ThumbnailWidth, ThumbnailHeight);
                    Directory.CreateDirectory(Path.GetDirectoryName(fileName));
                    thumbnail.Save(fileName, ImageFormat.Png);
                }
            }
            return true;
        }
    }
}
