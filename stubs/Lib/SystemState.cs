// Stand-in for the Windows Mobile SDK assembly Microsoft.WindowsMobile.Status: the phone's
// state notifications. Here no call ever starts, so Changed is never raised.
namespace Microsoft.WindowsMobile.Status
{
    public enum SystemProperty
    {
        HomeGsmNetworkStatus,
    }

    public delegate void ChangeEventHandler(object sender, ChangeEventArgs args);

    public class ChangeEventArgs : System.EventArgs
    {
        public ChangeEventArgs(object newValue)
        {
            NewValue = newValue;
        }

        public object NewValue { get; private set; }
    }

    public class SystemState
    {
        public SystemState(SystemProperty property)
        {
            Property = property;
        }

        public SystemProperty Property { get; private set; }

        public event ChangeEventHandler Changed;
    }
}
