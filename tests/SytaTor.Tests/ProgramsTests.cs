/*
 * Runs the built SytaTor.com and LinkBuilder.exe under mono, each test in its own unique temporary
 * directory. Built finds a project's build output next to the test assembly. Run starts a program
 * under mono and returns its standard output and exit code. Compile builds small assemblies into
 * the temporary directory for the launcher to find. xUnit creates a new instance for each test, so
 * every test gets a fresh directory, and Dispose deletes it recursively.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using Microsoft.CSharp;
using Microsoft.Win32;
using Xunit;

namespace SytaTor.Tests
{
    // The two small programs, run as built: SytaTor.com (016) and LinkBuilder.exe (018).
    public class ProgramsTests : IDisposable
    {
        /// <summary>
        /// Each instance gets a new GUID-named folder under the temp path, so tests never share
        /// files.
        /// </summary>
        private readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "sytator-" + Guid.NewGuid().ToString("N"))).FullName;

        internal static string Built(string project, string file)
        {
            // Example: if bin is X/tests/SytaTor.Tests/bin/Debug, going up four levels gives X,
            // and the result is X/SytaTor/bin/Debug/SytaTor.com. The last folder name of bin is
            // reused as the configuration folder.
            string bin = Path.GetDirectoryName(new Uri(typeof(ProgramsTests).Assembly.CodeBase).LocalPath);
            string root = Path.GetFullPath(Path.Combine(bin, "..", "..", "..", ".."));
            return Path.Combine(root, project, "bin", Path.GetFileName(bin), file);
        }

        internal static string Run(string exe, string args, out int exitCode)
        {
            // The program path is quoted so a temp path with spaces still works; args is passed on
            // exactly as given.
            var info = new ProcessStartInfo("mono", "\"" + exe + "\" " + args) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process p = Process.Start(info))
            {
                // Standard output is read to the end before WaitForExit, so a child that fills the
                // pipe cannot block both processes.
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                exitCode = p.ExitCode;
                return output;
            }
        }

        private void Compile(string source, string output, bool exe)
        {
            // The only reference is System.dll. The exe flag chooses between an executable and a
            // library, which is how the entry-point case below is produced.
            var options = new CompilerParameters(new[] { "System.dll" }, Path.Combine(dir, output)) { GenerateExecutable = exe };
            CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(options, source);
            // On failure, the message shows the first compiler error.
            Assert.True(!results.Errors.HasErrors, results.Errors.Count > 0 ? results.Errors[0].ToString() : "");
        }

        [Fact]
        public void LauncherRunsTheProgramBesideItInItsOwnProcess()
        {
            string launcher = Path.Combine(dir, "SytaTor.com");
            File.Copy(Built("SytaTor", "SytaTor.com"), launcher);
            int code;
            // With no SytaTor.exe beside it, the launcher prints this message and exits with code
            // 1.
            Assert.Equal("The file \"" + Path.Combine(dir, "SytaTor.exe") + "\" does not exist.", Run(launcher, "", out code));
            Assert.Equal(1, code);

            // The compiled program prints its argument count and process id. Equality with p.Id
            // shows it ran inside the launcher's own process and received "ignored" as its one
            // argument.
            Compile("class P { static void Main(string[] a) { System.Console.Write(\"ran \" + a.Length + \" \" + System.Diagnostics.Process.GetCurrentProcess().Id); } }", "SytaTor.exe", true);
            var info = new ProcessStartInfo("mono", "\"" + launcher + "\" ignored") { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process p = Process.Start(info))
            {
                Assert.Equal("ran 1 " + p.Id, p.StandardOutput.ReadToEnd());
                p.WaitForExit();
                Assert.Equal(0, p.ExitCode);
            }

            File.Delete(Path.Combine(dir, "SytaTor.exe"));
            // A library with no Main under the same name makes the launcher report the missing
            // entry point and exit with code 1.
            Compile("public class L { }", "SytaTor.exe", false);
            Assert.Contains("has no entry point.", Run(launcher, "", out code));
            Assert.Equal(1, code);
        }

        [Fact]
        public void LinkBuilderWritesTheFeedbackLinkAndOpensItInTheRegisteredBrowser()
        {
            string linkBuilder = Built("LinkBuilder", "LinkBuilder.exe");
            File.WriteAllText(Path.Combine(dir, "VersionInfo.cs"), "using System.Reflection;\n[assembly: AssemblyVersion(\"5.1.7.0\")]\n");
            string url = Path.Combine(dir, "out.url");
            int code;
            // The arguments are the source directory, the output .url file, then product, tool and
            // language. "Ru" gives the /ru/ path segment and s=2.
            Run(linkBuilder, "\"" + dir + "\" \"" + url + "\" Oracle DATACOMP Ru", out code);
            Assert.Equal("[InternetShortcut]\r\nURL=http://www.vendor.example/ru/sytator/oracle/datacompare/feedback/?pn=sytaTor%20Data%20Compare%20for%20Oracle&pv=5.10&s=2\r\nShowCommand=1", File.ReadAllText(url));

            // With only the product given, nothing is written.
            Run(linkBuilder, "\"" + dir + "\" \"" + Path.Combine(dir, "none.url") + "\" Oracle", out code);
            Assert.False(File.Exists(Path.Combine(dir, "none.url")));

            // A stand-in browser registered for .htm in Mono's registry records the address it is given.
            string browser = Path.Combine(dir, "browser.sh");
            // The script writes to "opening" and then renames it, so the polling loop below never
            // reads a half-written opened.txt.
            File.WriteAllText(browser, "#!/bin/sh\necho \"$1\" > \"" + Path.Combine(dir, "opening") + "\" && mv \"" + Path.Combine(dir, "opening") + "\" \"" + Path.Combine(dir, "opened.txt") + "\"\n");
            Process.Start("chmod", "+x \"" + browser + "\"").WaitForExit();
            string fileType = "sytator.test." + Path.GetFileName(dir);
            // The previous .htm file type is remembered so the finally block can put it back.
            string oldType = (string)Registry.ClassesRoot.OpenSubKey(".htm")?.GetValue("");
            try
            {
                using (RegistryKey htm = Registry.ClassesRoot.CreateSubKey(".htm"))
                    htm.SetValue("", fileType);
                using (RegistryKey command = Registry.ClassesRoot.CreateSubKey(fileType + "\\shell\\open\\command"))
                    command.SetValue("", "\"" + browser + "\" \"%1\"");
                // The -l form opens the link in the browser registered for .htm instead of writing
                // a file; English gives no language segment and s=1.
                Run(linkBuilder, "-l 5.0 MSSQL Studio En express", out code);
                // The browser is started in the background, so this waits up to 50 × 100 ms = 5 s
                // for the file to appear.
                for (int i = 0; i < 50 && !File.Exists(Path.Combine(dir, "opened.txt")); i++)
                    System.Threading.Thread.Sleep(100);
                Assert.Equal("http://www.vendor.example/sytator/sql/studio/feedback/?pn=sytaTor%20Studio%20for%20SQL,%20Express%20edition&pv=5.00&s=1\n", File.ReadAllText(Path.Combine(dir, "opened.txt")));
            }
            finally
            {
                // Removes the test file type, then restores the old .htm mapping, or deletes .htm
                // if there was none.
                Registry.ClassesRoot.DeleteSubKeyTree(fileType, false);
                if (oldType == null)
                    Registry.ClassesRoot.DeleteSubKeyTree(".htm", false);
                else
                    using (RegistryKey htm = Registry.ClassesRoot.CreateSubKey(".htm"))
                        htm.SetValue("", oldType);
            }
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }
    }
}
