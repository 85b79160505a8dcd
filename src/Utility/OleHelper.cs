/*
 * ExecuteDataView builds on ExecuteDataTable, which builds on ExecuteReader. All four executors go
 * through PrepareCommand, which adds the parameters in array order, the order in which OLE DB
 * binds the ? placeholders.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.OleDb;

namespace Utility
{
    /// <summary>
    /// OLE DB access for the site's Access database: each call opens the connection it is given when
    /// it is closed, and leaves it open for the caller's using block to close.
    /// </summary>
    public static class OleHelper
    {
        /// <summary>
        /// The connection string named Ole in web.config.
        /// </summary>
        public static string ConnectionString
        {
            // Throws NullReferenceException when web.config has no connection string named Ole,
            // because the indexer then returns null.
            get { return ConfigurationManager.ConnectionStrings["Ole"].ConnectionString; }
        }

        public static OleDbDataReader ExecuteReader(OleDbConnection conn, CommandType cmdType, string cmdText, params OleDbParameter[] parameters)
        {
            // The caller must close the reader, and the connection must stay open until it does.
            return PrepareCommand(conn, cmdType, cmdText, parameters).ExecuteReader();
        }

        public static object ExecuteScalar(OleDbConnection conn, CommandType cmdType, string cmdText, params OleDbParameter[] parameters)
        {
            // The first column of the first row, or null when the query returns no rows.
            return PrepareCommand(conn, cmdType, cmdText, parameters).ExecuteScalar();
        }

        public static int ExecuteNonQuery(OleDbConnection conn, CommandType cmdType, string cmdText, params OleDbParameter[] parameters)
        {
            return PrepareCommand(conn, cmdType, cmdText, parameters).ExecuteNonQuery();
        }

        public static DataTable ExecuteDataTable(OleDbConnection conn, CommandType cmdType, string cmdText, params OleDbParameter[] parameters)
        {
            DataTable dt = new DataTable();
            OleDbDataReader dr = ExecuteReader(conn, cmdType, cmdText, parameters);
            for (int i = 0; i < dr.FieldCount; i++)
            {
                // Columns take the reader's names and field types, so the table holds typed values
                // that later conversions rely on.
                dt.Columns.Add(dr.GetName(i), dr.GetFieldType(i));
            }
            while (dr.Read())
            {
                DataRow row = dt.NewRow();
                for (int i = 0; i < dr.FieldCount; i++)
                {
                    row[i] = dr.GetValue(i);
                }
                dt.Rows.Add(row);
            }
            // The reader is closed because the table already holds every row; the connection is
            // left open.
            dr.Close();
            return dt;
        }

        public static DataView ExecuteDataView(OleDbConnection conn, CommandType cmdType, string cmdText, params OleDbParameter[] parameters)
        {
            return ExecuteDataTable(conn, cmdType, cmdText, parameters).DefaultView;
        }

        private static OleDbCommand PrepareCommand(OleDbConnection conn, CommandType cmdType, string cmdText, OleDbParameter[] parameters)
        {
            if (conn.State != ConnectionState.Open)
            {
                conn.Open();
            }
            OleDbCommand cmd = new OleDbCommand(cmdText, conn);
            cmd.CommandType = cmdType;
            // A params call given an explicit null arrives here as null and adds no parameters.
            if (parameters != null)
            {
                cmd.Parameters.AddRange(parameters);
            }
            return cmd;
        }
    }
}
