using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ObroVik.IE;
using System.Runtime.InteropServices;

namespace Jalbeza.IEsplit
{
    /// <summary>
    /// Process-wide holder of the title and hot key options, kept in a Settings object and written
    /// to iesplit.cfg.
    /// </summary>
    [ComVisible(false)]
    public class GlobalData
    {
        private string lastOutputPath; //Folder that holds the options file
        private Settings optionPageData; //Shared option values

        private static GlobalData instance = null;

        /// <summary>
        /// These are slot indexes into optionPageData, not option values.
        /// </summary>
        private int FILE_LOCKED = 0;
        private int SHOW_TITLE = 1;
        private int ENABLE_HOT_KEY = 2;

        /// <summary>
        /// Constructor of GlobalData
        /// </summary>
        public GlobalData()
        {
            // The folder is under the Low cache folder, which a low-integrity (protected mode) IE
            // process can write to.
            string IECachePath = Environment.GetFolderPath(Environment.SpecialFolder.InternetCache);

            string IELowPath = Path.Combine(IECachePath, "Low"); 

            string saveLocation = "";
            
            string path = Path.Combine(IELowPath, "IESplitProOptionPage");
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
            saveLocation = path;
            
            lastOutputPath = saveLocation;
            // The arguments passed to Settings are not defined here and are kept as they are.
            optionPageData = new Settings("IESplitProOptionPage", 512, 10);
            optionPageData[FILE_LOCKED] = 0;
            optionPageData[SHOW_TITLE] = 1;
            optionPageData[ENABLE_HOT_KEY] = 1;
            // The options saved in an earlier session replace the defaults.
            LoadOptions();
        }

        /// <summary>
        /// Recreates the settings after CloseOptions has set them to null. The hot key default here
        /// is 2, while the constructor uses 1.
        /// </summary>
        private void ConnectOptions()
        {
            //Initialize the settings if not yet done so
            if (optionPageData == null)
            {
                optionPageData = new Settings("IESplitProOptionPage", 512, 10);
                optionPageData[FILE_LOCKED] = 0;
                optionPageData[SHOW_TITLE] = 1;
                optionPageData[ENABLE_HOT_KEY] = 2;
            }
        }
        /// <summary>
        /// Single instance of GlobalData that can be reused by many different controls
        /// </summary>
        public static GlobalData Instance
        {
            // Lazy creation without a lock, so two threads arriving at the same time could each
            // build an instance.
            get
            {
                if (instance == null)
                    instance = new GlobalData();
                return instance;
            }
        }

        /// <summary>
        /// Make sure all settings are upto date and the file locking is reset to open
        /// </summary>
        public void CloseOptions()
        {
            // Locks on the singleton; if Instance has never been read, instance is null and lock
            // throws.
            lock (instance)
            {
                // Terminate settings
                if (optionPageData != null)
                {
                    try
                    {
                        SaveOptions();
                    }
                    finally
                    {
                        optionPageData.Dispose();
                        optionPageData = null;
                    }
                }
            }
        }

        /// <summary>
        /// Save file to record file across multiple callings of this software
        /// </summary>
        private void SaveOptions()
        {
            // FILE_LOCKED is an in-memory re-entry flag, not an OS file lock. A save that is
            // already running makes this call skip silently.
            if ((int)optionPageData[FILE_LOCKED] == 0)
            {
                optionPageData[FILE_LOCKED] = 1;
                try
                {
                    // The file to write to.
                    string saveLocation = System.IO.Path.Combine(lastOutputPath, "iesplit.cfg");
                    // Overwrites the file. Layout: show-title on line one, hot key on line two,
                    // for example "1", "1".
                    using (StreamWriter sw = new StreamWriter(saveLocation, false))
                    {
                        sw.Write(optionPageData[SHOW_TITLE]);
                        sw.Write(sw.NewLine);
                        sw.Write(optionPageData[ENABLE_HOT_KEY]);
                        sw.Write(sw.NewLine);
                    }
                }
                finally
                {
                    optionPageData[FILE_LOCKED] = 0;
                }
            }
        }

        /// <summary>
        /// Update the title and hot key options and save them; -1 leaves a value unchanged
        /// </summary>
        /// <param name="showtitle"></param>
        /// <param name="enablehotkey"></param>
        public void UpdateOptions(int showtitle, int enablehotkey)
        {
            // A value of -1 leaves that option unchanged, so UpdateOptions(0, -1) changes only the
            // title.
            lock (instance)
            {
                ConnectOptions();
                if (showtitle != -1)
                    optionPageData[SHOW_TITLE] = showtitle;
                if (enablehotkey != -1)
                    optionPageData[ENABLE_HOT_KEY] = enablehotkey;
                SaveOptions();
            }
        }

        /// <summary>
        /// Make sure the settings are initialized, and hand the title and hot key options to the bar
        /// </summary>
        /// <param name="module"></param>
        public void RefreshOptions(IEsNavigationBar module)
        {
            lock (instance)
            {
                ConnectOptions();
                module.set_show_title((int)optionPageData[SHOW_TITLE]);
                module.set_enable_hotkey((int)optionPageData[ENABLE_HOT_KEY]);
            }
        }


        /// <summary>
        /// Load saved options through a file
        /// </summary>
        public void LoadOptions()
        {
            //Initialize the settings if not yet done so
            ConnectOptions();

            // Not locked, unlike Update and Close. A missing file keeps the current values.
            if ((int)optionPageData[FILE_LOCKED] == 0)
            {
                optionPageData[FILE_LOCKED] = 1;
                try
                {
                    string saveLocation = System.IO.Path.Combine(lastOutputPath, "iesplit.cfg");
                    if (File.Exists(saveLocation))
                    {
                        // Create an instance of StreamReader to read from a file.
                        // The using statement also closes the StreamReader.
                        using (StreamReader sr = new StreamReader(saveLocation))
                        {
                            string line;
                            line = sr.ReadLine();
                            // A file with fewer than two lines gives a null line here and throws.
                            // A non-numeric line throws a FormatException.
                            optionPageData[SHOW_TITLE] = Convert.ToInt32(line.Trim());
                            line = sr.ReadLine();
                            optionPageData[ENABLE_HOT_KEY] = Convert.ToInt32(line.Trim());
                            line = sr.ReadLine();
                        }
                    }
                }
                finally
                {
                    optionPageData[FILE_LOCKED] = 0;
                }
            }

        }

        /// <summary>
        /// Returns the stored value of the title option.
        /// </summary>
        public int getTitleStatus()
        {
            ConnectOptions();
            return (int)optionPageData[SHOW_TITLE];
        }
    }
}
