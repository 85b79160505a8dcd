// Stand-in for System.Data.OleDb.OleDbCommand (see OleDbConnection.cs): rewrites the Jet SQL that the
// site writes ("select top n", also in sub-queries, and now()) for SQLite and binds the "?" parameters
// in order.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbCommand
    {
        private static readonly Regex Top = new Regex(@"\bselect\s+top\s+(\d+)\s+", RegexOptions.IgnoreCase);

        private readonly OleDbConnection connection;

        public OleDbCommand(string sql, OleDbConnection connection)
        {
            CommandText = sql;
            this.connection = connection;
            Parameters = new List<OleDbParameter>();
        }

        public string CommandText { get; set; }

        public CommandType CommandType { get; set; }

        public List<OleDbParameter> Parameters { get; private set; }

        public OleDbDataReader ExecuteReader()
        {
            using (SqliteCommand cmd = Prepare())
            using (SqliteDataReader reader = cmd.ExecuteReader())
                return new OleDbDataReader(reader);
        }

        public object ExecuteScalar()
        {
            OleDbDataReader reader = ExecuteReader();
            return reader.Read() ? reader.GetValue(0) : null;
        }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand cmd = Prepare())
                return cmd.ExecuteNonQuery();
        }

        private SqliteCommand Prepare()
        {
            SqliteCommand cmd = connection.Inner.CreateCommand();
            cmd.CommandText = ToSqlite(CommandText);
            foreach (OleDbParameter p in Parameters)
                cmd.Parameters.Add(new SqliteParameter { Value = p.Value ?? DBNull.Value });
            return cmd;
        }

        /// <summary>
        /// "select top 20 * from (select top 40 * from t order by id desc) order by id" becomes
        /// "select * from (select * from t order by id desc limit 40) order by id limit 20": each
        /// "top n" turns into a "limit n" at the end of its own select, the innermost first.
        /// </summary>
        internal static string ToSqlite(string sql)
        {
            sql = Regex.Replace(sql, @"\bnow\(\)", "datetime('now','localtime')", RegexOptions.IgnoreCase);
            MatchCollection tops = Top.Matches(sql);
            for (int m = tops.Count - 1; m >= 0; m--)
            {
                Match top = tops[m];
                sql = sql.Remove(top.Index, top.Length).Insert(top.Index, "select ");
                int end = top.Index, depth = 0;
                bool quoted = false;
                for (; end < sql.Length; end++)
                {
                    char c = sql[end];
                    if (c == '\'') quoted = !quoted;
                    else if (!quoted && c == '(') depth++;
                    else if (!quoted && c == ')' && --depth < 0) break;
                }
                sql = sql.Insert(end, " limit " + top.Groups[1].Value + " ");
            }
            return sql;
        }
    }
}
