// Stand-in for System.Data.OleDb.OleDbDataReader (see OleDbConnection.cs). It reads the SQLite rows at
// once and hands the values back as Jet does: whole numbers as Int32, Yes/No (BIT) columns as bool,
// Date/Time columns as DateTime, text as string.
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbDataReader : IDisposable
    {
        private readonly List<object[]> rows = new List<object[]>();
        private readonly string[] names;
        private readonly Type[] types;
        private int current = -1;

        internal OleDbDataReader(SqliteDataReader reader)
        {
            names = new string[reader.FieldCount];
            types = new Type[reader.FieldCount];
            string[] declared = new string[reader.FieldCount];
            for (int i = 0; i < names.Length; i++)
            {
                names[i] = reader.GetName(i);
                declared[i] = (reader.GetDataTypeName(i) ?? "").ToUpperInvariant();
                types[i] = JetType(declared[i]);
            }
            while (reader.Read())
            {
                object[] row = new object[names.Length];
                for (int i = 0; i < row.Length; i++)
                {
                    row[i] = ToJet(reader.GetValue(i), declared[i]);
                    if (types[i] == null && row[i] != DBNull.Value)
                        types[i] = row[i].GetType();
                }
                rows.Add(row);
            }
        }

        public bool IsClosed { get; private set; }

        public int FieldCount
        {
            get { return names.Length; }
        }

        public object this[string name]
        {
            get { return GetValue(GetOrdinal(name)); }
        }

        public object this[int i]
        {
            get { return GetValue(i); }
        }

        public bool Read()
        {
            return ++current < rows.Count;
        }

        public string GetName(int i)
        {
            return names[i];
        }

        public Type GetFieldType(int i)
        {
            return types[i] ?? typeof(string);
        }

        /// <summary>
        /// Before the first Read, or after Read has returned false, this indexes outside the row
        /// list and throws ArgumentOutOfRangeException, where the real OleDbDataReader throws
        /// InvalidOperationException.
        /// </summary>
        public object GetValue(int i)
        {
            return rows[current][i];
        }

        public int GetOrdinal(string name)
        {
            for (int i = 0; i < names.Length; i++)
                if (string.Equals(names[i], name, StringComparison.OrdinalIgnoreCase))
                    return i;
            throw new IndexOutOfRangeException(name);
        }

        /// <summary>
        /// Only sets IsClosed. Unlike the real reader, whose Read throws InvalidOperationException
        /// once it is closed, Read and GetValue here keep working on the rows already copied.
        /// </summary>
        public void Close()
        {
            IsClosed = true;
        }

        public void Dispose()
        {
            Close();
        }

        private static Type JetType(string declared)
        {
            if (declared.Contains("BIT") || declared.Contains("BOOL")) return typeof(bool);
            if (declared.Contains("DATE") || declared.Contains("TIME")) return typeof(DateTime);
            if (declared.Contains("INT")) return typeof(int);
            if (declared.Contains("REAL") || declared.Contains("DOUB") || declared.Contains("FLOA")) return typeof(double);
            if (declared.Contains("TEXT") || declared.Contains("CHAR")) return typeof(string);
            return null;
        }

        private static object ToJet(object value, string declared)
        {
            if (value == null || value == DBNull.Value) return DBNull.Value;
            Type type = JetType(declared);
            if (type == typeof(bool)) return Convert.ToBoolean(value);
            if (type == typeof(DateTime) && !(value is DateTime)) return DateTime.Parse(value.ToString());
            if (value is long && (long)value >= int.MinValue && (long)value <= int.MaxValue) return (int)(long)value;
            return value;
        }
    }
}
