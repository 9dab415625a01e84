using System;
using System.Collections.Generic;
using ScanToPDF.Plugin;

namespace ScanToPDF.Core
{
    /// <summary>
    /// The document profiles and the selector frames attached to show them.
    /// </summary>
    public class DocumentProfiles
    {
        private readonly List<IDocumentProfileSelector> attachedFrames = new List<IDocumentProfileSelector>();

        public bool IsSelectorAvailable { get { return attachedFrames.Count > 0; } }

        public void AttachFrame(IDocumentProfileSelector frame)
        {
            if (!attachedFrames.Contains(frame))
                attachedFrames.Add(frame);
        }

        public void RefreshAttachedFrameListOfValues(IDocumentProfileSelector frame)
        {
            throw new NotImplementedException();
        }
    }
}
