/*
 * Runs the executable that matches this program's own path by loading it as an assembly and
 * calling its entry point in the same process. If the file or its entry point is missing, a
 * message is written and the exit code is set to 1.
 */
using System;
using System.IO;
using System.Reflection;

namespace ConsoleLauncher
{
    public class Program
    {
        public static void Main(string[] args)
        {
            // The first command-line element gets its extension swapped, so "C:\app\tool.dll"
            // becomes "C:\app\tool.exe".
            string path = Path.GetFullPath(Path.ChangeExtension(Environment.GetCommandLineArgs()[0], "exe"));
            if (File.Exists(path))
            {
                AssemblyName assemblyName = AssemblyName.GetAssemblyName(path);
                Assembly assembly = AppDomain.CurrentDomain.Load(assemblyName);
                if (assembly.EntryPoint == null)
                {
                    Console.Write(string.Format("The assembly \"{0}\" has no entry point.", assemblyName.FullName));
                    Environment.ExitCode = 1;
                    return;
                }
                // Entry points taking arguments get the launcher's own args forwarded.
                object[] parameters = assembly.EntryPoint.GetParameters().Length == 0 ? null : new object[] { args };
                // The target is null because entry points are static.
                assembly.EntryPoint.Invoke(null, parameters);
                return;
            }
            Console.Write(string.Format("The file \"{0}\" does not exist.", path));
            Environment.ExitCode = 1;
        }
    }
}
