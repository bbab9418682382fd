using System;
using System.Reflection;
using System.IO;

namespace ZALRILOR
{
    /// <summary>
    /// Static class that handles  CLR assembly loading.
    /// </summary>
    public static class ZalrilorAssemblyResolver
    {
        /// <summary>
        /// Registers the 'AdapterResolveEventHandler' event handler for the AssemblyResolve event.
        /// </summary>
        public static void Initialize()
        {
            // The handler runs only for assemblies that normal probing failed to find. Calling
            // this twice registers it twice.
            AppDomain.CurrentDomain.AssemblyResolve += AdapterResolveEventHandler;
        }

        /// <summary>
        /// The event handler for the AssemblyResolve event.
        /// </summary>
        /// <param name="sender">Ignored.</param>
        /// <param name="args">The arguments provided by the event.</param>
        private static Assembly AdapterResolveEventHandler(object sender, ResolveEventArgs args)
        {
            try
            {
                 //1)  remove strong name entirely.
                string assemblyName = args.Name;
                if (assemblyName.Contains(","))
                {
                    assemblyName = assemblyName.Substring(0, assemblyName.IndexOf(','));
                }
                //2) Try load from the folder of the executing assembly.
                string dllPath = Assembly.GetExecutingAssembly().Location;
                dllPath = Environment.ExpandEnvironmentVariables(dllPath);

                // Looks for "<name>.dll" beside this assembly. A missing file throws, and the
                // handler then returns null.
                return Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(dllPath), assemblyName + ".dll"));
            }
            catch (Exception)
            {
                //this exception should be catcched, or will generate some weird issues ( such as empty config for resouce reader).
                return null;
            }
        }
    }
}
