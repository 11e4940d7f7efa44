// Stand-in for SQL Server / System.Data.SqlClient: SqlDataAdapter, handing the SELECT on to SQLite
// (Mono.Data.Sqlite) and filling a DataTable with the types SqlClient gives: bigint -> Int64,
// nvarchar -> String, bit -> Boolean, datetime -> DateTime (NULL -> DBNull). Bits and datetimes are
// kept as text in SQLite (see SqlCommand.cs) and turned back into Boolean and DateTime here.
using System.Globalization;
using Mono.Data.Sqlite;

namespace System.Data.SqlClient
{
    public sealed class SqlDataAdapter : IDisposable
    {
        public SqlDataAdapter() { }

        public SqlDataAdapter(SqlCommand selectCommand) { SelectCommand = selectCommand; }

        public SqlCommand SelectCommand { get; set; }

        public void Dispose() { }

        // As SqlDataAdapter does, a closed connection is opened for the fill and closed again.
        public int Fill(DataTable dataTable)
        {
            if (SelectCommand == null)
                throw new InvalidOperationException("The SelectCommand property has not been initialized before calling 'Fill'.");
            if (SelectCommand.Connection == null)
                throw new InvalidOperationException("Fill: SelectCommand.Connection property has not been initialized.");
            SqlConnection conn = SelectCommand.Connection;
            bool wasClosed = conn.State == ConnectionState.Closed;
            if (wasClosed)
                conn.Open();
            try
            {
                using (SqliteCommand cmd = SelectCommand.ToSqlite())
                using (SqliteDataReader r = cmd.ExecuteReader())
                {
                    int n = r.FieldCount;
                    var kinds = new string[n];
                    var cols = new DataColumn[n];
                    for (int i = 0; i < n; i++)
                    {
                        string decl = (r.GetDataTypeName(i) ?? "").ToUpperInvariant();
                        Type t = decl == "TEXT_BIT" ? typeof(bool)
                            : decl == "TEXT_DATETIME" ? typeof(DateTime)
                            : decl.StartsWith("INT", StringComparison.Ordinal) ? typeof(long)
                            : decl.StartsWith("NVARCHAR", StringComparison.Ordinal) ? typeof(string)
                            : r.GetFieldType(i);
                        kinds[i] = decl;
                        string name = r.GetName(i);
                        cols[i] = dataTable.Columns.Contains(name) ? dataTable.Columns[name] : dataTable.Columns.Add(name, t);
                    }
                    int rows = 0;
                    dataTable.BeginLoadData();
                    while (r.Read())
                    {
                        DataRow row = dataTable.NewRow();
                        for (int i = 0; i < n; i++)
                            row[cols[i]] = Read(r, i, kinds[i]);
                        // Rows are always appended; SqlDataAdapter instead refreshes a row whose
                        // primary key matches one already in the table.
                        dataTable.Rows.Add(row);
                        rows++;
                    }
                    dataTable.EndLoadData();
                    // This accepts every pending change in the table, including rows that were
                    // there before the fill; SqlDataAdapter accepts only the rows it loads.
                    dataTable.AcceptChanges();
                    return rows;
                }
            }
            catch (SqliteException e)
            {
                throw SqlCommand.Translate(e);
            }
            finally
            {
                if (wasClosed)
                    conn.Close();
            }
        }

        private static object Read(SqliteDataReader r, int i, string kind)
        {
            if (r.IsDBNull(i))
                return DBNull.Value;
            object v = r.GetValue(i);
            if (kind == "TEXT_BIT")
            {
                string s = Convert.ToString(v, CultureInfo.InvariantCulture).Trim();
                bool b;
                long l;
                if (bool.TryParse(s, out b)) return b;
                if (long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out l)) return l != 0;
                throw new SqlException(245, "Conversion failed when converting the nvarchar value '" + s + "' to data type bit.");
            }
            if (kind == "TEXT_DATETIME")
            {
                string s = Convert.ToString(v, CultureInfo.InvariantCulture).Trim();
                DateTime d;
                if (DateTime.TryParseExact(s, SqlCommand.DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return d;
                throw new SqlException(241, "Conversion failed when converting date and/or time from character string.");
            }
            return v;
        }
    }
}
