using ZendaRen.DataModel;
using System;
using System.IO;
using System.Web.Script.Serialization;

namespace ZendaRen.DataAccess
{
    /// <summary>
    /// Reads and writes all site layouts in one JSON file. Every call rereads the whole file, and
    /// nothing is cached between calls.
    /// </summary>
    public class SiteLayoutAccess
    {
        #region SiteLayouts
        /// <summary>
        /// Gets the SiteLayouts from file. SiteLayouts with no DataTags (background.google.com for example) will be filtered.
        /// </summary>
        public static SiteLayoutList GetSiteLayoutList()
        {
            SiteLayoutList result = new SiteLayoutList();

            try
            {
                // MaxJsonLength is raised to int.MaxValue because the serializer's default length
                // cap would reject a large layout file.
                var serializer = new JavaScriptSerializer { MaxJsonLength = int.MaxValue };
                result = serializer.Deserialize<SiteLayoutList>(FileSystem.ReadText(FileSystem.SiteDataTagsFileName));

                //Site must have at least 1 datatag > 0
                foreach (SiteLayout site in result.SiteLayouts.ToArray())
                {
                    if (site.DataTags == null || site.DataTags.Count == 0)
                    {
                        // Removing is allowed inside the loop because it walks an array copy of
                        // the list.
                        result.SiteLayouts.Remove(site);
                    }
                }
            }
            catch
            {
                // Any read or parse failure, including a missing file, gives an empty list instead
                // of an exception.
                result = new SiteLayoutList();
            }


            return result;
        }

        /// <summary>
        /// Loads the site layout from file. If non exists a sitelayout with only a hosturl is returned.
        /// </summary>
        public static SiteLayout LoadSiteLayout(string locationUrl)
        {
            SiteLayout result = null;

            SiteLayoutList adapters = GetSiteLayoutList();

            result = FindSite(locationUrl, adapters);

            if (result == null)
            {
                result = new SiteLayout();
                result.HostUrl = locationUrl;
                // The new layout is added only to this in-memory list, which is discarded. Nothing
                // reaches the file until SaveSiteLayout.
                adapters.SiteLayouts.Add(result);
            }

            return result;
        }

        private static SiteLayout FindSite(string locationUrl, SiteLayoutList siteList)
        {
            // The host must match the whole HostUrl apart from case. There is no prefix or partial
            // matching.
            return siteList.SiteLayouts.Find(delegate(SiteLayout sl) { return locationUrl.ToLower().Equals(sl.HostUrl.ToLower()); });
        }


        /// <summary>
        /// Saves the sitelayout on file. If the layout contains no DataTags, it will not be saved.
        /// </summary>
        public static void SaveSiteLayout(SiteLayout site)
        {
            string host = site.HostUrl;

            SiteLayoutList siteList = new SiteLayoutList();

            try
            {
                var serializer = new JavaScriptSerializer { MaxJsonLength = int.MaxValue };
                siteList = serializer.Deserialize<SiteLayoutList>(FileSystem.ReadText(FileSystem.SiteDataTagsFileName));
            }
            catch (FileNotFoundException)
            {
                siteList = new SiteLayoutList();
            }
            catch (DirectoryNotFoundException)
            {
                siteList = new SiteLayoutList();
            }
            // Unlike GetSiteLayoutList, this read keeps layouts without DataTags, so saving one
            // site leaves the other entries intact.
            SiteLayout oldSite = FindSite(host, siteList);

            if (oldSite != null)
            {
                // The old entry is removed first, so saving a layout with no DataTags deletes that
                // host from the file.
                siteList.SiteLayouts.Remove(oldSite);
            }

            //do not save any new sitelayouts at this point. At least 1 datatag must exist.
            if (site.DataTags.Count > 0)
            {
                site.LastModified = DateTime.Now;
                siteList.SiteLayouts.Add(site);
            }

            var serializer2 = new JavaScriptSerializer { MaxJsonLength = int.MaxValue };
            FileSystem.WriteText(FileSystem.SiteDataTagsFileName, serializer2.Serialize(siteList));
        }
        #endregion
    }
}
