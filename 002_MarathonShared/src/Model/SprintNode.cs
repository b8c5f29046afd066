/*
 * Represents one GPS fix in a sprint as a node in a doubly linked list. Each per-segment value
 * (distance, speed, elapsed time, altitude change, heading) is computed from this node and its
 * Previous node. The first node in the list, and any node marked Ignore, yields zero, or NaN for
 * heading. The parent Sprint supplies a calibration factor for distance and a last valid altitude.
 * That altitude stands in when a fix's altitude is flagged invalid, so those fallback paths need
 * Parent to be set.
 */
using System;
using Marathon.Shared.Utilities.EarthStructures;
using Marathon.Shared.Utilities;
using System.Globalization;

namespace Marathon.Shared.Model
{
	[Serializable]
	public class SprintNode
	{

		#region Accessors

		private bool _altitudeValid;
		public bool AltitudeValid
		{
			get { return _altitudeValid; }
			set { _altitudeValid = value; }
		}

		/// <summary>
		/// Only overwrites the altitude value and leaves AltitudeValid false, so RawDistance and
		/// AltitudeChange still take their invalid-altitude branches. A NaN parent altitude leaves
		/// the coordinate unchanged.
		/// </summary>
		internal void FixInvalidAltitude()
		{
			if (!AltitudeValid)
			{
				if (!double.IsNaN(Parent.LastValidAltitude))
				{
					Coordinates.Altitude = Parent.LastValidAltitude;
				}
			}
		}

		public override string ToString()
		{
			// The two parts are joined with no separator between them.
			return this.Coordinates.ToString(CultureInfo.InvariantCulture) + this.Time.Ticks.ToString(CultureInfo.InvariantCulture);
		}


		/// <summary>
		/// Relinks the neighbours to each other. This node keeps its own Next, Previous and Parent
		/// references.
		/// </summary>
		public void RemoveNode()
		{
			if (this.Next != null)
				this.Next.Previous = this.Previous;
			if (this.Previous != null)
				this.Previous.Next = this.Next;
		}

		private TimeSpan _totalTime;
		public TimeSpan TotalTime
		{
			get { return _totalTime; }
			set { _totalTime = value; }
		}

		private EarthCoordinate _coordinates;
		/// <summary>
		/// A coordinate containing everything known about a point's position in the world.
		/// </summary>
		public EarthCoordinate Coordinates
		{
			get { return _coordinates; }
			set { _coordinates = value; }
		}
		private DateTime _time;
		/// <summary>
		/// The time that this position was reported.
		/// </summary>
		public DateTime Time
		{
			get { return _time; }
			set { _time = value; }
		}
		private SprintNode _next;
		/// <summary>
		/// The next node in a sprint (the node that occurs after this node).
		/// </summary>
		public SprintNode Next
		{
			get { return _next; }
			set { _next = value; }
		}
		private SprintNode _previous;
		/// <summary>
		/// The previous node in a sprint (the node that occured before this node).
		/// </summary>
		public SprintNode Previous
		{
			get { return _previous; }
			set { _previous = value; }
		}
		private float _dop;
		public float DOP
		{
			get { return _dop; }
			set { _dop = value; }
		}
		/// <summary>
		/// Distance treats a null Parent as a calibration of 1. The altitude fallbacks in
		/// RawDistance, AltitudeChange and FixInvalidAltitude dereference Parent.
		/// </summary>
		private Sprint _parent;
		public Sprint Parent
		{
			get { return _parent; }
			set { _parent = value; }
		}
		/// <summary>
		/// An ignored node adds no distance or time to any sum. MoveBack and MoveForward with
		/// stopOnPause halt before stepping onto it.
		/// </summary>
		private bool _ignore;
		public bool Ignore
		{
			get { return _ignore; }
			set { _ignore = value; }
		}

		private double _wattsConsumed;
		/// <summary>
		/// How many watts it took to reach this node. This is an estimation.
		/// </summary>
		public double WattsConsumed
		{
			get { return _wattsConsumed; }
			set { _wattsConsumed = value; }
		}
		#endregion

		#region Utility Methods

		/// <summary>
		/// Each step adds the Distance of the node stepped onto. The result is the first node at or
		/// past the requested distance, or null if the track ends first. A distance of zero or less
		/// returns this node.
		/// </summary>
		public SprintNode MoveForwardByDistance(double distance)
		{
			double distanceMoved = 0;
			SprintNode currentNode = this;
			// Example: with next distances 3, 4, 5 and a request of 6, the total is 3, then 7, so
			// it returns the node two steps ahead.
			while (distanceMoved < distance)
			{
				if (currentNode.Next == null)
					return null;
				distanceMoved += currentNode.Next.Distance;
				currentNode = currentNode.Next;
			}
			return currentNode;
		}


		public SprintNode MoveBack(int number, bool stopOnPause)
		{
			SprintNode current = this;
			for (int i = 0; i < number; i++)
			{
				// Stops on the last node reached before a missing or ignored neighbour, so fewer
				// than number steps may be taken. A number of zero or less returns this node.
				if (current.Previous == null || (stopOnPause && current.Previous.Ignore))
					return current;
				current = current.Previous;
			}
			return current;
		}

		public SprintNode MoveForward(int number, bool stopOnPause)
		{
			SprintNode current = this;
			for (int i = 0; i < number; i++)
			{
				if (current.Next == null || (stopOnPause && current.Next.Ignore))
					return current;
				current = current.Next;
			}
			return current;
		}

		#endregion

		#region Constructors

		public SprintNode()
		{
			this.Coordinates = new EarthCoordinate();
		}

		/// <summary>
		/// Ignore starts false, and Parent and the links start null until the node is placed in a
		/// sprint.
		/// </summary>
		public SprintNode(GpsAveragePosition position)
		{
			this.Coordinates = new EarthCoordinate(position.Latitude, position.Longitude, position.Altitude);
			this.DOP = position.DOP;
			this.Time = position.Time;
			this.AltitudeValid = position.AltitudeValid;
		}

		public SprintNode(SprintNode other)
		{
			// Builds a new coordinate object instead of sharing the source's. Links, Parent,
			// TotalTime and WattsConsumed are not copied.
			this.Coordinates = new EarthCoordinate(other.Coordinates.Latitude, other.Coordinates.Longitude, other.Coordinates.Altitude);
			this.DOP = other.DOP;
			this.Time = other.Time;
			this.AltitudeValid = other.AltitudeValid;
			this.Ignore = other.Ignore;
		}
		#endregion

		#region CalculatedValues

		public double Distance
		{
			get
			{
				double calibrationModifier = 1d;
				if (Parent != null)
					calibrationModifier = this.Parent.CalibrationModifier;
				return RawDistance * calibrationModifier;
			}
		}

		public double RawDistance
		{
			get
			{
				// Order matters here. A missing Previous or an ignored node gives zero, and an
				// invalid altitude here gives a flat distance. Only when this altitude is valid
				// and the previous one is not is the parent's last valid altitude used.
				if (Previous == null || Ignore)
				{
					return 0.0;
				}
				else if (!AltitudeValid)
				{
					return GetRawDistanceWithoutAltitude();
				}
				else if (AltitudeValid && !Previous.AltitudeValid)
				{
					if (double.IsNaN(Parent.LastValidAltitude))
					{
						return GetRawDistanceWithoutAltitude();
					}
					else
						return GetRawDistanceBasedOnLastValidAltitude();
				}

				return EarthCalculationUtility.DistanceInMeters(Previous.Coordinates, this.Coordinates, LatitudeUnitType.Degree);
			}
		}

		private double GetRawDistanceBasedOnLastValidAltitude()
		{
			// Copies the previous position without its altitude, then substitutes the parent's
			// last valid altitude for the invalid one.
			EarthCoordinate mock = new EarthCoordinate(Previous.Coordinates, false);
			mock.Altitude = Parent.LastValidAltitude;
			return EarthCalculationUtility.DistanceInMeters(mock, this.Coordinates, LatitudeUnitType.Degree);
		}

		private double GetRawDistanceWithoutAltitude()
		{
			// Both copies drop altitude, leaving it at the default 0, so height change does not
			// count toward the distance.
			EarthCoordinate first = new EarthCoordinate(Previous.Coordinates, false);
			EarthCoordinate second = new EarthCoordinate(this.Coordinates, false);
			return EarthCalculationUtility.DistanceInMeters(first, second, LatitudeUnitType.Degree);
		}
		

		public double Speed
		{
			get
			{
				if (Previous == null || Ignore)
					return 0.0;
				else return this.Distance / (this.Timespan.TotalMilliseconds / 1000.0);
			}
		}

		public double AverageSpeed
		{
			get
			{
				// Averages the last three segment speeds. With fewer than three nodes it returns
				// this node's speed. If Previous.Previous is the first node, its zero speed is
				// included.
				if (Previous != null && Previous.Previous != null)
				{
					return (Speed + Previous.Speed + Previous.Previous.Speed) / 3;
				}
				else
					return Speed;
			}
		}

		public double AverageSpeedOver(int seconds)
		{
			double totalDistance = 0.0;
			TimeSpan totalTime = new TimeSpan();
			SprintNode currentNode = this;
			// Walks back while a node is less than seconds older than this one. Example: nodes at
			// 0, 1, 2, 3 s with seconds = 2 sum the segments ending at 3 and 2, totalling 2 s.
			// Running past the first node gives NaN.
			while (Time - currentNode.Time < new TimeSpan(0, 0, seconds))
			{
				totalDistance += currentNode.Distance;
				totalTime += currentNode.Timespan;
				currentNode = currentNode.Previous;
				if (currentNode == null)
					return double.NaN;
			}
			return (totalDistance / totalTime.TotalSeconds);
		}

		public double AltitudeChange
		{
			get
			{
				if (Previous == null || Ignore)
					return 0.0;
				else if (!AltitudeValid)
					return 0.0;
				else
				{
					// Positive means a climb. The previous altitude is used if valid, otherwise
					// the parent's last valid altitude. Zero is returned when neither is
					// available.
					double lastAltitude = double.NaN;
					if (Previous.AltitudeValid)
					{
						lastAltitude = Previous.Coordinates.Altitude;
					}
					else
					{
						if (double.IsNaN(Parent.LastValidAltitude))
							return 0;
						else lastAltitude = Parent.LastValidAltitude;
					}
					return this.Coordinates.Altitude - lastAltitude;
				}
			}
		}

		/// <summary>
		/// The amount of time that had elapsed in this node.
		/// </summary>
		public TimeSpan Timespan
		{
			get
			{
				if (Previous == null || Ignore)
					return TimeSpan.Zero;
				else return this.Time - Previous.Time;
			}
		}

		public double Heading
		{
			get
			{
				if (Previous == null || Ignore)
					return double.NaN;
				else return EarthCoordinate.Heading(Coordinates, Previous.Coordinates);
			}
		}
		#endregion
	}
}
