/*
 * Refreshes a site layout's data tags against a live HTML document. LoadDataFields refreshes
 * either the master tags plus the optional next-page tag, or the detail-column tags. Each refresh
 * resolves a tag's path to an element and copies that element's data and link onto the tag. One
 * HtmlDocumentController per call is shared by every refresh and disposed at the end. In the
 * detail branch, all detail columns are cleared when the layout reports they are not valid.
 */
using System;
using System.Collections.Generic;
using ZendaRen.DataModel;
using mshtml;

namespace ZendaRen.Web
{
    public class SiteLayoutController
    {
        public static void LoadDataFields(HTMLDocument doc, SiteLayout site, DataTagType tagType)
        {
            HtmlDocumentController docController = new HtmlDocumentController(doc);
            if (tagType != DataTagType.DetailColumn)
            {
                RefreshDataTags(docController, site.GetMasterDataTags());
                DataTag nextPageDataTag = site.GetNextPageElement();
                if (nextPageDataTag != null)
                    RefreshDataTag(docController, nextPageDataTag);
            }
            else
            {
                RefreshDataTags(docController, site.GetDetailDataTags());
                if (!site.HasValidColumns(DataTagType.DetailColumn))
                {
                    site.Clear(DataTagType.DetailColumn);
                }
            }
            docController.Dispose();
        }

        private static void RefreshDataTags(HtmlDocumentController docController, List<DataTag> dataTags)
        {
            foreach (DataTag dataTag in dataTags)
            {
                RefreshDataTag(docController, dataTag);
            }
        }


        private static void RefreshDataTag(HtmlDocumentController docController, DataTag dt)
        {
            try
            {
                IHTMLElement foundElement = docController.GetElement(dt.Path);
                if (foundElement == null)
                {
                    // A missing element only sets IsInvalid, so the tag keeps its earlier Data,
                    // HRef and Error.
                    dt.IsInvalid = true;
                }
                else
                {
                    dt.IsInvalid = false;
                    dt.Error = null;
                    dt.Data = HtmlDocumentController.GetElementData(foundElement, dt.DataCaptureType);
                    dt.HRef = HtmlDocumentController.GetElementHRef(foundElement);
                }
            }
            catch (Exception ex)
            {
                // On an exception only Error is set, and IsInvalid and Data keep their previous
                // values.
                dt.Error = ex.Message;
            }
        }
    }
}
