namespace WebDAV.API.Helpers
{
    using System.Web;

    /// <summary>
    /// A request to the WebDAV server that failed, with the HTTP status code and the body of the server's answer.
    /// </summary>
    public class WebDAVException : HttpException
    {
        public WebDAVException(string message)
            : base(message)
        {
        }

        public WebDAVException(int httpCode, string message)
            : base(httpCode, message)
        {
        }
    }
}
