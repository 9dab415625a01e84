/*
 * Carries TestWebDAV's outcome: a negative code naming the failed step, or the listed item count,
 * plus a message.
 */
namespace ScanToPDF.Plugin.WebDAV
{
    public class WebDavTestResult
    {
        public int StatusCode { get; private set; }

        public string Message { get; private set; }

        internal WebDavTestResult(int statusCode, string message)
        {
            this.StatusCode = statusCode;
            this.Message = message;
        }
    }
}
