/*
 * Opens a short-lived connection to the user's database for each call. The constructor runs the
 * embedded schema script before any other use.
 */
using System.Data;
using System.Data.SQLite;
using System.IO;
using AppContext = DraraLin.Plugin.AppContext;

namespace PluginShareLib.Data
{
    /// <summary>
    /// The signed-in user's main database; its schema (Schema.sql) is applied where it is missing.
    /// </summary>
    public class MainDbBll
    {
        private readonly string _connectionString;

        public MainDbBll()
        {
            // The connection string is fixed at construction from the signed-in user name, so a
            // later change of user needs a new instance.
            _connectionString = DbHelper.GetConnectionString(AppContext.Default.ClientConfig.UserName);
            // The full script runs on every construction, and each Bll creates its own instance,
            // so every statement in it must work against a schema that already exists.
            using (var stream = typeof(MainDbBll).Assembly.GetManifestResourceStream("PluginShareLib.Data.Schema.sql"))
            using (var reader = new StreamReader(stream))
            {
                ExecuteSql(reader.ReadToEnd(), new SQLiteParameter[0]);
            }
        }

        public int ExecuteSql(string sql, SQLiteParameter[] parameters)
        {
            // The result is the count of rows changed; KeywordBll relies on an ignored "insert or
            // ignore" counting as 0.
            return Run(sql, parameters, cmd => cmd.ExecuteNonQuery());
        }

        public object ExecuteScalar(string sql, SQLiteParameter[] parameters)
        {
            // CompanyBll sends its insert and last_insert_rowid() in one text: the rowid is per
            // connection, and each call uses its own.
            return Run(sql, parameters, cmd => cmd.ExecuteScalar());
        }

        public DataTable Query(string sql, SQLiteParameter[] parameters)
        {
            return Run(sql, parameters, cmd =>
            {
                var table = new DataTable();
                using (var reader = cmd.ExecuteReader())
                {
                    // The table is filled while the connection is open and stays usable after it
                    // closes.
                    table.Load(reader);
                }
                return table;
            });
        }

        private T Run<T>(string sql, SQLiteParameter[] parameters, System.Func<SQLiteCommand, T> action)
        {
            // A new connection per call means no transaction or connection state carries from one
            // call to the next.
            using (var connection = new SQLiteConnection(_connectionString))
            using (var cmd = new SQLiteCommand(sql, connection))
            {
                cmd.Parameters.AddRange(parameters);
                connection.Open();
                return action(cmd);
            }
        }
    }
}
