/*
 * Holds one upload job: a local file path, its remote WebDAV path, and public fields for recording
 * success and any exception.
 */
using System;

namespace ScanToPDF.Plugin.WebDAV {

    public class WebDAVUploadTask {
        public string LocalFilePath = string.Empty;
        public string RemoteFilePath = string.Empty;
        public bool CompletionStatus = false;
        public Exception Exception = null;

        /// <summary>
        /// Stores both paths as given, null included; CompletionStatus stays false and Exception
        /// stays null.
        /// </summary>
        public WebDAVUploadTask(string localFilePath, string remoteFilePath) {
            this.LocalFilePath = localFilePath;
            this.RemoteFilePath = remoteFilePath;
        }
    }
}
