/*
 * Recursively deletes an application folder under the current user's roaming ApplicationData when
 * it exists; Uninstall calls this last, after both certificate stores are cleared.
 */
using System;
using System.IO;

namespace SSLCertificate
{
    class RemoveItems
    {
        private static readonly string click2PopAppDataPath =  Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\zaltatro Virtual Office\Click2Pop";

        public static void RemoveXmlFiles()
        {
            try
            {
                if (Directory.Exists(click2PopAppDataPath))
                {
                    // Passing true removes all files and subfolders; otherwise a non-empty folder
                    // would throw.
                    Directory.Delete(click2PopAppDataPath, true);
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message.ToString());
            }
        }

    }
}
