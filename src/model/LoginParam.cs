/*
 * Holds a port, a user name and a password as given, behind pass-through properties. Its DEVPORT
 * is separate from ListenParam's, and nothing keeps the two equal.
 */
using System;

namespace CameraDb.model
{
    public class LoginParam
    {
        private ushort devPort;
        private String userName;
        private String passWord;

        public ushort DEVPORT
        {
            get { return devPort; }
            set { devPort = value; }
        }
        public String USERNAME
        {
            get { return userName; }
            set { userName = value; }
        }
        public String PASSWORD
        {
            get { return passWord; }
            set { passWord = value; }
        }
    }
}
