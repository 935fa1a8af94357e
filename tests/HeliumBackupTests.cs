using System;
using System.Collections.Generic;
using System.Dynamic;
using System.IO;
using System.Reflection;
using HeliumBackup;
using Jint;
using Microsoft.Win32;
using ObroVik.IE;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 014 HeliumBackup: the module created as the framework creates it, connected, and handed
    /// DocumentComplete by the browser's event sink. The page runs the injected scripts in a
    /// JavaScript engine, with a localStorage of its own. The tests' configuration sets the
    /// add-on's hosts (https://helium.example, .myinwebo.example).
    /// </summary>
    public class HeliumBackupTests : IDisposable
    {
        private static readonly string backupFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "HeliumBackup", "ls.helium.example.bkp");
        private readonly IEModule module = new IEModule();
        private readonly HeliumBrowser browser = new HeliumBrowser();

        public HeliumBackupTests()
        {
            File.Delete(backupFile);
            module.InitEvents(browser);
            // What SetSite raises once its window work is done.
            ((ADXIEConnect_EventHandler)typeof(ADXIEModule).GetField("onConnect", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(module))(module, 1);
        }

        public void Dispose()
        {
            module.Dispose();
            File.Delete(backupFile);
        }

        [Fact]
        public void AppPageGetsTheScriptsAndEachChangeIsBackedUp()
        {
            HeliumPage page = browser.Open("https://helium.example/app/index.html");
            Assert.Equal("https://", page.Eval("httpPrefix"));
            Assert.Equal("helium.example", page.Eval("heliumBackupHost"));
            Assert.False(File.Exists(backupFile));

            page.Eval("localStorage.setItem('_lastU', '1700000000000'); localStorage.setItem('note', 'it\\'s kept')");
            Assert.Equal(new Dictionary<string, string> { { "_lastU", "1700000000000" }, { "note", "it's kept" } },
                Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(backupFile)));
            Assert.Equal(0, page.Reloads);
        }

        [Fact]
        public void AnOlderPageIsRestoredAndReloadedANewerOneIsLeftAlone()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(backupFile));
            File.WriteAllText(backupFile, "{\"_lastU\":\"200\",\"note\":\"from the backup\"}");

            HeliumPage newer = browser.Open("https://helium.example/", "_lastU", "300", "note", "newer");
            Assert.Equal(0, newer.Reloads);
            Assert.Equal("newer", newer.Eval("localStorage.getItem('note')"));

            HeliumPage older = browser.Open("https://helium.example/", "_lastU", "100", "note", "older", "extra", "x");
            Assert.Equal(1, older.Reloads);
            Assert.Equal("from the backup", older.Eval("localStorage.getItem('note')"));
            Assert.Equal("200", older.Eval("localStorage.getItem('_lastU')"));
            Assert.Null(older.Eval("localStorage.getItem('extra')"));
            // The restore is not reported back as a change.
            Assert.Equal("{\"_lastU\":\"200\",\"note\":\"from the backup\"}", File.ReadAllText(backupFile));
        }

        [Fact]
        public void SelfcarePagesGetTheirScriptsOtherPagesNothing()
        {
            Assert.Equal("installed", browser.Open("https://myinwebo.example/").Eval("document.documentElement.getAttribute('data-helium-backup')"));
            Assert.Equal("installed", browser.Open("https://www.myinwebo.example/").Eval("document.documentElement.getAttribute('data-helium-backup')"));
            Assert.Null(browser.Open("https://helium.example/").Eval("document.documentElement.getAttribute('data-helium-backup')"));
            Assert.Equal(0, browser.Open("https://notmyinwebo.example/").Scripts);
            Assert.Equal(0, browser.Open("http://helium.example/").Scripts);
        }

        [Fact]
        public void RegistrationWritesTheModulesKeys()
        {
            string clsid = typeof(IEModule).GUID.ToString("B").ToUpper();
            string bho = @"Software\Microsoft\Windows\CurrentVersion\Explorer\Browser Helper Objects\" + clsid;
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Classes\CLSID\" + clsid))
                key.SetValue(string.Empty, typeof(IEModule).FullName);
            try
            {
                IEModule.RegisterIEModule(typeof(IEModule));
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(bho))
                    Assert.Equal(typeof(IEModule).FullName, key.GetValue(string.Empty));
                IEModule.UnregisterIEModule(typeof(IEModule));
                Assert.Null(Registry.CurrentUser.OpenSubKey(bho));
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(bho, false);
                Registry.CurrentUser.DeleteSubKeyTree(@"Software\Classes\CLSID\" + clsid, false);
            }
        }
    }

    /// <summary>
    /// The browser whose Open shows a new page at the URL and completes it.
    /// </summary>
    public class HeliumBrowser : WebBrowserStandIn
    {
        private HeliumPage page;

        public HeliumPage Open(string url, params string[] storage)
        {
            page = new HeliumPage(storage);
            Navigate(url);
            return page;
        }

        protected override object ShownDocument => page;
    }

    /// <summary>
    /// A page whose window runs scripts in Jint, with a localStorage, a document element and a
    /// location that counts reloads. The window takes the add-on's variables by late binding.
    /// </summary>
    public class HeliumPage : DynamicObject, mshtml.HTMLDocument, mshtml.IHTMLWindow2, mshtml.IHTMLLocation
    {
        private const string Prelude = @"
var window = this;
function Storage() { this._items = {}; this._keys = []; }
Storage.prototype.getItem = function (k) { return this._items.hasOwnProperty(k) ? this._items[k] : null; };
Storage.prototype.setItem = function (k, v) { if (!this._items.hasOwnProperty(k)) this._keys.push(k); this._items[k] = String(v); };
Storage.prototype.removeItem = function (k) { if (this._items.hasOwnProperty(k)) { delete this._items[k]; this._keys.splice(this._keys.indexOf(k), 1); } };
Storage.prototype.clear = function () { this._items = {}; this._keys = []; };
Storage.prototype.key = function (i) { return this._keys[i]; };
Object.defineProperty(Storage.prototype, 'length', { get: function () { return this._keys.length; } });
var localStorage = new Storage();
var document = { documentElement: { _a: {}, setAttribute: function (n, v) { this._a[n] = v; }, getAttribute: function (n) { return this._a.hasOwnProperty(n) ? this._a[n] : null; } } };";

        private readonly Engine engine = new Engine();

        public HeliumPage(string[] storage)
        {
            engine.Execute(Prelude);
            for (int i = 0; i < storage.Length; i += 2)
                engine.Invoke(engine.Evaluate("Storage.prototype.setItem"), engine.GetValue("localStorage"), new object[] { storage[i], storage[i + 1] });
        }

        public int Scripts { get; private set; }
        public int Reloads { get; private set; }

        public object Eval(string script) => engine.Evaluate(script).ToObject();

        public object execScript(string code, string language)
        {
            Scripts++;
            engine.Execute(code);
            return null;
        }

        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            engine.SetValue(binder.Name, value);
            return true;
        }

        public void reload(bool flag) => Reloads++;

        public mshtml.IHTMLWindow2 parentWindow => this;
        public mshtml.IHTMLLocation location => this;
        public mshtml.IHTMLEventObj @event => null;
        public mshtml.IOmNavigator navigator => throw new NotSupportedException();
        public object Script => throw new NotSupportedException();
        public string title => throw new NotSupportedException();
        public string url => throw new NotSupportedException();
        public string cookie => throw new NotSupportedException();
        public string readyState => "complete";
        public mshtml.IHTMLElementCollection all => throw new NotSupportedException();
        public mshtml.IHTMLSelectionObject selection => throw new NotSupportedException();
        public mshtml.IHTMLFramesCollection2 frames => throw new NotSupportedException();
        public mshtml.IHTMLElement documentElement => throw new NotSupportedException();
        public object onmouseover { get; set; }
        public object onmouseout { get; set; }
        public object onmousedown { get; set; }
        public mshtml.IHTMLElement createElement(string eTag) => throw new NotSupportedException();
        public mshtml.IHTMLElement elementFromPoint(int x, int y) => throw new NotSupportedException();
        public bool execCommand(string cmdID, bool showUI, object value) => throw new NotSupportedException();
        public mshtml.IHTMLElement getElementById(string v) => throw new NotSupportedException();
        public mshtml.IHTMLElementCollection getElementsByTagName(string v) => throw new NotSupportedException();
    }
}
