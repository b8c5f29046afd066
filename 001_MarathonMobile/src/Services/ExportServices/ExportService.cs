using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Marathon.Mobile.Services.FormatServices;
using Marathon.Shared.Model;
using Marathon.Shared.Services.CsvServices;
using Marathon.Shared.Services.GpxServices;
using Marathon.Shared.Services.KmlService;
using Microsoft.Win32;
using Marathon.Mobile.Utilities;
using Marathon.Shared.Services.LogServices;

namespace Marathon.Mobile.Services.ExportServices
{
	/// <summary>
	/// Exports sprints
	/// </summary>
	public class ExportService
	{
		/// <summary>
		/// Exports a sprint to either KML, GPX or CSV
		/// </summary>
        public void Export(Sprint sprint, string track)
        {
			using (var saveFileDialog = new SaveFileDialog())
			{
				saveFileDialog.Filter = "Keyhole Markup Lang. (*.kml)|*.kml|GPS Exchange Format (*.gpx)|*.gpx|Comma Sep. Values (*.csv)|*.csv";
				if (saveFileDialog.ShowDialog() == DialogResult.OK)
				{
					Cursor.Current = Cursors.WaitCursor;

					// FilterIndex is 1-based in filter order: 1 is KML, 2 is GPX, anything else
					// CSV.
					if (saveFileDialog.FilterIndex == 2)
					{
						SaveGpx(sprint, track, saveFileDialog.FileName);
					}
					else if (saveFileDialog.FilterIndex == 1)
					{
						SaveKml(sprint, track, saveFileDialog.FileName);
					}
					else
					{
						SaveCsv(sprint, saveFileDialog.FileName);
					}

					// An exception while saving skips this line and leaves the wait cursor
					// showing.
					Cursor.Current = Cursors.Default;
				}
			}
        }

		/// <summary>
		/// Runs Google Maps with the kml file specified
		/// </summary>
    	public static bool RunGoogleMaps(string filename)
		{
			// the expected result
			bool result = false;

			// first, try to read from registry
			string googleMapsExePath = ReadGoogleMapsPathFromRegistry();

			// An empty or stale registry path falls back to scanning the Program Files folders.
			if (googleMapsExePath != string.Empty && File.Exists(googleMapsExePath))
			{
				// path read from registry and exists, so set as true
				result = true;
			}
			else
			{
				// registry read failed somehow, so try old trick now.
				foreach (var programFilesLocation in PathHelper.ProgramFiles())
				{
					googleMapsExePath = Path.Combine(programFilesLocation, "GoogleMaps\\GoogleMaps.exe");

					if (File.Exists(googleMapsExePath))
					{
						result = true;
						break;
					}
				}
			}


			if (result)
			{
				// The KML path is quoted so spaces in it survive as one argument.
				Process.Start(googleMapsExePath, string.Format("-KML_FILE \"{0}\"", filename));
			}

			return result;
		}

		private static string ReadGoogleMapsPathFromRegistry()
		{
			string valueName = "InstallPath";
			try
			{
				using (RegistryKey key = Registry.LocalMachine.OpenSubKey("Software\\Google\\GoogleMaps"))
				{
					if (key != null)
					{
						// Convert.ToString turns a missing value into an empty string, which the
						// caller treats as not found.
						return Convert.ToString(key.GetValue(valueName));
					}
				}
			}
			catch (Exception ex)
			{
				// Registry errors are logged and treated as not installed, so the caller tries the
				// folder search.
				LogService.Get().WriteLine(DeviceLogLevel.Error, "Failed to read Google Maps path from registry: " + ex);
			}

			return string.Empty;
		}

    	/// <summary>
		/// Exports a sprint to a Comma Separated Value document
		/// </summary>
		/// <param name="sprint">sprint object containing items to be exported</param>
		/// <param name="filename">filename of which the kml will be saved at</param>
        public static void SaveCsv(Sprint sprint, string filename)
        {
			var formatService = new FormatService(Global.Settings);
        	var csvService = new CsvService(formatService.SpeedFormatProvider, formatService.DistanceFormatProvider);
        	string csvDocument = csvService.GenerateCsvDocument(sprint);

			// File.CreateText overwrites an existing file.
			using (var sw = File.CreateText(filename))
			{
				sw.Write(csvDocument);
			}
        }

		/// <summary>
		/// Exports a sprint to a Keyhole Markup Language document
		/// </summary>
		/// <param name="sprint">sprint object containing items to be exported</param>
		/// <param name="filename">filename of which the kml will be saved at</param>
		/// <param name="track">the track's full path</param>
		public static void SaveKml(Sprint sprint, string track, string filename)
		{
			var formatService = new FormatService(Global.Settings);
			var kmlService = new KmlService(formatService.SpeedFormatProvider, formatService.DistanceFormatProvider);
			var kmlDocument = kmlService.GenerateKmlDocument(sprint, track);

			kmlDocument.Save(filename);
		}

		/// <summary>
		/// Exports a sprint to a GPS eXchange Format document
		/// </summary>
		/// <param name="sprint">sprint object containing items to be exported</param>
		/// <param name="filename">filename of which the kml will be saved at</param>
		/// <param name="track">the track's full path</param>
		public static void SaveGpx(Sprint sprint, string track, string filename)
		{
			var formatService = new FormatService(Global.Settings);
			var gpxService = new GpxService(formatService.SpeedFormatProvider, formatService.DistanceFormatProvider);
			XmlDocument gpxDocument = gpxService.GenerateGpxDocument(sprint, track);

			gpxDocument.Save(filename);
		}
	}
}
