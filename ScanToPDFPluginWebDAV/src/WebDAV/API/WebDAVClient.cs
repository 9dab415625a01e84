namespace WebDAV.API
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Text;
    using System.Threading.Tasks;
    using System.Xml;

    using WebDAV.API.Helpers;
    using WebDAV.API.Model;

    /// <summary>
    /// A WebDAV client over HttpWebRequest: OPTIONS, PROPFIND, MKCOL, PUT, GET, DELETE and MOVE on the server, port
    /// and base path set. A user name is sent as basic credentials; Windows credentials go to the request as they are.
    /// A request the server refuses throws a <see cref="WebDAVException"/> with the HTTP code.
    /// </summary>
    public class WebDAVClient : IWebDAVClient
    {
        private readonly NetworkCredential credential;

        public WebDAVClient(NetworkCredential credential)
        {
            this.credential = credential;
            this.BasePath = "/";
        }

        public string Server { get; set; }

        public string BasePath { get; set; }

        public int? Port { get; set; }

        public async Task EnsureSuccessfulConnection()
        {
            (await this.Send("PROPFIND", this.Url("/", true), 0, null)).Dispose();
        }

        /// <summary>
        /// Asks the server what it offers at the base path (OPTIONS): the DAV classes and the methods allowed.
        /// </summary>
        public async Task<string> TestServerOptions()
        {
            using (HttpWebResponse response = await this.Send("OPTIONS", this.Url("/", true), null, null))
            {
                return string.Format(
                    "Server: {0}\nDAV: {1}\nAllow: {2}",
                    response.Headers["Server"],
                    response.Headers["DAV"],
                    response.Headers["Allow"]);
            }
        }

        /// <summary>
        /// Creates each folder of the path under the base path that the server does not have yet.
        /// </summary>
        public async Task<bool> EnsurePathExists(string path)
        {
            string parent = "/";
            foreach (string name in Segments(path))
            {
                string folder = parent + name + "/";
                try
                {
                    await this.GetFolder(folder);
                }
                catch (WebDAVException e) when (e.GetHttpCode() == 404)
                {
                    if (!await this.CreateDir(parent, name))
                    {
                        return false;
                    }
                }

                parent = folder;
            }

            return true;
        }

        public async Task<List<Item>> List(string path = "/", int? depth = 1)
        {
            // The first answer is the folder itself.
            return (await this.PropFind(path, true, depth)).Skip(1).ToList();
        }

        public async Task<Item> GetFolder(string path = "/")
        {
            return (await this.PropFind(path, true, 0)).FirstOrDefault();
        }

        public async Task<Item> GetFile(string path = "/")
        {
            return (await this.PropFind(path, false, 0)).FirstOrDefault();
        }

        public async Task<Stream> Download(string remoteFilePath)
        {
            using (HttpWebResponse response = await this.Send("GET", this.Url(remoteFilePath, false), null, null))
            {
                MemoryStream content = new MemoryStream();
                await response.GetResponseStream().CopyToAsync(content);
                content.Position = 0;
                return content;
            }
        }

        public async Task<bool> Upload(string remoteFilePath, Stream content, string name)
        {
            using (HttpWebResponse response = await this.Send("PUT", this.Url(remoteFilePath + "/" + name, false), null, content))
            {
                return IsSuccess(response);
            }
        }

        public async Task<bool> CreateDir(string remotePath, string name)
        {
            using (HttpWebResponse response = await this.Send("MKCOL", this.Url(remotePath + "/" + name, true), null, null))
            {
                return IsSuccess(response);
            }
        }

        public async Task DeleteFolder(string path = "/")
        {
            (await this.Send("DELETE", this.Url(path, true), null, null)).Dispose();
        }

        public async Task DeleteFile(string path = "/")
        {
            (await this.Send("DELETE", this.Url(path, false), null, null)).Dispose();
        }

        public Task<bool> MoveFolder(string srcFolderPath, string dstFolderPath)
        {
            return this.Move(this.Url(srcFolderPath, true), this.Url(dstFolderPath, true));
        }

        public Task<bool> MoveFile(string srcFilePath, string dstFilePath)
        {
            return this.Move(this.Url(srcFilePath, false), this.Url(dstFilePath, false));
        }

        private static bool IsSuccess(HttpWebResponse response)
        {
            return (int)response.StatusCode >= 200 && (int)response.StatusCode < 300;
        }

        private static IEnumerable<string> Segments(string path)
        {
            return (path ?? string.Empty).Replace('\\', '/').Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
        }

        private async Task<bool> Move(Uri source, Uri destination)
        {
            using (HttpWebResponse response = await this.Send("MOVE", source, null, null, destination.AbsoluteUri))
            {
                return IsSuccess(response);
            }
        }

        /// <summary>
        /// The items of a PROPFIND answer (a multistatus document): each response's href, and whether it is a folder.
        /// </summary>
        private async Task<List<Item>> PropFind(string path, bool folder, int? depth)
        {
            XmlDocument answer = new XmlDocument();
            using (HttpWebResponse response = await this.Send("PROPFIND", this.Url(path, folder), depth, null))
            {
                answer.Load(response.GetResponseStream());
            }

            XmlNamespaceManager names = new XmlNamespaceManager(answer.NameTable);
            names.AddNamespace("d", "DAV:");
            List<Item> items = new List<Item>();
            foreach (XmlNode node in answer.SelectNodes("/d:multistatus/d:response", names))
            {
                items.Add(new Item
                {
                    Href = Uri.UnescapeDataString(node.SelectSingleNode("d:href", names).InnerText),
                    IsCollection = node.SelectSingleNode("d:propstat/d:prop/d:resourcetype/d:collection", names) != null
                });
            }

            return items;
        }

        /// <summary>
        /// The address of a path under the base path on the server (http:// when the server names no scheme).
        /// </summary>
        private Uri Url(string path, bool folder)
        {
            UriBuilder builder = new UriBuilder(this.Server.Contains("://") ? this.Server : "http://" + this.Server);
            if (this.Port.HasValue)
            {
                builder.Port = this.Port.Value;
            }

            List<string> segments = Segments(builder.Path).Concat(Segments(this.BasePath)).Concat(Segments(path)).ToList();
            builder.Path = "/" + string.Join("/", segments) + (folder && segments.Count > 0 ? "/" : string.Empty);
            return builder.Uri;
        }

        private async Task<HttpWebResponse> Send(string method, Uri uri, int? depth, Stream content, string destination = null)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
            request.Method = method;
            if (this.credential == CredentialCache.DefaultNetworkCredentials)
            {
                request.UseDefaultCredentials = true;
            }
            else if (this.credential != null && !string.IsNullOrEmpty(this.credential.UserName))
            {
                request.Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(
                    Encoding.UTF8.GetBytes(this.credential.UserName + ":" + this.credential.Password));
            }

            if (depth.HasValue)
            {
                request.Headers["Depth"] = depth.Value.ToString();
            }

            if (destination != null)
            {
                request.Headers["Destination"] = destination;
            }

            if (content != null)
            {
                request.ContentType = "application/octet-stream";
                using (Stream body = await request.GetRequestStreamAsync())
                {
                    await content.CopyToAsync(body);
                }
            }

            try
            {
                return (HttpWebResponse)await request.GetResponseAsync();
            }
            catch (WebException e) when (e.Response is HttpWebResponse)
            {
                using (HttpWebResponse response = (HttpWebResponse)e.Response)
                {
                    throw new WebDAVException(
                        (int)response.StatusCode,
                        string.Format("{0} {1}: {2} {3}", method, uri, (int)response.StatusCode, response.StatusDescription));
                }
            }
        }
    }
}
