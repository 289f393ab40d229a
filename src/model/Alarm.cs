/*
 * Holds one alarm record as a flat set of fields. Each field has a property whose getter and
 * setter pass the value straight through, with no checks or conversion. Nothing in the class ties
 * the fields together, so callers can fill and read them in any order.
 */
using System;

namespace CameraDb.model
{
    public class Alarm
    {
        /// <summary>
        /// Fields left unset keep the language defaults: 0 for the numeric fields, null for the
        /// strings and DateTime.MinValue for the two DateTime fields.
        /// </summary>
        private int id;
        private int active;
        private DateTime alarmDate;
        private String alarmValue;
        private String description;
        /// <summary>
        /// These three fields are long, while id is int, so a value above Int32.MaxValue fits here
        /// but not in ID.
        /// </summary>
        private long alarmDevId;
        private long alarmTypeId;
        private long userId;
        private String alarmGrade;
        private DateTime logTime;
        private String logDesc;

        public int ID
        {
            get { return id; }
            set { id = value; }
        }
        public int ACTIVE
        {
            get { return active; }
            set { active = value; }
        }
        public DateTime ALARM_DATE
        {
            get { return alarmDate; }
            set { alarmDate = value; }
        }
        public String ALARM_VALUE
        {
            get { return alarmValue; }
            set { alarmValue = value; }
        }
        public String DESCRIPTION
        {
            get { return description; }
            set { description = value; }
        }
        public long ALARMDEVID
        {
            get { return alarmDevId; }
            set { alarmDevId = value; }
        }
        public long ALARMTYPEID
        {
            get { return alarmTypeId; }
            set { alarmTypeId = value; }
        }
        public long USERID
        {
            get { return userId; }
            set { userId = value; }
        }
        public String ALARM_GRADE
        {
            get { return alarmGrade; }
            set { alarmGrade = value; }
        }
        public DateTime LOG_TIME
        {
            get { return logTime; }
            set { logTime = value; }
        }
        public String LOG_DESC
        {
            get { return logDesc; }
            set { logDesc = value; }
        }
    }
}
