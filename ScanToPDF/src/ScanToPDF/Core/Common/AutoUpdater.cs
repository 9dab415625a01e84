using System;

namespace ScanToPDF.Core.Common
{
    public class AutoUpdater
    {
    }
}
