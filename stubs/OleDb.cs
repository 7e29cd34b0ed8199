// Stand-in for System.Data.OleDb with the Visual FoxPro OLE DB provider behind it: only the members
// that src/ calls. Mono does not implement OleDb and the FoxPro provider is Windows COM, so these
// classes take the place of System.Data's (warning CS0436) and hand the work to SQLite through
// Mono.Data.Sqlite. The Data Source of the connection string names the SQLite file (the Provider part
// is ignored); the tables are those of src/App_Data/schema.sql. The FoxPro dialect that the given SQL
// uses is translated before SQLite sees it. Not done: deletion marks (deleted() is always false, SET
// DELETED is accepted and ignored), SET NULL (the schema gives the blank defaults it would), indexes,
// FoxPro's fixed-width padding of character fields, and any FoxPro syntax that src/ does not use.
namespace System.Data.OleDb
{
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Globalization;
    using System.Text.RegularExpressions;
    using Mono.Data.Sqlite;

    public class OleDbConnection
    {
        internal SqliteConnection sqlite;

        static OleDbConnection()
        {
            foreach (Type function in new Type[] { typeof(AllTrim), typeof(Allt), typeof(Uppe), typeof(FoxLeft), typeof(Nvl),
                typeof(Space), typeof(Padr), typeof(Dtoc), typeof(Empty), typeof(Deleted), typeof(FoxPlus) })
                SqliteFunction.RegisterFunction(function);
        }

        public OleDbConnection() { }

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; set; }

        public void Open()
        {
            DbConnectionStringBuilder settings = new DbConnectionStringBuilder();
            settings.ConnectionString = ConnectionString;
            sqlite = new SqliteConnection("Data Source=" + settings["Data Source"] + ";Default Timeout=10");
            sqlite.Open();
        }

        public void Close()
        {
            if (sqlite != null)
                sqlite.Close();
            sqlite = null;
        }
    }

    /// <summary>
    /// The name is not kept: FoxPro binds parameters by position.
    /// </summary>
    public class OleDbParameter
    {
        internal readonly object Value;

        public OleDbParameter(string name, object value)
        {
            Value = value;
        }
    }

    /// <summary>
    /// FoxPro's parameters are positional: each ? takes the next parameter, whatever its name.
    /// </summary>
    public class OleDbParameterCollection : List<OleDbParameter>
    {
        public new OleDbParameter Add(OleDbParameter parameter)
        {
            base.Add(parameter);
            return parameter;
        }

        public OleDbParameter AddWithValue(string name, object value)
        {
            return Add(new OleDbParameter(name, value));
        }
    }

    public class OleDbCommand
    {
        private OleDbParameterCollection parameters = new OleDbParameterCollection();

        public OleDbCommand() { }

        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public OleDbConnection Connection { get; set; }
        public string CommandText { get; set; }
        public OleDbParameterCollection Parameters { get { return parameters; } }

        /// <summary>
        /// Needs an open connection. A text made only of SET commands changes nothing and returns 0.
        /// </summary>
        public int ExecuteNonQuery()
        {
            if (Connection == null || Connection.sqlite == null)
                throw new InvalidOperationException("ExecuteNonQuery requires an open connection.");
            string sql = FoxSql.Translate(CommandText);
            if (sql.Trim().Length == 0)
                return 0;
            using (SqliteCommand command = ToSqlite(sql))
                return command.ExecuteNonQuery();
        }

        internal SqliteCommand ToSqlite(string sql)
        {
            SqliteCommand command = new SqliteCommand(sql, Connection.sqlite);
            foreach (OleDbParameter parameter in parameters)
            {
                SqliteParameter positional = new SqliteParameter();
                positional.Value = parameter.Value;
                command.Parameters.Add(positional);
            }
            return command;
        }
    }

    public class OleDbDataAdapter
    {
        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            SelectCommand = new OleDbCommand(selectCommandText, selectConnection);
        }

        public OleDbCommand SelectCommand { get; private set; }

        /// <summary>
        /// Like ADO.NET's Fill: a closed connection is opened for the query and closed again.
        /// </summary>
        public int Fill(DataSet dataSet, string srcTable)
        {
            OleDbConnection connection = SelectCommand.Connection;
            bool opened = connection.sqlite == null;
            if (opened)
                connection.Open();
            try
            {
                using (SqliteCommand command = SelectCommand.ToSqlite(FoxSql.Translate(SelectCommand.CommandText)))
                    return new SqliteDataAdapter(command).Fill(dataSet, srcTable);
            }
            finally
            {
                if (opened)
                    connection.Close();
            }
        }
    }

    /// <summary>
    /// Turns the FoxPro SQL of src/ into SQLite's. Text inside quotes is left as it is.
    /// </summary>
    internal static class FoxSql
    {
        private static readonly Regex setCommand = new Regex(@"^\s*SET\s+\w+\s+(ON|OFF)\s*$", RegexOptions.IgnoreCase | RegexOptions.Multiline);
        private static readonly Regex literal = new Regex(@"('[^']*')");
        private static readonly Regex characterPlus = new Regex(@"(?<![\w.])([A-Za-z_][\w]*(?:\.\w+)?)\s*\+\s*([A-Za-z_][\w]*(?:\.\w+)?)(?![\w.(]|\s*\()");
        private static readonly Regex[] patterns = {
            new Regex(@"\.T\.", RegexOptions.IgnoreCase), new Regex(@"\.F\.", RegexOptions.IgnoreCase),
            new Regex(@"!(?!=)"), new Regex(@"\bleft\s*\(", RegexOptions.IgnoreCase),
            new Regex(@"\bdate\s*\(\s*\)", RegexOptions.IgnoreCase), new Regex(@"\bdatetime\s*\(\s*\)", RegexOptions.IgnoreCase) };

        public static string Translate(string fox)
        {
            string sql = setCommand.Replace(fox, "");
            string[] replacements = { "1", "0", " NOT ", "fox_left(", "date('now','localtime')", "datetime('now','localtime')" };
            string[] parts = literal.Split(sql);
            for (int i = 0; i < parts.Length; i += 2)
            {
                parts[i] = characterPlus.Replace(parts[i], "fox_plus($1, $2)");
                for (int p = 0; p < patterns.Length; p++)
                    parts[i] = patterns[p].Replace(parts[i], replacements[p]);
            }
            return string.Concat(parts);
        }
    }

    /// <summary>
    /// FoxPro's functions that SQLite lacks. A NULL argument, where FoxPro's SET NULL OFF leaves
    /// none, gives NULL, except in nvl, dtoc and empty, which are about NULL and blank values.
    /// </summary>
    internal abstract class FoxFunction : SqliteFunction
    {
        protected static bool IsNull(object value)
        {
            return value == null || value is DBNull;
        }

        protected static string Text(object value)
        {
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }

    [SqliteFunction(Name = "alltrim", Arguments = 1, FuncType = FunctionType.Scalar)]
    internal class AllTrim : FoxFunction
    {
        public override object Invoke(object[] args) { return IsNull(args[0]) ? null : Text(args[0]).Trim(); }
    }

    [SqliteFunction(Name = "allt", Arguments = 1, FuncType = FunctionType.Scalar)]
    internal class Allt : AllTrim { }

    [SqliteFunction(Name = "uppe", Arguments = 1, FuncType = FunctionType.Scalar)]
    internal class Uppe : FoxFunction
    {
        public override object Invoke(object[] args) { return IsNull(args[0]) ? null : Text(args[0]).ToUpperInvariant(); }
    }

    /// <summary>
    /// left( text, n ): SQLite reads LEFT as a join, so the SQL calls it fox_left.
    /// </summary>
    [SqliteFunction(Name = "fox_left", Arguments = 2, FuncType = FunctionType.Scalar)]
    internal class FoxLeft : FoxFunction
    {
        public override object Invoke(object[] args)
        {
            if (IsNull(args[0]))
                return null;
            string text = Text(args[0]);
            return text.Substring(0, Math.Max(0, Math.Min(text.Length, Convert.ToInt32(args[1]))));
        }
    }

    [SqliteFunction(Name = "nvl", Arguments = 2, FuncType = FunctionType.Scalar)]
    internal class Nvl : FoxFunction
    {
        public override object Invoke(object[] args) { return IsNull(args[0]) ? args[1] : args[0]; }
    }

    [SqliteFunction(Name = "space", Arguments = 1, FuncType = FunctionType.Scalar)]
    internal class Space : FoxFunction
    {
        public override object Invoke(object[] args) { return new string(' ', Convert.ToInt32(args[0])); }
    }

    /// <summary>
    /// padr( text, n ): padded with spaces, or cut, to n characters.
    /// </summary>
    [SqliteFunction(Name = "padr", Arguments = 2, FuncType = FunctionType.Scalar)]
    internal class Padr : FoxFunction
    {
        public override object Invoke(object[] args)
        {
            if (IsNull(args[0]))
                return null;
            int length = Convert.ToInt32(args[1]);
            return Text(args[0]).PadRight(length).Substring(0, length);
        }
    }

    /// <summary>
    /// dtoc( date ) as MM/DD/YYYY; the empty date (NULL here) gives "  /  /    ".
    /// </summary>
    [SqliteFunction(Name = "dtoc", Arguments = 1, FuncType = FunctionType.Scalar)]
    internal class Dtoc : FoxFunction
    {
        public override object Invoke(object[] args)
        {
            if (IsNull(args[0]) || Text(args[0]).Trim().Length == 0)
                return "  /  /    ";
            return DateTime.Parse(Text(args[0]), CultureInfo.InvariantCulture).ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// empty( x ): blank text, zero, false or the empty date (NULL here).
    /// </summary>
    [SqliteFunction(Name = "empty", Arguments = 1, FuncType = FunctionType.Scalar)]
    internal class Empty : FoxFunction
    {
        public override object Invoke(object[] args)
        {
            object value = args[0];
            bool empty = IsNull(value) || (value is string ? ((string)value).Trim().Length == 0 : Convert.ToDouble(value) == 0);
            return empty ? 1L : 0L;
        }
    }

    [SqliteFunction(Name = "deleted", Arguments = 0, FuncType = FunctionType.Scalar)]
    internal class Deleted : FoxFunction
    {
        public override object Invoke(object[] args) { return 0L; }
    }

    /// <summary>
    /// FoxPro's + between two fields: character fields are joined, numbers added.
    /// </summary>
    [SqliteFunction(Name = "fox_plus", Arguments = 2, FuncType = FunctionType.Scalar)]
    internal class FoxPlus : FoxFunction
    {
        public override object Invoke(object[] args)
        {
            if (IsNull(args[0]) || IsNull(args[1]))
                return null;
            if (args[0] is string && args[1] is string)
                return (string)args[0] + (string)args[1];
            return Convert.ToDouble(args[0]) + Convert.ToDouble(args[1]);
        }
    }
}
