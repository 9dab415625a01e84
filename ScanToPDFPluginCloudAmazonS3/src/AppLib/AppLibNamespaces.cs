// The program's logging and utility namespaces that AWSS3API.cs imports; it uses none of their members, so they
// are declared here empty.
namespace ScanToPDF.AppLib.Logging
{
}

namespace ScanToPDF.AppLib.Utils
{
}
