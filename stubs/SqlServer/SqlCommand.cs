// Stand-in for SQL Server / System.Data.SqlClient: SqlCommand and its parameters, handing SQL on to
// SQLite (Mono.Data.Sqlite). The T-SQL the program sends is rewritten for SQLite here:
//   CREATE DATABASE x / ALTER DATABASE x SET ...   -> a new SQLite file / accepted, no-op
//   DELETE table WHERE ...                         -> DELETE FROM table WHERE ...
//   [name] (with ]] escapes)                       -> "name"
//   CREATE TABLE column types: bigint IDENTITY(1,1) [NOT NULL] PRIMARY KEY -> INTEGER PRIMARY KEY
//   AUTOINCREMENT; NVARCHAR(MAX|n) -> NVARCHAR COLLATE NOCASE; bit -> TEXT_BIT COLLATE NOCASE;
//   datetime -> TEXT_DATETIME.
// A bit is stored as the text 'True' or 'False', so both "X='True'" and "X=@p" with a Bit (or an
// NVarChar bool) parameter find it; a datetime is stored as sortable text "yyyy-MM-dd HH:mm:ss.fff",
// rounded to 1/300 s as SQL Server's datetime is, so "between" and "=" compare as SQL Server does.
// Parameter values are converted as SqlClient converts them (current culture for text to DateTime).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlClient
{
    public sealed class SqlParameter
    {
        private SqlDbType type = SqlDbType.NVarChar;
        private bool typeSet;

        public SqlParameter(string name, SqlDbType type)
        {
            ParameterName = name;
            SqlDbType = type;
        }

        public SqlParameter(string name, object value)
        {
            ParameterName = name;
            Value = value;
        }

        public string ParameterName { get; set; }

        public object Value { get; set; }

        // AddWithValue leaves the type to be inferred from the value, as SqlClient does.
        public SqlDbType SqlDbType
        {
            get
            {
                if (typeSet) return type;
                if (Value is bool) return SqlDbType.Bit;
                if (Value is DateTime) return SqlDbType.DateTime;
                // short and byte report Int in this stub, whereas SqlClient infers SmallInt for
                // short and TinyInt for byte.
                if (Value is int || Value is short || Value is byte) return SqlDbType.Int;
                if (Value is long) return SqlDbType.BigInt;
                // Any other value type, such as double, decimal or Guid, reports NVarChar here,
                // whereas SqlClient infers Float, Decimal or UniqueIdentifier.
                return SqlDbType.NVarChar;
            }
            set { type = value; typeSet = true; }
        }
    }

    public sealed class SqlParameterCollection
    {
        internal readonly List<SqlParameter> Items = new List<SqlParameter>();

        public int Count => Items.Count;

        public SqlParameter Add(string parameterName, SqlDbType sqlDbType)
        {
            var p = new SqlParameter(parameterName, sqlDbType);
            Items.Add(p);
            return p;
        }

        public SqlParameter AddWithValue(string parameterName, object value)
        {
            var p = new SqlParameter(parameterName, value);
            Items.Add(p);
            return p;
        }
    }

    public sealed class SqlCommand : IDisposable
    {
        private const RegexOptions Opt = RegexOptions.IgnoreCase | RegexOptions.CultureInvariant;

        public SqlCommand() { }

        public SqlCommand(string cmdText) { CommandText = cmdText; }

        public SqlCommand(string cmdText, SqlConnection connection)
        {
            CommandText = cmdText;
            Connection = connection;
        }

        public string CommandText { get; set; }

        public SqlConnection Connection { get; set; }

        public SqlParameterCollection Parameters { get; } = new SqlParameterCollection();

        public void Dispose() { }

        public int ExecuteNonQuery()
        {
            CheckConnection("ExecuteNonQuery");
            string sql = CommandText ?? "";

            Match m = Regex.Match(sql, @"^\s*CREATE\s+DATABASE\s+\[?(\w+)\]?\s*;?\s*$", Opt);
            if (m.Success)
            {
                string name = m.Groups[1].Value;
                if (SqlConnection.FindDatabaseFile(name) != null)
                    throw new SqlException(1801, "Database '" + name + "' already exists. Choose a different database name.");
                Directory.CreateDirectory(SqlConnection.DataFolder);
                SqlConnection.OpenFile(Path.Combine(SqlConnection.DataFolder, name + ".sqlite")).Dispose();
                return -1;
            }
            m = Regex.Match(sql, @"^\s*ALTER\s+DATABASE\s+\[?(\w+)\]?\s+SET\s", Opt);
            if (m.Success)
            {
                // Database options (AUTO_CLOSE and the like) mean nothing to SQLite.
                if (SqlConnection.FindDatabaseFile(m.Groups[1].Value) == null)
                    throw new SqlException(5011, "User does not have permission to alter database '" + m.Groups[1].Value
                        + "', the database does not exist, or the database is not in a state that allows access checks.\r\nALTER DATABASE statement failed.");
                return -1;
            }

            bool counts = Regex.IsMatch(sql, @"^\s*(INSERT|UPDATE|DELETE)\b", Opt);
            using (SqliteCommand cmd = ToSqlite())
            {
                try
                {
                    int n = cmd.ExecuteNonQuery();
                    return counts ? n : -1;
                }
                catch (SqliteException e)
                {
                    throw Translate(e);
                }
            }
        }

        internal void CheckConnection(string method)
        {
            if (Connection == null)
                throw new InvalidOperationException(method + ": Connection property has not been initialized.");
            if (Connection.State != ConnectionState.Open)
                throw new InvalidOperationException(method + " requires an open and available Connection. The connection's current state is closed.");
        }

        // The SQLite command for this command's text and parameters, on the open connection.
        internal SqliteCommand ToSqlite()
        {
            List<string> names;
            var cmd = Connection.Inner.CreateCommand();
            cmd.CommandText = Rewrite(CommandText ?? "", out names);
            try
            {
                foreach (string name in names)
                {
                    SqlParameter p = Parameters.Items.Find(x => string.Equals(
                        (x.ParameterName ?? "").StartsWith("@", StringComparison.Ordinal) ? x.ParameterName : "@" + x.ParameterName,
                        name, StringComparison.OrdinalIgnoreCase));
                    if (p == null)
                        throw new SqlException(137, "Must declare the scalar variable \"" + name + "\".");
                    if (p.Value == null)
                        throw new SqlException(8178, "The parameterized query expects the parameter '" + name + "', which was not supplied.");
                    cmd.Parameters.Add(new SqliteParameter(name, ToStored(p)));
                }
            }
            catch
            {
                cmd.Dispose();
                throw;
            }
            return cmd;
        }

        internal static Exception Translate(SqliteException e)
        {
            string msg = e.Message;
            Match m;
            if ((m = Regex.Match(msg, @"no such table: (?:\w+\.)?(\S+)", Opt)).Success)
                return new SqlException(208, "Invalid object name '" + m.Groups[1].Value + "'.", e);
            if ((m = Regex.Match(msg, @"no such column: (\S+)", Opt)).Success)
                return new SqlException(207, "Invalid column name '" + m.Groups[1].Value + "'.", e);
            if ((m = Regex.Match(msg, @"table (\S+) already exists", Opt)).Success)
                return new SqlException(2714, "There is already an object named '" + m.Groups[1].Value.Trim('"') + "' in the database.", e);
            // Any other SQLite error, a unique-key violation for one, reaches the caller as number
            // 50000, where SQL Server reports its own number, such as 2627 or 2601.
            return new SqlException(50000, msg.Replace("SQLite error\n", "").Replace("SQLite error\r\n", ""), e);
        }

        // The value as stored in SQLite, after SqlClient's own conversion to the parameter's type.
        private static object ToStored(SqlParameter p)
        {
            object v = p.Value;
            if (v == DBNull.Value)
                return DBNull.Value;
            switch (p.SqlDbType)
            {
                case SqlDbType.Bit:
                    return (bool)Coerce(v, typeof(bool)) ? "True" : "False";
                case SqlDbType.DateTime:
                case SqlDbType.SmallDateTime:
                case SqlDbType.Date:
                case SqlDbType.DateTime2:
                    return FormatDate((DateTime)Coerce(v, typeof(DateTime)));
                case SqlDbType.NVarChar:
                case SqlDbType.VarChar:
                case SqlDbType.NChar:
                case SqlDbType.Char:
                case SqlDbType.NText:
                case SqlDbType.Text:
                    return (string)Coerce(v, typeof(string));
                // Int, BigInt and other types pass the value on unconverted, so a string given to
                // an Int parameter reaches SQLite as text; SqlClient would convert it to Int32 or
                // throw InvalidCastException.
                default:
                    return v;
            }
        }

        private static object Coerce(object v, Type to)
        {
            if (to.IsInstanceOfType(v))
                return v;
            try
            {
                return Convert.ChangeType(v, to, CultureInfo.CurrentCulture);
            }
            catch (Exception e)
            {
                throw new InvalidCastException("Failed to convert parameter value from a " + v.GetType().Name + " to a " + to.Name + ".", e);
            }
        }

        // SQL Server's datetime keeps time in steps of 1/300 s (shown as .000, .003, .007, ...).
        internal static string FormatDate(DateTime d)
        {
            long inSecond = d.Ticks % TimeSpan.TicksPerSecond;
            double steps = Math.Round(inSecond * 300.0 / TimeSpan.TicksPerSecond, MidpointRounding.AwayFromZero);
            d = new DateTime(d.Ticks - inSecond).AddMilliseconds(Math.Round(steps * 10 / 3, MidpointRounding.AwayFromZero));
            return d.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
        }

        internal static readonly string[] DateFormats = { "yyyy-MM-dd HH:mm:ss.fff", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd" };

        // T-SQL to SQLite. String literals are set aside first so nothing inside them is rewritten;
        // names lists the @parameters the statement uses.
        internal static string Rewrite(string sql, out List<string> names)
        {
            var literals = new List<string>();
            var sb = new StringBuilder();
            for (int i = 0; i < sql.Length; i++)
            {
                char c = sql[i];
                if (c == '\'')
                {
                    int j = i + 1;
                    while (j < sql.Length && !(sql[j] == '\'' && (j + 1 >= sql.Length || sql[j + 1] != '\'')))
                        j += sql[j] == '\'' ? 2 : 1;
                    literals.Add(sql.Substring(i, Math.Min(j + 1, sql.Length) - i));
                    sb.Append('\u0001').Append(literals.Count - 1).Append('\u0001');
                    i = j;
                }
                else if (c == '[')
                {
                    var name = new StringBuilder();
                    int j = i + 1;
                    for (; j < sql.Length; j++)
                    {
                        if (sql[j] == ']')
                        {
                            if (j + 1 < sql.Length && sql[j + 1] == ']') { name.Append(']'); j++; continue; }
                            break;
                        }
                        name.Append(sql[j]);
                    }
                    sb.Append('"').Append(name.ToString().Replace("\"", "\"\"")).Append('"');
                    i = j;
                }
                else
                    sb.Append(c);
            }
            string s = sb.ToString();

            s = Regex.Replace(s, @"^(\s*)DELETE\s+(?!FROM\b)", "$1DELETE FROM ", Opt);
            if (Regex.IsMatch(s, @"^\s*CREATE\s+TABLE\b", Opt))
            {
                s = Regex.Replace(s, @"\b(BIG)?INT\s+IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)(\s+NOT\s+NULL)?\s+PRIMARY\s+KEY\b", "INTEGER PRIMARY KEY AUTOINCREMENT", Opt);
                s = Regex.Replace(s, @"(?<=[\w""]\s+)N?VARCHAR\b(\s*\(\s*(MAX|\d+)\s*\))?", "NVARCHAR COLLATE NOCASE", Opt);
                s = Regex.Replace(s, @"(?<=[\w""]\s+)BIT\b", "TEXT_BIT COLLATE NOCASE", Opt);
                s = Regex.Replace(s, @"(?<=[\w""]\s+)DATETIME\b", "TEXT_DATETIME", Opt);
            }

            var found = new List<string>();
            foreach (Match m in Regex.Matches(s, @"@\w+", Opt))
                if (!found.Contains(m.Value))
                    found.Add(m.Value);
            names = found;

            return Regex.Replace(s, "\u0001(\\d+)\u0001", m => literals[int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)]);
        }
    }
}
