// Stand-in for System.Data.OracleClient and the Oracle server, which can't be had here. Only the
// types and members that CameraDb calls are present; each hands its work on to PostgreSQL through
// Npgsql. SQL is passed on as written, except that Oracle's NAME.NEXTVAL becomes nextval('NAME').
using System;
using System.Data;
using System.Text.RegularExpressions;
using Npgsql;
using NpgsqlTypes;

namespace System.Data.OracleClient
{
    public enum OracleType
    {
        DateTime,
        Int32,
        Number,
        VarChar
    }

    public sealed class OracleConnection : IDisposable
    {
        internal readonly NpgsqlConnection Inner;

        public OracleConnection(string connectionString)
        {
            // This stub hands the string to Npgsql, so CAMERADB_CONNECTION must be a PostgreSQL
            // connection string, unlike the real OracleConnection, which takes Oracle's own
            // connection keywords.
            Inner = new NpgsqlConnection(connectionString);
        }

        public void Open()
        {
            Inner.Open();
        }

        public void Close()
        {
            Inner.Close();
        }

        public OracleTransaction BeginTransaction()
        {
            return new OracleTransaction(this, Inner.BeginTransaction());
        }

        public void Dispose()
        {
            Inner.Dispose();
        }
    }

    public sealed class OracleTransaction
    {
        internal readonly NpgsqlTransaction Inner;

        internal OracleTransaction(OracleConnection connection, NpgsqlTransaction inner)
        {
            Connection = connection;
            Inner = inner;
        }

        public OracleConnection Connection { get; }

        public void Commit()
        {
            Inner.Commit();
        }

        public void Rollback()
        {
            Inner.Rollback();
        }
    }

    public sealed class OracleParameter
    {
        internal readonly NpgsqlParameter Inner;

        public OracleParameter(string name, OracleType oracleType)
            : this(name, oracleType, 0)
        {
        }

        public OracleParameter(string name, OracleType oracleType, int size)
        {
            NpgsqlDbType type = oracleType switch
            {
                OracleType.DateTime => NpgsqlDbType.Timestamp,
                OracleType.Int32 => NpgsqlDbType.Integer,
                OracleType.Number => NpgsqlDbType.Numeric,
                _ => NpgsqlDbType.Varchar
            };
            Inner = new NpgsqlParameter(name, type, size);
        }

        public object Value
        {
            get { return Inner.Value; }
            set { Inner.Value = value; }
        }
    }

    public sealed class OracleParameterCollection
    {
        private readonly NpgsqlParameterCollection inner;

        internal OracleParameterCollection(NpgsqlParameterCollection inner)
        {
            this.inner = inner;
        }

        public OracleParameter Add(OracleParameter parameter)
        {
            inner.Add(parameter.Inner);
            return parameter;
        }
    }

    public sealed class OracleCommand : IDisposable
    {
        /// <summary>
        /// Matches without regard to case, so seq_pg_alarm_id.nextval also becomes
        /// nextval('seq_pg_alarm_id'), whereas the real client sends the text to Oracle unchanged.
        /// </summary>
        private static readonly Regex NextVal = new Regex(@"\b(\w+)\.NEXTVAL\b", RegexOptions.IgnoreCase);

        internal readonly NpgsqlCommand Inner;

        public OracleCommand(string commandText, OracleConnection connection)
        {
            Inner = new NpgsqlCommand(NextVal.Replace(commandText, "nextval('$1')"), connection.Inner);
            Parameters = new OracleParameterCollection(Inner.Parameters);
        }

        public OracleParameterCollection Parameters { get; }

        public CommandType CommandType
        {
            get { return Inner.CommandType; }
            set { Inner.CommandType = value; }
        }

        public OracleTransaction Transaction
        {
            // Set-only in this stub, unlike the real OracleCommand.Transaction, which can also be
            // read.
            set { Inner.Transaction = value.Inner; }
        }

        public int ExecuteNonQuery()
        {
            return Inner.ExecuteNonQuery();
        }

        public OracleDataReader ExecuteReader(CommandBehavior behavior)
        {
            return new OracleDataReader(Inner.ExecuteReader(behavior));
        }

        public void Dispose()
        {
            Inner.Dispose();
        }
    }

    public sealed class OracleDataReader : IDisposable
    {
        private readonly NpgsqlDataReader inner;

        internal OracleDataReader(NpgsqlDataReader inner)
        {
            this.inner = inner;
        }

        public bool Read()
        {
            return inner.Read();
        }

        public int GetOrdinal(string name)
        {
            return inner.GetOrdinal(name);
        }

        public bool IsDBNull(int ordinal)
        {
            return inner.IsDBNull(ordinal);
        }

        public int GetInt32(int ordinal)
        {
            return inner.GetInt32(ordinal);
        }

        public string GetString(int ordinal)
        {
            return inner.GetString(ordinal);
        }

        public void Dispose()
        {
            inner.Dispose();
        }
    }

    public sealed class OracleDataAdapter
    {
        private readonly NpgsqlDataAdapter inner;

        public OracleDataAdapter(OracleCommand command)
        {
            inner = new NpgsqlDataAdapter(command.Inner);
        }

        public int Fill(DataSet dataSet)
        {
            return inner.Fill(dataSet);
        }
    }
}
