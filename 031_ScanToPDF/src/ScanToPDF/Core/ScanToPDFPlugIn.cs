using System;
using System.IO;
using System.Reflection;
using ScanToPDF.Plugin;

namespace ScanToPDF.Core
{
    /// <summary>
    /// A plug-in assembly loaded from its path: the first public class in it that implements IScanToPDFPlugIn is created and loaded.
    /// </summary>
    public class ScanToPDFPlugIn
    {
        public ScanToPDFPlugIn(ScanToPDFCore scanToPDFCore, string path)
        {
            Path = path;
            Id = System.IO.Path.GetFileNameWithoutExtension(path);
            try
            {
                Assembly assembly = Assembly.LoadFrom(path);
                foreach (Type type in assembly.GetExportedTypes())
                {
                    if (typeof(IScanToPDFPlugIn).IsAssignableFrom(type) && !type.IsAbstract)
                    {
                        ActivatedInstance = (IScanToPDFPlugIn)Activator.CreateInstance(type);
                        ActivatedInstance.Load(scanToPDFCore, new PlugInLoadEventArgs(scanToPDFCore));
                        Loaded = true;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                LoadError = ex;
                if (scanToPDFCore.TraceSwitch.TraceError) scanToPDFCore.WriteLine("Plug-in " + path + ": " + ex.Message);
            }
        }

        public string Path { get; private set; }

        public string Id { get; private set; }

        public string Name { get { return ActivatedInstance != null ? ActivatedInstance.Name : Id; } }

        public bool Loaded { get; private set; }

        public Exception LoadError { get; private set; }

        public IScanToPDFPlugIn ActivatedInstance { get; private set; }
    }
}
