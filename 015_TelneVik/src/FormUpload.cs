/*
 * Builds a multipart/form-data body in memory from a dictionary of named values and posts it,
 * returning the HTTP response. MultipartFormDataPost picks a fresh boundary and passes it to
 * GetMultipartFormData, which writes each entry as one part. PostForm then sends those bytes with
 * a Content-Type carrying the same boundary. Values of type FileParameter become file parts
 * holding their raw bytes, and any other value is written as formatted text.
 */
namespace TelneVik
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// Utility for programmatically posting multipart/form-data
    /// </summary>
    public static class FormUpload
    {
        /// <summary>
        /// UTF-8 encodes every part header, text value and the footer, while file bytes are copied
        /// as they are.
        /// </summary>
        private static readonly Encoding encoding = Encoding.UTF8;
        public static HttpWebResponse MultipartFormDataPost(string postUrl, string userAgent, Dictionary<string, object> postParameters)
        {
            // The "N" format gives the Guid as 32 hex digits without hyphens, so the boundary is
            // ten dashes plus those digits, 42 characters in all, and is new on every call.
            string formDataBoundary = string.Format("----------{0:N}", Guid.NewGuid());
            string contentType = "multipart/form-data; boundary=" + formDataBoundary;

            byte[] formData = GetMultipartFormData(postParameters, formDataBoundary);

            return PostForm(postUrl, userAgent, contentType, formData);
        }

        /// <summary>
        /// Each call gets its own empty cookie container, so no cookies carry over between posts,
        /// and ContentLength is set before the request stream is opened.
        /// </summary>
        private static HttpWebResponse PostForm(string postUrl, string userAgent, string contentType, byte[] formData) {
            HttpWebResponse res=null;
            try {
                HttpWebRequest request=WebRequest.Create(postUrl) as HttpWebRequest;

                if (request == null) {
                    throw new NullReferenceException("request is not a http request");
                }
                request.Method = "POST";
                request.ContentType = contentType;
                request.UserAgent = userAgent;
                request.CookieContainer = new CookieContainer();
                request.ContentLength = formData.Length;
                // Send the form data to the request.
                using (Stream requestStream = request.GetRequestStream()) {
                    requestStream.Write(formData, 0, formData.Length);
                    requestStream.Close();
                }
                res=request.GetResponse() as HttpWebResponse;
            } catch (Exception x) {
                WebException wx = x as WebException;
                if (wx != null) {
                    res = wx.Response as HttpWebResponse;
                }
                if (res == null) {
                    throw;
                }
            }
            return res;
        }

        /// <summary>
        /// A CRLF goes before every part except the first, and each part opens with "--" plus the
        /// boundary. Entries a=1 and b=2 give
        /// "--B\r\n...name=\"a\"\r\n\r\n1\r\n--B\r\n...name=\"b\"\r\n\r\n2\r\n--B--\r\n". An empty
        /// dictionary gives only the footer.
        /// </summary>
        private static byte[] GetMultipartFormData(Dictionary<string, object> postParameters, string boundary)
        {
            Stream formDataStream = new System.IO.MemoryStream();
            bool needsCLRF = false;

            foreach (var param in postParameters)
            {
                // Add a CRLF to allow multiple parameters to be added.
                // Skip it on the first parameter, add it to subsequent parameters.
                if (needsCLRF)
                    formDataStream.Write(encoding.GetBytes("\r\n"), 0, encoding.GetByteCount("\r\n"));

                needsCLRF = true;
                
                if (param.Value is FileParameter)
                {
                    FileParameter fileToUpload = (FileParameter)param.Value;

                    // Add just the first part of this param, since we will write the file data directly to the Stream
                    string header = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"; filename=\"{2}\";\r\nContent-Type: {3}\r\n\r\n",
                        boundary,
                        param.Key,
                        fileToUpload.FileName ?? param.Key,
                        fileToUpload.ContentType ?? "application/octet-stream");

                    formDataStream.Write(encoding.GetBytes(header), 0, encoding.GetByteCount(header));

                    // Write the file data directly to the Stream, rather than serializing it to a string.
                    formDataStream.Write(fileToUpload.File, 0, fileToUpload.File.Length);
                }
                else
                {
                    // The value is formatted through string.Format, so a null value gives a part
                    // with an empty body.
                    string postData = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}",
                        boundary,
                        param.Key,
                        param.Value);
                    formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));
                }
            }

            // Add the end of the request.  Start with a newline
            string footer = "\r\n--" + boundary + "--\r\n";
            formDataStream.Write(encoding.GetBytes(footer), 0, encoding.GetByteCount(footer));

            // Dump the Stream into a byte[]
            formDataStream.Position = 0;
            byte[] formData = new byte[formDataStream.Length];
            formDataStream.Read(formData, 0, formData.Length);
            formDataStream.Close();

            return formData;
        }

        /// <summary>
        /// Holds file bytes with an optional name and content type. The shorter constructors pass
        /// null for the omitted values, which selects the defaults used in GetMultipartFormData.
        /// File must not be null, since its Length is read during serialization.
        /// </summary>
        public class FileParameter
        {
            public byte[] File { get; set; }
            public string FileName { get; set; }
            public string ContentType { get; set; }
            public FileParameter(byte[] file) : this(file, null) { }
            public FileParameter(byte[] file, string filename) : this(file, filename, null) { }
            public FileParameter(byte[] file, string filename, string contenttype)
            {
                File = file;
                FileName = filename;
                ContentType = contenttype;
            }
        }
    }
}
