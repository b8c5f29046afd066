/*
 * Turns a running sprint into spoken announcements by building a list of announcement services
 * from the user's settings and polling them on one background worker thread. StartServices first
 * stops any earlier run, then fills the shared service list under a lock and enters the polling
 * loop, which plays each ready service's instructions in order. PlayAll raises a one-shot flag
 * that makes the next pass play every service that allows forcing, and changes to the home GSM
 * network status pause or resume playback. Separate helpers list the voices on disk, play a voice
 * sample, play a Windows sound or run a spoken countdown, each on its own background thread.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Threading;
using System.Reflection;
using System.Linq;
using Marathon.Mobile.Model;
using Marathon.Mobile.Model.Enums;
using Marathon.Mobile.Services.AnnouncementServices.Services;
using Microsoft.WindowsMobile.Status;
using Marathon.Mobile.Repository;
using Marathon.Mobile.Utilities;
using Marathon.Mobile.Services.AnnouncementServices.Instructions;
using Marathon.Mobile.Services.CalibrationServices;
using Marathon.Shared.Services.LogServices;

namespace Marathon.Mobile.Services.AnnouncementServices
{
	/// <summary>
	/// Handles starting and stopping of the announcement services
	/// </summary>
	public class AnnouncementServiceManager
	{
		/// <summary>
		/// Shared by the worker thread and StopServices; the list itself is the lock object while
		/// it is filled or cleared.
		/// </summary>
		private readonly List<AnnouncementServiceBase> _services;

		private Thread _workerThread;

		/// <summary>
		/// Kept apart from the worker thread so that playing a voice sample never stops the running
		/// announcements.
		/// </summary>
		private Thread _testThread;

		private readonly SystemState _systemState;

		/// <summary>
		/// Set from the system state event and polled by the worker before each instruction;
		/// StopServices resets it to false.
		/// </summary>
		private bool _paused;

		/// <summary>
		/// Manual announcement request, set by PlayAll and cleared by the worker after one pass,
		/// both under lock(this).
		/// </summary>
		private bool _forcePlay;

		

		/// <summary>
		/// Initializes the announcement manager
		/// </summary>
		public AnnouncementServiceManager()
		{
			_services = new List<AnnouncementServiceBase>();

			// Subscribes to changes of the Windows Mobile home GSM network status property, and
			// the handler below maps each new value to the pause flag.
			_systemState = new SystemState(SystemProperty.HomeGsmNetworkStatus);
			_systemState.Changed += new ChangeEventHandler(_systemState_Changed);
		}

		private void _systemState_Changed(object sender, ChangeEventArgs args)
		{
			// A null value resumes playback and an int value pauses it; a value of any other type
			// leaves the flag as it was.
			if (args.NewValue == null)
			{
				_paused = false;
			}
			else if (args.NewValue is int)
			{
				_paused = true;
			}
		}

		/// <summary>
		/// Gets all the languages available for instructions from the VoiceLibrary
		/// </summary>
		/// <returns></returns>
		public IEnumerable<string> GetLanguages()
		{
			// ApplicationFolder is joined with no separator added, so it has to end with one. Each
			// subfolder name under Voices is a language, and a missing Voices folder yields an
			// empty list instead of an exception.
			string directory = Global.ApplicationFolder + "Voices";
			if (Directory.Exists(directory))
			{
				return Directory.GetDirectories(directory).Select(x => Path.GetFileName(x));
			}
			else
			{
				return new string[0];
			}
		}

		/// <summary>
		/// Gets all the voices for a given language from the VoiceLibrary
		/// </summary>
		/// <returns></returns>
		public IEnumerable<string> GetVoices(string localization)
		{
			// Voices are the subfolder names under Voices\<localization>\, and an unknown
			// localization gives an empty list.
			string directory = string.Format("{0}Voices\\{1}\\", Global.ApplicationFolder, localization);
			if (Directory.Exists(directory))
			{
				return Directory.GetDirectories(directory).Select(x => Path.GetFileName(x));
			}
			else
			{
				return new string[0];
			}
		}

		/// <summary>
		/// Starts the announcement services
		/// </summary>
		public void StartServices(Marathon.Shared.Model.Sprint sprint, Track track)
		{
			// Aborts any earlier worker and clears its services, so two runs never poll the same
			// list.
			StopServices();
			_workerThread = new System.Threading.Thread(() =>
			{
				lock(_services)
				{
					AnnouncementSettings settings = Global.Settings.Announcements;
					//Get the instruction file from the VoiceLibrary folder
					InstructionSettings instructionSettings = GetInstructionSettings(settings.Language, settings.Voice);

					// When the voice's Instructions.xml cannot be loaded, the thread ends here
					// with no services added and no playback.
					if (instructionSettings == null) { return; }
					double sprintDistance = 0;

					Marathon.Shared.Model.Sprint goalTimeSprint = null;

					// Only the distance-left and percentage announcements need a goal distance, so
					// it is computed only when one of them is on.
					bool distanceCalculationRequired = settings.LeftEnabled || settings.Percentage.Enabled;
					// if comparation mode is sprint then we need to get the goal sprints reference
					if (Global.Settings.GoalComparation.Mode == GoalComparationMode.PreviousResult)
					{
						if (distanceCalculationRequired || settings.GoalEnabled)
						{
							// A reference sprint that can no longer be loaded leaves no goal sprint.
							try
							{
								// A repository failure is logged and the run goes on with a null
								// goal sprint, so the distance falls back to the track average and
								// no previous-result comparison is added.
								goalTimeSprint = GetGoalTimeSprint();
							}
							catch (RepositoryException ex)
							{
								LogService.Get().WriteLine(DeviceLogLevel.Normal, string.Format("{0}:{1}", ex.GetType(), ex.Message));
							}
						}
					}

					if (distanceCalculationRequired)
					{
						sprintDistance = GetSprintGoalDistance(track, goalTimeSprint);
					}

					//If interval timer is enabled, we start the interval service
					if (settings.Interval.Enabled)
					{
						_services.Add(new IntervalService(sprint, instructionSettings));
					}
					if (settings.TimeAndDistanceEnabled)
					{
						_services.Add(new TimeElapsedService(sprint, settings.TimeAndDistanceInterval, settings.Mode, instructionSettings));
					}
					if (settings.LeftEnabled)
					{
						_services.Add(new DistanceLeftService(sprint, settings.LeftInterval, sprintDistance, settings.Mode, instructionSettings));
					}
					if (settings.Percentage.Enabled)
					{
						// With a goal distance of 0 no percentage can be formed, so this service
						// is skipped.
						if (sprintDistance != 0)
						{
							_services.Add(new PercentageService(sprint, sprintDistance, instructionSettings, settings.Percentage));
						}
					}
					if (settings.SpeedEnabled)
					{
						_services.Add(new SpeedService(sprint, settings.SpeedInterval, settings.Mode, instructionSettings));
					}
					if (settings.GoalEnabled)
					{
						AddResultCompareService(settings, sprint, instructionSettings, goalTimeSprint);
					}
				}

				// Runs after the lock is released, so StopServices can take the lock and clear the
				// list while the loop is running.
				WorkerThread();
			});
			_workerThread.IsBackground = true;
			_workerThread.Start();
		}

		private double GetSprintGoalDistance(Track track, Marathon.Shared.Model.Sprint goalTimeSprint)
		{
			var goalComparationSettings = Global.Settings.GoalComparation;
			// Example: in PreviousResult mode with no goal sprint, a track holding sprints of 400
			// and 600 gives the average 500, and a null or empty track gives 0.
			if (goalComparationSettings.Mode == GoalComparationMode.Generic)
			{
				return goalComparationSettings.GenericDistance;
			}
			else if (goalComparationSettings.Mode == GoalComparationMode.PreviousResult && goalTimeSprint != null)
			{
				return goalTimeSprint.Distance;
			}
			else if (track != null && track.Sprints.Count > 0)
			{
				return track.Sprints.Average(x => x.Distance);
			}
			return 0;
		}

		private void AddResultCompareService(AnnouncementSettings announcements, Marathon.Shared.Model.Sprint sprint, InstructionSettings instructionSettings, Marathon.Shared.Model.Sprint previousSprint)
		{
			var goalComparationSettings = Global.Settings.GoalComparation;

			if (goalComparationSettings.Mode == GoalComparationMode.Generic)
			{
				// A generic comparison needs both a goal distance and a goal time; if either one
				// is zero, no service is added.
				if (goalComparationSettings.GenericDistance != 0 && goalComparationSettings.GenericTime != TimeSpan.Zero)
				{
					_services.Add(new GenericComparationService(sprint, announcements.GoalInterval, goalComparationSettings.GenericDistance, goalComparationSettings.GenericTime, announcements.Mode, instructionSettings));
				}
			}
			else if (goalComparationSettings.Mode == GoalComparationMode.PreviousResult)
			{
				try
				{
					// A null previous sprint, for example after a failed load in StartServices,
					// leaves out the comparison.
					if (previousSprint != null)
					{
						_services.Add(new PreviousResultComparationService(sprint, announcements.GoalInterval, previousSprint, goalComparationSettings.PercentageTimeModifier, announcements.Mode, instructionSettings));
					}
				}
				catch(RepositoryException ex)
				{
					LogService.Get().WriteLine(DeviceLogLevel.Normal, string.Format("{0}:{1}", ex.GetType(), ex.Message));
				}
			}
		}

		private Marathon.Shared.Model.Sprint GetGoalTimeSprint()
		{
			GoalComparationSettings settings = Global.Settings.GoalComparation;
			XmlRepository repo = new XmlRepository();

			Marathon.Shared.Model.Sprint sprint = null;
			// Returns null when no reference sprint is set. Otherwise the stored sprint is loaded
			// and its calibration modifier is taken from the calibration service, and repository
			// errors pass up to the caller.
			if (settings.SprintReference != null)
			{
				sprint = repo.GetSprint(settings.SprintReference.Id);
				CalibrationService cs = new CalibrationService();

				sprint.CalibrationModifier = cs.Get(sprint.Id, repo.GetTrack(sprint.Id), true).CalibrationValue;
			}
			return sprint;
		}

		/// <summary>
		/// Threaded method to play instructions from service queue.
		/// </summary>
		private void WorkerThread()
		{
			try
			{
				while (true)
				{
					// Read once, so every service in this pass sees the same force value and the
					// flag is cleared only after a forced pass.
					bool force = _forcePlay;

					// Check the queue for instructions
					foreach (AnnouncementServiceBase service in _services)
					{
						//If there is an instruction we need play it
						if ((force && service.CanBeForced) || (service.AnnouncementReady))
						{
							PlayInstructionEnumerable instructions = service.GetInstructions();
							if (instructions.Valid)
							{
								foreach (IPlayInstruction instruction in instructions.PlayInstructions)
								{
									// Playback waits here in 10-second steps before each
									// instruction, so a pause can stop an announcement partway
									// through.
									while (_paused)
									{
										//Wait 10 seconds before checking the pause state again
										Thread.Sleep(10000);
									}

									instruction.Execute();
								}
								//As we did announce we should sleep for 2 seconds.
								Thread.Sleep(2000);
							}
						}
					}

					if (force)
					{
						//The manual announcement has been handled
						lock (this)
						{
							_forcePlay = false;
						}
					}

					//Sleep for 1 second to avoid loading the cpu too much
					Thread.Sleep(1000);
				}
			}
			catch (ThreadAbortException)
			{
			}
			catch(Exception ex)
			{
				// Any other exception is logged and ends the loop, with no announcements played
				// until StartServices is called again.
				LogService.Get().WriteLine(DeviceLogLevel.Error, string.Format("Exception in announcement service worker thread: {0}", ex));
			}
		}

		/// <summary>
		/// Initializes a manual announcement
		/// </summary>
		public void PlayAll(object sender, EventArgs e)
		{
			lock (this)
			{
				_forcePlay = true;
			}
		}

		/// <summary>
		/// Stops the announcement services
		/// </summary>
		public void StopServices()
		{
			if (_workerThread != null)
			{
				// Join waits at most 250 ms, so the old thread may still be ending when the
				// reference is dropped.
				_workerThread.Abort();
				_workerThread.Join(250);
				_workerThread = null;
			}
			lock (_services)
			{
				_services.Clear();
			}
			_paused = false;
		}

		/// <summary>
		/// Gets if the services have been started
		/// </summary>
		public bool Started
		{
			// Returns true from StartServices until StopServices runs, whether or not any services
			// were added.
			get { return _workerThread != null; }
		}

		/// <summary>Loads the instruction settings of a voice from the VoiceLibrary folder</summary>
		private static InstructionSettings GetInstructionSettings(string language, string voice)
		{
			string instructionLibraryPath = String.Format("{0}Voices\\{1}\\{2}\\{3}", Global.ApplicationFolder, language, voice, "Instructions.xml");

			XmlRepository repo = new XmlRepository();
			InstructionSettings instructionSettings = null;

			try
			{
				// The path is Voices\<language>\<voice>\Instructions.xml, and any load error is
				// logged and returns null, which callers treat as no voice.
				instructionSettings = repo.LoadFile<InstructionSettings>(instructionLibraryPath);
			}
			catch (Exception ex)
			{
				LogService.Get().WriteLine(DeviceLogLevel.Error, string.Format("Failed to get voice instructions from {0}: {1}", instructionLibraryPath, ex.ToString()));
			}
			return instructionSettings;
		}

		/// <summary>Plays the sample sentence of a voice</summary>
		public void PlayTestMessage(string language, string voice)
		{
			// A sample that is still playing is aborted, so only one sample plays at a time.
			if (_testThread != null)
			{
				_testThread.Abort();
				_testThread.Join(250);
				_testThread = null;
			}
			InstructionSettings settings = GetInstructionSettings(language, voice);
			if(settings == null) { return; }

			_testThread = new Thread(() =>
				{
					// The sample sentence is split on single spaces into the word sequence that
					// the instruction plays.
					SequenceFileInstruction instruction = new SequenceFileInstruction(settings.Sample.Split(' '), language, voice);
					instruction.Execute();
				});
			_testThread.IsBackground = true;
			_testThread.Start();
		}

		/// <summary>Plays a Windows sound. </summary>
		public static void PlayWindowsSound(string sound)
		{
			// A null or empty sound name plays nothing, and a valid one plays on its own
			// background thread so the caller does not wait.
			if (string.IsNullOrEmpty(sound)) { return; }

			new Thread ((ThreadStart)(() =>
				               {
					               WindowsSoundInstruction instruction = new WindowsSoundInstruction(sound);
					               instruction.Execute();
				               })){ IsBackground = true }.Start ();
		}

		public void Countdown(System.Windows.Forms.Form form, MethodInvoker triggerEvent)
		{
			new Thread(() =>
			{
				// Plays "5" to "1" with a 1000 ms pause after each number, then Go.wav, which
				// takes a little over five seconds in all.
				List<IPlayInstruction> instructions = new List<IPlayInstruction>(){ 
						new NumericInstruction (5), 
						new PauseInstruction(1000),
						new NumericInstruction (4),
						new PauseInstruction(1000),
						new NumericInstruction (3),
						new PauseInstruction(1000),
						new NumericInstruction (2),
						new PauseInstruction(1000),
						new NumericInstruction (1),
						new PauseInstruction(1000),
						new PlayFileInstruction ("Go.wav")
					};

				foreach (IPlayInstruction instruction in instructions)
				{
					instruction.Execute();
				}
				// Invoke runs the callback on the form's UI thread, and only after the whole
				// countdown has finished playing.
				form.Invoke(triggerEvent);
			})
			{ IsBackground = true }.Start();
		}
	}
}
