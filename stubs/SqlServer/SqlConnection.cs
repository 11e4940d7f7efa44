// Stand-in for SQL Server / System.Data.SqlClient: SqlConnection and SqlException, handing SQL on
// to SQLite (Mono.Data.Sqlite). Each database is one SQLite file "<name>.sqlite" in the data folder:
// $SQLSERVER_STUB_DATA if set, else "SqlServerData" beside the program's exe. The server named in
// the connection string (Server=/Data Source=) is not used; Database=/Initial Catalog= picks the
// file, and no database (or master) means master, where CREATE DATABASE makes a new file.
// Only the members the program calls are here.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlClient
{
    public sealed class SqlException : System.Data.Common.DbException
    {
        internal SqlException(int number, string message, Exception inner = null) : base(message, inner)
        {
            Number = number;
        }

        public int Number { get; }
    }

    public sealed class SqlConnection : IDisposable
    {
        // The keywords SqlClient accepts; anything else is refused as SqlClient refuses it.
        private static readonly HashSet<string> Keywords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "data source", "server", "address", "addr", "network address", "initial catalog", "database",
            "integrated security", "trusted_connection", "user id", "uid", "user", "password", "pwd",
            "connect timeout", "connection timeout", "timeout", "asynchronous processing", "async",
            "pooling", "max pool size", "min pool size", "multipleactiveresultsets", "encrypt",
            "trustservercertificate", "persist security info", "persistsecurityinfo", "application name",
            "app", "workstation id", "wsid", "connection lifetime", "load balance timeout", "packet size",
            "failover partner", "attachdbfilename", "extended properties", "initial file name",
            "current language", "language", "network library", "net", "network", "enlist", "replication",
            "context connection", "type system version", "user instance", "transaction binding",
            "applicationintent", "multisubnetfailover", "connectretrycount", "connectretryinterval",
            "column encryption setting", "transparentnetworkipresolution", "poolblockingperiod", "authentication",
        };

        private string connectionString = "";
        private string database = "";
        private string user = "";
        internal SqliteConnection Inner;

        public SqlConnection() { }

        public SqlConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString
        {
            get { return connectionString; }
            set
            {
                string cs = value ?? "";
                string db = "", usr = "";
                bool windowsLogin = false;
                // Splitting on every semicolon cuts apart a quoted value that holds one, such as
                // Password='a;b', and the rest is refused as badly formed; SqlClient reads quoted
                // values whole.
                foreach (string part in cs.Split(';'))
                {
                    if (part.Trim().Length == 0)
                        continue;
                    int eq = part.IndexOf('=');
                    if (eq <= 0)
                        throw new ArgumentException("Format of the initialization string does not conform to specification starting at index " + cs.IndexOf(part, StringComparison.Ordinal) + ".");
                    string key = string.Join(" ", part.Substring(0, eq).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries));
                    string val = part.Substring(eq + 1).Trim();
                    if (!Keywords.Contains(key))
                        throw new ArgumentException(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "tr"
                            ? "Anahtar sözcük desteklenmiyor: '" + key + "'."
                            : "Keyword not supported: '" + key + "'.");
                    if (string.Equals(key, "database", StringComparison.OrdinalIgnoreCase) || string.Equals(key, "initial catalog", StringComparison.OrdinalIgnoreCase))
                        db = val;
                    else if (string.Equals(key, "user id", StringComparison.OrdinalIgnoreCase) || string.Equals(key, "uid", StringComparison.OrdinalIgnoreCase) || string.Equals(key, "user", StringComparison.OrdinalIgnoreCase))
                        usr = val;
                    else if (string.Equals(key, "integrated security", StringComparison.OrdinalIgnoreCase) || string.Equals(key, "trusted_connection", StringComparison.OrdinalIgnoreCase))
                        windowsLogin = !string.Equals(val, "false", StringComparison.OrdinalIgnoreCase) && !string.Equals(val, "no", StringComparison.OrdinalIgnoreCase);
                }
                connectionString = cs;
                database = db;
                // With integrated security the login is the Windows user, whatever User= says.
                user = windowsLogin || usr.Length == 0 ? Environment.UserDomainName + "\\" + Environment.UserName : usr;
            }
        }

        /// <summary>
        /// With no database named, this gives master even before Open; SqlClient gives an empty
        /// string until the connection is open.
        /// </summary>
        public string Database => database.Length == 0 ? "master" : database;

        public ConnectionState State => Inner == null ? ConnectionState.Closed : ConnectionState.Open;

        /// <summary>
        /// User and password are never checked here, so any login opens the file; SQL Server
        /// refuses a login it does not know.
        /// </summary>
        public void Open()
        {
            if (Inner != null)
                throw new InvalidOperationException("The connection was not closed. The connection's current state is open.");
            if (connectionString.Trim().Length == 0)
                throw new InvalidOperationException("The ConnectionString property has not been initialized.");
            string file;
            if (string.Equals(Database, "master", StringComparison.OrdinalIgnoreCase))
            {
                Directory.CreateDirectory(DataFolder);
                file = FindDatabaseFile("master") ?? Path.Combine(DataFolder, "master.sqlite");
            }
            else
            {
                file = FindDatabaseFile(Database);
                if (file == null)
                    throw new SqlException(4060, "Cannot open database \"" + Database + "\" requested by the login. The login failed.\r\n"
                        + "Login failed for user '" + user + "'.");
            }
            Inner = OpenFile(file);
        }

        public void Close()
        {
            if (Inner != null)
            {
                Inner.Dispose();
                Inner = null;
            }
        }

        public void Dispose()
        {
            Close();
        }

        public SqlCommand CreateCommand()
        {
            return new SqlCommand(null, this);
        }

        // There is no pool: every SqlConnection has its own SQLite connection, closed on Close.
        public static void ClearAllPools() { }

        internal static string DataFolder
        {
            get
            {
                string env = Environment.GetEnvironmentVariable("SQLSERVER_STUB_DATA");
                return string.IsNullOrEmpty(env) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SqlServerData") : env;
            }
        }

        // Database names are matched without regard to case, as SQL Server matches them.
        internal static string FindDatabaseFile(string name)
        {
            if (name.Length == 0 || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || !Directory.Exists(DataFolder))
                return null;
            foreach (string f in Directory.GetFiles(DataFolder, "*.sqlite"))
                if (string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase))
                    return f;
            return null;
        }

        internal static SqliteConnection OpenFile(string file)
        {
            var sb = new SqliteConnectionStringBuilder { DataSource = file };
            var conn = new SqliteConnection(sb.ConnectionString);
            conn.Open();
            using (var cmd = conn.CreateCommand())
            {
                // The program works from several threads on one file; wait for locks as SQL Server would.
                cmd.CommandText = "PRAGMA busy_timeout = 30000";
                cmd.ExecuteNonQuery();
            }
            return conn;
        }
    }
}
