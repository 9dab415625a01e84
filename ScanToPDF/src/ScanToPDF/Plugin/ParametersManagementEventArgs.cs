namespace ScanToPDF.Plugin
{
    /// <summary>
    /// An action on the settings of a document profile: load, create, copy, rename, delete, commit.
    /// </summary>
    public class ParametersManagementEventArgs : ScanToPDFBaseEventArgs
    {
        public ParametersManagementEventArgs(IScanToPDF scanToPDFInstance, EventTriggerId eventTriggerId, DocumentProfile profile)
            : base(scanToPDFInstance)
        {
            EventTriggerId = eventTriggerId;
            Profile = profile;
        }

        public ParametersManagementEventArgs(IScanToPDF scanToPDFInstance, EventTriggerId eventTriggerId, DocumentProfile profile, string destinationProfileName)
            : this(scanToPDFInstance, eventTriggerId, profile)
        {
            DestinationProfileName = destinationProfileName;
        }

        /// <summary>The profile of that name, or a new one at its place in the profiles' folder.</summary>
        public ParametersManagementEventArgs(IScanToPDF scanToPDFInstance, EventTriggerId eventTriggerId, string profile)
            : this(scanToPDFInstance, eventTriggerId, ProfileFromName(scanToPDFInstance, profile))
        {
        }

        public ParametersManagementEventArgs(IScanToPDF scanToPDFInstance, EventTriggerId eventTriggerId, string profile, string destinationProfileName)
            : this(scanToPDFInstance, eventTriggerId, ProfileFromName(scanToPDFInstance, profile), destinationProfileName)
        {
        }

        public DocumentProfile Profile { get; private set; }

        /// <summary>The new name of a profile copied or renamed.</summary>
        public string DestinationProfileName { get; private set; }

        private static DocumentProfile ProfileFromName(IScanToPDF scanToPDFInstance, string name)
        {
            if (name == null)
                return null;
            return scanToPDFInstance.DocumentProfiles.GetProfileFromName(name)
                ?? new DocumentProfile(scanToPDFInstance.DocumentProfiles.GetProfilePathFromName(name));
        }
    }
}
