namespace WebDAV.API
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading.Tasks;

    using WebDAV.API.Model;

    /// <summary>
    /// Interface containing properties and methods for interacting with a WebDAV server.
    /// </summary>
    public interface IWebDAVClient
    {
        /// <summary>
        /// Gets or sets the server.
        /// </summary>
        string Server { get; set; }

        /// <summary>
        /// Gets or sets the BasePath value.
        /// </summary>
        string BasePath { get; set; }

        /// <summary>
        /// Gets or sets the port.
        /// </summary>
        int? Port { get; set; }

        /// <summary>
        /// Async method to ensure connectivity to WebDAV sever.
        /// </summary>
        /// <returns><see cref="Task"/> containing true if connection was
        /// successful and all other cases throws an exception.
        /// <pExceptions thrown by this method include <see cref="WebDAVException"/>, 
        /// <exception cref="System.ArgumentNullException"/>,
        /// <exception cref="System.ArgumentException"/>,
        /// <exception cref="System.IO.FileNotFoundException"/>,
        /// <exception cref="System.IO.IOException"/>,
        /// <exception cref="System.UnauthorizedAccessException"/>
        /// </returns>
        Task EnsureSuccessfulConnection();

        /// <summary>
        /// Checks whether a path exists
        /// </summary>
        /// <param name="path">Path to file or folder</param>
        /// <returns><see cref="Task"/> containing true if existing folder structure. 
        /// Returns false if not existant.</returns>
        Task<bool> EnsurePathExists(string path);

        /// <summary>
        /// Async method to List Folders and Files in a WebDAV folder.
        /// </summary>
        /// <param name="path">Path to folder of interest.</param>
        /// <param name="depth">Depth of search, default is null.</param>
        /// <returns><see cref="Task"/> containing list of items. <see cref="Item"/>
        /// Or null if interrupted or not found.
        /// Exceptions thrown by this method include <see cref="System.ArgumentNullException"/>,
        /// <see cref="System.ArgumentException"/>, <see cref="WebDAVException"/>,
        /// <see cref="System.NotSupportedException"/>
        /// </returns>
        Task<List<Item>> List(string path = "/", int? depth = 1);

        /// <summary>
        /// Async method to Get info on WebDAV folder.
        /// </summary>
        /// <param name="path">Path to folder of interest.</param>
        /// <returns><see cref="Task"/> containing <see cref="Item"/>
        /// if found. Or null if something failed.
        /// Exceptions thrown by this method include <see cref="System.ArgumentNullException"/>,
        /// <see cref="System.ArgumentException"/>, <see cref="WebDAVException"/>,
        /// <see cref="System.NotSupportedException"/>.
        /// </returns>
        Task<Item> GetFolder(string path = "/");

        /// <summary>
        /// Async method to Get info on WebDAV file.
        /// </summary>
        /// <param name="path">Path to file of interest.</param>
        /// <returns><see cref="Task"/> containing <see cref="Item"/>
        /// if found. Or null if something failed.
        /// Exceptions thrown by this method include <see cref="System.ArgumentNullException"/>,
        /// <see cref="System.ArgumentException"/>, <see cref="WebDAVException"/>,
        /// <see cref="System.NotSupportedException"/>.
        /// </returns>
        Task<Item> GetFile(string path = "/");

        /// <summary>
        /// Async method to open a <see cref="Stream"/> to download a file from WebDAV server.
        /// </summary>
        /// <returns><see cref="Task"/> containing <see cref="Stream"/> if successful.
        /// Or null if unsuccessful.
        /// Exceptions thrown by this method include<see cref="WebDAVException"/>,
        /// <see cref="System.ArgumentNullException"/>, <see cref="System.ArgumentException"/>
        /// </returns>
        Task<Stream> Download(string remoteFilePath);

        /// <summary>
        /// Async method to upload a <see cref="Stream"/> to a file on WebDAV server.
        /// </summary>
        /// <param name="remoteFilePath">Path to `<see cref="Stream"/> on WebDAV server</param>
        /// <param name="content"><see cref="Stream"/> of file to upload</param>
        /// <param name="name">Name of the file</param>
        /// <returns><see cref="Task"/> containing true if successful.
        /// Returns false if unsuccessful
        /// Exceptions thrown by this method include <see cref="WebDAVException"/>,
        /// <see cref="System.ArgumentNullException"/>, <see cref="System.ArgumentException"/>.
        /// </returns>
        Task<bool> Upload(string remoteFilePath, Stream content, string name);

        /// <summary>
        /// Async method to create a new folder on the WebDAV server.
        /// </summary>
        /// <param name="remotePath">Path where to create new folder</param>
        /// <param name="name">Name for new folder</param>
        /// <returns><see cref="Task"/> containing true if successful.
        /// Returns false if unsuccessful.
        /// Exceptions thrown by this method include <see cref="System.ArgumentNullException"/>,
        /// <exception cref="System.ArgumentException"/>, <exception cref="WebDAVException"/>
        /// </returns>
        Task<bool> CreateDir(string remotePath, string name);

        /// <summary>
        /// Async method to delete a folder.
        /// </summary>
        /// <param name="path">Path to folder of interest.</param>
        /// <returns><see cref="Task"/>.
        /// Exceptions thrown by this method include <see cref="System.ArgumentNullException"/>,
        /// <see cref="System.ArgumentException"/>, and <see cref="WebDAVException"/>.
        /// </returns>
        Task DeleteFolder(string path = "/");

        /// <summary>
        /// Async method to delete a file.
        /// </summary>
        /// <param name="path">Path to folder of interest.</param>
        /// <returns><see cref="Task"/>.</returns>
        Task DeleteFile(string path = "/");

        /// <summary>
        /// Async method to move files from one folder to another.
        /// </summary>
        /// <param name="srcFolderPath">Source path.</param>
        /// <param name="dstFolderPath">Destination path.</param>
        /// <returns>
        /// <see cref="Task"/> containing true if successful.
        /// </returns>
        Task<bool> MoveFolder(string srcFolderPath, string dstFolderPath);

        /// <summary>  
        /// Async method to move files from one folder to another.
        /// </summary>
        /// <param name="srcFilePath">Source path.</param>
        /// <param name="dstFilePath">Destination path.</param>
        /// <returns><see cref="Task"/> containing true if successful.</returns>
        Task<bool> MoveFile(string srcFilePath, string dstFilePath);
    }
}
