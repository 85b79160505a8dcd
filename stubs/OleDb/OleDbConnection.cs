// Stand-in for System.Data.OleDb.OleDbConnection: Mono's OleDb throws NotImplementedException and the
// Jet engine can't be had here, so this opens the SQLite file named by the Jet connection string's
// Data Source (|DataDirectory| is App_Data) through Mono.Data.Sqlite. Only the members the site calls.
using System.Data;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection : IDisposable
    {
        internal SqliteConnection Inner;

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; set; }

        public ConnectionState State
        {
            get { return Inner == null ? ConnectionState.Closed : Inner.State; }
        }

        public void Open()
        {
            string path = "";
            foreach (string part in ConnectionString.Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq > 0 && part.Substring(0, eq).Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                    path = part.Substring(eq + 1).Trim();
            }
            if (path.Contains("|DataDirectory|"))
            {
                string dir = AppDomain.CurrentDomain.GetData("DataDirectory") as string
                    ?? IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data");
                path = path.Replace("|DataDirectory|", dir.TrimEnd('/', '\\') + "/");
            }
            Inner = new SqliteConnection("Data Source=" + path + ";FailIfMissing=True");
            Inner.Open();
        }

        public void Close()
        {
            if (Inner != null)
                Inner.Dispose();
            Inner = null;
        }

        public void Dispose()
        {
            Close();
        }
    }
}
