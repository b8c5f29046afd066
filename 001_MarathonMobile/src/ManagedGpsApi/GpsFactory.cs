using Marathon.Mobile.ManagedGpsApi.HardwareDevice;
using Marathon.Mobile.ManagedGpsApi.MockDevice;

namespace Marathon.Mobile.ManagedGpsApi
{
    public static class GpsFactory
    {
        public static IGpsDevice GetReal()
        {
            return new Gps();
        }

        public static IGpsDevice GetMocked(string mockedDataPath, MockGpsWait wait)
        {
            return new MockedGps(mockedDataPath, wait);
        }

        /// <summary>
        /// Only a mocked device has a wait time; the receiver is left alone.
        /// </summary>
        public static void SetMockWaitTime(IGpsDevice device, MockGpsWait wait)
        {
            var mocked = device as MockedGps;
            if (mocked != null)
                mocked.Wait = wait;
        }
    }
}
