using System;
using System.Windows.Forms;
using System.Web.Script.Serialization;
using ZendaRen.DataAccess;
using ZendaRen.DataModel;
using ZendaRen.UI.Controls;
using ZendaRen.UI.Forms;
using ZendaRen.Web;

namespace ZendaRen.UI
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application: ZendaRen.Scraper.exe, which ScraperAccess
        /// starts with "collect layout browserFile", "show browserFile", "Schedule layout" or
        /// "Browse url". The command is a ScraperCommand name in any case. Without arguments the
        /// wizard opens empty.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Both must run before the first window is created.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            DataScrapingForm form = OpenWizard(args);
            Application.Run(form.Owner ?? form);
        }

        internal static ScraperCommand ParseCommand(string argument)
        {
            return (ScraperCommand)Enum.Parse(typeof(ScraperCommand), argument, true);
        }

        /// <summary>
        /// The wizard with the pages the command needs; the first page opens when the wizard is
        /// shown. Collecting and browsing need a browser: the wizard is then owned by a window
        /// that holds one, and opens once the browser object is there.
        /// </summary>
        internal static DataScrapingForm OpenWizard(string[] args)
        {
            DataScrapingForm form = new DataScrapingForm();
            if (args.Length == 0)
            {
                return form;
            }
            ScraperCommand command = ParseCommand(args[0]);
            DataWizardControl wizard = form.DataWizard;
            PageType firstPage;
            switch (command)
            {
                case ScraperCommand.Collect:
                    wizard.SharedData.SiteLayout = ReadLayout(args[1]);
                    wizard.AddPages(PageType.CollectData);
                    firstPage = PageType.CollectData;
                    CreateBrowser(form, null);
                    break;
                case ScraperCommand.Show:
                    wizard.SharedData.CollectedData = ReadData(args[1]);
                    wizard.AddPages(PageType.ShowData, PageType.SaveData);
                    firstPage = PageType.ShowData;
                    break;
                case ScraperCommand.Schedule:
                    wizard.SharedData.SiteLayout = ReadLayout(args[1]);
                    wizard.AddPages(PageType.Scheduler);
                    firstPage = PageType.Scheduler;
                    break;
                case ScraperCommand.Browse:
                    wizard.AddPages(PageType.MarkDataFields, PageType.ConfirmCollectData, PageType.CollectData, PageType.ShowData,
                        PageType.SaveData, PageType.Options, PageType.EditDataTag, PageType.Scheduler, PageType.NextElementTest, PageType.Licensing);
                    firstPage = PageType.MarkDataFields;
                    CreateBrowser(form, args.Length > 1 ? args[1] : null);
                    break;
                default:
                    throw new ArgumentException("Unknown command " + args[0]);
            }
            Log.WriteLine("Scraper: " + string.Join(" ", args));
            // As the add-on does: the page is left when the window closes, so the collection
            // releases its crawler and auto-saves. The rows go to the browser file before the
            // wizard is disposed, which empties them.
            form.FormClosed += delegate
            {
                wizard.CloseActivePage();
                if (command == ScraperCommand.Collect && args.Length > 2)
                {
                    SaveData(wizard.SharedData.CollectedData, args[2]);
                }
            };
            if (form.Owner == null)
            {
                form.Shown += delegate { wizard.ActivatePage(firstPage); };
            }
            else
            {
                BackgroundBrowser browser = (BackgroundBrowser)form.Owner.Controls[0];
                form.Owner.Shown += delegate
                {
                    form.Show(form.Owner);
                    wizard.SetExplorer(browser.Explorer);
                    if (command == ScraperCommand.Browse)
                    {
                        wizard.SetSiteLayoutFromExplorer();
                    }
                    wizard.ActivatePage(firstPage);
                };
            }
            return form;
        }

        /// <summary>
        /// The scraper's own browser window, which owns the wizard. It opens the URL, if any; the
        /// collection opens its start page itself.
        /// </summary>
        private static void CreateBrowser(DataScrapingForm form, string url)
        {
            Form browserForm = new Form();
            BackgroundBrowser browser = new BackgroundBrowser();
            browser.Dock = DockStyle.Fill;
            browser.Init();
            browserForm.Controls.Add(browser);
            browserForm.Size = new System.Drawing.Size(1000, 700);
            browserForm.Text = ProductInfo.ProductName;
            form.Owner = browserForm;
            form.FormClosed += delegate { browserForm.Close(); };
            if (!string.IsNullOrEmpty(url))
            {
                browser.Navigate(url);
            }
        }

        private static SiteLayout ReadLayout(string fileName)
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer { MaxJsonLength = int.MaxValue };
            return serializer.Deserialize<SiteLayout>(FileSystem.ReadText(fileName));
        }

        /// <summary>
        /// The rows in the file; an empty file (a browser file the collection has not filled yet)
        /// holds none.
        /// </summary>
        private static DataPageList ReadData(string fileName)
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer { MaxJsonLength = int.MaxValue };
            string text = FileSystem.ReadText(fileName);
            return string.IsNullOrWhiteSpace(text) ? new DataPageList() : serializer.Deserialize<DataPageList>(text);
        }

        private static void SaveData(DataPageList data, string fileName)
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer { MaxJsonLength = int.MaxValue };
            FileSystem.WriteText(fileName, serializer.Serialize(data));
        }
    }
}
