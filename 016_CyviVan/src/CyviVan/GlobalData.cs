/*
 * Keeps per-user settings, queued reports, browsing history and server entries behind a lazily
 * created single instance. Option, report and counter values live in numbered slots of
 * optionPageData, and history strings live in historyData, a ring of HISTORY_BUFFER_SIZE entries.
 * Most public methods call ConnectOptions first so both stores exist, then work under
 * lock(instance). Options are copied between their slots and a five-line text file in the folder
 * made by the constructor, guarded by the FILE_LOCKED slot. Pending reports are held as one
 * binary-XML blob of a List<ReportData>, and servers are read from and written to the current
 * user's registry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Xml;

namespace CyviVan {
    [ComVisible(false)]
    public class GlobalData {

        /// <summary>
        /// File name that SaveOptions and LoadOptions both join to lastOutputPath.
        /// </summary>
        private static readonly string CFG_FILE_NAME = "CyviVan.cfg";

        /// <summary>
        /// Passed as the second argument when init builds optionPageData.
        /// </summary>
        private static readonly uint MAX_VALUE_BYTES = 2097152; // 1024 * 1024 * 2

        // must be held high enough to cover for minor processing bugs 
        private static readonly uint MAX_PENDING_REPORTS = 3;

        // the size of the submitted history item circular buffer
        private static readonly uint HISTORY_BUFFER_SIZE = 500;

        // byte indexes into share data
        // option page data
        private const int FILE_LOCKED = 6;

        /// <summary>
        /// Slots 1 to 5 hold the five option values, which are saved and loaded in this order, one
        /// per line of the config file.
        /// </summary>
        private const int RADIO_OPTION = 1;
        private const int CHECK_OPTION_1 = 2;
        private const int CHECK_OPTION_2 = 3;
        private const int LIST_OPTION = 4;

        // string at end
        private const int STRING_OPTION = 5;

        // report data
        private const int LAST_REPORT_TIMESTAMP = 0;
        /// <summary>
        /// Holds the serialized pending report list as a byte array, or null while no report has
        /// been queued.
        /// </summary>
        private const int PENDING_REPORTS = 1;

        // history data
        private const int HISTORY_ITEM_COUNTER = 2;

        /// <summary>
        /// Set to false by init the first time the slot reads back empty; after that only
        /// SetVersionCheckedThisSession changes it.
        /// </summary>
        private const int VERSION_CHECKED_THIS_SESSION = 3;

        private const int VERSION_CHECK_NOT_BEFORE_TIME = 4;


        // where a lock, config and report file is stored 
        private string lastOutputPath;

        /// <summary>
        /// Created on the first read of Instance and reused for every later call; the public
        /// methods also lock on it.
        /// </summary>
        private static GlobalData instance = null;

        /// <summary>
        /// Option, report and counter slots, indexed by the constants above.
        /// </summary>
        private MySharedData optionPageData;
        /// <summary>
        /// Ring of history strings, created on the first ConnectOptions call.
        /// </summary>
        private MySharedData historyData;

        /// <summary>
        /// Creates InternetCache\Low\CyviVanOptions if it does not exist. The config file is read
        /// and written there.
        /// </summary>
        private GlobalData() {

            // lock files are here
            string cachePath = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.InternetCache),
                "Low");
            cachePath = Path.Combine( cachePath, "CyviVanOptions");
            if (!Directory.Exists(cachePath))
                Directory.CreateDirectory(cachePath);
            // Kept so SaveOptions and LoadOptions can find the config file in this folder.
            lastOutputPath = cachePath;

            // The slots must exist before any public method runs, so init runs here as well as
            // from ConnectOptions.
            init();
        }

        /// <summary>
        /// Builds optionPageData and writes a default into each slot that reads back null, so later
        /// casts such as (long), (int) and (bool) find a value. Slots that already hold data are
        /// left unchanged.
        /// </summary>
        private void init() {

            // configure the shared values
            optionPageData = new MySharedData("CyviVan",MAX_VALUE_BYTES,10);

            // set defaults - first use or new shared object
            if (optionPageData[LAST_REPORT_TIMESTAMP] == null)
                optionPageData[LAST_REPORT_TIMESTAMP] = (long)0;

            if (optionPageData[HISTORY_ITEM_COUNTER] == null)
                optionPageData[HISTORY_ITEM_COUNTER] = 0;

            if (optionPageData[VERSION_CHECKED_THIS_SESSION] == null)
                optionPageData[VERSION_CHECKED_THIS_SESSION] = false;

            // A FILE_LOCKED value of 0 lets SaveOptions and LoadOptions proceed.
            if (optionPageData[FILE_LOCKED] == null)
                optionPageData[FILE_LOCKED] = 0;
        }

        /// <summary>
        /// Writes the list with DataContractSerializer through a binary XML writer into a memory
        /// stream and returns the bytes. A null list gives null, which deserializeReportsList turns
        /// back into an empty list.
        /// </summary>
        private byte[] serializeReportsList(List<ReportData> reports) {
            if (reports == null) return null;
            using (MemoryStream sirializationStream = new MemoryStream()) {
                DataContractSerializer B = new DataContractSerializer(typeof(List<ReportData>));
                using (XmlDictionaryWriter writer = XmlDictionaryWriter.CreateBinaryWriter(sirializationStream)) {
                    B.WriteObject(writer, reports);
                    // Flushing before the writer is disposed makes sure all content has reached
                    // the stream when ToArray reads it.
                    writer.Flush();
                }
                return sirializationStream.ToArray();
            }
        }

        /// <summary>
        /// Reverses serializeReportsList. Null input yields an empty list, so callers can always
        /// add to or iterate the result. Reader quotas are set to Max so a large blob is not
        /// rejected by size limits.
        /// </summary>
        private List<ReportData> deserializeReportsList(byte[] reportBytes) {
            if (reportBytes == null) return new List<ReportData>();
            using (XmlDictionaryReader reader = XmlDictionaryReader.CreateBinaryReader(
                       reportBytes, XmlDictionaryReaderQuotas.Max)) {
                DataContractSerializer bf = new DataContractSerializer(typeof(List<ReportData>));
                List<ReportData> result = (List<ReportData>)bf.ReadObject(reader);
                return result;
            }
        }


        // startup one time initialization
        //
        private void ConnectOptions() {
            // integrity checks
            if (optionPageData == null)
                init();

            // access the history buffers
            if (historyData == null)
                historyData = new MySharedData("MellaVikHistory", 2500, HISTORY_BUFFER_SIZE);
        }

        /// <summary>
        /// Lazily creates the single GlobalData; on that first read the constructor makes the
        /// folder and runs init.
        /// </summary>
        public static GlobalData Instance {
            get {
                if (instance == null) {
                    instance = new GlobalData();
                }
                return instance;
            }
        }

        public void CloseOptions() {
        }


        /// <summary>
        /// Only makes sure both stores exist, while holding the instance lock.
        /// </summary>
        public void RefreshOptions( IEModule module) {
            lock (instance) {
                ConnectOptions();
            }
        }

        /// <summary>
        /// Makes sure the stores exist, then writes the current option slots to the config file,
        /// all under the instance lock.
        /// </summary>
        public void UpdateOptions( IEModule module) {           
            lock (instance) {
                ConnectOptions();
                SaveOptions();
            }
        }


        /// <summary>
        /// Overwrites the config file with the five option slots, one value per line, in the order
        /// LoadOptions reads them. FILE_LOCKED is set to 1 while writing and reset in finally even
        /// if writing throws. If it is already nonzero, the call returns without saving.
        /// </summary>
        private void SaveOptions() {
            // serialize with other processes if any [simutaneous web server threads or another installation]
            if ((int)optionPageData[FILE_LOCKED] == 0) {
                optionPageData[FILE_LOCKED] = 1;
                try {
                    // otherwise not worth saving stuff in an encrypted file
                    string id = Path.Combine(lastOutputPath, CFG_FILE_NAME);
                    using (StreamWriter ws = new StreamWriter(id, false)) {
                        ws.Write(optionPageData[RADIO_OPTION]);
                        ws.Write(ws.NewLine);
                        ws.Write(optionPageData[CHECK_OPTION_1]);
                        ws.Write(ws.NewLine);
                        ws.Write(optionPageData[CHECK_OPTION_2]);
                        ws.Write(ws.NewLine);
                        ws.Write(optionPageData[LIST_OPTION]);
                        ws.Write(ws.NewLine);
                        ws.Write(optionPageData[STRING_OPTION]);                        
                    }
                }
                finally {
                    optionPageData[FILE_LOCKED] = 0;
                }
            }
        }

        /// <summary>
        /// Reads the config file back into the option slots when the file exists. Lines one and
        /// four are converted to int, lines two and three to bool, and line five is kept as trimmed
        /// text. A missing file leaves the slots unchanged. A file with fewer lines, or with text
        /// that does not convert, throws, and finally still clears FILE_LOCKED. Like SaveOptions,
        /// it does nothing while FILE_LOCKED is nonzero.
        /// </summary>
        public void LoadOptions() {

            ConnectOptions();

            // serialize with any other thread or process
            if ((int)optionPageData[FILE_LOCKED] == 0) {
                optionPageData[FILE_LOCKED] = 1;

                try {
                    // otherwise not worth saving stuff in an encrypted file
                    string id = Path.Combine(lastOutputPath, CFG_FILE_NAME);
                    if (System.IO.File.Exists(id)) {
                        using (StreamReader ws = new StreamReader(id)) {
                            string line = ws.ReadLine();                           
                            optionPageData[RADIO_OPTION] =  Convert.ToInt32(line.Trim());
                            line = ws.ReadLine(); 
                            optionPageData[CHECK_OPTION_1] = Convert.ToBoolean( line.Trim());
                            line = ws.ReadLine(); 
                            optionPageData[CHECK_OPTION_2] = Convert.ToBoolean(line.Trim() );
                            line = ws.ReadLine(); 
                            optionPageData[LIST_OPTION] = Convert.ToInt32(line.Trim());
                            line = ws.ReadLine(); 
                            optionPageData[STRING_OPTION] = line.Trim();
                        }

 
                    }
                }
                finally {
                    optionPageData[FILE_LOCKED] = 0;
                }
            }
        }

        /// <summary>
        /// Returns the slot cast to bool; init guarantees it starts as false.
        /// </summary>
        public bool IsVersionCheckedThisSession() {
            ConnectOptions();
            lock (instance) {
                return (bool) optionPageData[VERSION_CHECKED_THIS_SESSION];
            }
        }

        public void SetVersionCheckedThisSession( bool value) {
            ConnectOptions();
            lock (instance) {
                optionPageData[VERSION_CHECKED_THIS_SESSION] = value;
            }
        }

/* confirmed: need to queue these on html took too much older browser time
 * when generating screenshots
 */
        public void AddReport(ReportData rd) {
            // Appends rd to the deserialized pending list and stores the list back. Once the list
            // grows past MAX_PENDING_REPORTS, the oldest entry at index 0 is dropped, so a fourth
            // report pushed onto three leaves the newest three.
            ConnectOptions();
            lock (instance) {
                // get the list of reports
                List<ReportData> plist = 
                    deserializeReportsList((byte[])optionPageData[PENDING_REPORTS]);
                plist.Add(rd);
                if (plist.Count > MAX_PENDING_REPORTS)
                    plist.RemoveAt(0);
                optionPageData[PENDING_REPORTS] = serializeReportsList(plist);
                long t = (long) optionPageData[LAST_REPORT_TIMESTAMP];
                // Stores rd.time's ticks when they are later than the stored value, otherwise the
                // current time: with 500 stored and rd at 400, the current ticks are written.
                optionPageData[LAST_REPORT_TIMESTAMP] = (t < rd.time.Ticks)? rd.time.Ticks: DateTime.Now.Ticks; 
            }

            return;
        }


        /// <summary>
        /// Records url in the history ring as "milliseconds|url", where milliseconds are DateTime
        /// ticks divided by 10000. Anything not starting with http, in any letter case, returns
        /// before a store is touched. URLs longer than 2000 characters are cut to 2000 and end with
        /// three dots.
        /// </summary>
        public void AddToHistory(string url) {
            if (url == null || !url.ToLower().StartsWith("http")) {  // only http or https
                return;
            }

            ConnectOptions();
            lock (instance) {

                // shorten links for the display
                if (url.Length > 2000)
                    url = url.Substring(0, 2000) + "...";

                // create the bigdigger list item
                string entry = (DateTime.Now.Ticks / 10000) + "|" + url;
                // The counter grows without bound and the slot is the counter modulo
                // HISTORY_BUFFER_SIZE, so counter 503 writes slot 3 and replaces the entry written
                // at counter 3.
                int item_counter = (int)optionPageData[HISTORY_ITEM_COUNTER];
                try {
                    long item_pointer = item_counter % HISTORY_BUFFER_SIZE; ;
                    historyData[(int)item_pointer] = entry;
                    // Incremented only after the write succeeds; an exception skips the increment,
                    // is swallowed, and leaves the counter as it was.
                    optionPageData[HISTORY_ITEM_COUNTER] = item_counter + 1;
                }
                catch { // ignore full buffers
                }
            }
        }


        /// <summary>
        /// Returns the history entries whose URL starts with site, newest first, by walking the
        /// ring backwards from the last written slot.
        /// </summary>
        public List<HistItem> FindHistoryItems(string site) {
            List<HistItem> histitems = new List<HistItem>();
            char[] sep = { '|' };
            ConnectOptions();
            lock (instance) {

                int n = (int)optionPageData[HISTORY_ITEM_COUNTER];
                if (n == 0)
                    return histitems;

                // nn is how many slots to visit: the counter, capped at the ring size once the
                // ring has wrapped.
                int nn = n;
                n--;  // this is for this process - don't know about other processes

                if (nn > HISTORY_BUFFER_SIZE)
                    nn = (int)HISTORY_BUFFER_SIZE;

                // Starts at the last written slot. Counter 3 reads slots 2, 1, 0. Counter 502
                // starts at slot 1 and wraps from 0 to 499, reading all 500 slots.
                n = (int) (n % HISTORY_BUFFER_SIZE);
                // Any split, cast or parse failure ends the walk silently and returns the items
                // found so far.
                try {
                    for (; nn > 0; nn--) { // go backwards
                        string entry = (string)historyData[n];
                        // An empty slot means the ring has not been filled that far, so the walk
                        // ends.
                        if (entry == null) break;
                                             
                        // Splits at the first bar only, so a bar inside the URL stays in kv[1].
                        string[] kv = entry.Split(sep, 2);
                        
                        if (kv[1].StartsWith(site)) {
                            HistItem h = new HistItem();
                            h.time = Convert.ToInt64(kv[0]);
                            h.target = kv[1];
                            histitems.Add(h);
                        }

                        n--;
                        if (n < 0) n = (int)HISTORY_BUFFER_SIZE - 1;
                    }
                }
                catch { }
            }

            return histitems;
        }


        /// <summary>
        /// Reads the timestamp slot, or 0 if it is still empty.
        /// </summary>
        public long LastReportTime() {
            ConnectOptions();
            lock (instance) {
                object tmpTime = optionPageData[LAST_REPORT_TIMESTAMP];
                return (tmpTime == null) ? 0 : (long) tmpTime;
            }
        }

        /// <summary>
        /// Lists the genid of each queued report, oldest first.
        /// </summary>
        public List<string> PendingReportsIds() {
            ConnectOptions();
            List<string> result = new List<string>();
            lock (instance) {
                List<ReportData> plist = deserializeReportsList(
                                                        (byte[])optionPageData[PENDING_REPORTS]);
                foreach (ReportData rd in plist) {
                    result.Add(rd.genid);
                }
            }
            return result;
        }


        /// <summary>
        /// Returns the pending report whose genid matches, or null; genid must not be null. If
        /// several reports match, the last one is returned. With delete set and a match found, the
        /// list is rewritten without every matching entry and the timestamp is set to now.
        /// </summary>
        public ReportData GetReport(String genid, bool delete) {
            ConnectOptions();
            List<ReportData> tmpList = new List<ReportData>();
            ReportData result = null;
            lock (instance) {
                List<ReportData> plist = deserializeReportsList(
                                                        (byte[])optionPageData[PENDING_REPORTS]);
                foreach (ReportData rd in plist) {
                    if (genid.Equals(rd.genid)) {
                        result = rd;
                    }
                    else {
                        tmpList.Add(rd);
                    }
                }

                if (delete && result != null) {
                    optionPageData[PENDING_REPORTS] = serializeReportsList(tmpList);
                    optionPageData[LAST_REPORT_TIMESTAMP] = DateTime.Now.Ticks;
                }
            }

            return result;
        }


        /// <summary>
        /// Adds one built-in server when none were read, so callers always get at least one entry.
        /// </summary>
        private void ensureDefaultServer(List<BdServer> servers) {
            if (servers.Count == 0) {
                BdServer s = new BdServer();
                s.Name = "My MellaVik service";
                s.Url = "https://my.service.example/";
                servers.Add(s);
            }
        }

        /// <summary>
        /// Reads ServersCount and the 1-based ServerName_i and ServerUrl_i values from the current
        /// user's registry key. A missing key or a count of 0 yields only the default server.
        /// </summary>
        public List<BdServer> GetServers() {
            List<BdServer> servers = new List<BdServer>();
            ConnectOptions();
            lock (instance) {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\MellaVik for IE",
                        true)) {
                    if (key != null) {
                        int n = (int)key.GetValue("ServersCount", 0);
                        for (int i = 1; i <= n; i++) { // because i love VB.NET style arrays
                            BdServer s =new BdServer();
                            s.Name = (string)key.GetValue("ServerName_" + i, "");
                            s.Url = (string)key.GetValue("ServerUrl_" + i, "");
                            servers.Add(s);
                        }
                    }
                }
            }

            ensureDefaultServer(servers);
            return servers;
        }


        /// <summary>
        /// Writes the servers as 1-based ServerUrl_i and ServerName_i values plus ServersCount,
        /// which GetServers uses as its bound. Values left over from a longer earlier list stay in
        /// the registry but are not read. A null name is stored as an empty string.
        /// </summary>
        public void UpdateServersList(List<BdServer> servers) {
            ConnectOptions();
            lock (instance) {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\MellaVik for IE")) {
                    if (key != null) {
                        int seq = 0;
                        foreach (BdServer s in servers) {
                            seq++;
                            key.SetValue("ServerUrl_" + seq, s.Url);
                            key.SetValue("ServerName_" + seq, s.Name == null ? "" : s.Name);
                        }
                        key.SetValue("ServersCount", seq);
                    }
                    else {
                        MessageBox.Show("Failed to write settings to the registry.", "Error",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
        }


        /// <summary>
        /// Returns the first server whatever host is. GetServers never returns an empty list, so
        /// index 0 exists.
        /// </summary>
        public BdServer GetMellaVikServerForHost(string host) {
            List<BdServer> serverList = GetServers();

            if (serverList.Count == 1) return serverList[0];

            // never happens yet - configuration not set up
            return serverList[0];
        }
    }
}
