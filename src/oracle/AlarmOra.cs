/*
 * Records a new alarm in PG_ALARM and, in the same transaction, deactivates that device's earlier
 * active alarms. insert opens its own connection, starts a transaction, and runs updateAlarm on
 * that connection. It then builds the insert parameters with GetAdapterParameters, fills them from
 * the Alarm with SetAdapterParameters, runs the insert through OracleHelper and commits. The two
 * parameter helpers must be used in that order on the same array, because the filler writes by
 * index into the slots the builder created. Any failure is rolled back and passed on to the
 * caller.
 */
using System;
using System.Data;
using System.Data.OracleClient;
using CameraDb.model;

namespace CameraDb.oracle
{
    public class AlarmOra
    {
        private const string TABLE_NAME = "PG_ALARM";

        private const string COLUMN_ALARMDATE = "ALARM_DATE";

        private const string COLUMN_ALARMVALUE = "ALARM_VALUE";

        private const string COLUMN_DESCRIPTION = "DESCRIPTION";

        private const string COLUMN_ALARMDEVID = "ALARMDEVID";

        private const string COLUMN_ALARMTYPEID = "ALARMTYPEID";

        private const string COLUMN_USERID = "USERID";

        private const string COLUMN_ACTIVE = "ACTIVE";

        private const string COLUMN_ALARM_GRADE = "ALARM_GRADE";

        private const string COLUMN_LOG_TIME = "LOG_TIME";

        private const string COLUMN_LOG_DESC = "LOG_DESC";

        private const string PARM_ALARMDATE = ":ALARM_DATE";

        private const string PARM_ALARMVALUE = ":ALARM_VALUE";

        private const string PARM_DESCRIPTION = ":DESCRIPTION";

        private const string PARM_ALARMDEVID = ":ALARMDEVID";

        private const string PARM_ALARMTYPEID = ":ALARMTYPEID";

        private const string PARM_USERID = ":USERID";

        private const string PARM_ACTIVE = ":ACTIVE";

        private const string PARM_ALARM_GRADE = ":ALARM_GRADE";

        private const string PARM_LOG_TIME = ":LOG_TIME";

        private const string PARM_LOG_DESC = ":LOG_DESC";

        /// <summary>
        /// The ID column takes SEQ_PG_ALARM_ID.NEXTVAL inside the statement, so the caller binds no
        /// ID. The nine placeholders pair with the nine parameters built by GetAdapterParameters.
        /// </summary>
        private const string SQL_INSERT_ALARM_RECORD = "INSERT INTO PG_ALARM (ID, ALARM_DATE, ALARM_VALUE, DESCRIPTION, ALARMDEVID, ALARMTYPEID, ACTIVE, ALARM_GRADE, LOG_TIME, LOG_DESC) VALUES  (SEQ_PG_ALARM_ID.NEXTVAL, :ALARM_DATE, :ALARM_VALUE, :DESCRIPTION, :ALARMDEVID, :ALARMTYPEID, :ACTIVE, :ALARM_GRADE, :LOG_TIME, :LOG_DESC)";

        /// <summary>
        /// The clearing update and the insert run in one transaction. If the insert fails, the
        /// rollback also undoes the update, so the earlier alarms stay active.
        /// </summary>
        public void insert(Alarm alarm)
        {
            // Declared outside the try so the catch can reach it; it stays null if Open or
            // BeginTransaction throws, and then there is nothing to roll back.
            OracleTransaction transaction = null;
            using (OracleConnection conn = new OracleConnection(OracleHelper.ConnectionStringOrderDistributedTransaction))
            {
                try
                {
                    conn.Open();
                    transaction = conn.BeginTransaction();
                    // The clearing update has to run before the insert: with the order swapped, a
                    // new alarm with ACTIVE = 1 for the same device would match the update's WHERE
                    // clause and be switched off at once.
                    updateAlarm(alarm, conn, transaction);
                    OracleParameter[] parms = GetAdapterParameters();
                    SetAdapterParameters(parms, alarm);
                    // Passing the transaction keeps the insert in the same unit of work as the
                    // update, so the Commit below makes both visible together.
                    OracleHelper.ExecuteNonQuery(transaction, CommandType.Text, SQL_INSERT_ALARM_RECORD, parms);
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    if (transaction != null)
                    {
                        transaction.Rollback();
                    }
                    // Rethrows after the rollback, and the using block then disposes the
                    // connection, so the caller gets the exception with no connection left open.
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Fills the array from GetAdapterParameters by position. Index 0 through 8 must match the
        /// order of the placeholders there. A null member, or a date left at DateTime.MinValue, is
        /// sent as DBNull, so the column is stored as NULL.
        /// </summary>
        private void SetAdapterParameters(OracleParameter[] parms, Alarm alarm)
        {
            if (alarm.ALARM_DATE != DateTime.MinValue)
            {
                parms[0].Value = alarm.ALARM_DATE;
            }
            else
            {
                parms[0].Value = DBNull.Value;
            }
            if (alarm.ALARM_VALUE != null)
            {
                parms[1].Value = alarm.ALARM_VALUE;
            }
            else
            {
                parms[1].Value = DBNull.Value;
            }
            if (alarm.DESCRIPTION != null)
            {
                parms[2].Value = alarm.DESCRIPTION;
            }
            else
            {
                parms[2].Value = DBNull.Value;
            }
            if (alarm.ALARMDEVID != null)
            {
                parms[3].Value = alarm.ALARMDEVID;
            }
            else
            {
                parms[3].Value = DBNull.Value;
            }
            if (alarm.ALARMTYPEID != null)
            {
                parms[4].Value = alarm.ALARMTYPEID;
            }
            else
            {
                parms[4].Value = DBNull.Value;
            }
            if (alarm.ACTIVE != null)
            {
                parms[5].Value = alarm.ACTIVE;
            }
            else
            {
                parms[5].Value = DBNull.Value;
            }
            if (alarm.ALARM_GRADE != null)
            {
                parms[6].Value = alarm.ALARM_GRADE;
            }
            else
            {
                parms[6].Value = DBNull.Value;
            }
            if (alarm.LOG_TIME != DateTime.MinValue)
            {
                parms[7].Value = alarm.LOG_TIME;
            }
            else
            {
                parms[7].Value = DBNull.Value;
            }
            if (alarm.LOG_DESC != null)
            {
                parms[8].Value = alarm.LOG_DESC;
            }
            else
            {
                parms[8].Value = DBNull.Value;
            }
        }

        /// <summary>
        /// Creates a new array of new OracleParameter objects on every call, so no parameter
        /// instance is shared between executions. Strings are bound as VarChar of size 255, the two
        /// ids as Number of size 19, ACTIVE as Int32 and both dates as DateTime.
        /// </summary>
        private static OracleParameter[] GetAdapterParameters()
        {
            OracleParameter[] parms = new OracleParameter[]
            {
                new OracleParameter(PARM_ALARMDATE, OracleType.DateTime),
                new OracleParameter(PARM_ALARMVALUE, OracleType.VarChar, 255),
                new OracleParameter(PARM_DESCRIPTION, OracleType.VarChar, 255),
                new OracleParameter(PARM_ALARMDEVID, OracleType.Number, 19),
                new OracleParameter(PARM_ALARMTYPEID, OracleType.Number, 19),
                new OracleParameter(PARM_ACTIVE, OracleType.Int32),
                new OracleParameter(PARM_ALARM_GRADE, OracleType.VarChar, 255),
                new OracleParameter(PARM_LOG_TIME, OracleType.DateTime),
                new OracleParameter(PARM_LOG_DESC, OracleType.VarChar, 255)
            };
            return parms;
        }

        /// <summary>
        /// Marks every alarm of this device with active = 1 as inactive, inside the insert's
        /// transaction. Zero matching rows is fine.
        /// </summary>
        private static void updateAlarm(Alarm alarm, OracleConnection conn, OracleTransaction transaction)
        {
            // The active = 1 filter limits the update to rows that are still active, so alarms
            // that were already cleared are not rewritten.
            string strSQL = "update PG_ALARM set active = 0 where ALARMDEVID = :ALARMDEVID and active = 1";
            using (OracleCommand cmd = new OracleCommand(strSQL, conn))
            {
                cmd.Transaction = transaction;
                // Only the device id is bound, so the update touches rows of this one device and
                // leaves the active alarms of other devices as they are.
                cmd.Parameters.Add(new OracleParameter(PARM_ALARMDEVID, OracleType.Number)).Value = alarm.ALARMDEVID;
                cmd.ExecuteNonQuery();
            }
        }
    }
}
