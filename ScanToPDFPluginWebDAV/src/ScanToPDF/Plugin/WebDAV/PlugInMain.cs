/*
 * Uploads each document the host saves to a WebDAV server and reports the outcome when each save
 * batch ends. StartOfSaveBatch builds one WebDAV client from the current settings and empties the
 * task list. DocumentSaved then starts one background upload per document, each producing an
 * UploadTask record. GetTasksToWaitFor hands those tasks to the host at the end of the batch, and
 * EndOfSaveBatch reads their results, sends each one to DealWithError and sets the status bar
 * text. TestWebDAV checks a connection from values typed in the settings page, and the hex and XOR
 * helpers convert the stored password to and from its saved form.
 */
namespace ScanToPDF.Plugin.WebDAV
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Reflection;
    using System.Threading.Tasks;
    using System.Windows.Forms;

    using Vallator.Core;
    using Vallator.Parsers;

    using static ScanToPDF.ScanToPDFModule;
    using ScanToPDF.UI;

    using global::WebDAV.API;
    using global::WebDAV.API.Helpers;

    /// <summary>
    /// Registers with the host through Load and Unload, and implements IPlugIn explicitly so each
    /// interface member forwards to the base class's value.
    /// </summary>
    public class PlugInMain : ScanToPDFPlugInWithSettingsBase<WebDAVSettings, WebDAVSettingsPage, PlugInMain>, ScanToPDF.UI.IPlugIn<WebDAVSettings>
    {
        #region Fields

        /// <summary>Stores unwaited for file upload tasqs </summary>
        private List<Task> uploadTasks;

        /// <summary>
        /// Replaced at every StartOfSaveBatch and null until the first batch; DocumentSaved checks
        /// for null before starting an upload.
        /// </summary>
        private IWebDAVClient webDAVClient;

        #endregion

        #region Constructors and Destructors

        public PlugInMain()
            : base(
                Assembly.GetExecutingAssembly(),
                "WebDAV",
                "WebDAV",
                ScanToPDFModuleID.WebDAVFileSystem,
                true,
                true)
        {
            // Created here so GetTasksToWaitFor and EndOfSaveBatch have a list before the first
            // StartOfSaveBatch replaces it.
            this.uploadTasks = new List<Task>();
        }

        #endregion

        #region Public Methods

        public override void Load(object sender, PlugInLoadEventArgs plugInLoadEventArgs)
        {
            // base.Load runs first, because the WebDAVSettings constructor below reads this
            // plug-in's ScanToPDFInstance.
            base.Load(sender, plugInLoadEventArgs);

            // Populate settings
            this.PlugInSettings = new WebDAVSettings(this);

            // These four handlers make up the batch cycle: StartOfSaveBatch, then DocumentSaved
            // for each document, then GetTasksToWaitFor and EndOfSaveBatch.
            plugInLoadEventArgs.ScanToPDFInstance.plugInGetTasksToWaitFor += this.GetTasksToWaitFor;
            plugInLoadEventArgs.ScanToPDFInstance.plugInStartOfSaveBatch += this.StartOfSaveBatch;
            plugInLoadEventArgs.ScanToPDFInstance.plugInEndOfSaveBatch += this.EndOfSaveBatch;
            plugInLoadEventArgs.ScanToPDFInstance.plugInDocumentSaved += this.DocumentSaved;
        }

        public override void Unload(object sender, PlugInUnloadEventArgs plugInUnloadEventArgs)
        {
            base.Unload(sender, plugInUnloadEventArgs);

            // Detaching the same four handlers means the host no longer triggers uploads or
            // end-of-batch reporting for this plug-in.
            plugInUnloadEventArgs.ScanToPDFInstance.plugInGetTasksToWaitFor -= this.GetTasksToWaitFor;
            plugInUnloadEventArgs.ScanToPDFInstance.plugInStartOfSaveBatch -= this.StartOfSaveBatch;
            plugInUnloadEventArgs.ScanToPDFInstance.plugInEndOfSaveBatch -= this.EndOfSaveBatch;
            plugInUnloadEventArgs.ScanToPDFInstance.plugInDocumentSaved -= this.DocumentSaved;
        }
        #endregion

        #region Public Properties

        public IPropertyPage[] PropertyPages
        {
            get
            {
                // A new settings page is built whenever the current one is not valid, and the
                // returned array holds exactly that one page.
                if (!this.SettingsPageValid)
                {
                    this.PropertyPage = new WebDAVSettingsPage(this);
                }

                return new IPropertyPage[] { this.PropertyPage };
            }
        }

        #endregion
        #region Static Methods

        /// <summary>
        /// XORs each character of the message with the key character at the same position and wraps
        /// to the start of the key when it runs out. Because XOR undoes itself, the same call both
        /// encodes and decodes. Example: with a four-character key, message characters 0 to 3 use
        /// key characters 0 to 3, and character 4 uses key character 0 again.
        /// </summary>
        internal static string StringEncrypt(string messageStr)
        // THIS TEXT WILL BE ENCRYPTED/DECRYPTED
        {
            // The key used for the XOR
            string szKey = "ENCRYPTION_KEY_PLACEHOLDER";
            StringReader inMessage = new StringReader(messageStr);
            // message buffer
            string encodedBuffer = string.Empty;
            // make message buffer the same length as the key buffer
            int keyPos = szKey.Length - 1;
            int strPos = 0;

            // The do-while reads a character before it checks Peek, so it may only run on a
            // non-empty message; an empty message returns an empty string.
            if (messageStr != string.Empty)
            {
                do
                {
                    // encrypted/Decrypted char XOR'ed with corresponding char in key buffer
                    char encodedChar = Convert.ToChar(inMessage.Read() ^ szKey[strPos]);
                    encodedBuffer += encodedChar.ToString();

                    // increment and check message buffer position
                    strPos++;
                    // if we run out of stuffing, start over at the beginning
                    if (strPos > keyPos)
                    {
                        strPos = 0;
                    }
                }
                while ((inMessage.Peek() != -1)); // repeat until we are at the last char
            }

            return encodedBuffer;
        }

        /// <summary>
        /// Writes each character's numeric code as lowercase hex padded to two digits, so 'A' (65)
        /// gives "41" and "AB" gives "4142"; ConvertFromHex reverses this two digits at a time.
        /// </summary>
        public static string ConvertToHex(string asciiString)
        {
            string hex = "";
            string temp = asciiString;
            for(int i=0; i<temp.Length; i++)
            {
                int value = (int) temp[i];
                hex += String.Format("{0:x2}", Convert.ToUInt32(value.ToString()));
            }
            return hex;
        }

        /// <summary>
        /// Reads the string in two-digit pairs and parses each pair as a base-16 byte that becomes
        /// one character, so "4142" gives "AB". A trailing odd digit is ignored because Length / 2
        /// rounds down, and a pair that is not hex makes Convert.ToByte throw.
        /// </summary>
        public static string ConvertFromHex(string hex)
        {
            string asciiString = "";
            for (int i = 0; i < hex.Length / 2; i++)
            {
                asciiString += Convert.ToChar(Convert.ToByte(hex.Substring(i * 2, 2), 16));
            }
            return asciiString;
        }
        #endregion

        #region Implemented Interfaces

        #region IPlugIn<ProductSettings>

        /// <summary>
        /// Gets the ScanToPDF instance
        /// </summary>
        IScanToPDF ScanToPDF.UI.IPlugIn<WebDAVSettings>.ScanToPDFInstance
        {
            // This member and the other explicit IPlugIn members below only pass through the
            // same-named member of the base class.
            get
            {
                return base.ScanToPDFInstance;
            }
        }

        /// <summary>
        /// Gets the plug-in settings (nullable)
        /// </summary>
        WebDAVSettings ScanToPDF.UI.IPlugIn<WebDAVSettings>.PlugInSettings
        {
            get
            {
                return base.PlugInSettings;
            }
        }

        /// <summary>
        /// Gets the Module DAta FOlder
        /// </summary>
        string ScanToPDF.UI.IPlugIn<WebDAVSettings>.PlugInDataFolder
        {
            get
            {
                return base.PlugInDataFolder;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the plugin can be document dependent
        /// </summary>
        bool ScanToPDF.UI.IPlugIn<WebDAVSettings>.CanBeDocumentDependent
        {
            get
            {
                return base.CanBeDocumentDependent;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this is document profile dependent.
        /// </summary>
        bool ScanToPDF.UI.IPlugIn<WebDAVSettings>.IsDocumentProfileDependent
        {
            get
            {
                return base.IsDocumentProfileDependent;
            }

            set
            {
                base.IsDocumentProfileDependent = value;
            }
        }

        /// <summary>
        /// Gets the help table resource stream.
        /// </summary>
        Stream ScanToPDF.UI.IPlugIn<WebDAVSettings>.HelpTableResourceStream
        {
            get
            {
                return base.HelpTableResourceStream;
            }
        }

        void ScanToPDF.UI.IPlugIn<WebDAVSettings>.ChangeGlobalFlag(bool isDocumentProfileDependent)
        {
            base.ChangeGlobalFlag(isDocumentProfileDependent);
        }
        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Responds only to the end-of-batch request, and only when uploads are pending; it adds
        /// every upload task to the host's list and attaches AsyncTaskError to handle failures.
        /// </summary>
        private void GetTasksToWaitFor(object sender, GetTasksToWaitForEventArgs e)
        {
            if (e.EventTriggerId == EventTriggerId.EndOfSaveBatch && uploadTasks != null && uploadTasks.Count > 0)
            {
                if (e.ScanToPDFInstance.TraceSwitch.TraceVerbose)
                {
                    e.ScanToPDFInstance.WriteLine(
                        this.Name, 
                        string.Format("Passing on {0} tasks", this.uploadTasks.Count));
                }

                e.Tasks.AddRange(this.uploadTasks);
                // AutoClear is turned off, and EndOfSaveBatch clears uploadTasks itself once it
                // has read every result.
                e.AutoClear = false;

                e.AsyncTaskErrorEventHandler = this.AsyncTaskError;
            }
        }

        /// <summary>
        /// Marks only WebDAVException failures as handled and traces their message at error level;
        /// any other exception type is left with Handled unchanged for the host.
        /// </summary>
        private void AsyncTaskError(object sender, AsyncTaskErrorEventArgs e)
        {
            if (e.Exception is WebDAVException)
            {
                e.Handled = true;

                if (e.ScanToPDFInstance.TraceSwitch.TraceError)
                {
                    e.ScanToPDFInstance.WriteLine(
                        this.Name,
                        string.Format("Async WebDAVException: {0}", e.Exception.Message));
                }
            }
        }

        /// <summary>
        /// Prepares the batch: it chooses credentials, builds a new client from the settings and
        /// starts an empty task list. The credentials follow the same three cases as TestWebDAV:
        /// the Windows account's default credentials, an empty NetworkCredential when both user
        /// name and password are empty, or the stored pair otherwise.
        /// </summary>
        private void StartOfSaveBatch(object sender, StartOfSaveBatchEventArgs e)
        {
            NetworkCredential networkCredential = null;

            if (this.PlugInSettings.WebDAVUseWindowsAuthentication)
            {
                networkCredential = CredentialCache.DefaultNetworkCredentials;
            }
            else if (string.IsNullOrEmpty(this.PlugInSettings.WebDAVUserName)
                && string.IsNullOrEmpty(this.PlugInSettings.WebDAVPassword)
                )
            {
                 networkCredential = new NetworkCredential();
            }
            else
            {
                networkCredential = new NetworkCredential()
                {
                    UserName = this.PlugInSettings.WebDAVUserName, 
                    Password = this.PlugInSettings.WebDAVPassword
                };
            }

            this.webDAVClient = new global::WebDAV.API.WebDAVClient(
                networkCredential);
            this.webDAVClient.Server = this.PlugInSettings.WebDAVServerName;


            // The settings default to -1, so a port reaches the client only when a positive number
            // was saved; otherwise the client keeps its own port.
            if (this.PlugInSettings.WebDAVPortNumber > 0)
            {
                this.webDAVClient.Port = this.PlugInSettings.WebDAVPortNumber;
            }

            // The base path is expanded with no document, so only values known for the whole batch
            // apply; the result uses forward slashes and has a leading '/'.
            this.webDAVClient.BasePath = this.GetExpandedVariable(e.ScanToPDFInstance, null, this.PlugInSettings.WebDAVBasePath);

            // Each batch starts with an empty list, so the counts in EndOfSaveBatch cover only
            // this batch's documents.
            this.uploadTasks = new List<Task>();
        }

        /// <summary>
        /// Reads the result of every upload started in this batch, counts the successes, passes
        /// each result to DealWithError, then empties the list and builds the status bar message.
        /// When the plug-in is inactive it only traces a message and returns.
        /// </summary>
        private void EndOfSaveBatch(object sender, EndOfSaveBatchEventArgs e)
        {
            if (!this.IsActive)
            {
                if (this.ScanToPDFInstance.TraceSwitch.TraceVerbose)
                {
                    this.ScanToPDFInstance.WriteLine(
                        this.InternalName, 
                        string.Format(
                            "Plugin disabled -> Skip [{1}] ({0})", 
                            e.ScanToPDFInstance.DocumentProfile, 
                            "DocumentVisualisation"));
                }

                return;
            }

            int copiedCount = 0;
            int uploadTaskCount = 0;

            string sStatusbarMessage;

            // Wait for all the tasks to complete before proceeding
            if (this.uploadTasks != null)
            {
                // The total is taken before the loop and each success adds one to copiedCount, so
                // the difference between them is the number of failed documents.
                uploadTaskCount = this.uploadTasks.Count;
                // The foreach casts each entry to Task<UploadTask>, which holds because
                // DocumentSaved adds only Task<UploadTask> instances.
                foreach (Task<UploadTask> task in this.uploadTasks)
                {
                    if (task.IsCompleted)
                    {
                        UploadTask uploadTask = null;

                        try
                        {
                            // Reading Result on a faulted task throws AggregateException, which
                            // the catch below handles.
                            uploadTask = task.Result;

                            if (uploadTask.CompletionStatus)
                            {
                                ++copiedCount;
                            }

                            // DealWithError also runs for successes, because after a good upload
                            // it deletes the local file when DeleteOutputFile is set.
                            this.DealWithError(uploadTask);

                            continue;
                        }
                        catch (AggregateException aggregateException)
                        {
                            // Never should be an aggregateexception
                            uploadTask = new UploadTask(string.Empty, string.Empty);
                            // The inner exception is stored on an UploadTask with empty paths; its
                            // CompletionStatus stays false, so DealWithError treats it as a
                            // failure.
                            uploadTask.Exception = aggregateException.InnerException;

                            this.DealWithError(uploadTask);
                            continue;
                        }
                    }

                    // This line is reached only for a task that is still running, and Result
                    // blocks here until that upload ends.
                    this.DealWithError(task.Result);
                }


                // After clearing, a later GetTasksToWaitFor passes on nothing until new uploads
                // are added.
                this.uploadTasks.Clear();
            }

            // Update the program message
            if (copiedCount != uploadTaskCount)
            {
                // Example: with 5 uploads of which 3 succeeded, the text reads "WebDAV failure: 2
                // documents not copied!" and the same text is shown to the user in an alert.
                string sErrorMessage = string.Format("WebDAV failure: {0} documents not copied!", uploadTaskCount - copiedCount);

                e.StatusBarMessage = sErrorMessage;
                e.ScanToPDFInstance.ScanToPDFUI.MessageBox(MessageBoxType.AlertRetryAbort, sErrorMessage);
            }

            // Now give the user a little feedback...
            sStatusbarMessage = e.ScanToPDFInstance.Localiser.ResourceString("WebDAV.BarMessage1") + "   ";

            if (copiedCount > 0)
            {
                sStatusbarMessage += string.Format(
                    this.ScanToPDFInstance.Localiser.ResourceString("WebDAV.BarMessage2"),
                    "WebDAV", 
                    copiedCount)
                                     + "   ";
            }

            // Example: 5 uploads with 3 copied add BarMessage2 with the count 3 and BarMessage3
            // with the count 2.
            if (copiedCount != uploadTaskCount)
            {
                sStatusbarMessage += string.Format(
                    this.ScanToPDFInstance.Localiser.ResourceString("WebDAV.BarMessage3"),
                    "WebDAV", 
                    uploadTaskCount - copiedCount)
                                     + "   ";
            }

            e.StatusBarMessage = sStatusbarMessage;
        }

        /// <summary>
        /// After a successful upload this only deletes the local file, and only when
        /// DeleteOutputFile is set. A failure is saved to the error folder when one is set and
        /// exists: the local file is moved there if DeleteOutputFile is set and copied otherwise,
        /// keeping its name, and a .txt file of the same name records the local path, the remote
        /// folder and the exception message. Example: a failed doc1.pdf yields doc1.pdf and
        /// doc1.txt in the error folder. Without a usable error folder, a failure leaves the local
        /// file where it is.
        /// </summary>
        private void DealWithError(UploadTask uploadTask)
        {
            if (uploadTask.CompletionStatus)
            {
                // No error
                if (this.PlugInSettings.DeleteOutputFile)
                {
                    GlobalHelper.DeleteFile(uploadTask.LocalFilePath);
                }
            }
            else if (!string.IsNullOrEmpty(this.PlugInSettings.WebDAVErrorFolder)
                && Directory.Exists(this.PlugInSettings.WebDAVErrorFolder))
            {
                string errorFilename = Path.Combine(
                    this.PlugInSettings.WebDAVErrorFolder,
                    Path.GetFileName(uploadTask.LocalFilePath));

                if (this.PlugInSettings.DeleteOutputFile)
                {
                    try
                    {
                        // Move the original file to the error bin
                        File.Move(
                            uploadTask.LocalFilePath,
                            errorFilename);
                    }
                    catch (Exception exception)
                    {
                        // A failed move or copy, for example because the name is already taken in
                        // the error folder, is only traced, and the .txt report below is still
                        // written.
                        if (this.ScanToPDFInstance.TraceSwitch.TraceError)
                        {
                            this.ScanToPDFInstance.WriteLine(
                                this.InternalName,
                                string.Format(
                                    "Exception raised moving file '{0}' to Error folder ('{1}')",
                                    uploadTask.LocalFilePath,
                                    errorFilename));
                        }
                    }
                }
                else
                {
                    try
                    {
                        // Copy the original file to the error bin
                        File.Copy(
                            uploadTask.LocalFilePath,
                            errorFilename);
                    }
                    catch (Exception exception)
                    {
                        if (this.ScanToPDFInstance.TraceSwitch.TraceError)
                        {
                            this.ScanToPDFInstance.WriteLine(
                                this.InternalName,
                                string.Format(
                                    "Exception raised copying file '{0}' to Error folder ('{1}')",
                                    uploadTask.LocalFilePath,
                                    errorFilename));
                        }
                    }
                }

                // The message stays empty when the upload has no exception, as happens when Upload
                // returned false.
                string errorMessage = string.Empty;

                if ((uploadTask.Exception != null) && (!string.IsNullOrEmpty(uploadTask.Exception.Message)))
                {
                    errorMessage = uploadTask.Exception.Message;
                }

                // Path.ChangeExtension swaps the document's extension for .txt, and StreamWriter
                // creates the report or overwrites an existing one.
                using (TextWriter textWriter = new StreamWriter(Path.ChangeExtension(errorFilename, ".txt")))
                {
                    textWriter.Write(
                        "Error uploading '{0}' to WebDAV (Remote folder='{1}') - {2}",
                        uploadTask.LocalFilePath,
                        uploadTask.RemoteFilePath,
                        errorMessage);
                    textWriter.Close();
                }
            }
        }

        /// <summary>
        /// Starts one background upload for each saved document while the plug-in is active; a
        /// document with no output path is skipped, and so is any call made before StartOfSaveBatch
        /// has created the client.
        /// </summary>
        private void DocumentSaved(object sender, DocumentJobEventArgs evArgs)
        {
            if (!this.IsActive)
            {
                if (this.ScanToPDFInstance.TraceSwitch.TraceVerbose)
                {
                    this.ScanToPDFInstance.WriteLine(
                        this.InternalName, 
                        string.Format(
                            "Plugin disabled -> Skip [{1}] ({0})", 
                            evArgs.ScanToPDFInstance.DocumentProfile, 
                            "DocumentSaved"));
                }
            }
            else
            {
                string filePath = evArgs.Document.OutputFilePath;

                if (!string.IsNullOrEmpty(filePath) && this.webDAVClient != null)
                {
                    // The remote folder is expanded with this document as context, so each upload
                    // can go to a different folder.
                    string remotePath = this.GetExpandedVariable(evArgs.ScanToPDFInstance, evArgs.Document, this.PlugInSettings.WebDAVRemoteFolder);

                    if (this.ScanToPDFInstance.TraceSwitch.TraceVerbose)
                    {
                        this.ScanToPDFInstance.WriteLine(
                            this.InternalName,
                            string.Format("Uploading {0} onto {1} (server{2} base {3})",
                                filePath,
                                remotePath,
                                this.webDAVClient.Server,
                                this.webDAVClient.BasePath
                                ));
                    }

                    // Task.Run moves the upload to the thread pool so saving can continue; the
                    // lambda reads this.webDAVClient when it runs, not when the task is created.
                    Task<UploadTask> task = Task.Run(
                        async () => { return await GetUploadTask(this.webDAVClient, filePath, remotePath); });

                    this.uploadTasks.Add(task);
                }
            }
        }

        /// <summary>
        /// Connects, creates the remote folder if the settings ask for it, then streams the local
        /// file to the server; CompletionStatus becomes true only when Upload returns true. Every
        /// exception is caught, traced and stored on the returned UploadTask, so a failure normally
        /// shows up as CompletionStatus false rather than as a faulted task.
        /// </summary>
        private async Task<UploadTask> GetUploadTask(IWebDAVClient webDAVClient, string filePath, string remotePath)
        {
            UploadTask webDAVUploadTask = new UploadTask(filePath, remotePath);
            // The remote file keeps the local file's name.
            string filename = Path.GetFileName(filePath);

            try
            {
                await webDAVClient.EnsureSuccessfulConnection();

                bool successFulExecution = true;

                if (this.PlugInSettings.WebDAVAutoCreateFolder && !string.IsNullOrEmpty(remotePath))
                {
                    successFulExecution = await webDAVClient.EnsurePathExists(remotePath);
                    if (!successFulExecution)
                    {
                        // A false result from EnsurePathExists becomes a WebDAVException, so it is
                        // caught and recorded below like any other WebDAV failure.
                        throw new WebDAVException(
                            string.Format( "Cannot create remote path '{0}", remotePath)); 
                    }
                }

                if (successFulExecution)
                {
                    // The using block closes the file before DealWithError can delete, move or
                    // copy it.
                    using (FileStream fileStream = File.OpenRead(filePath))
                    {
                        if (await webDAVClient.Upload(remotePath, fileStream, filename))
                        {
                            webDAVUploadTask.CompletionStatus = true;
                        }
                    }
                }
            }
            catch (FileNotFoundException fe)
            {
                // C# requires this handler to come before the IOException one, because
                // FileNotFoundException derives from IOException.
                if (this.ScanToPDFInstance.TraceSwitch.TraceError)
                {
                    this.ScanToPDFInstance.WriteLine(
                        this.InternalName,
                        string.Format(
                            "FileNotFoundException thrown accessing {0}\n{1}",
                             filePath,
                            fe.Message));
                }

                webDAVUploadTask.Exception = fe;
            }
            catch (IOException ioe)
            {
                if (this.ScanToPDFInstance.TraceSwitch.TraceError)
                {
                    this.ScanToPDFInstance.WriteLine(
                        this.InternalName,
                        string.Format(
                            "IOException thrown accessing {0}\n{1}",
                            filePath,
                            ioe.Message));
                }

                webDAVUploadTask.Exception = ioe;
            }
            catch (UnauthorizedAccessException ae)
            {
                if (this.ScanToPDFInstance.TraceSwitch.TraceError)
                {
                    this.ScanToPDFInstance.WriteLine(
                        this.InternalName,
                        string.Format(
                            "UnauthorizedAccessException thrown accessing {0}\n{1}",
                            filePath,
                            ae.Message));
                }

                webDAVUploadTask.Exception = ae;
            }
            catch (WebDAVException webDAVException)
            {
                if (this.ScanToPDFInstance.TraceSwitch.TraceError)
                {
                    this.ScanToPDFInstance.WriteLine(
                        this.InternalName,
                        string.Format(
                            "WebDAVException thrown uploading {0} to WebDAV\nHTTP Code: {1}: {2}\n{3}",
                            filename,
                            webDAVException.GetHttpCode(),
                            webDAVException.GetHtmlErrorMessage(),
                            webDAVException.Message));
                }

                webDAVUploadTask.Exception = webDAVException;
            }
            catch (Exception e)
            {
                // This final catch records any other failure, so the task does not fault.
                if (this.ScanToPDFInstance.TraceSwitch.TraceError)
                {
                    this.ScanToPDFInstance.WriteLine(
                        this.InternalName,
                        string.Format(
                            "Exception thrown uploading {0} to WebDAV\n{1}",
                            filePath,
                            e.Message));
                }

                webDAVUploadTask.Exception = e;
            }

            return webDAVUploadTask;
        }

        /// <summary>
        /// Checks a WebDAV server connection
        /// </summary>
        /// <param name="server"></param>
        /// <param name="user"></param>
        /// <param name="pwd"></param>
        /// <param name="port"></param>
        /// <param name="basepath"></param>
        /// <param name="useWindowsAuthentication"></param>
        /// <returns></returns>
        internal async Task<WebDavTestResult> TestWebDAV(string server, string user, string pwd, string port, string basepath, bool useWindowsAuthentication)
        {
            // Tests the values typed in the settings page with a temporary client and stops at the
            // first failing step with a negative code: -10 for the server, -2 for the port, -3 for
            // the base path or the server options, -1 for the connection and -99 for listing. On
            // success the code is the number of items listed. A null user becomes an empty string
            // so the credential check and the messages work with a string.
            if (user == null)
            {
                user = string.Empty;
            }

            NetworkCredential networkCredential = null;

            // Credentials are chosen with the same three cases as in StartOfSaveBatch.
            if (useWindowsAuthentication)
            {
                networkCredential = CredentialCache.DefaultNetworkCredentials;
            }
            else if (string.IsNullOrEmpty(user)
                && string.IsNullOrEmpty(pwd)
                )
            {
                networkCredential = new NetworkCredential();
            }
            else
            {
                networkCredential = new NetworkCredential() { UserName = user, Password = pwd };
            }

            global::WebDAV.API.WebDAVClient webDAVClient = new global::WebDAV.API.WebDAVClient(
                networkCredential);

            try
            {
                webDAVClient.Server = server;
            }
            catch (Exception e)
            {
                webDAVClient = null;
                if (this.ScanToPDFInstance.TraceSwitch.TraceError)
                {
                    this.ScanToPDFInstance.WriteLine(
                        this.Name,
                        string.Format(
                            "Exception setting credentials (WebDAVServerName={0})\n{1}",
                            this.PlugInSettings.WebDAVServerName,
                            e.Message));
                }

                return new WebDavTestResult(-10, "Cannot create WebDav client");
            }

            int iPort;

            // A blank or non-numeric port is ignored and the client keeps its own port; for
            // example "8080" sets 8080, while "abc" is skipped.
            if (!string.IsNullOrWhiteSpace(port) && int.TryParse(port, out iPort))
            {
                try
                {
                    webDAVClient.Port = iPort;
                }
                catch (Exception e)
                {
                    if (this.ScanToPDFInstance.TraceSwitch.TraceError)
                    {
                        this.ScanToPDFInstance.WriteLine(
                            this.Name,
                            string.Format(
                                "Exception setting port (WebDAVServerName={0})\n{1}",
                                this.PlugInSettings.WebDAVServerName,
                                e.Message));
                    }

                    return new WebDavTestResult(-2, string.Format("Cannot connect to {0} using Port = {1}", server, iPort));
                }
            }

            // Unlike StartOfSaveBatch, this uses the base path exactly as typed, with no variable
            // expansion.
            if (!string.IsNullOrWhiteSpace(basepath))
            {
                try
                {
                    webDAVClient.BasePath = basepath;
                }
                catch (Exception e)
                {
                    if (this.ScanToPDFInstance.TraceSwitch.TraceError)
                    {
                        this.ScanToPDFInstance.WriteLine(
                            this.Name,
                            string.Format(
                                "Exception setting basepath (WebDAVServerName={0})\n{1}",
                                this.PlugInSettings.WebDAVServerName,
                                e.Message));
                    }

                    return new WebDavTestResult(-3, string.Format("Cannot connect to {0} using BasePath = {1}", server, basepath));
                }
            }

            try
            {
                //Ensures that we are connected to the server
                await webDAVClient.EnsureSuccessfulConnection();
            }
            catch (Exception e)
            {
                webDAVClient = null;
                if (this.ScanToPDFInstance.TraceSwitch.TraceError)
                {
                    this.ScanToPDFInstance.WriteLine(
                        this.Name,
                        string.Format(
                            "Exception setting credentials (WebDAVServerName={0})\n{1}",
                            this.PlugInSettings.WebDAVServerName,
                            e.Message));
                }

                return new WebDavTestResult(-1, string.Format("Cannot connect to {0} using UserName = {1}", server, user));
            }

            string optionsMessage = string.Empty;

            try
            {
                // The options text appears in both the success message and the -99 message.
                optionsMessage = await webDAVClient.TestServerOptions();                
            }
            catch (Exception e)
            {
                if (this.ScanToPDFInstance.TraceSwitch.TraceError)
                {
                    this.ScanToPDFInstance.WriteLine(
                        this.Name,
                        string.Format(
                            "Exception test server options (WebDAVServerName={0})\n{1}",
                            this.PlugInSettings.WebDAVServerName,
                            e.Message));
                }

                return new WebDavTestResult(-3, string.Format("Cannot test server options for {0}", server));
            }


            try
            {
                // List runs with its default path "/" and depth 1, and the item count becomes the
                // status code, so any value of zero or more means success.
                var test = await webDAVClient.List();
                return new WebDavTestResult(test.Count, "Connected OK:" + "\n\n" + optionsMessage);
            }
            catch (Exception e)
            {
                return new WebDavTestResult(-99, "Connected OK to server but cannot list items in base path:" + "\n\n" + optionsMessage);
            }
        }

        /// <summary>
        /// Expands any variables
        /// </summary>
        /// <param name="scanToPDFInstance"></param>
        /// <param name="doc"></param>
        /// <param name="varString"></param>
        /// <returns></returns>
        public string GetExpandedVariable(IScanToPDF scanToPDFInstance, ScanToPDFDocument doc, string varString)
        {
            // Evaluates the string with the host's expression parser and falls back to the raw
            // text when parsing fails, then makes it a WebDAV path: on Windows every '\' becomes
            // '/', and a '/' is added in front if missing. Example: "Scans\Invoices" becomes
            // "/Scans/Invoices", and an empty result becomes "/".
            ExpressionParser expressionParser = scanToPDFInstance.GetExpressionParser(varString);
            expressionParser.ContextualDocument = doc;  // Used if a profile variable is defined

            string value;

            if (!expressionParser.TryParseExpression(out value))
            {
                value = varString;
            }

            value = value.Replace(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar);

            if (!value.StartsWith(System.IO.Path.AltDirectorySeparatorChar.ToString()))
            {
                value = System.IO.Path.AltDirectorySeparatorChar + value;
            }

            return value;
        }
        #endregion
    }
}
