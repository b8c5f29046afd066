/*
 * Stores the app's data as files: tracks and settings as XML in the settings folder, each sprint
 * as a compressed file named by its id, and skins as folders under the application folder, grouped
 * by screen size and holding a Definition.xml and background images. All XML goes through LoadFile
 * and SaveFile, which use XmlSerializer. The track list can be kept in a static cache shared by
 * every instance; GetTracks fills it and SaveTracks clears it, so the next read goes back to disk.
 * UpdateTrack, DeleteSprint and RemoveUnusedTracks each read the whole list, edit it and write the
 * whole list back.
 */
namespace Marathon.Mobile.Repository
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Xml.Serialization;
    using Marathon.Mobile.Model;
    using Marathon.Shared.Model;
    using Marathon.Shared.Utilities;

    public class XmlRepository
    {
        /// <summary>
        /// Static, so turning caching on or off affects every XmlRepository instance.
        /// </summary>
        private static bool _shouldCacheTracks;

        /// <summary>
        /// Null means the next GetTracks reads Tracks.xml. Callers get this same list object, so
        /// their edits change the cache until SaveTracks clears it.
        /// </summary>
        private static List<Track> _tracksCache;

        public static bool CacheTracks
        {
            get { return _shouldCacheTracks; }
            set
            {
                // Turning caching off drops the held list, so turning it on again later starts
                // from a fresh read.
                if (value == false)
                    _tracksCache = null;

                _shouldCacheTracks = value;
            }
        }

        /// <summary>
        /// Gets all the saved tracks.
        /// </summary>
        /// <returns>A list of the tracks.</returns>
        public List<Track> GetTracks()
        {
            try
            {
                // With caching on, the file is read once and the same list is returned until
                // SaveTracks or CacheTracks = false clears it.
                if (_shouldCacheTracks)
                {
                    if (_tracksCache == null)
                        _tracksCache = LoadFile<List<Track>>(MapSettingsPath("Tracks.xml"));

                    return _tracksCache;
                }
                else
                    return LoadFile<List<Track>>(MapSettingsPath("Tracks.xml"));
            }
            catch (DirectoryNotFoundException)
            {
                // A missing settings folder or tracks file means nothing has been saved yet, so
                // the result is an empty list.
                return new List<Track>();
            }
            catch (FileNotFoundException)
            {
                return new List<Track>();
            }
            catch (IOException)
            {
                // A tracks file that is there but can't be read is no empty list: a caller would
                // save that list over every track.
                if (File.Exists(MapSettingsPath("Tracks.xml")))
                    throw;
                return new List<Track>();
            }
        }

        /// <summary>
        /// Returns the first track, in file order, whose sprints include the given id, or null if
        /// no track holds it.
        /// </summary>
        public Track GetTrack(Guid sprintId)
        {
            return
                GetTracks()
                .Where(x => x.Sprints.Any(y => y.Id == sprintId))
                .FirstOrDefault();
        }

        /// <summary>
        /// Sorts by name with the culture-aware comparer into a new list, so the cached list keeps
        /// its order.
        /// </summary>
        public List<Track> GetOrderedTracks()
        {
            return
                GetTracks()
                .OrderBy(x => x.Name, new Global.CultureAwareComparer())
                .ToList();
        }

        /// <summary>
        /// Purge tracks that have no sprints
        /// </summary>
        public void RemoveUnusedTracks()
        {
            List<Track> tracks = GetTracks();
            // ToArray collects the empty tracks before the loop, so removing from tracks doesn't
            // change a query that is still running.
            var unUsedTracks = tracks
                .Where(x => x.Sprints.Count() == 0)
                .ToArray();

            // The file is written only when something was removed.
            if (unUsedTracks.Length > 0)
            {
                foreach (Track t in unUsedTracks)
                    tracks.Remove(t);

                SaveTracks(tracks);
            }
        }

        public Settings GetSettings()
        {
            try
            {
                return LoadFile<Settings>(MapSettingsPath("Settings.xml"));
            }
            catch (Exception)
            {
                // File does not exist or inkompatible settings, return default
                return Settings.Default;
            }
        }

        public Sprint GetSprint(Guid id)
        {
            try
            {
                // Guid's default string form is the "D" format, so this name matches the one
                // SaveSprint writes.
                using (FileStream fs = new FileStream(MapSettingsPath("Sprint_" + id + ".xml.gz"), FileMode.Open, FileAccess.Read))
                {
                    byte[] buffer = new byte[fs.Length];
                    fs.Read(buffer, 0, ((int)fs.Length));

                    Sprint sprint = SprintHelper.FromCompressedBytes(buffer);
                    // Marks the sprint as matching its stored copy, since it was just read from
                    // disk.
                    sprint.Saved = true;
                    return sprint;
                }
            }
            catch (DirectoryNotFoundException e)
            {
                // A missing file or folder becomes a RepositoryException; other IO errors pass
                // through unchanged.
                throw new RepositoryException("Sprint not found", e);
            }
            catch (FileNotFoundException e)
            {
                throw new RepositoryException("Sprint not found", e);
            }
        }

        public IEnumerable<string> ListSkins(Size size)
        {
            try
            {
                string skinFolder = SkinFolder(size);
                // Each subfolder is one skin and its folder name is the skin name; for size
                // 480x640 the folder read is "<ApplicationFolder>Skins\480x640". GetDirectories
                // runs when the query is built, so a missing folder is caught here.
                return from dir in new DirectoryInfo(skinFolder).GetDirectories()
                       select dir.Name;
            }
            catch (DirectoryNotFoundException)
            {
                // A size with no skin folder yields no skins rather than an error.
                return new List<string>();
            }
        }

        private static string SkinFolder(Size size)
        {
            // Same layout as MapSkinPath, but without the skin name and without the trailing
            // backslash.
            return string.Format("{0}Skins\\{1}x{2}", Global.ApplicationFolder, size.Width, size.Height);
        }

        public IEnumerable<Size> GetSkinSizes()
        {
            List<Size> sizes = new List<Size>();
            // A missing Skins folder yields an empty list.
            DirectoryInfo dir = new DirectoryInfo(Global.ApplicationFolder + "Skins");
            if (dir.Exists)
            {
                foreach (DirectoryInfo subDir in dir.GetDirectories())
                {
                    try
                    {
                        // A folder named "480x640" yields Size(480, 640). Non-numeric,
                        // out-of-range or missing parts are skipped.
                        var size = subDir.Name.Split('x');
                        // Only the first two parts are read, so a folder named "480x640x2" also
                        // yields Size(480, 640).
                        int w = Convert.ToInt32(size[0]);
                        int h = Convert.ToInt32(size[1]);
                        sizes.Add(new Size(w, h));
                    }
                    catch (FormatException)
                    { }
                    catch (OverflowException)
                    { }
                    catch (IndexOutOfRangeException)
                    { }
                }
            }

            return sizes;
        }

        /// <summary>
        /// Returns null when the skin folder or its Definition.xml is missing; XML that doesn't
        /// match SkinReference still throws from the serializer.
        /// </summary>
        public SkinReference GetSkin(string name, Size size)
        {
            try
            {
                // MapSkinPath ends with a backslash, so the file name can be appended directly.
                string path = MapSkinPath(size, name);
                return LoadFile<SkinReference>(path + "Definition.xml");
            }
            catch (FileNotFoundException)
            {
                return null;
            }
            catch (DirectoryNotFoundException)
            {
                return null;
            }
        }

        public void SaveSkin(SkinReference skin, Size size, string name, string backgroundImagePath)
        {
            string path = MapSkinPath(size, name);

            // Create catalog if it doesn't exist
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);

            var skinDefinitionFile = Path.Combine(path, "Definition.xml");
            // When no file exists at the background path, nothing is copied, but the definition is
            // still saved.
            if (File.Exists(backgroundImagePath))
            {
                var sourceFile = backgroundImagePath;
                // The image is stored beside Definition.xml under the name in
                // skin.BackgroundImage, overwriting any file already there.
                var targetFile = Path.Combine(Path.GetDirectoryName(skinDefinitionFile), skin.BackgroundImage);
                // Plain string comparison: the copy is skipped only when both paths are written
                // exactly alike.
                if (sourceFile != targetFile)
                    File.Copy(sourceFile, targetFile, true);
            }

            SaveFile<SkinReference>(skinDefinitionFile, skin);
        }

        public Bitmap LoadBackgroundImage(string skinName, Size size, string imageName)
        {
            try
            {
                // Any load failure yields null.
                // Read through a file stream, which takes the backslash paths; the copy lets the
                // stream close.
                using (var stream = File.OpenRead(MapSkinPath(size, skinName) + "\\" + imageName))
                using (var loaded = new Bitmap(stream))
                    return new Bitmap(loaded);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public void SaveTracks(List<Track> tracks)
        {
            // The cache is cleared before the write, so the next GetTracks reads the file back
            // from disk.
            _tracksCache = null;
            SaveFile(MapSettingsPath("Tracks.xml"), tracks);
        }

        public void UpdateTrack(Track track)
        {
            var tracks = GetTracks();
            // Removes every track with this id, then appends the new version, so a changed track
            // moves to the end of the file order.
            tracks.RemoveAll(x => x.Id == track.Id);
            tracks.Add(track);

            SaveTracks(tracks);
        }

        public void SaveSettings(Settings settings)
        {
            SaveFile(MapSettingsPath("Settings.xml"), settings);
        }

        /// <summary>
        /// Writes only the sprint file, replacing any earlier one for the same id; Tracks.xml is
        /// not changed here.
        /// </summary>
        public void SaveSprint(Sprint sprint)
        {
            string filename = MapSettingsPath("Sprint_" + sprint.Id.ToString("D") + ".xml.gz");

            // The settings folder may not exist yet on the first save.
            if (!Directory.Exists(Path.GetDirectoryName(filename)))
                Directory.CreateDirectory(Path.GetDirectoryName(filename));

            using (FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.Write))
            using (BinaryWriter writer = new BinaryWriter(fs))
            {
                var buffer = SprintHelper.ToCompressedBytes(sprint);
                writer.Write(buffer);
            }
        }

        public void DeleteSprint(Sprint sprint)
        {
            var tracks = GetTracks();
            // Pairs each track with each of its sprints to find the first track that holds this
            // sprint id.
            var track = tracks
                .SelectMany(t => t.Sprints, (t, s) => new { t, s })
                .Where(c => c.s.Id == sprint.Id)
                .Select(c => c.t)
                .FirstOrDefault();
            // When no track lists the sprint, nothing is changed, and its sprint file is not
            // deleted either.
            if (track != null)
            {
                var sessionReference = track.Sprints.Where(x => x.Id == sprint.Id).FirstOrDefault();
                track.Sprints.Remove(sessionReference);

                // The track list is written first, then the sprint file removed; File.Delete does
                // nothing if the file is already gone.
                SaveTracks(tracks);
                File.Delete(MapSettingsPath("Sprint_" + sprint.Id.ToString("D") + ".xml.gz"));
            }
        }

        public string MapSettingsPath(string filename)
        {
            // Plain concatenation: no separator is added between folder and file name.
            return Global.SettingsFolder + filename;
        }

        public string MapSkinPath(Size size, string name)
        {
            // For size 240x320 and name "Blue" this gives
            // "<ApplicationFolder>Skins\240x320\Blue\"; the trailing backslash lets callers append
            // a file name.
            return Global.ApplicationFolder + "Skins\\" + size.Width + "x" + size.Height + "\\" + name + "\\";
        }

        /// <summary>
        /// Serializes with obj's runtime type, while LoadFile reads with typeof(T). FileMode.Create
        /// empties any existing file before writing.
        /// </summary>
        public void SaveFile<T>(string file, T obj)
        {
            // Create subdirectory if it doesn't exist
            if (!Directory.Exists(Path.GetDirectoryName(Path.GetFullPath(file))))
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));

            FileStream fs = null;
            try
            {
                fs = new FileStream(file, FileMode.Create);
                var serializer = new XmlSerializer(obj.GetType());
                serializer.Serialize(fs, obj);
            }
            finally
            {
                // The stream is closed even when serializing throws, which can leave a partly
                // written file.
                if (fs != null)
                    fs.Close();
            }
        }

        /// <summary>
        /// Reads the file as exactly T. A missing file or folder throws FileNotFoundException or
        /// DirectoryNotFoundException, which GetTracks and GetSkin catch.
        /// </summary>
        public T LoadFile<T>(string file)
        {
            FileStream fs = null;
            try
            {
                fs = new FileStream(file, FileMode.Open);
                var serializer = new XmlSerializer(typeof(T));
                return (T)serializer.Deserialize(fs);
            }
            finally
            {
                if (fs != null)
                    fs.Close();
            }
        }

        public IList<TravelMethod> GetTravelMethods()
        {
            // Comes from TravelMethods; nothing is read from disk.
            return TravelMethods.Get();
        }
    }
}
