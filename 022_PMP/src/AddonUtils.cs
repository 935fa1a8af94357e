using System;
using System.IO;
using System.Net;

namespace PMP
{
    /// <summary>
    /// Calls to the password manager server's REST API.
    /// </summary>
    public class AddonUtils
    {
        /// <summary>
        /// Sends a GET to the URL and returns the JSON that the server answers.
        /// </summary>
        public String getRESTfulResponse(String url)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "GET";
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
