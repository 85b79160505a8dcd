/*
 * Binds Web Forms controls to one database table through OleHelper. The DBDOF_Ole constructor
 * reads the table name from the page type's [Table] attribute and loads that table's columns with
 * a query that returns no rows. It then walks the form once to map each matching control to its
 * column. Read, Save, Insert and QueryByPage all iterate that same map, converting values with
 * GetValue and SetValue, and each data method opens its own connection. Read, Save, Insert, Select
 * and QueryByPage catch their exceptions, store them in Ex and report failure through their return
 * value; the constructor and GenID let exceptions through.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Utility.FrameW
{
    /// <summary>
    /// Binds a form to the table that its page names with [Table]: each control whose ID is a column
    /// of that table (TextBox, CheckBox, list, or a user control with InnerText) stands for that
    /// column.
    /// </summary>
    public class DBDOF_Ole
    {
        /// <summary>
        /// Set once in the constructor and put between brackets in every query built here.
        /// </summary>
        protected readonly string table;
        /// <summary>
        /// Filled only by FindFields. Save builds its placeholders from fields.Values and Execute
        /// binds values by iterating fields, so both walk the same unmodified dictionary in the
        /// same order, which keeps each ? paired with its value.
        /// </summary>
        protected readonly Dictionary<Control, DataColumn> fields = new Dictionary<Control, DataColumn>();

        public DBDOF_Ole(Control form, Type pageType)
        {
            // A page type without [Table], on itself or a base class, gives null here, and the
            // .Name access then throws NullReferenceException.
            table = ((TableAttribute)Attribute.GetCustomAttribute(pageType, typeof(TableAttribute), true)).Name;
            using (OleDbConnection conn = new OleDbConnection(OleHelper.ConnectionString))
            {
                // The 1=0 condition returns no rows, so only the column names and types are loaded
                // for matching against control IDs.
                DataTable schema = OleHelper.ExecuteDataTable(conn, CommandType.Text, "select top 1 * from [" + table + "] where 1=0");
                FindFields(form, schema.Columns);
            }
        }

        public Exception Ex { get; protected set; }

        /// <summary>
        /// Fills the controls from the first row matching where.
        /// </summary>
        public bool Read(string where)
        {
            try
            {
                using (OleDbConnection conn = new OleDbConnection(OleHelper.ConnectionString))
                {
                    // where is spliced into the SQL as given and no parameters are bound, so it
                    // must be a complete condition on its own.
                    DataTable dt = OleHelper.ExecuteDataTable(conn, CommandType.Text, "select top 1 * from [" + table + "] where " + where);
                    if (dt.Rows.Count == 0)
                    {
                        // A missing row is turned into an exception so that it ends like a query
                        // failure: Ex is set, false is returned and the controls are left
                        // unchanged.
                        throw new DataException("No row of " + table + " where " + where);
                    }
                    foreach (KeyValuePair<Control, DataColumn> f in fields)
                    {
                        SetValue(f.Key, dt.Rows[0][f.Value.ColumnName]);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Ex = ex;
                return false;
            }
        }

        /// <summary>
        /// Updates the rows matching where from the controls; whereValues fill the ?s of where.
        /// </summary>
        public bool Save(string where, params OleDbParameter[] whereValues)
        {
            List<string> sets = new List<string>();
            foreach (DataColumn c in fields.Values)
            {
                sets.Add("[" + c.ColumnName + "]=?");
            }
            // Every mapped column is written: an empty non-text control as DBNull and an empty
            // text control as "". Execute binds the control values first and appends whereValues
            // after them, so the ?s in where come last and must match whereValues in order.
            return Execute("update [" + table + "] set " + string.Join(",", sets.ToArray()) + " where " + where, false, whereValues);
        }

        /// <summary>
        /// Inserts a row from the controls that hold a value; the others keep the column's default.
        /// </summary>
        public bool Insert()
        {
            // skipEmpty drops controls whose value is DBNull so those columns keep their defaults;
            // text columns give "" rather than DBNull, so they are always written.
            return Execute(null, true, new OleDbParameter[0]);
        }

        /// <summary>
        /// The next id of column: its max + 1, or 1 in an empty table.
        /// </summary>
        public int GenID(string column)
        {
            using (OleDbConnection conn = new OleDbConnection(OleHelper.ConnectionString))
            {
                object max = OleHelper.ExecuteScalar(conn, CommandType.Text, "select max([" + column + "]) from [" + table + "]");
                // Example: a highest id of 41 gives 42, and an empty table makes max() return
                // DBNull, giving 1.
                return max == null || max == DBNull.Value ? 1 : Convert.ToInt32(max) + 1;
            }
        }

        /// <summary>
        /// Binds one parameter per kept control, builds an insert when sql is null, and then
        /// appends whereValues. Any exception, including a FormatException from GetValue, is stored
        /// in Ex and gives false.
        /// </summary>
        private bool Execute(string sql, bool skipEmpty, OleDbParameter[] whereValues)
        {
            try
            {
                List<string> names = new List<string>();
                List<OleDbParameter> values = new List<OleDbParameter>();
                foreach (KeyValuePair<Control, DataColumn> f in fields)
                {
                    object value = GetValue(f.Key, f.Value.DataType);
                    if (skipEmpty && value == DBNull.Value)
                    {
                        continue;
                    }
                    names.Add("[" + f.Value.ColumnName + "]");
                    // The name is only a label: OLE DB text commands bind ? placeholders by
                    // position.
                    values.Add(new OleDbParameter("@" + f.Value.ColumnName, value));
                }
                if (sql == null)
                {
                    sql = "insert into [" + table + "](" + string.Join(",", names.ToArray()) + ") values(" + string.Join(",", values.ConvertAll(v => "?").ToArray()) + ")";
                }
                values.AddRange(whereValues);
                using (OleDbConnection conn = new OleDbConnection(OleHelper.ConnectionString))
                {
                    OleHelper.ExecuteNonQuery(conn, CommandType.Text, sql, values.ToArray());
                }
                return true;
            }
            catch (Exception ex)
            {
                Ex = ex;
                return false;
            }
        }

        /// <summary>
        /// Only unmapped controls are searched for children, and never a Repeater, so controls
        /// inside a Repeater or inside a mapped control are never mapped.
        /// </summary>
        private void FindFields(Control parent, DataColumnCollection columns)
        {
            foreach (Control c in parent.Controls)
            {
                // A user control counts only when it has a public InnerText property; a control of
                // any other type whose ID names a column is searched for children instead.
                if (c.ID != null && columns.Contains(c.ID) && (c is TextBox || c is CheckBox || c is ListControl || InnerText(c) != null))
                {
                    fields[c] = columns[c.ID];
                }
                else if (!(c is Repeater))
                {
                    FindFields(c, columns);
                }
            }
        }

        private static PropertyInfo InnerText(Control c)
        {
            // Null for anything that is not a UserControl, which FindFields reads as having no
            // InnerText.
            return c is UserControl ? c.GetType().GetProperty("InnerText") : null;
        }

        /// <summary>
        /// The control's value as the column's type, or DBNull when it holds none.
        /// </summary>
        protected static object GetValue(Control c, Type type)
        {
            // A checkbox gives a bool whatever the column type, and never DBNull.
            if (c is CheckBox)
            {
                return ((CheckBox)c).Checked;
            }
            string text = c is TextBox ? ((TextBox)c).Text : c is ListControl ? ((ListControl)c).SelectedValue : (string)InnerText(c).GetValue(c, null);
            if (string.IsNullOrEmpty(text))
            {
                return type == typeof(string) ? (object)"" : DBNull.Value;
            }
            // Example: "" gives "" for a string column and DBNull for an Int32 one. "12" gives 12
            // for an Int32 column, while "abc" throws a FormatException that Execute and
            // QueryByPage catch into Ex. Columns typed object take the raw text.
            return type == typeof(string) || type == typeof(object) ? text : Convert.ChangeType(text, type);
        }

        private static void SetValue(Control c, object value)
        {
            // DBNull shows as empty text and as an unchecked box.
            string text = value == DBNull.Value ? "" : value.ToString();
            if (c is CheckBox)
            {
                ((CheckBox)c).Checked = value != DBNull.Value && Convert.ToBoolean(value);
            }
            else if (c is TextBox)
            {
                ((TextBox)c).Text = text;
            }
            else if (c is ListControl)
            {
                ListControl list = (ListControl)c;
                // Clearing first means a value with no matching item leaves nothing selected,
                // rather than the previous selection.
                list.ClearSelection();
                ListItem item = list.Items.FindByValue(text);
                if (item != null)
                {
                    item.Selected = true;
                }
            }
            else
            {
                InnerText(c).SetValue(c, text, null);
            }
        }
    }

    /// <summary>
    /// Queries the table that its page names with [Table], filtered by the form's controls.
    /// </summary>
    public class DBQUERYF_Ole : DBDOF_Ole
    {
        public DBQUERYF_Ole(Control form, Type pageType)
            : base(form, pageType)
        {
        }

        /// <summary>
        /// The rows of sql, to bind.
        /// </summary>
        public DataView Select(string sql)
        {
            try
            {
                using (OleDbConnection conn = new OleDbConnection(OleHelper.ConnectionString))
                {
                    // ExecuteDataTable copies every row before the using block closes the
                    // connection, so the returned view stays usable afterwards.
                    return OleHelper.ExecuteDataView(conn, CommandType.Text, sql);
                }
            }
            catch (Exception ex)
            {
                Ex = ex;
                return null;
            }
        }

        /// <summary>
        /// Binds page pageIndex of the rows, newest id first, that match every control holding a
        /// value (text columns contain the text; a list's "0" means all), and sets pageCount. 1 when
        /// done, 0 with Ex set on failure.
        /// </summary>
        public int QueryByPage(Repeater repeater, int pageSize, int pageIndex, ref int pageCount)
        {
            try
            {
                List<string> where = new List<string> { "1=1" };
                List<OleDbParameter> values = new List<OleDbParameter>();
                foreach (KeyValuePair<Control, DataColumn> f in fields)
                {
                    object value = GetValue(f.Key, f.Value.DataType);
                    // A control adds no condition when it is empty, when a list has "0" selected,
                    // or when a checkbox is unchecked, so a checkbox can only filter for true.
                    if (value == DBNull.Value || "".Equals(value) || (f.Key is ListControl && "0".Equals(((ListControl)f.Key).SelectedValue)) || (f.Key is CheckBox && !((CheckBox)f.Key).Checked))
                    {
                        continue;
                    }
                    bool text = f.Value.DataType == typeof(string);
                    where.Add("[" + f.Value.ColumnName + "]" + (text ? " like ?" : "=?"));
                    // Text columns match anywhere, so "ab" becomes like '%ab%'; other columns need
                    // equality. Parameters are added in the same order as their ?s.
                    values.Add(new OleDbParameter("@" + f.Value.ColumnName, text ? "%" + value + "%" : value));
                }
                DataTable dt;
                using (OleDbConnection conn = new OleDbConnection(OleHelper.ConnectionString))
                {
                    // All matching rows are loaded, ordered by id descending, and paged in memory.
                    dt = OleHelper.ExecuteDataTable(conn, CommandType.Text, "select * from [" + table + "] where " + string.Join(" and ", where.ToArray()) + " order by id desc", values.ToArray());
                }
                // Ceiling division: 45 rows with a pageSize of 20 give 3 pages, and 0 rows give 0.
                // A pageSize of 0 throws DivideByZeroException, which is caught below.
                pageCount = (dt.Rows.Count + pageSize - 1) / pageSize;
                DataTable page = dt.Clone();
                // pageIndex is 1-based, so page 3 in that example copies rows 40 to 44. A
                // pageIndex below 1 or past the last page binds an empty table with the same
                // columns, taken from Clone.
                for (int i = (pageIndex - 1) * pageSize; i >= 0 && i < dt.Rows.Count && i < pageIndex * pageSize; i++)
                {
                    page.ImportRow(dt.Rows[i]);
                }
                repeater.DataSource = page;
                repeater.DataBind();
                return 1;
            }
            catch (Exception ex)
            {
                Ex = ex;
                return 0;
            }
        }
    }
}
