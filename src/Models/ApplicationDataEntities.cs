using System;
using System.Collections.Generic;
using System.Configuration;
using Npgsql;

namespace velmeLio.Models
{
    ////each call opens its own connection to the database and closes it again
    public class ApplicationDataEntities
    {
        private string connectionString = ConfigurationManager.ConnectionStrings["ApplicationDataEntities"].ConnectionString;

        ////the values stand in the SQL as @p0, @p1, ...
        private static NpgsqlCommand command(NpgsqlConnection conn, string sql, object[] values)
        {
            NpgsqlCommand cmd = new NpgsqlCommand(sql, conn);
            for (int i = 0; i < values.Length; i++)
            {
                cmd.Parameters.AddWithValue("p" + i, values[i] ?? DBNull.Value);
            }
            return cmd;
        }

        ////runs a statement and returns how many rows it touched
        public int execute(string sql, params object[] values)
        {
            using (NpgsqlConnection conn = new NpgsqlConnection(this.connectionString))
            {
                conn.Open();
                return command(conn, sql, values).ExecuteNonQuery();
            }
        }

        ////runs a query and reads each row it returns
        public List<T> query<T>(string sql, Func<NpgsqlDataReader, T> read, params object[] values)
        {
            List<T> rows = new List<T>();
            using (NpgsqlConnection conn = new NpgsqlConnection(this.connectionString))
            {
                conn.Open();
                using (NpgsqlDataReader reader = command(conn, sql, values).ExecuteReader())
                {
                    while (reader.Read())
                    {
                        rows.Add(read(reader));
                    }
                }
            }
            return rows;
        }
    }
}
