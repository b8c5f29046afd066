/*
 * Polls the G-sensor on a background thread and raises AnnouncementTrigger when a shake gesture is
 * detected. Start creates the sensor and the thread only when shake announcements are on. Stop
 * aborts the thread and disposes the sensor, and Start calls Stop first, so calling Start again
 * restarts cleanly. The event is raised on the worker thread, not the caller's.
 */
namespace Marathon.Mobile.Services.SensorServices
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using Marathon.Mobile.Model;
    using Marathon.Mobile.Services.StateServices;
    using Marathon.Shared.Services.LogServices;
    using Sensors;

    public class SensorService : IDisposable
    {
        private IGSensor _mySensor;
        private Thread _workerThread;

        public event EventHandler<EventArgs> AnnouncementTrigger;

        public SensorService() { }

        public void Start()
        {
            // Stops the running worker first, so only one thread polls the sensor.
            if (_workerThread != null)
                Stop();

            if (AnySensorIsActive())
            {
                _mySensor = GSensorFactory.CreateGSensor(global::Marathon.Mobile.Services.StateServices.IdleService.GSensorDeviceIdentifier);

                // A null sensor from the factory means no thread is started and the service stays
                // idle.
                if (_mySensor != null)
                {
                    _workerThread = new Thread(Worker);
                    _workerThread.IsBackground = true;
                    _workerThread.Start();
                }
            }
        }

        public static bool AnySensorIsActive()
        {
            return Global.Settings.Sensors.AnnounceOnShake;
        }

        public void Stop()
        {
            if (_workerThread != null)
            {
                _workerThread.Abort();
                // Waits at most 250 ms; the sensor is disposed after that whether or not the
                // thread has ended.
                _workerThread.Join(250);
                _workerThread = null;
            }

            if (_mySensor != null)
            {
                _mySensor.Dispose();
                _mySensor = null;
            }
        }

        private void Worker()
        {
            var sensorGuestures = new List<IGSensorGuesture>();
            var settings = Global.Settings.Sensors;
            if (settings.AnnounceOnShake)
                sensorGuestures.Add(new Shake(settings.NrOfShakes, settings.Axis, settings.Force, new TimeSpan(0, 0, 3)));

            if (sensorGuestures.Count == 0)
                return;

            while (true)
            {
                // Reads the sensor about ten times a second and passes each reading to every
                // detector.
                Thread.Sleep(100); // Min delay
                var value = _mySensor.GetGVector();

                foreach (var gestureDetector in sensorGuestures)
                {
                    if (gestureDetector.AddCoordinate(value))
                    {
                        // A handler's exception is logged, so it doesn't end the polling loop.
                        try
                        {
                            if (AnnouncementTrigger != null)
                                AnnouncementTrigger(this, EventArgs.Empty);
                        }
                        catch (Exception ex)
                        {
                            LogService.Get().WriteLine(DeviceLogLevel.Error, string.Format("Exception in sensor service worker thread: {0}", ex));
                        }
                    }
                }
            }
        }

        public void Dispose()
        {
            // Disposing does the same as Stop.
            Stop();
        }
    }
}
