/*
 * Turns raw fixes from a hardware or mocked GPS device into validated positions and, while
 * recording, into averaged positions delivered on the UI thread. Each LocationChanged fix runs
 * through IsValidData, DopAllowed and IsRealisticMovement in that order, updates the latest
 * positions, and raises a status event only when validity flips. While RecordData is true, valid
 * fixes are queued in _positionList under a lock. Once the queue reaches a DOP-dependent sample
 * size and enough seconds have passed, outliers are pruned, the queue is averaged into one
 * position and then cleared. Events go out through BeginInvoke on the form given to the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Marathon.Mobile.ManagedGpsApi;
using Marathon.Mobile.ManagedGpsApi.HardwareDevice;
using Marathon.Mobile.ManagedGpsApi.MockDevice;
using Marathon.Mobile.Presentation.UserInterface;
using Marathon.Mobile.Services.StateServices;
using Marathon.Shared.Model;
using Marathon.Shared.Services.LogServices;
using Marathon.Shared.Utilities;
using Marathon.Shared.Utilities.EarthStructures;

namespace Marathon.Mobile.Services.GpsServices
{
    /// <summary>
    /// Holds one IGpsDevice at a time and carries validation state from fix to fix, so one instance
    /// serves one continuous stream of fixes.
    /// </summary>
    public class GpsService : IDisposable
    {
        /// <summary>
        /// Valid fixes waiting to be averaged; both the location handler and the RecordData setter
        /// lock on this list.
        /// </summary>
        private readonly LinkedList<GpsPosition> _positionList;
        private readonly MainForm _threadContext;
        private IGpsDevice _gps;
        private GpsPosition _latestValidPosition;
        private GpsPosition _latestPosition;
        /// <summary>
        /// Kept in step with _positionList by hand on every add, remove and clear;
        /// GetAverageTimeForPositionList divides by it.
        /// </summary>
        private int _positionListCount;
        /// <summary>
        /// Null until the first fix arrives, so the first fix always raises a status event whatever
        /// its validity.
        /// </summary>
        private bool? _lastValidationStatus;
        /// <summary>
        /// Three-state marker used by IsValidData: MinValue before any complete fix, then the time
        /// of the first complete fix while fixes with that same time are skipped, then MaxValue
        /// once a different time has been seen.
        /// </summary>
        private DateTime _ignorePositionTime;
        /// <summary>
        /// Start of the current averaging window; reset when recording starts and after each
        /// averaged position.
        /// </summary>
        private DateTime _lastAvgPositionTime;
        private MockGpsWait _mockedWaitTime = MockGpsWait.Medium;
        /// <summary>
        /// Chosen from the first queue that gets averaged with any valid altitude, and never reset
        /// afterwards.
        /// </summary>
        private AltitudeSelection _altitudeSelection;
        /// <summary>
        /// Number of consecutive fixes rejected as unrealistic; IsRealisticMovement resets it
        /// whenever it accepts a fix.
        /// </summary>
        private int _realisticIgnoreCount;
        /// <summary>
        /// Lets only the first switch to valid report firstFix as true.
        /// </summary>
        private bool _gotFirstFix;
        private enum AltitudeSelection
        {
            None,
            Ellipsoid,
            SeaLevel
        }

        public GpsService(MainForm threadContext)
        {
            _threadContext = threadContext;
            _positionList = new LinkedList<GpsPosition>();
            // Starts on the hardware device; UseMockDevice can swap it later.
            SetGpsDevice(false, string.Empty);
        }

        public void Open()
        {
            _gps.Open();
            IdleService.Start();
        }

        public bool Opened
        {
            get { return _gps.Opened; }
        }

        public void Close()
        {
            _gps.Close();
            IdleService.Stop();
        }

        public GpsDeviceState GetDeviceState()
        {
            return _gps.GetDeviceState();
        }

        private void gps_LocationChanged(object sender, LocationChangedEventArgs args)
        {
            // Stored before validation, so GetPosition(false) returns this fix even when it is
            // rejected.
            _latestPosition = args.Position;
            // Determine validity of data.
            bool valid = IsValidData(args.Position);
            // Each check runs only if the earlier ones passed; this matters because IsValidData
            // consumes the first complete fix and IsRealisticMovement updates its rejection
            // counter.
            if (valid) valid &= DopAllowed(args.Position);
            if (valid) valid &= IsRealisticMovement(args.Position);
            if (valid) _latestValidPosition = args.Position;

            // Debug message - Writing coordinates for debug use (in test)
            WriteCoordinateDebugMessage(args.Position, valid);

            // fires a new event if the validation status has changed
            if (!_lastValidationStatus.HasValue || (valid != _lastValidationStatus))
            {
                _lastValidationStatus = valid;

                // True only on the first transition to valid during this service's lifetime.
                bool firstFix = false;
                if (valid && !_gotFirstFix)
                {
                    firstFix = true;
                    _gotFirstFix = true;
                }

                GpsValidStatusChange(valid, firstFix);
            }

            // Invalid fixes never reach the averaging queue.
            if (!valid) return;

            // add to average queue if data is being recorded.
            if (RecordData)
            {
                // Built inside the lock but raised after it, so the event is posted without
                // holding the queue lock.
                GpsAveragePosition newPosition = null;
                lock (_positionList)
                {
                    _positionList.AddLast(args.Position);
                    _positionListCount++;

                    // Sample size follows the queue's DOP; for example, an average DOP of 3.4
                    // gives 3.4 + 0.5 = 3.9, converted to 4, so four fixes are needed.
                    double averageDop = GetDop(_positionList);
                    int sampleSize = GetSampleSize(averageDop);
                    // Pruning happens only once the queue is full, and it can drop the count back
                    // below sampleSize, which postpones the average to a later fix.
                    if (_positionListCount >=  sampleSize)
                    {
                        // remove all the high DOP values.
                        RemoveRemarkableHighDopValues(averageDop);
                    }

                    TimeSpan timeSpan = DateTime.Now - _lastAvgPositionTime;

                    if (_positionListCount >= sampleSize)
                    {
                        // The sample size doubles as the minimum window in seconds, so DOP 3.4
                        // needs four fixes and at least four seconds; a mocked device skips the
                        // time condition so replayed data averages as soon as enough fixes arrive.
                        if (timeSpan.TotalSeconds >= sampleSize || _gps is MockedGps)
                        {
                            if (_altitudeSelection == AltitudeSelection.None)
                            {
                                SelectAltitudeType(_positionList);
                            }

                            float altitude;
                            bool altitudeValid = GetAltitudeFromPositionList(out altitude);

                            // Recomputed after pruning, so it reflects only the fixes that remain.
                            float averagePositionListDop = GetDop(_positionList);
                            long averagePositionListTime = GetAverageTimeForPositionList();

                            newPosition = new GpsAveragePosition
                            {
                                AltitudeValid = altitudeValid,
                                Altitude = altitude,
                                Latitude = _positionList.Average(x => x.Latitude),
                                Longitude = _positionList.Average(x => x.Longitude),
                                DOP = averagePositionListDop,
                                Time = new DateTime(averagePositionListTime)
                            };

                            // Reset the queue
                            _positionList.Clear();
                            // Count and window restart together with the cleared queue.
                            _positionListCount = 0;
                            _lastAvgPositionTime = DateTime.Now;
                        }
                    }
                }

                if (newPosition != null)
                {
                    // Called outside the lock; it only posts the event to the UI thread.
                    gps_UpdateAverageLocation(newPosition);
                }
            }
        }

        /// <summary>
        /// Leaves altitude at 0 and returns false while no altitude kind is chosen; otherwise
        /// averages the chosen altitude over every queued fix and reports it valid only if all of
        /// them have that altitude flagged valid.
        /// </summary>
        private bool GetAltitudeFromPositionList(out float altitude)
        {
            altitude = 0;
            bool altitudeValid = false;
            if (_altitudeSelection == AltitudeSelection.Ellipsoid)
            {
                altitudeValid = _positionList.All(x => x.EllipsoidAltitudeValid);
                altitude = _positionList.Average(x => x.EllipsoidAltitude);
            }
            else if (_altitudeSelection == AltitudeSelection.SeaLevel)
            {
                altitudeValid = _positionList.All(x => x.SeaLevelAltitudeValid);
                altitude = _positionList.Average(x => x.SeaLevelAltitude);
            }
            return altitudeValid;
        }

        /// <summary>
        /// Sums each fix's ticks as an offset from 1970-01-01, which keeps the running sum smaller
        /// than raw ticks, then divides and adds the base back; for example, fixes at 10:00:00 and
        /// 10:00:02 average to 10:00:01.
        /// </summary>
        private  long GetAverageTimeForPositionList()
        {
            long zeroTimeTicks = new DateTime(1970, 1, 1).Ticks;

            // Get average time
            long positionListSumTimeTicks = 0;
            foreach (GpsPosition pos in _positionList)
            {
                positionListSumTimeTicks += (pos.Time.Ticks - zeroTimeTicks);
            }
            // Integer division drops any sub-tick remainder; callers reach here only when the
            // count is at least the sample size, which is at least 1.
            positionListSumTimeTicks /= _positionListCount;
            positionListSumTimeTicks += zeroTimeTicks;
            return positionListSumTimeTicks;
        }

        /// <summary>
        /// Drops fixes whose DOP is more than twice the queue average; with an average of 2.0, a
        /// fix at 4.5 is removed and one at 3.9 is kept. Removals are collected first because
        /// changing a LinkedList while enumerating it throws.
        /// </summary>
        private void RemoveRemarkableHighDopValues(double averageDop)
        {
            // remove all the high DOP values.
            LinkedList<GpsPosition> removeList = new LinkedList<GpsPosition>();
            foreach (GpsPosition pos in _positionList)
            {
                if (GetDop(pos) > (averageDop * 2))
                    removeList.AddLast(pos);
            }
            foreach (GpsPosition pos in removeList)
            {
                _positionList.Remove(pos);
                _positionListCount--;
            }
        }

        /// <summary>
        /// Compares against the last accepted fix only, so the first fix always passes. A jump over
        /// 2500 m, or a sea-level altitude change over 1000 m when both altitudes are valid, is
        /// unrealistic. The third consecutive unrealistic fix is accepted anyway, so a bad
        /// reference position cannot block every later fix.
        /// </summary>
        public bool IsRealisticMovement(GpsPosition position)
        {
            if (_latestValidPosition == null) return true;

            var oldCoordinate = new EarthCoordinate(_latestValidPosition.Latitude, _latestValidPosition.Longitude, 0);
            var newCoordinate = new EarthCoordinate(position.Latitude, position.Longitude, 0);
            bool realistic = true;

            // Both coordinates use altitude 0, so this is a horizontal distance only.
            double distanceInMeters = EarthCalculationUtility.DistanceInMeters(oldCoordinate, newCoordinate, LatitudeUnitType.Degree);
            if (distanceInMeters > 2500)
            {
                realistic = false;
            }

            if (_latestValidPosition.SeaLevelAltitudeValid && position.SeaLevelAltitudeValid)
            {
                double heightDifference = Math.Abs(_latestValidPosition.SeaLevelAltitude - position.SeaLevelAltitude);
                if (heightDifference > 1000)
                {
                    realistic = false;
                }
            }

            if (!realistic)
            {
                LogService.Get().WriteLine(DeviceLogLevel.Normal, string.Format("Unrealistic movement detected. {0} to {1}", oldCoordinate, newCoordinate));
                _realisticIgnoreCount++;
            }

            // Checked after the increment: rejections take the counter to 1 and then 2, and the
            // third pushes it to 3, so that fix is accepted and the counter resets.
            if (_realisticIgnoreCount >= 3)
            {
                LogService.Get().WriteLine(DeviceLogLevel.Normal, "Unrealistic count => 3, accepting coordinate anyway...");
                realistic = true;
            }

            if (realistic) _realisticIgnoreCount = 0;
            return realistic;
        }

        public bool DopAllowed(GpsPosition position)
        {
            // Strictly below 8; a fix without usable DOP gets 100 from GetDop and is therefore
            // always rejected.
            return GetDop(position) < 8;
        }

        /// <summary>
        /// True exactly when GetDop(position) can return a real value instead of its fallback of
        /// 100.
        /// </summary>
        public static bool ValidDop(GpsPosition position)
        {
            if (position.PositionDilutionOfPrecisionValid) return true;
            if (position.VerticalDilutionOfPrecisionValid && position.HorizontalDilutionOfPrecisionValid) return true;
            return false;
        }

        /// <summary>
        /// Averages PDOP when every fix has a valid PDOP; otherwise averages sqrt(HDOP² + VDOP²)
        /// over all fixes without checking those flags (HDOP 3 and VDOP 4 give 5). LINQ Average
        /// throws on an empty sequence, so callers must pass a non-empty queue.
        /// </summary>
        private float GetDop(IEnumerable<GpsPosition> positions)
        {
            if (positions.All(x => x.PositionDilutionOfPrecisionValid))
            {
                return positions.Average(x => x.PositionDilutionOfPrecision);
            }
            return (float) positions.Average(x => Math.Sqrt(Math.Pow(x.HorizontalDilutionOfPrecision, 2) + Math.Pow(x.VerticalDilutionOfPrecision, 2)));
        }

        /// <summary>
        /// Prefers PDOP, then combines HDOP and VDOP as above, and falls back to 100 so fixes
        /// without DOP rank worst and fail DopAllowed.
        /// </summary>
        public static float GetDop(GpsPosition position)
        {
            if (position.PositionDilutionOfPrecisionValid) return position.PositionDilutionOfPrecision;
            if (position.HorizontalDilutionOfPrecisionValid && position.VerticalDilutionOfPrecisionValid)
            {
                return (float)Math.Sqrt(Math.Pow(position.HorizontalDilutionOfPrecision, 2) + Math.Pow(position.VerticalDilutionOfPrecision, 2));
            }
            return 100f;
        }

        /// <summary>
        /// The first fix with any valid altitude decides, and sea level wins over ellipsoid within
        /// that fix; if no fix has one, the selection stays None and is retried at the next
        /// average.
        /// </summary>
        private void SelectAltitudeType(IEnumerable<GpsPosition> positionList)
        {
            foreach (GpsPosition gpsPosition in positionList)
            {
                if (gpsPosition.SeaLevelAltitudeValid)
                {
                    _altitudeSelection = AltitudeSelection.SeaLevel;
                    return;
                }

                if (gpsPosition.EllipsoidAltitudeValid)
                {
                    _altitudeSelection = AltitudeSelection.Ellipsoid;
                    return;
                }
            }
        }

        /// <summary>
        /// Clamps to 1 through 10; between those limits adding 0.5 before Convert.ToInt32 turns 2.2
        /// into 3 and 9.7 into 10.
        /// </summary>
        private static int GetSampleSize(double averageDop)
        {
            if (averageDop < 1) return 1;
            if (averageDop > 10) return 10;
            return Convert.ToInt32(averageDop+0.5);
        }

        /// <summary>
        /// Needs time, latitude and longitude to be valid. The first complete fix is rejected and
        /// its time remembered, later fixes with that same time are rejected too, and the first fix
        /// with a different time switches the marker to MaxValue, after which every complete fix
        /// passes.
        /// </summary>
        public bool IsValidData(GpsPosition position)
        {
            if (position == null)
            {
                LogService.Get().WriteLine(DeviceLogLevel.Verbose, "[GpsService.IsValidData() == false] position == null");
                return false;
            }
            if (position.TimeValid && position.LongitudeValid && position.LatitudeValid)
            {
                DateTime time = position.Time;

                // Ignore first valid position
                if (_ignorePositionTime == DateTime.MinValue)
                {
                    _ignorePositionTime = time;
                    return false;
                }

                // Use all valid position.
                if (_ignorePositionTime == DateTime.MaxValue)
                    return true;

                // Ignore positions with the same time as the first valid position.
                if (_ignorePositionTime != time)
                {
                    _ignorePositionTime = DateTime.MaxValue;
                    return true;
                }
                
                LogService.Get().WriteLine(DeviceLogLevel.Verbose, "[GpsService.IsValidData() == false] - Same GPS Time as last coordinate.");
            }

            // Also reached by the same-time case, so that case writes two log lines.
            LogService.Get().WriteLine(DeviceLogLevel.Verbose, String.Concat("[GpsService.IsValidData() == false] - TimeValid:", position.TimeValid,
                " LongitudeValid:", position.LongitudeValid,
                " LatitudeValid:", position.LatitudeValid,
                " DOP:", position.PositionDilutionOfPrecision));

            return false;
        }

        private void GpsValidStatusChange(bool valid, bool firstFix)
        {
            LogService.Get().WriteLine(DeviceLogLevel.Normal, "GpsValidStatusChange( " + valid + ")");

            // The IsDisposed check and the ObjectDisposedException catch together cover a form
            // disposed before or during the post.
            if (!_threadContext.IsDisposed)
            {
                try
                {
                    if (GpsValidStatusChangeEvent != null)
                    {
                        // BeginInvoke returns immediately; handlers run later on the form's thread
                        // with this service as sender.
                        _threadContext.BeginInvoke(GpsValidStatusChangeEvent, this, new GpsValidStatusChange(valid, firstFix));
                    }
                }
                catch (ObjectDisposedException)
                {
                    // Message is too old, the service stopped listening...
                }
            }
        }

        private void gps_UpdateAverageLocation(GpsAveragePosition pos)
        {
            // Marshal data to UI thread to keep stable.
            if (!_threadContext.IsDisposed)
            {
                try
                {
                    if (GpsLocationEvent != null)
                    {
                        // Posts asynchronously like the status event, so the GPS callback thread
                        // never waits on the UI.
                        _threadContext.BeginInvoke(GpsLocationEvent, this, new AverageLocationEventArgs(pos));
                    }
                }
                catch (ObjectDisposedException)
                {
                    // Message is too old, the service stopped listening...
                }
            }
        }

        private void gps_DeviceStateChanged(object sender, DeviceStateChangedEventArgs args)
        {
            if (!_threadContext.IsDisposed)
            {
                try
                {
                    if (GpsDeviceEvent != null)
                    {
                        // Forwards the device's own sender and arguments rather than this service.
                        _threadContext.BeginInvoke(GpsDeviceEvent, sender, args);
                    }
                }
                catch (ObjectDisposedException)
                {
                    // Message is too old, the service stopped listening...
                }
            }
        }

        public event EventHandler<AverageLocationEventArgs> GpsLocationEvent;
        public event EventHandler<DeviceStateChangedEventArgs> GpsDeviceEvent;
        public event EventHandler<GpsValidStatusChange> GpsValidStatusChangeEvent;

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Runs from both Dispose and the finalizer: closes the device if it is open and stops
        /// IdleService.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (_gps != null && _gps.Opened)
            {
                _gps.Close();
            }
            IdleService.Stop();
        }

        ~GpsService()
        {
            Dispose(false);
        }

        private void WriteCoordinateDebugMessage(GpsPosition pos, bool isValidData)
        {

            // Logs only the fields whose valid flag is set, formatted with the invariant culture
            // so numbers and times read the same on every device locale.
            StringBuilder debugMsg = new StringBuilder();
            if (pos == null)
            {
                debugMsg.Append("[Error] WriteCoordinateDebugMessage() pos == null");
            }
            else
            {
                debugMsg.Append("[Coordinate] RecordData=" + RecordData.ToString(CultureInfo.InvariantCulture) +";");
                debugMsg.Append(" IsValidData=" + isValidData.ToString(CultureInfo.InvariantCulture) +";");
                if (pos.EllipsoidAltitudeValid)
                {
                    debugMsg.Append(" EllipsoidAltitude=" + pos.EllipsoidAltitude.ToString(CultureInfo.InvariantCulture) +";");
                }
                if (pos.HeadingValid)
                {
                    debugMsg.Append(" Heading=" + pos.Heading.ToString(CultureInfo.InvariantCulture) +";");
                }
                if (pos.HorizontalDilutionOfPrecisionValid)
                {
                    debugMsg.Append(" HorizontalDilutionOfPrecision=" + pos.HorizontalDilutionOfPrecision.ToString(CultureInfo.InvariantCulture) +";");
                }
                if (pos.LatitudeValid)
                {
                    debugMsg.Append(" Latitude=" + pos.Latitude.ToString(CultureInfo.InvariantCulture) +";");
                }
                if (pos.LongitudeValid)
                {
                    debugMsg.Append(" Longitude=" + pos.Longitude.ToString(CultureInfo.InvariantCulture) +";");
                }
                if (pos.PositionDilutionOfPrecisionValid)
                {
                    debugMsg.Append(" PositionDilutionOfPrecision=" + pos.PositionDilutionOfPrecision.ToString(CultureInfo.InvariantCulture) +";");
                }
                if (pos.SatelliteCountValid)
                {
                    debugMsg.Append(" SatelliteCount=" + pos.SatelliteCount.ToString(CultureInfo.InvariantCulture) +";");
                }
                if (pos.SatellitesInViewCountValid)
                {
                    debugMsg.Append(" SatellitesInViewCount=" + pos.SatellitesInViewCount.ToString(CultureInfo.InvariantCulture) +";");
                }
                if (pos.SeaLevelAltitudeValid)
                {
                    debugMsg.Append(" SeaLevelAltitude=" + pos.SeaLevelAltitude.ToString(CultureInfo.InvariantCulture) +";");
                }
                if (pos.SpeedValid)
                {
                    debugMsg.Append(" Speed=" + pos.Speed.ToString(CultureInfo.InvariantCulture) +";");
                }
                if (pos.TimeValid)
                {
                    debugMsg.Append(" Time=" + pos.Time.ToString(CultureInfo.InvariantCulture) + ";");
                }
                if (pos.VerticalDilutionOfPrecisionValid)
                {
                    debugMsg.Append(" VerticalDilutionOfPrecision=" + pos.VerticalDilutionOfPrecision.ToString(CultureInfo.InvariantCulture) +";");
                }
            }
            LogService.Get().WriteLine(DeviceLogLevel.Verbose, debugMsg.ToString());
        }
        
        /// <summary>
        /// Returns null until a matching fix has arrived.
        /// </summary>
        public GpsPosition GetPosition(bool onlyValidPositions)
        {
            if (onlyValidPositions)
                return _latestValidPosition;
            else
                return _latestPosition;
        }
        private bool _recordData;
        public bool RecordData
        {
            get { return _recordData; }
            set
            {
                // Switching on clears the queue and restarts the window under the same lock the
                // handler uses, so no average mixes fixes from before the switch; switching off
                // leaves the queue untouched, and the handler simply stops adding to it.
                if (value)
                {
                    lock (_positionList)
                    {
                        _positionListCount = 0;
                        _positionList.Clear();
                        _lastAvgPositionTime = DateTime.Now;
                    }
                }
                _recordData = value;
            }
        }

        /// <summary>
        /// Records whether the current device was open, closes it, builds the new one through
        /// GpsFactory, subscribes both handlers, and reopens only if the old device had been open.
        /// </summary>
        private void SetGpsDevice(bool mocked, string mockedDataPath)
        {
            bool openAfterDone = false;
            if(_gps != null)
            {
                openAfterDone = _gps.Opened;
                _gps.Close();
            }
            if(mocked)
            {
                _gps = GpsFactory.GetMocked(mockedDataPath, _mockedWaitTime);
            }
            else
            {
                _gps = GpsFactory.GetReal();
            }

            _gps.DeviceStateChanged += gps_DeviceStateChanged;
            _gps.LocationChanged += gps_LocationChanged;
            if(openAfterDone)
            {
                _gps.Open();
            }
        }

        public void UseMockDevice(string mockedDataPath)
        {
            SetGpsDevice(true, mockedDataPath);
        }

        public void UseHardwareDevice()
        {
            SetGpsDevice(false, string.Empty);
        }

        /// <summary>
        /// Saved so mocked devices created later by SetGpsDevice use it, and also applied to the
        /// current device.
        /// </summary>
        public void SetMockWaitTime(MockGpsWait wait)
        {
            _mockedWaitTime = wait;
            GpsFactory.SetMockWaitTime(_gps, wait);
        }
    }
}
