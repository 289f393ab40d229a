/*
 * Holds one device record as plain fields behind pass-through properties with no validation. Any
 * string or int a caller sets, including null, is kept as given. Nothing in the class keeps the
 * fields consistent with each other.
 */
using System;

namespace CameraDb.model
{
    public class Device
    {
        private int id;
        /// <summary>
        /// active and isOpen are ints rather than bools, so they accept any int value, not just 0
        /// and 1. If never set, both read as 0.
        /// </summary>
        private int active;
        private String assetBarCode;
        private String assetCode;
        private String assetName;
        private String devCode;
        private String devType;
        /// <summary>
        /// The address is kept as a string here, unlike the byte arrays in ListenParam. Nothing in
        /// these classes converts between the two forms or checks the string's format. Unset string
        /// fields read as null, so callers that format them must allow for that.
        /// </summary>
        private String ip;
        private String modbus;
        private String mome;
        private String partition;
        private String pipeGallery;
        private String position;
        private String road;
        private int isOpen;
        /// <summary>
        /// mlUserID is an int, while the user id on Alarm is a long.
        /// </summary>
        private int mlUserID;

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
        public String ASSETBARCODE
        {
            get { return assetBarCode; }
            set { assetBarCode = value; }
        }
        public String ASSETCODE
        {
            get { return assetCode; }
            set { assetCode = value; }
        }
        public String ASSETNAME
        {
            get { return assetName; }
            set { assetName = value; }
        }
        public String DEVCODE
        {
            get { return devCode; }
            set { devCode = value; }
        }
        public String DEVTYPE
        {
            get { return devType; }
            set { devType = value; }
        }
        public String IP
        {
            get { return ip; }
            set { ip = value; }
        }
        public String MODBUS
        {
            get { return modbus; }
            set { modbus = value; }
        }
        public String MOME
        {
            get { return mome; }
            set { mome = value; }
        }
        public String PARTITION
        {
            get { return partition; }
            set { partition = value; }
        }
        public String PIPEGALLERY
        {
            get { return pipeGallery; }
            set { pipeGallery = value; }
        }
        public String POSITION
        {
            get { return position; }
            set { position = value; }
        }
        public String ROAD
        {
            get { return road; }
            set { road = value; }
        }
        public int ISOPEN
        {
            get { return isOpen; }
            set { isOpen = value; }
        }
        public int MLUSERID
        {
            get { return mlUserID; }
            set { mlUserID = value; }
        }
    }
}
