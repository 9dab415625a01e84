/*
 * Holds the outcome of one upload: the local and remote paths, whether Upload reported success,
 * and any exception caught along the way.
 */
namespace ScanToPDF.Plugin.WebDAV
{
    using System;

    public class UploadTask
    {
        public bool CompletionStatus;
        public Exception Exception;
        public string LocalFilePath = string.Empty;
        public string RemoteFilePath = string.Empty;

        public UploadTask(string localFilePath, string remoteFilePath)
        {
            this.LocalFilePath = localFilePath;
            this.RemoteFilePath = remoteFilePath;
        }
    }
}
