/*
 * Reads device rows from PG_DEVICE. Three single-device lookups (by asset code, by IP, and by
 * partition, device type and position) go through ExecuteReader, which opens a connection tied to
 * the reader's lifetime, and map the row with GetDeviceByOracleDataReader. They return the first
 * row read, or null when no row matches, and rethrow errors. getCameraDevList instead loads every
 * row with a fixed MOME value into a DataTable through OracleHelper, copies columns by hand, and
 * returns null on any error. The class keeps no state between calls.
 */
using CameraDb.model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;

namespace CameraDb.oracle
{
    public class DeviceOra
    {
        private const string TABLE_NAME = "PG_DEVICE";

        public Device getDeviceByAssetCode(string assetCode)
        {
            try
            {
                string strSQL = "select * from PG_DEVICE where ASSETCODE=:ASSETCODE";
                OracleParameter parm = new OracleParameter(":ASSETCODE", OracleType.VarChar);
                // A null asset code is bound as DBNull, and in SQL ASSETCODE = NULL is never true,
                // so no row matches and the method returns null.
                parm.Value = (object)assetCode ?? DBNull.Value;
                // Disposing the reader also closes the connection ExecuteReader opened, because
                // the reader was created with CommandBehavior.CloseConnection; returning from
                // inside the loop still runs that disposal.
                using (OracleDataReader reader = ExecuteReader(strSQL, parm))
                {
                    while (reader.Read())
                    {
                        Device devEntity = GetDeviceByOracleDataReader(reader);
                        if (devEntity != null)
                        {
                            // Returns on the first row read; because the query has no ORDER BY,
                            // the database decides which of several devices with the same value
                            // comes first.
                            return devEntity;
                        }
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Follows the same pattern as getDeviceByAssetCode but is keyed on the IP column; a null
        /// ip is bound as DBNull and finds nothing.
        /// </summary>
        public Device getDeviceByIp(string ip)
        {
            try
            {
                string strSQL = "select * from PG_DEVICE where IP=:IP";
                OracleParameter parm = new OracleParameter(":IP", OracleType.VarChar);
                parm.Value = (object)ip ?? DBNull.Value;
                using (OracleDataReader reader = ExecuteReader(strSQL, parm))
                {
                    while (reader.Read())
                    {
                        Device devEntity = GetDeviceByOracleDataReader(reader);
                        if (devEntity != null)
                        {
                            return devEntity;
                        }
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Finds a device in the same partition as the given one, with a fixed DEVTYPE string,
        /// whose POSITION contains the first three characters of the given POSITION. For example,
        /// "K12-07" gives "K12", and the filter LIKE '%K12%' matches both "K12-01" and "AK123".
        /// </summary>
        public Device getDengByDev(Device _device)
        {
            try
            {
                string partition = _device.PARTITION;
                string devType = "普通荧光灯";
                // Substring(0, 3) throws when POSITION is null or shorter than three characters,
                // and the rethrow below passes that exception to the caller.
                string position = _device.POSITION.Substring(0, 3);
                // The wildcards are joined to the bound value in SQL with ||, so the position text
                // stays a parameter and is never spliced into the statement.
                string strSQL = "select * from PG_DEVICE where partition = :PARTITION and devtype = :DEVTYPE and position like '%' || :POSITION || '%'";
                OracleParameter[] parms = new OracleParameter[]
                {
                    new OracleParameter(":PARTITION", OracleType.VarChar),
                    new OracleParameter(":DEVTYPE", OracleType.VarChar),
                    new OracleParameter(":POSITION", OracleType.VarChar)
                };
                parms[0].Value = (object)partition ?? DBNull.Value;
                parms[1].Value = devType;
                parms[2].Value = position;
                using (OracleDataReader reader = ExecuteReader(strSQL, parms))
                {
                    while (reader.Read())
                    {
                        Device devEntity = GetDeviceByOracleDataReader(reader);
                        if (devEntity != null)
                        {
                            return devEntity;
                        }
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Maps rows field by field instead of through GetDeviceByOracleDataReader, so only ID,
        /// ASSETCODE, ASSETNAME, DEVCODE, DEVTYPE, IP, PARTITION, POSITION and ROAD are filled.
        /// </summary>
        public List<Device> getCameraDevList()
        {
            try
            {
                using (OracleConnection conn = new OracleConnection(OracleHelper.ConnectionStringOrderDistributedTransaction))
                {
                    string strSQL = "select * from PG_DEVICE where mome = '移动'";
                    DataTable dt = OracleHelper.ExecuteDataset(conn, CommandType.Text, strSQL, null).Tables[0];
                    List<Device> devices = new List<Device>();
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        Device devEntity = new Device();
                        if (dt.Rows[i]["ID"] != null)
                        {
                            devEntity.ID = Convert.ToInt32(dt.Rows[i]["ID"].ToString());
                        }
                        // A NULL cell is read as DBNull.Value, whose ToString is an empty string,
                        // so a NULL text column maps to "".
                        if (dt.Rows[i]["ASSETCODE"] != null)
                        {
                            devEntity.ASSETCODE = dt.Rows[i]["ASSETCODE"].ToString();
                        }
                        if (dt.Rows[i]["ASSETNAME"] != null)
                        {
                            devEntity.ASSETNAME = dt.Rows[i]["ASSETNAME"].ToString();
                        }
                        if (dt.Rows[i]["DEVCODE"] != null)
                        {
                            devEntity.DEVCODE = dt.Rows[i]["DEVCODE"].ToString();
                        }
                        if (dt.Rows[i]["DEVTYPE"] != null)
                        {
                            devEntity.DEVTYPE = dt.Rows[i]["DEVTYPE"].ToString();
                        }
                        if (dt.Rows[i]["IP"] != null)
                        {
                            devEntity.IP = dt.Rows[i]["IP"].ToString();
                        }
                        if (dt.Rows[i]["PARTITION"] != null)
                        {
                            devEntity.PARTITION = dt.Rows[i]["PARTITION"].ToString();
                        }
                        if (dt.Rows[i]["POSITION"] != null)
                        {
                            devEntity.POSITION = dt.Rows[i]["POSITION"].ToString();
                        }
                        if (dt.Rows[i]["ROAD"] != null)
                        {
                            devEntity.ROAD = dt.Rows[i]["ROAD"].ToString();
                        }
                        // Every device in this list gets MLUSERID = -1, whatever the row holds.
                        devEntity.MLUSERID = -1;
                        devices.Add(devEntity);
                    }
                    return devices;
                }
            }
            catch (Exception)
            {
                // Any exception yields null, so callers must tell a failed load (null) apart from
                // a load that matched nothing (an empty list).
                return null;
            }
        }

        /// <summary>
        /// Opens a new connection on each call and hands it to the returned reader:
        /// CommandBehavior.CloseConnection closes the connection when the reader closes, so callers
        /// must dispose the reader. If building the command, opening or executing fails, the catch
        /// closes the connection itself and rethrows with throw;.
        /// </summary>
        private static OracleDataReader ExecuteReader(string sql, params OracleParameter[] parms)
        {
            OracleConnection conn = new OracleConnection(OracleHelper.ConnectionStringOrderDistributedTransaction);
            try
            {
                OracleCommand cmd = new OracleCommand(sql, conn);
                cmd.CommandType = CommandType.Text;
                foreach (OracleParameter parm in parms)
                {
                    cmd.Parameters.Add(parm);
                }
                conn.Open();
                return cmd.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                conn.Close();
                throw;
            }
        }

        /// <summary>
        /// Builds a Device from the reader's current row, so Read() must already have returned
        /// true. Each name in colsName is turned into an ordinal, and a NULL column is skipped,
        /// which leaves that property at its default.
        /// </summary>
        private Device GetDeviceByOracleDataReader(OracleDataReader rdr)
        {
            Device _device = new Device();
            string[] colsName = new string[]
            {
                "ID",
                "ACTIVE",
                "ASSETBARCODE",
                "ASSETCODE",
                "ASSETNAME",
                "DEVCODE",
                "DEVTYPE",
                "IP",
                "ISOPEN",
                "MODBUS",
                "MOME",
                "PARTITION",
                "PIPEGALLERY",
                "POSITION",
                "ROAD"
            };
            // The slot order in colsOrdinal follows colsName, and the switch cases below depend on
            // that order. Adding a column means adding its name and a case together.
            int[] colsOrdinal = new int[colsName.Length];
            if (GetColumnsOrdinal(rdr, colsName, colsOrdinal) < 0)
            {
                throw new Exception("Error");
            }
            for (int i = 0; i < colsOrdinal.Length; i++)
            {
                if (colsOrdinal[i] < 0 || rdr.IsDBNull(colsOrdinal[i]))
                {
                    continue;
                }
                // i is the slot in colsName, so case 7, for example, is the IP column read with
                // GetString. ID, ACTIVE and ISOPEN are read with GetInt32 and the rest as strings.
                switch (i)
                {
                    case 0:
                        _device.ID = rdr.GetInt32(colsOrdinal[i]);
                        break;
                    case 1:
                        _device.ACTIVE = rdr.GetInt32(colsOrdinal[i]);
                        break;
                    case 2:
                        _device.ASSETBARCODE = rdr.GetString(colsOrdinal[i]);
                        break;
                    case 3:
                        _device.ASSETCODE = rdr.GetString(colsOrdinal[i]);
                        break;
                    case 4:
                        _device.ASSETNAME = rdr.GetString(colsOrdinal[i]);
                        break;
                    case 5:
                        _device.DEVCODE = rdr.GetString(colsOrdinal[i]);
                        break;
                    case 6:
                        _device.DEVTYPE = rdr.GetString(colsOrdinal[i]);
                        break;
                    case 7:
                        _device.IP = rdr.GetString(colsOrdinal[i]);
                        break;
                    case 8:
                        _device.ISOPEN = rdr.GetInt32(colsOrdinal[i]);
                        break;
                    case 9:
                        _device.MODBUS = rdr.GetString(colsOrdinal[i]);
                        break;
                    case 10:
                        _device.MOME = rdr.GetString(colsOrdinal[i]);
                        break;
                    case 11:
                        _device.PARTITION = rdr.GetString(colsOrdinal[i]);
                        break;
                    case 12:
                        _device.PIPEGALLERY = rdr.GetString(colsOrdinal[i]);
                        break;
                    case 13:
                        _device.POSITION = rdr.GetString(colsOrdinal[i]);
                        break;
                    case 14:
                        _device.ROAD = rdr.GetString(colsOrdinal[i]);
                        break;
                }
            }
            return _device;
        }

        /// <summary>
        /// Sets colsOrdinal[i] to the reader's ordinal for colsName[i]. GetOrdinal throws when the
        /// result set has no such column, so every listed name must be present in the select; when
        /// all are found the method returns 0.
        /// </summary>
        private int GetColumnsOrdinal(OracleDataReader rdr, string[] colsName, int[] colsOrdinal)
        {
            for (int i = 0; i < colsName.Length; i++)
            {
                colsOrdinal[i] = rdr.GetOrdinal(colsName[i]);
            }
            return 0;
        }
    }
}
