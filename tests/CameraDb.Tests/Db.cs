/*
 * Test helper that opens a fresh connection on each call, binds the values in order to $1, $2 and
 * so on, and returns every result row as an object array, giving an empty list when there are
 * none.
 */
using System.Collections.Generic;
using CameraDb.oracle;
using Npgsql;

namespace CameraDb.Tests
{
    /// <summary>
    /// Runs SQL with positional parameters ($1, $2, ...) against the test database, to set up rows
    /// and read back what the library wrote.
    /// </summary>
    internal static class Db
    {
        public static List<object[]> Query(string sql, params object[] values)
        {
            // Uses the library's connection string, so the tests read and write the same database
            // as the code under test.
            using (NpgsqlConnection conn = new NpgsqlConnection(OracleHelper.ConnectionStringOrderDistributedTransaction))
            {
                conn.Open();
                NpgsqlCommand cmd = new NpgsqlCommand(sql, conn);
                foreach (object value in values)
                {
                    cmd.Parameters.Add(new NpgsqlParameter { Value = value });
                }
                List<object[]> rows = new List<object[]>();
                using (NpgsqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        object[] row = new object[reader.FieldCount];
                        // Null columns come back as DBNull.Value, which the tests compare against.
                        reader.GetValues(row);
                        rows.Add(row);
                    }
                }
                return rows;
            }
        }
    }
}
