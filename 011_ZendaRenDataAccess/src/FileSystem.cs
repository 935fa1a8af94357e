using System;
using System.IO;
using System.Text;
using ZendaRen.DataModel;

namespace ZendaRen.DataAccess
{
    /// <summary>
    /// Where ZendaRen keeps its files. The data folder is one the browser's protected mode may
    /// write to (LocalLow there); files for other places are written to temp files and moved by
    /// the broker.
    /// </summary>
    public static class FileSystem
    {
        public static string DataFolder
        {
            get
            {
                string root = null;
                if (WindowsApi.IsProtectedModeProcess())
                {
                    Guid localAppDataLow = new Guid(WindowsApi.FOLDERID_LocalAppDataLow);
                    WindowsApi.IEGetWriteableFolderPath(ref localAppDataLow, out root);
                }
                if (string.IsNullOrEmpty(root))
                {
                    root = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                }
                string folder = Path.Combine(root, TaskSchedulerAccess.Folder, ProductInfo.ProductName);
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        public static string AppSettingsFileName
        {
            get { return Path.Combine(DataFolder, "AppSettings.json"); }
        }

        public static string SiteDataTagsFileName
        {
            get { return Path.Combine(DataFolder, "SiteDataTags.json"); }
        }

        public static string AutoSaveFileName
        {
            get { return Path.Combine(DataFolder, "AutoSave.json"); }
        }

        public static string ReadText(string fileName)
        {
            return File.ReadAllText(fileName);
        }

        public static void WriteText(string fileName, string text)
        {
            File.WriteAllText(fileName, text);
        }

        /// <summary>
        /// Writes the text to a new temp file in the given encoding and returns its path.
        /// </summary>
        public static string SaveToTempFile(string text, Encoding encoding)
        {
            string fileName = GetTempFileName();
            File.WriteAllText(fileName, text, encoding);
            return fileName;
        }

        public static string GetTempFileName()
        {
            return Path.GetTempFileName();
        }

        /// <summary>
        /// A new folder name under the temp folder for images being downloaded; the broker moves
        /// them from there and removes it.
        /// </summary>
        public static string GetWritableImageDirectory()
        {
            return Path.Combine(Path.GetTempPath(), ProductInfo.ProductName + "Images" + Guid.NewGuid().ToString("N"));
        }

        /// <summary>
        /// The folder the images of a data file go to: "name_images" beside the file, or
        /// My Pictures\ZendaRen\name. The broker empties it before moving the images in, so it
        /// is never the data file's own folder. Images kept on the web have none.
        /// </summary>
        public static string GetImageDirectory(ImageLocation location, string dataFileName)
        {
            string name = Path.GetFileNameWithoutExtension(dataFileName);
            switch (location)
            {
                case ImageLocation.Data:
                    return Path.Combine(Path.GetDirectoryName(Path.GetFullPath(dataFileName)), name + "_images");
                case ImageLocation.MyPictures:
                    return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures), ProductInfo.ProductName, name);
                default:
                    return null;
            }
        }
    }
}
