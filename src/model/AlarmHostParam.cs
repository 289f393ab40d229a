/*
 * Bundles a Device, a ListenParam and a LoginParam by reference. Each starts null, and the setters
 * store the given object itself, so later changes to that object show through here.
 */
namespace CameraDb.model
{
    public class AlarmHostParam
    {
        private Device device;
        private ListenParam listenParam;
        private LoginParam loginParam;

        public Device DEVICE
        {
            get { return device; }
            set { device = value; }
        }
        public ListenParam LITENPARAM
        {
            get { return listenParam; }
            set { listenParam = value; }
        }
        public LoginParam LOGINPARAM
        {
            get { return loginParam; }
            set { loginParam = value; }
        }
    }
}
