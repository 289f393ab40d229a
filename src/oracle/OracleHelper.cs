using System;
using System.Data;
using System.Data.OracleClient;

namespace CameraDb.oracle
{
    /// <summary>
    /// Runs commands for the data-access classes. The connection string is read from the
    /// CAMERADB_CONNECTION environment variable.
    /// </summary>
    public abstract class OracleHelper
    {
        public static readonly string ConnectionStringOrderDistributedTransaction = Environment.GetEnvironmentVariable("CAMERADB_CONNECTION");

        /// <summary>
        /// Runs the command on the transaction's connection, inside that transaction, and returns
        /// the number of rows affected.
        /// </summary>
        public static int ExecuteNonQuery(OracleTransaction trans, CommandType cmdType, string cmdText, params OracleParameter[] commandParameters)
        {
            using (OracleCommand cmd = PrepareCommand(trans.Connection, cmdType, cmdText, commandParameters))
            {
                cmd.Transaction = trans;
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Fills a DataSet with the command's result. The adapter opens a closed connection and
        /// closes it again.
        /// </summary>
        public static DataSet ExecuteDataset(OracleConnection connection, CommandType cmdType, string cmdText, params OracleParameter[] commandParameters)
        {
            OracleCommand cmd = PrepareCommand(connection, cmdType, cmdText, commandParameters);
            DataSet ds = new DataSet();
            new OracleDataAdapter(cmd).Fill(ds);
            return ds;
        }

        private static OracleCommand PrepareCommand(OracleConnection connection, CommandType cmdType, string cmdText, OracleParameter[] commandParameters)
        {
            OracleCommand cmd = new OracleCommand(cmdText, connection);
            cmd.CommandType = cmdType;
            if (commandParameters != null)
            {
                foreach (OracleParameter parm in commandParameters)
                {
                    cmd.Parameters.Add(parm);
                }
            }
            return cmd;
        }
    }
}
