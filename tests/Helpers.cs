/*
 * Gives the tests temporary folders, a way to run programs and collect their output, and
 * one-statement access to SQLite files. VSchema runs the tool through mono from Tool, a folder
 * that holds copies of just its own three files. Scalar and Execute open and close a new
 * connection for each statement.
 */
using System;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Tests
{
    /// <summary>
    /// Runs the built programs the way users run them (mono X.exe ...) and reads SQLite databases.
    /// </summary>
    internal static class Helpers
    {
        /// <summary>
        /// Static initializers run in the order they are written, and Tool's initializer copies
        /// from Bin, so Bin must stay above it.
        /// </summary>
        public static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;

        public static string TempDir()
        {
            // Folders are never removed here; each is named t plus the 32 hex digits of a new
            // Guid.
            string dir = Path.Combine(Path.GetTempPath(), "t" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Runs a program and returns its exit code with stdout and stderr together.
        /// </summary>
        public static int Run(string workDir, string program, out string output, params string[] args)
        {
            // Each argument is wrapped in double quotes, so a value such as -url:Data
            // Source=/tmp/x/sales.db stays one argument despite its space.
            var info = new ProcessStartInfo(program, string.Join(" ", args.Select(a => "\"" + a + "\"")))
            {
                WorkingDirectory = workDir,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            using (Process process = Process.Start(info))
            {
                // Stderr drains in the background while stdout is read to the end, so the child
                // cannot block on a full pipe; the result is all of stdout followed by all of
                // stderr, not interleaved.
                var error = process.StandardError.ReadToEndAsync();
                output = process.StandardOutput.ReadToEnd() + error.Result;
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        /// <summary>
        /// VSchema with only its own files beside it, as installed (the test folder holds more).
        /// </summary>
        public static readonly string Tool = CopyOf("VSchema.exe", "VSchema.exe.config", "Telerik.OpenAccess.dll");

        public static string CopyOf(params string[] files)
        {
            string dir = TempDir();
            foreach (string file in files)
                File.Copy(Path.Combine(Bin, file), Path.Combine(dir, file));
            return dir;
        }

        public static int VSchema(string workDir, out string output, params string[] args)
        {
            return Run(workDir, "mono", out output, new[] { Path.Combine(Tool, "VSchema.exe") }.Concat(args).ToArray());
        }

        public static object Scalar(string db, string sql)
        {
            // The provider is found by its invariant name, which must be registered for this
            // process.
            DbConnection connection = DbProviderFactories.GetFactory("Mono.Data.Sqlite").CreateConnection();
            connection.ConnectionString = "Data Source=" + db;
            using (connection)
            {
                connection.Open();
                DbCommand command = connection.CreateCommand();
                command.CommandText = sql;
                // Gives the first column of the first row, or null when the statement returns no
                // rows.
                return command.ExecuteScalar();
            }
        }

        public static void Execute(string db, string sql)
        {
            Scalar(db, sql);
        }
    }
}
