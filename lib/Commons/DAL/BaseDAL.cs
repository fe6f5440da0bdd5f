using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using Wshelper;

namespace Commons.DAL
{
    /// <summary>
    /// Reads and writes one table whose columns carry the names of the DTO's properties, with
    /// ID as its serial key.
    /// </summary>
    public class BaseDAL<T> where T : new()
    {
        private static readonly PropertyInfo[] Properties = typeof(T).GetProperties();
        private static readonly PropertyInfo[] Columns = Properties.Where(p => p.Name != "ID").ToArray();

        protected readonly string TableName;

        public BaseDAL(string tableName)
        {
            TableName = tableName;
        }

        /// <summary>
        /// The row with this ID, or null when there is none.
        /// </summary>
        public T GetModel(int id)
        {
            return GetModelBy("ID", id);
        }

        /// <summary>
        /// The rows that match where, in the given order; where and order are SQL text as the
        /// caller gives them, and top limits the number of rows.
        /// </summary>
        public List<T> GetList(int? top, string where, string order)
        {
            string sql = "SELECT * FROM " + TableName;
            if (!string.IsNullOrWhiteSpace(where))
                sql += " WHERE " + where;
            if (!string.IsNullOrWhiteSpace(order))
                sql += " ORDER BY " + order;
            if (top.HasValue)
                sql += " LIMIT " + top.Value;
            return ToList(DbHelper.ExecuteDataset(sql).Tables[0]);
        }

        /// <summary>
        /// Inserts the row and returns its new ID.
        /// </summary>
        public int Add(T model)
        {
            string sql = string.Format("INSERT INTO {0} ({1}) VALUES ({2}) RETURNING ID", TableName,
                string.Join(",", Columns.Select(p => p.Name)),
                string.Join(",", Columns.Select((p, i) => "@p" + i)));
            return Convert.ToInt32(DbHelper.ExecuteScalar(sql, Columns.Select(p => p.GetValue(model)).ToArray()));
        }

        public bool Update(T model)
        {
            string sql = string.Format("UPDATE {0} SET {1} WHERE ID=@p{2}", TableName,
                string.Join(",", Columns.Select((p, i) => p.Name + "=@p" + i)), Columns.Length);
            List<object> values = Columns.Select(p => p.GetValue(model)).ToList();
            values.Add(typeof(T).GetProperty("ID").GetValue(model));
            return DbHelper.ExecuteNonQuery(sql, values.ToArray()) > 0;
        }

        public int Delete(int id)
        {
            return DeleteBy("ID", id);
        }

        /// <summary>
        /// The first row (by ID) whose column holds the value, or null.
        /// </summary>
        protected T GetModelBy(string column, object value)
        {
            return GetListBy(column, value).FirstOrDefault();
        }

        protected List<T> GetListBy(string column, object value)
        {
            return ToList(DbHelper.ExecuteDataset("SELECT * FROM " + TableName + " WHERE " + column + "=@p0 ORDER BY ID", value).Tables[0]);
        }

        protected int DeleteBy(string column, object value)
        {
            return DbHelper.ExecuteNonQuery("DELETE FROM " + TableName + " WHERE " + column + "=@p0", value);
        }

        /// <summary>
        /// Maps each row to a DTO; column names match property names whatever their case.
        /// </summary>
        protected static List<T> ToList(DataTable table)
        {
            List<T> list = new List<T>();
            foreach (DataRow row in table.Rows)
            {
                T model = new T();
                foreach (PropertyInfo p in Properties)
                {
                    if (!table.Columns.Contains(p.Name) || row[p.Name] == DBNull.Value)
                        continue;
                    Type type = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                    p.SetValue(model, Convert.ChangeType(row[p.Name], type));
                }
                list.Add(model);
            }
            return list;
        }
    }
}
