/*
 * Records a route as a doubly linked chain of SprintNode objects and keeps running totals as each
 * node is appended. AddPoint links the node, adds its raw distance, accumulates ignored time,
 * updates altitude totals and asks the metabolic cost service for the node's watts. SetNodeWatts
 * does nothing until InitMetabolicCalc has created that service, so per-node watts are only filled
 * in when InitMetabolicCalc runs first. TimeElapsed, Distance and AverageSpeed read the stored
 * totals, while Checksum, TimePaused and the speed search walk the chain through GetEnumerator.
 * Setting State clears a flag that AddPoint sets, and ApproximateTimeElapsed uses that flag to
 * decide whether to extrapolate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using Marathon.Shared.Services.MetabolicCostServices;

namespace Marathon.Shared.Model
{
    [Serializable()]
    public class Sprint : IEnumerator<SprintNode>, IEnumerable<SprintNode>
    {
        SprintNode _firstNode;
        SprintNode _lastNode;
        /// <summary>
        /// Cursor used only by this class's own IEnumerator members (MoveNext, Reset, Current);
        /// GetEnumerator keeps its own position instead.
        /// </summary>
        SprintNode _currentEnumNode;
        readonly UTF8Encoding _enc;
        readonly MD5CryptoServiceProvider _provider;
        SprintState _state;
        /// <summary>
        /// Sum of every added node's RawDistance; Distance scales it by CalibrationModifier.
        /// </summary>
        double _distance = 0;
        private double _altitudeGained = 0;
        private double _altitudeLost = 0;
        /// <summary>
        /// Starts at 0, so Distance reads 0 until a modifier is assigned.
        /// </summary>
        private double _calibrationModifier = 0;
        private DateTime _timelastNodeAdded;
        /// <summary>
        /// Total length of the gaps that end at an ignored node; TimeElapsed subtracts it.
        /// </summary>
        private TimeSpan _timeIgnored = new TimeSpan();
        /// <summary>
        /// Set by AddPoint and cleared by the State setter.
        /// </summary>
        private bool _recievedCoordinateSinceStateChange = false;

        MetabolicCostService _metabolicCostService;

        //Public properties
        public Guid Id { get; set; }
        public int NumberOfNodes { get; set; }
        public bool Saved { get; set; }
        public int TravelMethod { get; set; }
        public double Weight { get; set; }
        public double WattsConsumed { get; set; }
        public double LastValidAltitude { get; set; }

        public string Checksum
        {
            get
            {
                // With no nodes, no hash is computed and the hex string is empty.
                byte[] checksum = new byte[0];

                foreach (SprintNode point in this)
                {
                    // Each step hashes the node's UTF-8 text followed by the previous digest, so
                    // the result depends on every node and on their order.
                    checksum = AddPointToChecksum(point, checksum);
                }
                return ByteToHex(checksum);
            }
        }

        public TimeSpan TimeElapsed
        {
            get
            {
                    if (_firstNode == null || _lastNode == null)
                    {
                        return new TimeSpan(0);
                    }
                    // Example: first node at 10:00:00, last at 10:10:00 and 2 minutes ignored
                    // gives 8 minutes.
                    return _lastNode.Time - _firstNode.Time - _timeIgnored;
            }
        }

        public TimeSpan ApproximateTimeElapsed
        {
            get
            {
                // Extrapolates only while started and after at least one node has arrived since
                // the last state change.
                if (State == SprintState.Started && _timelastNodeAdded != DateTime.MinValue && this._recievedCoordinateSinceStateChange)
                {
                    // Example: TimeElapsed of 60 s with the last node added 5 s ago gives about 65
                    // s.
                    return new TimeSpan(DateTime.Now.Ticks - _timelastNodeAdded.Ticks + TimeElapsed.Ticks);
                }
                return this.TimeElapsed;
            }
        }

        public double Distance
        {
            get
            {
                return _distance * CalibrationModifier;
            }
        }

        public double RawDistance
        {
            get
            {
                return _distance;
            }
        }

        public double AverageSpeed
        {
            get
            {
                var speed = (Distance/TimeElapsed.TotalSeconds);
                // No nodes or zero elapsed time means dividing by zero; the resulting infinity or
                // NaN is reported as 0.
                if (double.IsInfinity(speed) || double.IsNaN(speed)) return 0;
                return speed;
            }
        }


        public double CurrentSpeed
        {
            get
            {
                if (Last != null)
                    return Last.AverageSpeed;
                return 0;
            }
        }

        public double AverageDistanceBetweenNodes
        {
            get
            {
                // With no nodes this divides by zero and yields NaN or infinity, not 0.
                return Distance / NumberOfNodes;
            }
        }

        public double AltitudeGained
        {
            get
            {
                return _altitudeGained;
            }
        }

        public double AltitudeLost
        {
            get
            {
                return _altitudeLost;
            }
        }

        public SprintNode First
        {
            get
            {
                return _firstNode;
            }
        }

        public SprintNode Last
        {
            get
            {
                return _lastNode;
            }
        }

        public SprintState State
        {
            get
            {
                return _state;
            }
            set
            {
                // Clearing the flag stops ApproximateTimeElapsed from extrapolating until the next
                // AddPoint.
                _recievedCoordinateSinceStateChange = false;
                _state = value;
            }
        }

        //Constructor
        public Sprint()
        {
            Id = Guid.NewGuid();
            _enc = new UTF8Encoding();
            _provider = new MD5CryptoServiceProvider();
            // NaN means no valid altitude has been seen yet; UpdateAltitude depends on this.
            LastValidAltitude = double.NaN;
        }

        public void InitMetabolicCalc()
        {
            // Recreated on every call, so a changed Weight takes effect here.
            _metabolicCostService = new MetabolicCostService(Weight / 1000, 0, 1);
            // Recomputes WattsConsumed from zero over the existing nodes; at or below this weight
            // the total is left as it was.
            if (Weight > 0.1)
            {
                WattsConsumed = 0;
                foreach (var sprintNode in this)
                {
                    SetNodeWatts(sprintNode);
                    WattsConsumed += sprintNode.WattsConsumed;
                }
            }
        }

        public void SetNodeWatts(SprintNode node)
        {
            if (_metabolicCostService != null && Weight > 0.1)
            {
                node.WattsConsumed = _metabolicCostService.CalculateWatts(node);
            }
        }

        //Public methods
        public void AddPoint(SprintNode node)
        {
            
            node.Parent = this;
            NumberOfNodes += 1;

            _timelastNodeAdded = DateTime.Now;
            // The first node becomes both ends of the chain.
            if (_firstNode == null)
            {
                _firstNode = node;
                _lastNode = node;
            }
            else
            {
                _lastNode.Next = node;
                node.Previous = _lastNode;
                _lastNode = node;
            }

            _distance += node.RawDistance;
            // An ignored node excludes the gap since the previous node from elapsed time.
            if (node.Ignore && node.Previous != null)
            {
                _timeIgnored += node.Time - node.Previous.Time;
            }

            // Runs after the ignored gap is counted, so the node's TotalTime already excludes it.
            node.TotalTime = this.TimeElapsed;
            UpdateAltitude(node);
            SetNodeWatts(node);
            WattsConsumed += node.WattsConsumed;
            this._recievedCoordinateSinceStateChange = true;
        }

        public static Sprint GetPartialSprint(SprintNode firstNode, SprintNode lastNode)
        {
            var sprint = new Sprint();
            // Settings and Id come from firstNode's parent sprint, so the copy shares the
            // original's Id.
            var originalSprint = firstNode.Parent;
            sprint.CalibrationModifier = originalSprint.CalibrationModifier;
            sprint.Weight = originalSprint.Weight;
            // Runs before any node is added, so each AddPoint below fills in the copy's watts.
            sprint.InitMetabolicCalc();
            sprint.Saved = originalSprint.Saved;
            sprint.Id = originalSprint.Id;
            sprint.TravelMethod = originalSprint.TravelMethod;
            var node = firstNode;
            // Copies nodes from firstNode up to lastNode inclusive; if the end of the chain comes
            // first, copying stops there.
            do
            {
                sprint.AddPoint(new SprintNode(node));
                node = node.Next;
            } while (node != null && node != lastNode);
            if(node != null)
                sprint.AddPoint(new SprintNode(node));
            return sprint;
        }

        private void UpdateAltitude(SprintNode node)
        {
            var altChange = node.AltitudeChange;
            // Negative changes are summed unchanged, so AltitudeLost is zero or negative.
            if (altChange >= 0)
            {
                _altitudeGained += altChange;
            }
            else
            {
                _altitudeLost += altChange;
            }
            // True while no valid altitude has been recorded yet.
            bool firstValidFound = double.IsNaN(LastValidAltitude);
            if (node.AltitudeValid)
            {
                LastValidAltitude = node.Coordinates.Altitude;
                if(firstValidFound)
                {
                    // On the first valid altitude, every earlier node gets FixInvalidAltitude
                    // called.
                    UpdateInvalidAltitudeOnAllPreviousNodes(node);
                }
            }
            node.FixInvalidAltitude();
        }

        private void UpdateInvalidAltitudeOnAllPreviousNodes(SprintNode node)
        {
            var prevNode = node.Previous;
            while (prevNode != null)
            {
                prevNode.FixInvalidAltitude();
                prevNode = prevNode.Previous;
            }
        }

        private byte[] AddPointToChecksum(SprintNode node, byte[] checksum)
        {
            // The node's ToString output is what the checksum covers.
            byte[] value = _enc.GetBytes(node.ToString());
            byte[] newChecksumBinary = new byte[value.Length + checksum.Length];
            value.CopyTo(newChecksumBinary, 0);
            checksum.CopyTo(newChecksumBinary, value.Length);
            return _provider.ComputeHash(newChecksumBinary);
        }

        private string ByteToHex(byte[] byteArray)
        {
            StringBuilder sb = new StringBuilder();

            // Writes each byte as two hex digits, high nibble first: 0x3F gives "3" then "F",
            // lowered to "3f", so a 16-byte MD5 digest becomes 32 characters.
            foreach (byte b in byteArray)
            {
                //Hex = 4 bits
                sb.Append((String.Format("{0:X}", (b >> 4) & 15)));
                sb.Append((String.Format("{0:X}", b & 15)));

            }
            return sb.ToString().ToLower();
        }

        public void GetAverageSpeedsOver(int seconds, out SprintNode minNode, out double minSpeed, out SprintNode maxNode, out double maxSpeed)
        {
            // MaxValue as the starting minimum lets the first real speed replace it; maxSpeed
            // starts at 0, so maxNode stays null unless some speed is positive.
            minSpeed = double.MaxValue;
            maxSpeed = 0;
            minNode = null;
            maxNode = null;
            foreach (var sprintNode in this)
            {
                var curSpeed = sprintNode.AverageSpeedOver(seconds);
                // NaN speeds are skipped and never chosen as min or max.
                if(double.IsNaN(curSpeed))
                    continue;
                if (curSpeed < minSpeed)
                {
                    minSpeed = curSpeed;
                    minNode = sprintNode;
                }
                if (curSpeed > maxSpeed)
                {
                    maxSpeed = curSpeed;
                    maxNode = sprintNode;
                }
            }
            // No usable speed found, so 0 is reported instead of MaxValue.
            if (minSpeed == double.MaxValue)
                minSpeed = 0;
        }

        #region Implement IEnumerator
        public void Dispose()
        {
            _currentEnumNode = null;
        }

        /// <summary>
        /// The first call moves to the first node; at the end it returns false without clearing the
        /// cursor, so Reset is needed before walking again.
        /// </summary>
        public bool MoveNext()
        {
            if (_firstNode == null)
            {
                return false;
            }
            if (_currentEnumNode == null)
            {
                _currentEnumNode = _firstNode;
                return true;
            }
            if (_currentEnumNode.Next == null)
            {
                return false;
            }
            _currentEnumNode = _currentEnumNode.Next;
            return true;
        }

        public void Reset()
        {
            _currentEnumNode = null;
        }

        public SprintNode Current
        {
            get
            {
                return _currentEnumNode;
            }
        }

        object IEnumerator.Current
        {
            get
            {
                return Current;
            }
        }

        #endregion

        public double CalibrationModifier
        {
            get
            {
                return _calibrationModifier;
            }
            set
            {
                _calibrationModifier = value;
            }
        }

        public TimeSpan TimePaused
        {
            get
            {
                // Recomputes the same gaps that AddPoint accumulates in _timeIgnored, by walking
                // the chain.
                var totalTicks = 0L;
                foreach (var sprintNode in this)
                {
                    if (sprintNode.Ignore)
                    {
                        if (sprintNode.Previous != null)
                        {
                            totalTicks += (sprintNode.Time - sprintNode.Previous.Time).Ticks;
                        }
                    }
                }
                return new TimeSpan(totalTicks);
            }
        }

        #region Implement IEnumerable
        public IEnumerator<SprintNode> GetEnumerator()
        {
            // Each enumeration walks the nodes with its own cursor, so two can run at once.
            for (var node = _firstNode; node != null; node = node.Next)
                yield return node;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }


        #endregion
    }
}
