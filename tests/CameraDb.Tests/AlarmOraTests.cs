/*
 * xUnit tests that run AlarmOra.insert against the test database and read PG_ALARM back through
 * Db, using alarms for devices 901 and 902 only. They check that each field lands in its own
 * column, with unset or default values stored as null. They also check that a new alarm leaves the
 * same device's earlier alarms inactive but not another device's, and that a failed insert leaves
 * the earlier alarm untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CameraDb.model;
using CameraDb.oracle;
using Xunit;

namespace CameraDb.Tests
{
    public class AlarmOraTests : IDisposable
    {
        public void Dispose()
        {
            // xUnit builds a new instance for each test and disposes it afterwards, so this runs
            // after every test, and deleting by device also removes the row planted directly in
            // the last test.
            Db.Query("DELETE FROM PG_ALARM WHERE ALARMDEVID IN ($1, $2)", 901, 902);
        }

        private static Alarm NewAlarm(long devId)
        {
            Alarm alarm = new Alarm();
            alarm.ALARM_DATE = new DateTime(2026, 5, 1, 8, 30, 0);
            alarm.ALARM_VALUE = "12.5";
            alarm.ALARMDEVID = devId;
            alarm.ALARMTYPEID = 3;
            alarm.ACTIVE = 1;
            alarm.ALARM_GRADE = "high";
            alarm.LOG_TIME = new DateTime(2026, 5, 1, 8, 31, 0);
            alarm.LOG_DESC = "logged";
            return alarm;
        }

        [Fact]
        public void InsertStoresEachValueInItsColumnAndNullAsNull()
        {
            new AlarmOra().insert(NewAlarm(901));

            object[] row = Assert.Single(Db.Query("SELECT ALARM_DATE, ALARM_VALUE, DESCRIPTION, ALARMDEVID, ALARMTYPEID, ACTIVE, ALARM_GRADE, LOG_TIME, LOG_DESC FROM PG_ALARM WHERE ALARMDEVID = $1", 901));
            Assert.Equal(new object[] { new DateTime(2026, 5, 1, 8, 30, 0), "12.5", DBNull.Value, 901, 3, 1, "high", new DateTime(2026, 5, 1, 8, 31, 0), "logged" }, row);

            Alarm undated = NewAlarm(902);
            // default(DateTime) is what an unset date holds, and the test expects insert to write
            // it as null rather than as year 1.
            undated.ALARM_DATE = default(DateTime);
            undated.LOG_TIME = default(DateTime);
            new AlarmOra().insert(undated);
            Assert.Equal(new object[] { DBNull.Value, DBNull.Value }, Assert.Single(Db.Query("SELECT ALARM_DATE, LOG_TIME FROM PG_ALARM WHERE ALARMDEVID = $1", 902)));
        }

        [Fact]
        public void SecondAlarmLeavesTheFirstInactiveButNotAnotherDevicesAlarm()
        {
            AlarmOra alarmOra = new AlarmOra();
            alarmOra.insert(NewAlarm(901));
            alarmOra.insert(NewAlarm(902));
            alarmOra.insert(NewAlarm(901));

            List<object[]> rows = Db.Query("SELECT ALARMDEVID, ACTIVE FROM PG_ALARM WHERE ALARMDEVID IN ($1, $2) ORDER BY ID", 901, 902);
            // IDs come from the sequence in insert order, so 901:0, 902:1, 901:1 means only the
            // first alarm of device 901 was turned inactive.
            Assert.Equal(new[] { "901:0", "902:1", "901:1" }, rows.Select(r => r[0] + ":" + r[1]));
        }

        [Fact]
        public void FailedInsertLeavesTheEarlierAlarmActive()
        {
            AlarmOra alarmOra = new AlarmOra();
            alarmOra.insert(NewAlarm(901));
            // A row already holds the ID the sequence gives next, so the insert breaks the key.
            Db.Query("INSERT INTO PG_ALARM (ID, ALARMDEVID, ACTIVE) SELECT last_value + 1, $1, 0 FROM SEQ_PG_ALARM_ID", 902);

            Assert.ThrowsAny<Exception>(() => alarmOra.insert(NewAlarm(901)));
            // The earlier alarm still reads 1, so its deactivation must have been undone along
            // with the failed insert.
            Assert.Equal(1, Assert.Single(Db.Query("SELECT ACTIVE FROM PG_ALARM WHERE ALARMDEVID = $1", 901))[0]);
        }
    }
}
