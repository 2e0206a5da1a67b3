// Stand-in for the maker's PluginFinder.exe, which the program starts to find the test plug-in for a
// module id: PluginFinder "<plug-in folder>" <moduleId> "<output file>". It looks through the *.dll
// files of the folder for an assembly carrying GuiExtensionPluginAttribute with that ModuleId, takes its
// first public IGuiExtension class, writes <Type>assembly-qualified name</Type> to the output file and
// exits with 0; 1 when none is found, 2 on wrong arguments.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using Dorvodor.IQ.PluginSupport;

namespace PluginFinder
{
    internal static class Program
    {
        private static string pluginFolder;

        private static int Main(string[] args)
        {
            int moduleId;
            if (args.Length != 3 || !int.TryParse(args[1], out moduleId))
            {
                Console.Error.WriteLine("usage: PluginFinder <plug-in folder> <module id> <output file>");
                return 2;
            }
            pluginFolder = args[0];
            AppDomain.CurrentDomain.AssemblyResolve += ResolveFromPluginFolder;

            if (Directory.Exists(pluginFolder))
            {
                foreach (string file in Directory.GetFiles(pluginFolder, "*.dll").OrderBy(f => f, StringComparer.OrdinalIgnoreCase))
                {
                    Type type = FindPlugin(file, moduleId);
                    if (type != null)
                    {
                        WriteOutput(args[2], type.AssemblyQualifiedName);
                        return 0;
                    }
                }
            }
            return 1;
        }

        private static Type FindPlugin(string file, int moduleId)
        {
            try
            {
                Assembly assembly = Assembly.LoadFrom(file);
                var attributes = (GuiExtensionPluginAttribute[])Attribute.GetCustomAttributes(assembly, typeof(GuiExtensionPluginAttribute));
                if (!attributes.Any(a => a.ModuleId == moduleId))
                    return null;
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    types = ex.Types;
                }
                return types.FirstOrDefault(t => t != null && t.IsPublic && t.IsClass && !t.IsAbstract &&
                    typeof(IGuiExtension).IsAssignableFrom(t));
            }
            catch (Exception ex)
            {
                // Files that are not loadable assemblies are skipped.
                if (ex is BadImageFormatException || ex is FileLoadException || ex is FileNotFoundException)
                    return null;
                throw;
            }
        }

        private static Assembly ResolveFromPluginFolder(object sender, ResolveEventArgs e)
        {
            string path = Path.Combine(pluginFolder, new AssemblyName(e.Name).Name + ".dll");
            return File.Exists(path) ? Assembly.LoadFrom(path) : null;
        }

        private static void WriteOutput(string path, string assemblyQualifiedName)
        {
            using (XmlWriter writer = XmlWriter.Create(path))
            {
                writer.WriteElementString("Type", assemblyQualifiedName);
            }
        }
    }
}
