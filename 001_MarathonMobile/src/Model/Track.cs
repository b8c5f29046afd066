/*
 * Serializable track record with a Guid Id, a name, sprint references and calibration settings;
 * the constructor starts Sprints and CalibrationSettings as new, non-null objects.
 */
using System;
using System.Collections.Generic;

namespace Marathon.Mobile.Model
{
	[Serializable]
	public class Track
	{
		public Track()
		{
			CalibrationSettings = new CalibrationSettings();
			Sprints = new List<SprintReference>();
		}

		public Guid Id { get; set; }

		public string Name { get; set; }

		public List<SprintReference> Sprints { get; set; }

		/// <summary>
		/// Custom calibration set in the mobile app.
		/// </summary>
		public CalibrationSettings CalibrationSettings { get; set; }
	}
}
