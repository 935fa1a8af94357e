/*
 * Loads and saves the program's settings as JSON through FileSystem, and stores or restores each
 * form's position, size and window state in those settings. GetAppSettings reads the settings file
 * on every call and returns defaults on any failure. SaveFormSettings and RestoreFormSettings both
 * start from it: save reads the file, updates one form's entry and writes the whole file back,
 * while restore only reads. Entries are keyed by the form's Name.
 */
using System;  
using ZendaRen.DataModel;
using System.Web.Script.Serialization;
using System.Windows.Forms;

namespace ZendaRen.DataAccess
{
    public class AppSettingsAccess
    {
        private static AppSettings settings = null;

        public static AppSettings GetAppSettings()
        {
            // The result is replaced below on every call, so the file is re-read each time; the
            // field keeps only the latest load.
            if (settings == null)
                settings = new AppSettings();

            // Any exception, such as a missing file or malformed JSON, is swallowed here and
            // yields a default AppSettings.
            try
            {
                // Raising MaxJsonLength lifts the serializer's default length limit, so large
                // settings files still deserialize.
                var serializer = new JavaScriptSerializer {MaxJsonLength = Int32.MaxValue};
                settings = serializer.Deserialize<AppSettings>(FileSystem.ReadText(FileSystem.AppSettingsFileName));
            }
            catch
            {
                settings = new AppSettings();
            }
            return settings;
        }

        public static void SaveAppSettings(AppSettings appSettings)
        { 
            var serializer = new JavaScriptSerializer { MaxJsonLength = Int32.MaxValue };
            FileSystem.WriteText(FileSystem.AppSettingsFileName, serializer.Serialize(appSettings));
        }

        //Always called from a Form isntance. Only the location, size and window state are stored.
        public static void SaveFormSettings(Form form)
        {
            AppSettings settings = GetAppSettings();

            // Forms with the same Name share one entry, so the last form saved overwrites the
            // other.
            FormSettings formSettings = settings.GetFormSettings(form.Name);
            
            if (formSettings == null)
                formSettings = new FormSettings();

            formSettings.Location = new ZendaRen.DataModel.Point() { X = form.Location.X, Y = form.Location.Y };
            formSettings.Size = new ZendaRen.DataModel.Size() { Width = form.Size.Width, Height = form.Size.Height };
            // Stored as the enum name, for example "Maximized", which RestoreFormSettings turns
            // back into a value with Enum.Parse.
            formSettings.WindowState = form.WindowState.ToString();

            // Read-modify-write: the whole settings object, with this form's entry replaced, is
            // serialized and written back.
            settings.SetFormSettings(form.Name, formSettings);
            SaveAppSettings(settings);
        }

        //Always called from a Form isntance. Only the location, size and window state are restored.
        public static void RestoreFormSettings(Form form)
        {
            AppSettings settings = GetAppSettings();

            FormSettings formSettings = settings.GetFormSettings(form.Name);
            if (formSettings != null)
            {
                // Entries with no location or size, or a width or height of zero or less, are
                // ignored and the form keeps its default bounds.
                if (formSettings.Location != null
                    && formSettings.Size != null
                    && formSettings.Size.Width > 0
                    && formSettings.Size.Height > 0)
                {

                    FormWindowState winstate= (FormWindowState)(Enum.Parse(typeof(FormWindowState), formSettings.WindowState));
                    // Normal restores location, size and state. Maximized sets only the state.
                    // Minimized applies nothing.
                    if (winstate == FormWindowState.Normal)
                    {
                        form.Location = new System.Drawing.Point(formSettings.Location.X, formSettings.Location.Y);
                        form.Size = new System.Drawing.Size(formSettings.Size.Width, formSettings.Size.Height);
                        form.WindowState = winstate;

                    }
                    if (winstate == FormWindowState.Maximized)
                    {
                        form.WindowState = winstate;
                    }
                }
            }
        }

        
    }
}
