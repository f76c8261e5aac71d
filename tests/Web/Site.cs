/*
 * Gives the tests one running copy of the web application and direct access to its SQLite
 * database. The constructor copies the web root into a fresh temporary folder and rewrites
 * web.config for a free loopback port and an optional rewrite rules file. It then calls Repo.Site
 * with "start"; Dispose calls it with "stop" and the same environment, then deletes the folder.
 * Query, Scalar and Execute each open their own connection to App_Data/PelleTro.db in the copy,
 * bind the values to the statement's ? placeholders in order, and close the connection before
 * returning.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Mono.Data.Sqlite;
using Xunit;

namespace PelleTro.Tests.Web
{
    /// <summary>
    /// With xUnit's collection fixture, every test class marked [Collection("Site")] receives the
    /// same Site instance, and tests in that collection do not run in parallel.
    /// </summary>
    [CollectionDefinition("Site")]
    public class SiteCollection : ICollectionFixture<Site>
    {
    }

    /// <summary>
    /// A copy of the web root served by the start command (fastcgi-mono-server4 behind nginx) on a
    /// free port, with its own database made from schema.sql; stopped when the tests end.
    /// </summary>
    public class Site : IDisposable
    {
        public readonly string Root;
        public readonly string Url;
        /// <summary>
        /// The variables passed to both the start and the stop call, so stop acts on the same root,
        /// run folder and port.
        /// </summary>
        private readonly Dictionary<string, string> environment = new Dictionary<string, string>();

        public Site() : this(null)
        {
        }

        /// <summary>A site whose URLXmlDoc setting names the given rules file (URL rewriting on).</summary>
        internal Site(string urlXmlDoc)
        {
            // A fresh GUID folder holds both the web root ("www") and the run folder, so Dispose
            // can delete both at once.
            string dir = Path.Combine(Path.GetTempPath(), "pelletro-site-" + Guid.NewGuid().ToString("N"));
            Root = Path.Combine(dir, "www");
            Copy(Path.Combine(Repo.Root, "PelleTro.ERP.Web", "src"), Root);
            int port = FreePort();
            Url = "http://127.0.0.1:" + port + "/";
            string config = Path.Combine(Root, "web.config");
            // A null urlXmlDoc concatenates as an empty string, so the rewrite setting stays empty
            // and rewriting stays off.
            File.WriteAllText(config, File.ReadAllText(config).Replace("http://127.0.0.1:8080/", Url)
                .Replace("key=\"URLXmlDoc\" value=\"\"", "key=\"URLXmlDoc\" value=\"" + urlXmlDoc + "\""));
            environment["SITE_ROOT"] = Root;
            environment["SITE_RUN"] = Path.Combine(dir, "run");
            environment["SITE_PORT"] = port.ToString();
            Repo.Site(environment, "start");
        }

        public void Dispose()
        {
            Repo.Site(environment, "stop");
            // Root's parent is the GUID folder, so this deletes both the web root and the run
            // folder.
            Directory.Delete(Path.GetDirectoryName(Root), true);
        }

        /// <summary>The site's own database, for setting up data and reading the result of a job.</summary>
        public DataTable Query(string sql, params object[] values)
        {
            using (SqliteConnection connection = Open())
            using (SqliteCommand command = Command(connection, sql, values))
            {
                DataTable table = new DataTable();
                table.Load(command.ExecuteReader());
                return table;
            }
        }

        public object Scalar(string sql, params object[] values)
        {
            using (SqliteConnection connection = Open())
            using (SqliteCommand command = Command(connection, sql, values))
            {
                return command.ExecuteScalar();
            }
        }

        /// <summary>Runs one statement and gives the new row's id.</summary>
        public int Execute(string sql, params object[] values)
        {
            using (SqliteConnection connection = Open())
            using (SqliteCommand command = Command(connection, sql, values))
            {
                command.ExecuteNonQuery();
                // The new row id is read on the same connection, because last_insert_rowid is per
                // connection. A statement that inserts nothing on this fresh connection therefore
                // yields 0.
                command.CommandText = "SELECT last_insert_rowid()";
                // The old parameters are cleared so they are not bound to the parameterless
                // SELECT.
                command.Parameters.Clear();
                return Convert.ToInt32(command.ExecuteScalar());
            }
        }

        private SqliteConnection Open()
        {
            SqliteConnection connection = new SqliteConnection("Data Source=" + Path.Combine(Root, "App_Data", "PelleTro.db"));
            connection.Open();
            return connection;
        }

        private static SqliteCommand Command(SqliteConnection connection, string sql, object[] values)
        {
            SqliteCommand command = connection.CreateCommand();
            command.CommandText = sql;
            foreach (object value in values)
            {
                // Values are bound positionally, in the order given, to the ? placeholders in the
                // SQL.
                command.Parameters.Add(new SqliteParameter(DbType.Object, value));
            }
            return command;
        }

        private static int FreePort()
        {
            // Port 0 lets the system pick a free loopback port, which is read back and released
            // before the site is started on it.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
            {
                string name = Path.GetFileName(file);
                // Source files and any files whose names start with PelleTro.db are not copied, so
                // the database in the copy does not come from the source tree.
                if (!name.EndsWith(".cs") && !name.StartsWith("PelleTro.db"))
                {
                    File.Copy(file, Path.Combine(to, name));
                }
            }
            foreach (string sub in Directory.GetDirectories(from))
            {
                // Folders named "upload" are skipped at every depth, because the check runs again
                // at each level of the recursion.
                if (Path.GetFileName(sub) != "upload")
                {
                    Copy(sub, Path.Combine(to, Path.GetFileName(sub)));
                }
            }
        }
    }
}
