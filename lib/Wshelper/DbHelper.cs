/*
 * Every call opens its own connection, runs one statement and disposes both, so no transaction
 * spans two calls.
 */
using System;
using System.Configuration;
using System.Data;
using Npgsql;

namespace Wshelper
{
    /// <summary>
    /// Runs SQL on the PostgreSQL database named by the connection string "ConnectionString" in
    /// Web.config. Values go in as parameters @p0, @p1, ... in the order they are given.
    /// </summary>
    public static class DbHelper
    {
        public static string ConnectionString
        {
            // Read on every call; a missing entry makes the indexer return null, so this throws.
            get { return ConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString; }
        }

        public static DataSet ExecuteDataset(string sql, params object[] values)
        {
            using (NpgsqlConnection conn = new NpgsqlConnection(ConnectionString))
            using (NpgsqlCommand cmd = CreateCommand(conn, sql, values))
            using (NpgsqlDataAdapter adapter = new NpgsqlDataAdapter(cmd))
            {
                DataSet ds = new DataSet();
                // Fill opens and closes the connection itself, so no Open call is needed here.
                adapter.Fill(ds);
                return ds;
            }
        }

        public static int ExecuteNonQuery(string sql, params object[] values)
        {
            using (NpgsqlConnection conn = new NpgsqlConnection(ConnectionString))
            using (NpgsqlCommand cmd = CreateCommand(conn, sql, values))
            {
                conn.Open();
                // Returns the affected row count, which UseCode and Update test against zero.
                return cmd.ExecuteNonQuery();
            }
        }

        public static object ExecuteScalar(string sql, params object[] values)
        {
            using (NpgsqlConnection conn = new NpgsqlConnection(ConnectionString))
            using (NpgsqlCommand cmd = CreateCommand(conn, sql, values))
            {
                conn.Open();
                // First column of the first row, or null with no rows; Add reads its RETURNING ID
                // this way.
                return cmd.ExecuteScalar();
            }
        }

        private static NpgsqlCommand CreateCommand(NpgsqlConnection conn, string sql, object[] values)
        {
            NpgsqlCommand cmd = new NpgsqlCommand(sql, conn);
            for (int i = 0; i < values.Length; i++)
            {
                // Null is sent as DBNull.Value, the ADO.NET form of SQL NULL; UseCode's three
                // values become @p0, @p1, @p2.
                cmd.Parameters.AddWithValue("p" + i, values[i] ?? DBNull.Value);
            }
            return cmd;
        }
    }
}
