using System;

namespace ScanToPDF.Plugin
{
    public interface IListEventArgs
    {
    }
}
