/*
 * Receives sensor vectors one at a time, returning a boolean each.
 */
using Sensors;

namespace Marathon.Mobile.Services.SensorServices
{
	internal interface IGSensorGuesture
	{
		bool AddCoordinate(GVector vector);
	}
}
