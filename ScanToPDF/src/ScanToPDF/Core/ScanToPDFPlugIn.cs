using System;
using System.IO;
using System.Reflection;
using ScanToPDF.Plugin;

namespace ScanToPDF.Core
{
    /// <summary>
    /// A plug-in assembly loaded from its path: the first public class in it that implements IScanToPDFPlugIn
    /// is created and loaded, and the licence modules it asks for are registered with the licence.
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
                if (!Loaded)
                    throw new InvalidOperationException("No class implements IScanToPDFPlugIn.");
                Module = new ModuleEventArgs(scanToPDFCore)
                {
                    Name = ActivatedInstance.Name,
                    Id = Id,
                    AssemblyFilePath = path,
                    Comment = ActivatedInstance.Comment,
                };
                if (ActivatedInstance is ScanToPDFPlugInBase)
                    ((ScanToPDFPlugInBase)ActivatedInstance).DetermineRequestedModules(this, Module);
                scanToPDFCore.ScanToPDFLicence.RegisterModule(Module);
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

        /// <summary>The module registered with the licence for this plug-in.</summary>
        public ModuleEventArgs Module { get; private set; }
    }
}
