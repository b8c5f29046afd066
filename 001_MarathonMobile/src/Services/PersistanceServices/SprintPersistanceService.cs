/*
 * Persists an in-progress sprint to one text file, State.tmp in the application folder, so it can
 * be rebuilt after a restart. Each Save call appends one line, either SPRINT;<id> or a
 * semicolon-separated NODE record, and flushes it at once. LoadInto reads the file back line by
 * line into a Sprint. One shared instance holds the open stream, and every public method locks on
 * it. LoadInto must run before the first Save, because opening the file for writing recreates it
 * empty.
 */
using System;
using System.IO;
using Marathon.Shared.Model;
using System.Globalization;

namespace Marathon.Mobile.Services.PersistanceServices
{
	public class SprintPersistanceService
	{
		private FileStream _fs;
		private StreamWriter _writer;
		
		private static SprintPersistanceService _instance;
		
		private SprintPersistanceService()
		{ }

		public static SprintPersistanceService Get()
		{
			if(_instance == null)
			{
				_instance = new SprintPersistanceService();
			}
			return _instance;
		}

		public void LoadInto(Sprint sprint)
		{
			// Loading is skipped while a write stream is open or when no file exists. Reading
			// stops at the first empty line or at the first line that fails to parse, and nodes
			// already added stay in the sprint.
			if(_fs == null && File.Exists(FilePath))
			{
				lock(this)
				{
					_fs = new FileStream(FilePath, FileMode.Open);
					using(StreamReader srReader = new StreamReader(_fs))
					{
						while(true)
						{
							try
							{
								string line = srReader.ReadLine();
                                
								if(string.IsNullOrEmpty(line))
								{
									break;
								}

								if(IsNode(line))
								{
									SprintNode node = ParseNode(line);
									sprint.AddPoint(node);
								}
								if(IsSprintInfo(line))
								{
									ParseSprintInfo(line, sprint);
								}
							}
							catch(Exception ex)
							{
                                Marathon.Shared.Services.LogServices.LogService.Get().WriteLine(Marathon.Shared.Services.LogServices.DeviceLogLevel.Error, "Failed to load persisted state: " + ex);
								break;
							}
						}
					}
				}
				// Disposing the reader closed the stream, so the field is cleared to let a later
				// Save open a fresh one.
				_fs = null;
			}
		}

		private bool IsSprintInfo(string line)
		{
			return line.StartsWith("SPRINT;");
		}

		private bool IsNode(string line)
		{
			return line.StartsWith("NODE;");
		}

		/// <summary>
		/// Fields are read by position 1 to 7, in the order WriteNode writes them. A line with too
		/// few fields throws, which ends loading.
		/// </summary>
		private SprintNode ParseNode(string line)
		{
			string[] parts = line.Split(';');
			return new SprintNode()
			       	{
			       		Coordinates =
			       		              	{
			       		              		Latitude = Convert.ToDouble(parts[1], CultureInfo.InvariantCulture),
			       		              		Longitude = Convert.ToDouble(parts[2], CultureInfo.InvariantCulture),
			       		              		Altitude = Convert.ToDouble(parts[3], CultureInfo.InvariantCulture)
			       		              	},
						DOP = Convert.ToSingle(parts[4], CultureInfo.InvariantCulture),
			       		Time = Convert.ToDateTime(parts[5], CultureInfo.InvariantCulture),
			       		AltitudeValid = Convert.ToBoolean(parts[6], CultureInfo.InvariantCulture),
			       		Ignore = Convert.ToBoolean(parts[7], CultureInfo.InvariantCulture)
			       	};
		}

		private void ParseSprintInfo(string line, Sprint sprint)
		{
			string sprintInfo = line.Substring("SPRINT;".Length);
			sprint.Id = new Guid(sprintInfo);
		}

		/// <summary>
		/// Invariant culture writes decimals with a dot, so 52.5 is stored as 52.5 on any device
		/// locale, which matches ParseNode.
		/// </summary>
		private string WriteNode(SprintNode node)
		{
			return string.Join(
			  ";",
			  new string[]
			    {
			      "NODE",
			      node.Coordinates.Latitude.ToString(CultureInfo.InvariantCulture),
			      node.Coordinates.Longitude.ToString(CultureInfo.InvariantCulture),
			      node.Coordinates.Altitude.ToString(CultureInfo.InvariantCulture),
				  node.DOP.ToString(CultureInfo.InvariantCulture),
			      node.Time.ToString(CultureInfo.InvariantCulture),
			      node.AltitudeValid.ToString(CultureInfo.InvariantCulture),
			      node.Ignore.ToString(CultureInfo.InvariantCulture)
			    });
		}

		public void Clear()
		{
			// The stream is closed before the delete so the file is not held open. The next Save
			// then starts a new file.
			lock(this)
			{
				CloseStream();
				
				if(File.Exists(FilePath))
				{
					File.Delete(FilePath);
				}
			}
		}


		public void Save(Sprint sprint)
		{
			lock(this)
			{
				EnsureStreamIsOpen();

				_writer.WriteLine("SPRINT;" + sprint.Id);
				// Flushing each line keeps the file current if the application stops unexpectedly.
				_writer.Flush();
			}
		}

		public void Save(SprintNode node)
		{
			lock(this)
			{
				EnsureStreamIsOpen();
				_writer.WriteLine(WriteNode(node));
				_writer.Flush();
			}
		}

		private void EnsureStreamIsOpen()
		{
			if(_fs == null)
			{
				// FileMode.Create truncates any existing file, so saved state not yet loaded is
				// lost once writing starts.
				_fs = new FileStream(FilePath, FileMode.Create);
				_writer = new StreamWriter(_fs);
			}
		}

		private string FilePath
		{
			get
			{
				return Path.Combine(Global.ApplicationFolder, "State.tmp");
			}
		}

		private void CloseStream()
		{
			if(_writer != null)
			{
				_writer.Dispose();
				_writer = null;
			}

			if(_fs != null)
			{
				_fs.Dispose();
				_fs = null;
			}
		}
	}
}
