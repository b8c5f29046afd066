/*
 * Serializable axis selector whose X, Y, Z values are 0, 1, 2.
 */
using System;

namespace Marathon.Mobile.Services.SensorServices{

	[Serializable]
	public enum Axis{
		X = 0,
		Y = 1,
		Z = 2
	}
}
