/*
 * Locates the checkout by walking up from the test binaries to the directory that holds site.sh.
 * It runs that script's commands through bash and throws with the combined output when one exits
 * non-zero. NewDatabase uses the script's db command to make an empty database in a new temporary
 * directory.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace PelleTro.Tests
{
    /// <summary>Finds the checkout and runs its site.sh commands.</summary>
    public static class Repo
    {
        public static readonly string Root = FindRoot();

        private static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (dir != null && !File.Exists(Path.Combine(dir, "site.sh")))
            {
                // The trailing slash is trimmed first. GetDirectoryName on a path ending in a
                // slash returns the same directory, so without the trim the loop would not climb.
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            }
            if (dir == null)
            {
                // This is thrown inside the static initializer of Root, so callers receive it
                // wrapped in a TypeInitializationException.
                throw new InvalidOperationException("site.sh not found above " + AppDomain.CurrentDomain.BaseDirectory);
            }
            return dir;
        }

        public static string Site(params string[] args)
        {
            return Site(new System.Collections.Generic.Dictionary<string, string>(), args);
        }

        public static string Site(System.Collections.Generic.IDictionary<string, string> environment, params string[] args)
        {
            // The arguments are joined with single spaces after the quoted script path.
            ProcessStartInfo info = new ProcessStartInfo("bash", "\"" + Path.Combine(Root, "site.sh") + "\" " + string.Join(" ", args));
            info.UseShellExecute = false;
            foreach (var pair in environment)
            {
                // These entries add to or replace variables in the environment the child process
                // inherits.
                info.EnvironmentVariables[pair.Key] = pair.Value;
            }
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            using (Process p = Process.Start(info))
            {
                string output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0)
                {
                    throw new InvalidOperationException("site.sh " + string.Join(" ", args) + " failed:\n" + output);
                }
                return output;
            }
        }

        /// <summary>A new empty database made from App_Data/schema.sql by the start command's step.</summary>
        public static string NewDatabase()
        {
            // A Guid in the name gives each database its own directory. The directory, not the
            // file path, is returned.
            string dir = Path.Combine(Path.GetTempPath(), "pelletro-db-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Site("db", Path.Combine(dir, "PelleTro.db"));
            return dir;
        }
    }
}
