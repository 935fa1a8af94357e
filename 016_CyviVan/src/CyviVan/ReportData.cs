/*
 * Holds one issue report: a fresh id, the creation time, the page URL and its derived host, the
 * target server URL, and a list of LogDig attachments. A caller builds it from a URL, then
 * AddScreenshot and AddHistory each append one LogDig entry when they have data. ToJson writes the
 * id, both timestamps, kind, host, an optional action id and every attachment into one JSON
 * string. LogDig, HistItem and BdServer are plain serializable field holders, and
 * BdServer.ToString gives the label used in the toolbar menu.
 */
using System;
using System.Collections.Generic;
using JSONSharp;
using JSONSharp.Values;
using JSONSharp.Collections;


namespace CyviVan
{
    [Serializable()]
    public class ReportData
    {
        /// <summary>
        /// A new GUID string for each report; the toolbar sends it to the server as scid.
        /// </summary>
        public readonly String genid = System.Guid.NewGuid().ToString();
        public readonly DateTime time = DateTime.Now;
        public String url;
        public String host;
        public readonly String kind = "ISSUE";
        public String bdServer;
        public List<LogDig> logdig = new List<LogDig>() ;

        public ReportData(String url)
        {
            this.url = url;
            host = getHostnameForUri(url);
        }

        public static String getHostnameForUri(String uri)
        {

            int i = uri.IndexOf("://");
            if (i != -1)
            {
                int j = uri.IndexOf("/", i + 3);
                if (j != -1)
                {
                    String ret = uri.Substring(0, j).ToLower();
                    return ret;
                }
            }
            return null;
        }

        public void AddScreenshot(byte[] imageBytes)
        {
            // A screenshot that could not be taken (null) adds no entry; the report goes on without it.
            if (imageBytes == null)
            {
                return;
            }
            // A screenshot entry fills fileName, contentBase64 and contentType, which ToJson
            // writes only when they are non-null.
            LogDig logDig = new LogDig();
            logDig.type = "screenshot";
            logDig.name = "screen_Page";
            logDig.fileName = "screen_Page";
            logDig.contentBase64 = Convert.ToBase64String(imageBytes);
            logDig.contentType = "image/jpeg";
            this.logdig.Add(logDig);
        }

        /// <summary>
        /// A null or empty list adds nothing. Otherwise each item becomes {"target":...,
        /// "time":...} in one JSON array, stored as the text of a single history LogDig.
        /// </summary>
        public void AddHistory(List<HistItem> list)
        {
            if (list == null || list.Count == 0)
            {
                return;
            }
            var histArr = new List<JSONValue>() ;
            foreach (HistItem item in list)
            {
                JSONObjectCollection histItem = new JSONObjectCollection();
                histItem.Add(new JSONStringValue("target"), new JSONStringValue(item.target));
                histItem.Add(new JSONStringValue("time"), new JSONNumberValue(item.time));
                histArr.Add(histItem);
            }
            JSONArrayCollection histList = new JSONArrayCollection(histArr);
            String jsonStr = histList.ToString();
            LogDig logDig = new LogDig();
            logDig.type = "history";
            logDig.name = "historyJson";
            logDig.text = jsonStr;
            logDig.source = "browser";
            this.logdig.Add(logDig);
        }
        public String ToJson(Dictionary<String, String> meta)
        {
            JSONObjectCollection objCol = new JSONObjectCollection();
            objCol.Add(new JSONStringValue("genid"), new JSONStringValue(genid));
            // Dividing by 10000 turns 100-nanosecond ticks into milliseconds, counted from
            // 0001-01-01 in local time, not from the Unix epoch. "now" is taken at serialization,
            // so it exceeds "time" by the delay between creating the report and calling ToJson.
            objCol.Add(new JSONStringValue("time"), new JSONNumberValue(time.Ticks / 10000));
            objCol.Add(new JSONStringValue("now"), new JSONNumberValue(DateTime.Now.Ticks / 10000));
            objCol.Add(new JSONStringValue("kind"), new JSONStringValue(kind));
            // The host key is left out when getHostnameForUri returned null.
            if (host != null)
            {
                objCol.Add(new JSONStringValue("host"), new JSONStringValue(host));
            }
            // meta must be non-null; its "action" value is written under the key "actionID".
            if (meta.ContainsKey("action"))
            {
                objCol.Add(new JSONStringValue("actionID"), new JSONStringValue(meta["action"]));
            }

            List<JSONValue> logDigList = new List<JSONValue>();
            foreach (LogDig item in logdig)
            {
                JSONObjectCollection ld = new JSONObjectCollection();
                ld.Add(new JSONStringValue("type"), new JSONStringValue(item.type));
                ld.Add(new JSONStringValue("name"), new JSONStringValue(item.name));
                // Fields that are null are omitted from each entry. Screenshots supply fileName,
                // contentBase64 and contentType; history supplies text and source.
                if (item.fileName != null) ld.Add(new JSONStringValue("fileName"), new JSONStringValue(item.fileName));
                if (item.contentBase64 != null) ld.Add(new JSONStringValue("contentBase64"), new JSONStringValue(item.contentBase64));
                if (item.contentType != null) ld.Add(new JSONStringValue("contentType"), new JSONStringValue(item.contentType));
                if (item.text != null) ld.Add(new JSONStringValue("text"), new JSONStringValue(item.text));
                if (item.source != null) ld.Add(new JSONStringValue("source"), new JSONStringValue(item.source));
                logDigList.Add(ld);
            }
            objCol.Add(new JSONStringValue("logdig"), new JSONArrayCollection(logDigList));
            return objCol.ToString() ;

        }
    }
    [Serializable()]
    public class LogDig
    {
        public String type;
        public String name;
        public String fileName;
        public String contentBase64;
        public String contentType;
        public String text;
        public String source;
    }
    [Serializable()]
    public class HistItem
    {
        public long time;
        public String target;
    }
    [Serializable()]
    public class BdServer
    {
        public override String ToString()
        {
            if (String.IsNullOrEmpty(Name) || Url.Equals(Name))
            {
                return Url;
            }
            else
            {
                return Name + " (" + Url + ")";
            }
        }
        public String Name;
        public String Url;
    }




}
