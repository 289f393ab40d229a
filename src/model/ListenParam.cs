/*
 * Holds network settings as four byte arrays and three port numbers. Each is behind a property
 * that stores and returns exactly what it is given.
 */
using System;

namespace CameraDb.model
{
    public class ListenParam
    {
        /// <summary>
        /// The setters keep the array reference itself rather than a copy, so changing the caller's
        /// array afterwards changes these values too. Array lengths are not checked.
        /// </summary>
        private Byte[] ipv4;
        private Byte[] gateWay;
        private Byte[] subMask;
        private Byte[] dns;
        private Byte[] hostIp;
        /// <summary>
        /// Ports are ushort, so they are limited to 0 to 65535.
        /// </summary>
        private ushort hostPort;
        private ushort httpPort;
        private ushort devPort;

        public Byte[] IPV4
        {
            get { return ipv4; }
            set { ipv4 = value; }
        }
        public Byte[] GATEWAY
        {
            get { return gateWay; }
            set { gateWay = value; }
        }
        public Byte[] SUBMASK
        {
            get { return subMask; }
            set { subMask = value; }
        }
        public Byte[] DNS
        {
            get { return dns; }
            set { dns = value; }
        }
        public Byte[] HOSTIP
        {
            get { return hostIp; }
            set { hostIp = value; }
        }
        public ushort HOSTPORT
        {
            get { return hostPort; }
            set { hostPort = value; }
        }
        public ushort HTTPPORT
        {
            get { return httpPort; }
            set { httpPort = value; }
        }
        public ushort DEVPORT
        {
            get { return devPort; }
            set { devPort = value; }
        }
    }
}
