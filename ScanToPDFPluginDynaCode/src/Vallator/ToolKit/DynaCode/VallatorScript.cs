using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ScanToPDF.Plugin;

namespace Vallator.ToolKit.DynaCode
{
    /// <summary>
    /// A user script (C# or VB) compiled at run time with CodeDom, and the instance of its class whose
    /// methods the plug-in binds to the core's events.
    /// </summary>
    public class VallatorScript
    {
        private static readonly string[] FrameworkReferences =
        {
            "System.dll", "System.Core.dll", "System.Data.dll", "System.Drawing.dll", "System.Windows.Forms.dll",
            "System.Xml.dll", "System.Xml.Linq.dll", "System.IO.Compression.dll", "System.IO.Compression.FileSystem.dll",
        };

        private readonly IScanToPDF scanToPDFInstance;
        private readonly string folder;
        private Assembly compiledAssembly;

        public VallatorScript(IScanToPDF scanToPDFInstance, string code, string folder)
        {
            this.scanToPDFInstance = scanToPDFInstance;
            this.folder = folder;
            Code = code;
        }

        public string Code { get; set; }

        public bool Compiled { get; private set; }

        public CompilerResults CompilerResults { get; private set; }

        public object Instance { get; private set; }

        /// <summary>
        /// Compiles the code in memory against the framework, the program and the assemblies of the plug-ins folder.
        /// </summary>
        public bool CompileCode()
        {
            Compiled = false;
            Instance = null;
            compiledAssembly = null;
            using (CodeDomProvider provider = AssemblyReferencerHelper.IsCodeVB(Code)
                ? (CodeDomProvider)new Microsoft.VisualBasic.VBCodeProvider()
                : new Microsoft.CSharp.CSharpCodeProvider())
            {
                CompilerParameters parameters = new CompilerParameters { GenerateInMemory = true, GenerateExecutable = false };
                parameters.ReferencedAssemblies.AddRange(FrameworkReferences);
                foreach (string reference in HostReferences())
                    if (!parameters.ReferencedAssemblies.Contains(reference))
                        parameters.ReferencedAssemblies.Add(reference);
                CompilerResults = provider.CompileAssemblyFromSource(parameters, Code ?? string.Empty);
            }
            if (CompilerResults.Errors.HasErrors)
            {
                if (scanToPDFInstance != null && scanToPDFInstance.TraceSwitch.TraceError)
                    foreach (CompilerError error in CompilerResults.Errors)
                        scanToPDFInstance.WriteLine("DynaCode", error.ToString());
                return false;
            }
            compiledAssembly = CompilerResults.CompiledAssembly;
            Compiled = true;
            return true;
        }

        /// <summary>
        /// The program, the stand-ins and this plug-in, and the other assemblies beside this plug-in.
        /// </summary>
        private IEnumerable<string> HostReferences()
        {
            yield return typeof(IScanToPDF).Assembly.Location;
            yield return Assembly.GetExecutingAssembly().Location;
            if (!string.IsNullOrEmpty(folder) && Directory.Exists(folder))
                foreach (string dll in Directory.GetFiles(folder, "*.dll"))
                    yield return dll;
        }

        /// <summary>
        /// Creates the instance of the script's first class (unless there is one already).
        /// </summary>
        public bool ActivateInstance()
        {
            if (Instance != null)
                return true;
            if (!Compiled || compiledAssembly == null)
                return false;
            Type type = compiledAssembly.GetTypes().FirstOrDefault(t => t.IsClass && !t.IsAbstract && !t.IsNested && t.GetConstructor(Type.EmptyTypes) != null);
            if (type == null)
                return false;
            Instance = Activator.CreateInstance(type);
            return true;
        }

        /// <summary>
        /// Drops the instance so that the next ActivateInstance creates a new one.
        /// </summary>
        public void ForceReactivation()
        {
            Instance = null;
        }

        /// <summary>
        /// The instance method of the script's class of that name (public or not), or null.
        /// </summary>
        public MethodInfo FindInstanciatedMethod(string name)
        {
            if (Instance == null)
                return null;
            return Instance.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        /// <summary>
        /// Runs the script method named by the event's arguments with the sender and the arguments.
        /// </summary>
        public void RunDynamicCode(object sender, RunScriptEventArgs e)
        {
            MethodInfo method = FindInstanciatedMethod(e.MethodName);
            if (method != null)
                method.Invoke(Instance, new object[] { sender, e });
        }
    }
}
