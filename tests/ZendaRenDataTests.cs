using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using ZendaRen.DataAccess;
using ZendaRen.DataModel;
using Xunit;

namespace Tests
{
    /// <summary>
    /// ZendaRen's data folder and My Pictures are pointed at a fresh folder for each test (the
    /// broker, a child process, inherits them).
    /// </summary>
    public class ZendaRenDataTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private readonly string oldDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
        private readonly string oldPictures = Environment.GetEnvironmentVariable("XDG_PICTURES_DIR");

        public ZendaRenDataTests()
        {
            Directory.CreateDirectory(root);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(root, "data"));
            Environment.SetEnvironmentVariable("XDG_PICTURES_DIR", Path.Combine(root, "pictures"));
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", oldDataHome);
            Environment.SetEnvironmentVariable("XDG_PICTURES_DIR", oldPictures);
        }

        private string Write(string name, string text)
        {
            string path = Path.Combine(root, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        private string Script(string name, string marker)
        {
            string path = Write(name, "#!/bin/sh\necho started > '" + marker + "'\n");
            Process.Start("chmod", "+x '" + path + "'").WaitForExit();
            return path;
        }

        private static bool WaitFor(string file)
        {
            for (int i = 0; i < 100 && !File.Exists(file); i++)
                Thread.Sleep(100);
            return File.Exists(file);
        }

        private static int RunBroker(string command)
        {
            string broker = Path.Combine(Path.GetDirectoryName(typeof(BrokerAccess).Assembly.Location), "ZendaRen.Broker.exe");
            var start = new ProcessStartInfo(broker, command == null ? "" : "\"" + Crypto.EncryptStringAES(command, Environment.MachineName) + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            using (Process process = Process.Start(start))
            {
                process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        [Fact]
        public void BrokerAccessMovesAndOpensFiles()
        {
            string source = Write("in/data.csv", "a,b");
            string destination = Path.Combine(root, "out.csv");
            BrokerAccess.MoveFile(source, destination);
            Assert.Equal("a,b", File.ReadAllText(destination));
            Assert.False(File.Exists(source));

            Write("images/DTB00001.png", "1");
            Write("images/DTB00002.png", "2");
            Write("saved/old.png", "old");
            BrokerAccess.MoveFiles(Path.Combine(root, "images"), Path.Combine(root, "saved"), false);
            string[] saved = Array.ConvertAll(Directory.GetFiles(Path.Combine(root, "saved")), f => Path.GetFileName(f));
            Array.Sort(saved);
            Assert.Equal(new[] { "DTB00001.png", "DTB00002.png" }, saved);
            Assert.False(Directory.Exists(Path.Combine(root, "images")));

            BrokerAccess.OpenFile(Script("open.sh", Path.Combine(root, "opened")));
            Assert.True(WaitFor(Path.Combine(root, "opened")));
            BrokerAccess.StartProcess(Script("start.sh", Path.Combine(root, "started")));
            Assert.True(WaitFor(Path.Combine(root, "started")));

            Assert.Throws<BrokerException>(() => BrokerAccess.MoveFile(Path.Combine(root, "missing.csv"), destination));
        }

        [Fact]
        public void BrokerCommandLineReturnsItsExitCodes()
        {
            string source = Write("line.txt", "x");
            Assert.Equal(0, RunBroker("movefile|" + source + "|" + Path.Combine(root, "moved.txt")));
            Assert.True(File.Exists(Path.Combine(root, "moved.txt")));
            Assert.Equal(3, RunBroker(null));
            Assert.Equal(1, RunBroker("start|" + source));
            Assert.Equal(1, RunBroker("movefile|" + source));
            Assert.Equal(4, RunBroker("movefile|" + Path.Combine(root, "missing.txt") + "|" + Path.Combine(root, "to.txt")));
            Assert.Equal(2, RunBroker("movefile||" + Path.Combine(root, "to.txt")));
        }

        private static DataItem Item(string field, string data, DataCaptureType type = DataCaptureType.Text)
        {
            return new DataItem { FieldName = field, Data = data, DataCaptureType = type, Path = new List<PathElement> { new PathElement { TagName = "TD" } } };
        }

        private static DataPageList Pages(params string[][] rows)
        {
            var list = new DataPageList();
            foreach (string[] row in rows)
            {
                var page = new DataPage();
                page.DataItems.Add(Item("Name", row[0]));
                page.DataItems.Add(Item("Photo", row[1], DataCaptureType.Image));
                list.DataPages.Add(page);
            }
            return list;
        }

        private string Save(DataPageList pages, DataFormat format, ImageLocation location, string name, int maxRecords)
        {
            string path = Path.Combine(root, name);
            new DataSaver(pages, location, format, path, maxRecords).Save();
            return path;
        }

        [Fact]
        public void DataSaverWritesEachFormatUpToTheRowLimit()
        {
            DataPageList pages = Pages(new[] { "O'Brien, \"Bob\"", "" }, new[] { "Zoë", null }, new[] { "Third", "" });

            string unicode = Save(pages, DataFormat.CSV_UNICODE, ImageLocation.Web, "u.csv", 2);
            Assert.Equal("\"Name\"\t\"Photo\"\n\"O'Brien, \"\"Bob\"\"\"\t\"\"\n\"Zoë\"\t\"\"\n", File.ReadAllText(unicode, Encoding.Unicode));
            Assert.Equal(new byte[] { 0xFF, 0xFE }, new[] { File.ReadAllBytes(unicode)[0], File.ReadAllBytes(unicode)[1] });

            string ascii = Save(pages, DataFormat.CSV_ASCII, ImageLocation.Web, "a.csv", 0);
            Assert.Equal("\"Name\",\"Photo\"\n\"O'Brien, \"\"Bob\"\"\",\"\"\n\"Zo?\",\"\"\n\"Third\",\"\"\n", File.ReadAllText(ascii));

            string sql = File.ReadAllText(Save(pages, DataFormat.SQL, ImageLocation.Web, "s.sql", 2));
            Assert.Equal("INSERT INTO [DataPages] ([Name], [Photo]) VALUES ('O''Brien, \"Bob\"', '');" + Environment.NewLine
                + "INSERT INTO [DataPages] ([Name], [Photo]) VALUES ('Zo?', NULL);" + Environment.NewLine, sql);

            var xml = new DataSet();
            xml.ReadXml(Save(pages, DataFormat.XML, ImageLocation.Web, "x.xml", 2));
            Assert.Equal(2, xml.Tables["DataPages"].Rows.Count);
            Assert.Equal("Zoë", xml.Tables["DataPages"].Rows[1]["Name"]);

            string html = File.ReadAllText(Save(pages, DataFormat.HTML, ImageLocation.Web, "h.html", 2), Encoding.Unicode);
            Assert.Contains("<th>Name</th><th>Photo</th>", html);
            Assert.Contains("<td>O&#39;Brien, &quot;Bob&quot;</td>", html);
            Assert.DoesNotContain("Third", html);

            string json = File.ReadAllText(Save(pages, DataFormat.JSON, ImageLocation.Web, "j.json", 2), Encoding.Unicode);
            Assert.Contains("Zoë", json);
            Assert.DoesNotContain("Third", json);
        }

        private static byte[] Png(Color color)
        {
            using (var bitmap = new Bitmap(2, 2))
            using (var stream = new MemoryStream())
            {
                bitmap.SetPixel(0, 0, color);
                bitmap.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

        [Fact]
        public void DataSaverFetchesTheImagesForEachLocation()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            var served = new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext context = listener.GetContext();
                        byte[] body = context.Request.Url.AbsolutePath == "/photo.png" ? Png(Color.Red) : new byte[0];
                        context.Response.StatusCode = body.Length > 0 ? 200 : 404;
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                }
                catch (HttpListenerException)
                {
                }
                catch (ObjectDisposedException)
                {
                }
            });
            served.IsBackground = true;
            served.Start();
            try
            {
                string web = "http://127.0.0.1:" + port + "/photo.png";
                string data = "data:image/png;base64," + Convert.ToBase64String(Png(Color.Blue));
                string missing = "http://127.0.0.1:" + port + "/missing.png";
                DataPageList pages = Pages(new[] { "a", web }, new[] { "b", data }, new[] { "c", web }, new[] { "d", missing }, new[] { "e", "images/relative.png" });

                string errors = null;
                int progress = 0;
                var saver = new DataSaver(pages, ImageLocation.Data, DataFormat.CSV_ASCII, Path.Combine(root, "shop.csv"), 0);
                saver.DownloadError += message => errors = message;
                saver.ProgressChanged += (done, max) => progress = done;
                saver.Save();
                string images = Path.Combine(root, "shop_images");
                Assert.Equal(Png(Color.Red), File.ReadAllBytes(Path.Combine(images, "DTB00001.png")));
                using (var decoded = new Bitmap(Path.Combine(images, "DTB00002.png")))
                    Assert.Equal(Color.Blue.ToArgb(), decoded.GetPixel(0, 0).ToArgb());
                Assert.Equal(2, Directory.GetFiles(images).Length);
                Assert.Equal(2, progress);
                Assert.Contains("1 image(s) could not be downloaded", errors);
                string[] lines = File.ReadAllLines(Path.Combine(root, "shop.csv"));
                Assert.Equal("\"a\",\"" + new Uri(Path.Combine(images, "DTB00001.png")).AbsoluteUri + "\"", lines[1]);
                Assert.Equal(lines[1].Replace("\"a\"", "\"c\""), lines[3]);
                // A relative URL gets no file and keeps its cell.
                Assert.Equal("\"e\",\"images/relative.png\"", lines[5]);

                Save(Pages(new[] { "a", web }), DataFormat.CSV_ASCII, ImageLocation.MyPictures, "mine.csv", 0);
                Assert.True(File.Exists(Path.Combine(root, "pictures", "ZendaRen", "mine", "DTB00001.png")));

                string online = Save(Pages(new[] { "a", web }), DataFormat.CSV_ASCII, ImageLocation.Web, "online.csv", 0);
                Assert.Equal("\"a\",\"" + web + "\"", File.ReadAllLines(online)[1]);
                Assert.False(Directory.Exists(Path.Combine(root, "online_images")));
            }
            finally
            {
                listener.Close();
            }
        }

        [Fact]
        public void SettingsLayoutsAndAutoSaveAreSavedAndReadBack()
        {
            AppSettings settings = AppSettingsAccess.GetAppSettings();
            settings.DataSaverSettings.DataFormat = DataFormat.SQL;
            settings.DataSaverSettings.SqlTableName = "Products";
            settings.SetFormSettings("DataScrapingForm", new FormSettings { Location = new ZendaRen.DataModel.Point { X = 5, Y = 6 }, Size = new ZendaRen.DataModel.Size { Width = 700, Height = 500 } });
            AppSettingsAccess.SaveAppSettings(settings);
            AppSettings read = AppSettingsAccess.GetAppSettings();
            Assert.Equal(DataFormat.SQL, read.DataSaverSettings.DataFormat);
            Assert.Equal("Products", read.DataSaverSettings.SqlTableName);
            Assert.Equal(700, read.GetFormSettings("DataScrapingForm").Size.Width);

            SiteLayout layout = SiteLayoutAccess.LoadSiteLayout("shop.example");
            Assert.Empty(layout.DataTags);
            var path = new List<PathElement> { new PathElement { TagName = "HTML" }, new PathElement { TagName = "TD", Index = 2 } };
            layout.AddDataTag(DataTagType.MasterColumn, path, "Name", "http://shop.example/1", DataCaptureType.Link);
            DataTag price = layout.AddDataTag(DataTagType.DetailColumn, path, "12.50", null, DataCaptureType.Text);
            price.Prompt = new DataPrompt { Path = path, Data = "Price:", PathToData = new List<PathElement> { new PathElement { TagName = "SPAN", Axis = "following-sibling" } } };
            layout.DetailsPageNavigation.NavigationTimeout = 90000;
            SiteLayoutAccess.SaveSiteLayout(layout);
            SiteLayoutAccess.SaveSiteLayout(new SiteLayout { HostUrl = "empty.example" });

            SiteLayout loaded = SiteLayoutAccess.LoadSiteLayout("SHOP.example");
            Assert.Equal(new[] { "Column1", "Column2" }, loaded.DataTags.ConvertAll(dt => dt.FieldName));
            Assert.Equal(2, loaded.GetMasterDetailLink()[1].Index);
            Assert.Equal("following-sibling", loaded.GetDetailDataTags()[0].Prompt.PathToData[0].Axis);
            Assert.Equal(90000, loaded.DetailsPageNavigation.NavigationTimeout);
            Assert.Single(SiteLayoutAccess.GetSiteLayoutList().SiteLayouts);

            // A layouts file that cannot be read stops the save instead of being replaced by one site.
            string stored = File.ReadAllText(FileSystem.SiteDataTagsFileName);
            File.WriteAllText(FileSystem.SiteDataTagsFileName, stored.Substring(0, stored.Length / 2));
            Assert.ThrowsAny<Exception>(() => SiteLayoutAccess.SaveSiteLayout(new SiteLayout { HostUrl = "empty.example" }));
            Assert.Equal(stored.Substring(0, stored.Length / 2), File.ReadAllText(FileSystem.SiteDataTagsFileName));

            DataPageList pages = Pages(new[] { "a", "http://shop.example/a.png" }, new[] { "b", null });
            new DataSaver(pages, ImageLocation.Web, DataFormat.JSON, FileSystem.AutoSaveFileName, 0).Save();
            DataPageList autoSaved = DataSaver.GetAutoSaveData();
            Assert.Equal(2, autoSaved.DataPages.Count);
            Assert.Equal(DataCaptureType.Image, autoSaved.DataPages[0].DataItems[1].DataCaptureType);
            Assert.Equal("b", autoSaved.ToDataTable().Rows[1]["Name"]);
        }

        [Fact]
        public void SiteLayoutNamesClonesAndQueriesItsTags()
        {
            var layout = new SiteLayout();
            var path = new List<PathElement> { new PathElement { TagName = "HTML" }, new PathElement { TagName = "A", Index = 1 } };
            Assert.Null(layout.GetMasterDetailLink());
            DataTag first = layout.AddDataTag(DataTagType.MasterColumn, path, "x", null, DataCaptureType.Text);
            layout.AddDataTag(DataTagType.MasterColumn, path, "y", "http://h/", DataCaptureType.Link);
            layout.DataTags.Remove(first);
            Assert.Equal("Column1", layout.AddDataTag(DataTagType.DetailColumn, path, "z", null, DataCaptureType.Text).FieldName);
            layout.AddDataTag(DataTagType.PageIterator, path, "2", null, DataCaptureType.Text);
            Assert.Equal("3", layout.AddDataTag(DataTagType.PageIterator, path, "3", null, DataCaptureType.Text).Data);
            Assert.Equal("3", layout.GetNextPageElement().Data);
            Assert.Equal("y", layout.GetMasterDetailDataTag().Data);
            Assert.Single(layout.GetMasterDataTags());
            layout.GetDetailDataTags()[0].IsInvalid = true;
            Assert.False(layout.HasValidColumns(DataTagType.DetailColumn));
            Assert.True(layout.HasValidColumns(DataTagType.MasterColumn));

            SiteLayout clone = layout.Clone();
            clone.DataTags[0].Path[1].Index = 7;
            clone.ParserSettings.MinimumDataQuality = 0.9;
            Assert.Equal(1, layout.DataTags[0].Path[1].Index);
            Assert.Equal(0.35, layout.ParserSettings.MinimumDataQuality);
            clone.Clear(DataTagType.DetailColumn);
            Assert.Empty(clone.GetDetailDataTags());
            Assert.Single(layout.GetDetailDataTags());

            var page = new DataPage();
            page.DataItems.Add(Item("Name", "a"));
            page.DataItems.Add(new DataItem { FieldName = "Price", IsInvalid = true });
            page.DataItems.Add(Item("Photo", "p.png", DataCaptureType.Image));
            Assert.True(page.IsValidPage(0.6));
            Assert.False(page.IsValidPage(0.7));
            Assert.False(new DataPage().IsValidPage(0));

            DataPageList list = Pages(new[] { "a", "1.png" }, new[] { "b", "2.png" });
            list.DataPages[1].DataItems.Add(Item("Detail", "d"));
            DataTable table = list.ToDataTable(0);
            Assert.Equal(new[] { "Name", "Photo", "Detail" }, new[] { table.Columns[0].Caption, table.Columns[1].Caption, table.Columns[2].Caption });
            Assert.Equal(DataCaptureType.Image, table.Columns["Photo"].ExtendedProperties["DataCaptureType"]);
            Assert.True(table.Rows[0].IsNull("Detail"));
            Assert.Single(list.ToDataTable(1).Rows);
            Assert.Equal(2, table.Rows.Count);
        }
    }
}
