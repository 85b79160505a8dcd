// Stand-in for System.Data.OleDb.OleDbParameter and OleDbType (see OleDbConnection.cs): Jet binds
// parameters by position, and so does OleDbCommand here, whatever their names.
namespace System.Data.OleDb
{
    public enum OleDbType
    {
        Date = 7
    }

    public sealed class OleDbParameter
    {
        public OleDbParameter(string name, object value)
        {
            ParameterName = name;
            Value = value;
        }

        public OleDbParameter(string name, OleDbType type)
        {
            ParameterName = name;
        }

        public string ParameterName { get; set; }

        public object Value { get; set; }
    }
}
