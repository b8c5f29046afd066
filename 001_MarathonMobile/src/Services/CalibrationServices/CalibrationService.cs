/*
 * Decides which calibration settings apply and saves the user's choices. UpdateSettingsFromForm
 * keeps the chosen settings in _currentSettings, writes them onto a saved sprint in the XML
 * repository, and can also set the global application value and the track default. Get uses
 * _currentSettings first unless told to ignore it. It then falls back to the sprint's stored
 * settings, then to a track set to Track mode, then to the application value. ClearSelection
 * resets the selection so that Get reads stored settings again.
 */
using System;
using System.Linq;
using Marathon.Mobile.Model;
using Marathon.Mobile.Repository;
using Marathon.Mobile.Model.Enums;

namespace Marathon.Mobile.Services.CalibrationServices
{
    public class CalibrationService
    {
        /// <summary>
        /// Set by UpdateSettingsFromForm and cleared by ClearSelection. While it is non-null, it
        /// overrides stored settings in Get and GetCurrentSettingValue.
        /// </summary>
        private CalibrationSettings _currentSettings;

        public void UpdateSettingsFromForm(bool setAsTrackDefault, bool setAsApplicationDefault, CalibrationSettings settings, Marathon.Shared.Model.Sprint currentSprint, Track currentTrack)
        {
            if (settings == null)
            {
                throw new ArgumentNullException();
            }

            // Stored before any repository work, so the selection still holds if the sprint is
            // unsaved or belongs to no track.
            _currentSettings = settings;

            var repo = new XmlRepository();
            Track selectedTrack = currentTrack;

             if (currentSprint != null)
             {
                 if (currentSprint.Saved)
                 {
                     var tracks = repo.GetTracks();
                     // The sprint is edited inside the freshly loaded list, so SaveTracks writes
                     // the change back. selectedTrack then points at this loaded instance instead
                     // of the caller's.
                     var parentTrack = tracks.Where(x => x.Sprints.Any(y => y.Id == currentSprint.Id)).FirstOrDefault();
                     if (parentTrack != null)
                     {
                         var sprintRef = parentTrack.Sprints.Where(x => x.Id == currentSprint.Id).FirstOrDefault();
                         sprintRef.CalibrationSettings = settings;
                         selectedTrack = parentTrack;
                     }
                     repo.SaveTracks(tracks);
                 }
             }


            if (setAsApplicationDefault)
            {
                // The track is tagged Application rather than Track. Get only returns a track's
                // own settings in Track mode, so later lookups for this track read the live global
                // value instead of this copy.
                Global.Settings.CalibrationValue = settings.CalibrationValue;
                if (setAsTrackDefault)
                {
                    if (selectedTrack != null)
                    {
                        selectedTrack.CalibrationSettings = new CalibrationSettings(settings.CalibrationValue, CalibrationEnum.Application);
                        repo.UpdateTrack(selectedTrack);
                    }
                }
            }
            else
            {
                if (setAsTrackDefault)
                {
                    if (selectedTrack != null)
                    {
                        selectedTrack.CalibrationSettings = new CalibrationSettings(settings.CalibrationValue, CalibrationEnum.Track);
                        repo.UpdateTrack(selectedTrack);
                    }
                }
            }
        }

        public CalibrationSettings Get(Guid sprintId, Track selectedTrack, bool ignoreCurrentCalibrationSetting)
        {
            // In Track mode with a null selectedTrack, no branch returns. Control then falls
            // through to the repository lookup below.
            if (_currentSettings != null && !ignoreCurrentCalibrationSetting)
            {
                if (_currentSettings.CalibrateWith == CalibrationEnum.Custom)
                {
                    return _currentSettings;
                }
                else if (_currentSettings.CalibrateWith == CalibrationEnum.Track)
                {
                    if (selectedTrack != null)
                    {
                        return selectedTrack.CalibrationSettings;
                    }
                }
                else
                {
                    return GetAppSettings();
                }
            }


            var repo = new XmlRepository();
            Track track = selectedTrack;

            // A sprint set to Custom or Application decides the result on its own. Any other mode
            // falls through to its parent track.
            if (sprintId != Guid.Empty)
            {
                var parentTrack = repo.GetTrack(sprintId);

                if (parentTrack != null)
                {
                    var sprintRef = parentTrack.Sprints.Where(x => x.Id == sprintId).FirstOrDefault();
                    if (sprintRef != null)
                    {
                        if (sprintRef.CalibrationSettings.CalibrateWith == CalibrationEnum.Custom)
                        {
                            return sprintRef.CalibrationSettings;
                        }
                        else if (sprintRef.CalibrationSettings.CalibrateWith == CalibrationEnum.Application)
                        {
                            return GetAppSettings();
                        }
                    }
                    track = parentTrack;
                }
            }

            if (track != null)
            {
                // Reloads the track by Id so that stored settings are used rather than the
                // caller's instance.
                var tracks = repo.GetTracks();
                var selected = tracks.Where(x => x.Id == track.Id).FirstOrDefault();
                if (selected != null)
                {
                    if (selected.CalibrationSettings.CalibrateWith == CalibrationEnum.Track)
                    {
                        return selected.CalibrationSettings;
                    }
                }
            }

            return GetAppSettings();
        }

        public void ClearSelection()
        {
            _currentSettings = null;
        }

        private static CalibrationSettings GetAppSettings()
        {
            return new CalibrationSettings(Global.Settings.CalibrationValue, CalibrationEnum.Application);
        }

        /// <summary>
        /// Returns the selection's raw value without resolving its mode. A Track-mode selection
        /// therefore yields the form value, not the track's stored one.
        /// </summary>
        public double GetCurrentSettingValue()
        {
            if (_currentSettings != null)
            {
                return _currentSettings.CalibrationValue;
            }
            else
            {
                return Global.Settings.CalibrationValue;
            }
        }
    }
}
