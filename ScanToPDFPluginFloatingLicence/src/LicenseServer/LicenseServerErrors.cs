/*
 * Numeric result codes of the licence server protocol. The client compares the integer returned by
 * each server call against these values, with 0 meaning success.
 */
namespace LicenseServer
{
    class LicenseServerErrors
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public LicenseServerErrors()
        {
        }
        #endregion Constructor

        public enum ErrorID
        {
            OK = 0,
            NoConnectionWithServer = 1, // Useful for floating licence client
            SerialNoNotFound = 2,
            /// <summary>
            /// The client treats this code as a final error that can end the application.
            /// </summary>
            SerialNoLockedOut = 3,
            NoLicenseAvailable = 4,
            CommandUnknown = 5,
            DuplicateMetakey = 6,
            CorruptedMetakey = 7,
            WrongServerMetakey = 8,
            EmptyMetakey = 9,
            MissingInfoFromClient = 10,
            ClientProtocoleTooOld = 11,
            ClientProtocoleToRecent = 12
        }
    }

}
