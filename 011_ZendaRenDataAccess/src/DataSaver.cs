/*
 * Saves a page list as a data file in one of several text formats and, unless images stay on the
 * web, stores image cells as local files. The constructor builds one DataTable, capped at
 * maxRecords, that every step shares. Save runs three steps in a fixed order: rewrite image cells
 * to local file URIs, serialize the table, then fetch or decode each recorded image source. Output
 * is written to a temporary location first and moved into place through BrokerAccess. Events
 * report image progress, image failures and completion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.IO;
using System.Net;
using ZendaRen.DataModel;
using System.Drawing;
using System.Text.RegularExpressions;
using Newtonsoft.Json;

namespace ZendaRen.DataAccess
{
    public class DataSaver
    {
        /// <summary>
        /// Source pages; only the JSON format reads this instead of dataTable.
        /// </summary>
        private DataPageList dataPageList;
        /// <summary>
        /// Built once in the constructor and rewritten in place by PreprocessImageSources, so the
        /// image step and the save step see the same cells.
        /// </summary>
        private DataTable dataTable;
        private ImageLocation imageLocation;
        private DataFormat dataFormat;
        private string tempImageFolder;
        private string permImageFolder;
        private string permDataFileName;
        /// <summary>
        /// Row cap passed to ToDataTable and reused by the JSON branch, which treats zero or less
        /// as no cap.
        /// </summary>
        private int maxRecords;

        public delegate void ProgressChangeEventHandler(int Progress, int ProgressMax);
        public delegate void ProcessCompleteHandler();
        public delegate void DownloadErrorHandler(string message);

        /// <summary>
        /// Table name read only by the SQL format; set it before saving in that format.
        /// </summary>
        public string SqlTableName { get; set; }

        /// <summary>
        /// Raised after each image is stored, with the successes so far and the number of distinct
        /// sources.
        /// </summary>
        public event ProgressChangeEventHandler ProgressChanged;
        public event ProcessCompleteHandler ProcessComplete;
        public event DownloadErrorHandler DownloadError;

        /// <summary>
        /// Maps each distinct image source (URL or data URI) to its generated file name.
        /// PreprocessImageSources fills it and DownloadImages reads it, so one source used in many
        /// cells gives one file.
        /// </summary>
        private Dictionary<string, string> imageNames = new Dictionary<string, string>();

        /// <summary>
        /// The table and both folder paths are fixed here for the life of the instance. fileName is
        /// both the data file target and the key for the image folder.
        /// </summary>
        public DataSaver(DataPageList dps, ImageLocation location, DataFormat format, string fileName, int maxRecords)
        {
            dataFormat = format;
            imageLocation = location;
            permDataFileName = fileName;
            dataPageList = dps;
            this.maxRecords = maxRecords;
            dataTable = dps.ToDataTable(maxRecords);
            tempImageFolder = FileSystem.GetWritableImageDirectory();
            permImageFolder = FileSystem.GetImageDirectory(imageLocation, fileName);
        }

        /// <summary>
        /// Order matters: cells must point at local files before SaveData serializes the table, and
        /// DownloadImages fetches exactly the sources that preprocessing recorded.
        /// </summary>
        public void Save()
        {
            PreprocessImageSources();
            SaveData();
            DownloadImages();
        }

        /// <summary>
        /// Encoding starts as UTF-16, and ConvertToString may switch it to ASCII; the text goes to
        /// a temporary file that BrokerAccess then moves to its final name.
        /// </summary>
        public void SaveData()
        {
            Encoding encoding = Encoding.Unicode;
            string dataString = "";
            ConvertToString(ref encoding, ref dataString);
            string tempFilePath = FileSystem.SaveToTempFile(dataString, encoding);
            BrokerAccess.MoveFile(tempFilePath, permDataFileName);
        }

        /// <summary>
        /// Conversion still runs on the calling thread; only the write and move run on the worker.
        /// Any exception there is discarded, and no event reports success or failure.
        /// </summary>
        public void SaveDataAsync()
        {
            Encoding encoding = Encoding.Unicode;
            string dataString = "";
            ConvertToString(ref encoding, ref dataString);
            System.ComponentModel.BackgroundWorker SaveWorker = new System.ComponentModel.BackgroundWorker();
            System.ComponentModel.DoWorkEventHandler work = (object sender, System.ComponentModel.DoWorkEventArgs e) =>
            {
                try
                {
                    string tempFilePath = FileSystem.SaveToTempFile(dataString, encoding);
                    BrokerAccess.MoveFile(tempFilePath, permDataFileName);
                }
                catch
                {
                }
            };
            SaveWorker.DoWork += work;
            SaveWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Any read or parse failure yields an empty list instead of an exception. MaxJsonLength is
        /// raised so a large autosave is not rejected by the serializer's default length limit.
        /// </summary>
        public static DataPageList GetAutoSaveData()
        {
            DataPageList dataPageList = new DataPageList();
            try
            {
                System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer() { MaxJsonLength = Int32.MaxValue };
                string text = FileSystem.ReadText(FileSystem.AutoSaveFileName);
                dataPageList = serializer.Deserialize<DataPageList>(text);
            }
            catch
            {
                dataPageList = new DataPageList();
            }
            return dataPageList;
        }




        /// <summary>
        /// Fills dataString for the chosen format and changes encoding only for formats written as
        /// ASCII; a format with no case here leaves the empty string and UTF-16.
        /// </summary>
        private void ConvertToString(ref Encoding encoding, ref string dataString)
        {
            switch (dataFormat)
            {
                case DataFormat.CSV_UNICODE:
                    // The Unicode variant separates fields with tabs, the ASCII variant below with
                    // commas.
                    dataString = CsvWriter.WriteToString(dataTable, true, true, "\t");
                    break;
                case DataFormat.CSV_ASCII:
                    dataString = CsvWriter.WriteToString(dataTable, true, true, ",");
                    encoding = Encoding.ASCII;
                    break;
                case DataFormat.SQL:
                    dataString = GenerateSQL.BuildInsertSQL(dataTable, SqlTableName);
                    encoding = Encoding.ASCII;
                    break;
                case DataFormat.XML:
                    // A DataTable can belong to only one DataSet, so this branch throws if an
                    // earlier XML conversion on this instance already added the table. The empty
                    // Namespace keeps GetXml from writing a namespace.
                    DataSet ds = new DataSet();
                    ds.Namespace = "";
                    ds.Tables.Add(dataTable);
                    dataString = ds.GetXml();
                    break;
                case DataFormat.HTML:
                    // The HTML writer receives the target file name as well as the table.
                    dataString = HtmlFromDataTable.ConvertToHtmlFile(dataTable, permDataFileName);
                    break;
                // Example: with maxRecords 10 and 25 pages, only the first 10 pages are
                // serialized; with maxRecords 0, all 25 are.
                case DataFormat.JSON:
                    // JSON is serialized from the page list, not the table, so the row limit is
                    // applied to the pages here.
                    dataString = JsonConvert.SerializeObject(maxRecords > 0 && dataPageList.DataPages.Count > maxRecords
                        ? new DataPageList() { DataPages = dataPageList.DataPages.GetRange(0, maxRecords) } : dataPageList);
                    break;
            }
        }

        // download pictures
        private bool DataTableContainsImages()
        {
            foreach (DataColumn dc in dataTable.Columns)
                if (IsImage(dc)) return true;
            return false;
        }

        /// <summary>
        /// True only when the column's DataCaptureType extended property holds that enum value; a
        /// missing property is null, fails the type test and gives false.
        /// </summary>
        internal static bool IsImage(DataColumn dc)
        {
            return (dc.ExtendedProperties["DataCaptureType"] is DataCaptureType) && ((DataCaptureType)dc.ExtendedProperties["DataCaptureType"] == DataCaptureType.Image);
        }

        private static bool IsHRef(DataColumn dc)
        {
            return (dc.ExtendedProperties["DataCaptureType"] is DataCaptureType) && ((DataCaptureType)dc.ExtendedProperties["DataCaptureType"] == DataCaptureType.Link);
        }


        /// <summary>
        /// Returns at once for the Web location or a table without image columns, which leaves
        /// imageNames empty and turns DownloadImages into a no-op.
        /// </summary>
        private void PreprocessImageSources()
        {
            if (imageLocation == ImageLocation.Web || !DataTableContainsImages()) return;
            int imageCounter = 0;
            foreach (DataRow dr in dataTable.Rows)
            {
                foreach (DataColumn dc in dataTable.Columns)
                {
                    if (IsImage(dc))
                    {
                        string url = dr[dc].ToString();
                        if (String.IsNullOrEmpty(url)) continue;

                        string newImageName = null;
                        // A source seen before reuses its file name, so duplicate cells share one
                        // file.
                        if (imageNames.ContainsKey(url))
                        {
                            newImageName = imageNames[url];
                        }
                        else
                        {
                            // Advances for every new source, even one that ends up with no
                            // extension, so numbers in file names can have gaps.
                            imageCounter++;
                            string fileExtension = null;
                            if (url.StartsWith("data:image"))
                            {
                                try
                                {
                                    // Example: "data:image/png;base64,..." gives type "png" and
                                    // extension ".png". A type containing characters invalid in
                                    // file names gets no extension, so the cell keeps its data
                                    // URI.
                                    string imageType = Regex.Match(url, "data:image/(?<type>.+?);(?<base>.+?),(?<data>.+)").Groups["type"].Value;
                                    if (imageType.IndexOfAny(Path.GetInvalidFileNameChars()) < 0)
                                        fileExtension = "." + imageType;
                                }
                                catch
                                {
                                    //do nothind, it's not a DataImageURI
                                }
                            }
                            else
                            {
                                // A relative or malformed URL gets no file, and its cell keeps
                                // the URL.
                                Uri uri;
                                if (Uri.TryCreate(url, UriKind.Absolute, out uri))
                                    fileExtension = Path.GetExtension(uri.LocalPath);
                            }

                            if (fileExtension != null)
                            {
                                // Zero-padded to five digits: the third new source with ".png"
                                // becomes DTB00003.png.
                                newImageName = "DTB" + imageCounter.ToString("00000") + fileExtension;
                                imageNames.Add(url, newImageName);
                            }
                        }
                        if (newImageName != null)
                        {
                            // The cell becomes an absolute file URI, so permImageFolder must be an
                            // absolute path for the Uri constructor to accept it.
                            string imagePath = Path.Combine(permImageFolder, newImageName);
                            Uri permImage = new Uri(imagePath);
                            dr[dc] = permImage.AbsoluteUri;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Raises no events, not even ProcessComplete, when no sources were recorded. Each file
        /// goes to tempImageFolder first, and all of them are moved together after the loop.
        /// </summary>
        private void DownloadImages()
        {
            if (imageNames.Count > 0)
            {
                // CreateDirectory does nothing if the folder already exists.
                Directory.CreateDirectory(tempImageFolder);

                WebClient Client = new WebClient();
                int DownloadCount = 0;
                int DownloadErrorCount = 0;
                foreach (KeyValuePair<string, string> kvp in imageNames)
                {
                    try
                    {
                        string uriString = kvp.Key;
                        string localPath = Path.Combine(tempImageFolder, kvp.Value);
                      
                        if (!String.IsNullOrEmpty(uriString))
                        {
                            if(uriString.StartsWith("data:image"))
                            {
                                SaveDataImage(uriString, localPath);
                            }
                            else
                            {
                                Client.DownloadFile(uriString, localPath);
                            }
                        }
                        // Reached only on success, so the final count can fall short of the total
                        // passed as the maximum.
                        DownloadCount++;
                        if (ProgressChanged != null)
                            ProgressChanged(DownloadCount, imageNames.Count);
                    }
                    catch (Exception ex)
                    {
                        // A failure skips that source and the loop continues. The details go to
                        // the log, and only the count appears in the DownloadError message.
                        DownloadErrorCount++;
                        Log.WriteLine("Error downloading image " + kvp.Key + System.Environment.NewLine + ex.Message);
                    }
                }

                // Moved files keep their generated names, which match the URIs already written
                // into the data file.
                if (imageLocation != ImageLocation.Web)
                    BrokerAccess.MoveFiles(tempImageFolder, permImageFolder, false);
                if (DownloadErrorCount > 0 && DownloadError != null)
                     DownloadError("Images download has completed with errors. " + DownloadErrorCount.ToString() + " image(s) could not be downloaded from the target web site. Check application log for details.");

                // Raised after errors too, once the move has run.
                if (ProcessComplete != null)
                    ProcessComplete();
            }

        }

        /// <summary>
        /// Treats everything after the first comma as base64, so a data URI that is not base64
        /// throws here, and DownloadImages counts it as a failure. Image.FromStream rejects bytes
        /// that do not decode as an image. The stream stays open until Save finishes because the
        /// image reads from it.
        /// </summary>
        private void SaveDataImage(string data, string localPath)
        {
            string imageData = Regex.Match(data, "data:image/(?<type>.+?),(?<data>.+)").Groups["data"].Value;
            byte[] imageBytes = Convert.FromBase64String(imageData);
            using (MemoryStream memstream = new MemoryStream(imageBytes))
            {
                Image image = Image.FromStream(memstream, true);
                image.Save(localPath);
            }

        }



        // supported locations
        public static List<ImageLocationItem> GetLocations()
        {
            // Choices for where images go; with Web, image cells keep their original URLs.
            return new List<ImageLocationItem>()
            {
                new ImageLocationItem() { Location = ImageLocation.Data, LocationDescription = "Same as Data" },
                new ImageLocationItem() { Location = ImageLocation.MyPictures, LocationDescription = "My Pictures" }, 
                new ImageLocationItem() { Location = ImageLocation.Web, LocationDescription = "Web (Keep Online)" }   
            };
        }

        // supported formats
        public static List<DataFormatItem> GetDataFormats() 
        {
            // Output formats offered for selection, each with its display label.
            return new List<DataFormatItem>()
            {
                new DataFormatItem() { Format = DataFormat.CSV_UNICODE, FormatDescription = "CSV Unicode" }, 
                new DataFormatItem() { Format = DataFormat.CSV_ASCII, FormatDescription = "CSV ASCII" },      
                new DataFormatItem() { Format = DataFormat.SQL, FormatDescription = "SQL" },                
                new DataFormatItem() { Format = DataFormat.XML, FormatDescription = "XML" },                
                new DataFormatItem() { Format = DataFormat.HTML, FormatDescription = "HTML" }     
            };
        }

    }
}
