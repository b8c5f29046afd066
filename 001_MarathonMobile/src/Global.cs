/*
 * Holds process-wide state: the install folder, the settings folder path and the Settings object,
 * and applies one UI culture to all localized resource classes. The static constructor loads
 * Settings once through XmlRepository and hooks its Updated event so each update is saved.
 * CurrentCulture applies Settings.Language lazily on first read, and CultureAwareComparer sorts
 * strings with that culture.
 */
using System.Reflection;
using System.IO;
using System.Collections.Generic;
using System.Globalization;
using System;
using System.Windows.Forms;
using Marathon.Mobile.Model;
using Marathon.Mobile.Repository;
using Marathon.Mobile.Services.GpsServices;
using Marathon.Mobile.Presentation.UserInterface;
using Marathon.Shared.Model;
using Marathon.Shared.Resources;
using Environment=System.Environment;

namespace Marathon.Mobile
{
	internal static class Global
	{
		static Global()
		{
			// CodeBase is the assembly's URI; its local path gives the folder. The trailing separator
			// lets callers append file names directly.
			appPath = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath) + "\\";

			XmlRepository repo = new XmlRepository();
			Settings = repo.GetSettings();
			// Every Updated event writes Settings back through a new XmlRepository; without this
			// subscription, changes would stay in memory only.
			Settings.Updated += Settings_Updated;
		}

		public static string SettingsFolder
		{
			get { return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + AppName + "\\"; }	
		}

		public static string ApplicationFolder
		{
			get { return appPath; }
		}

		public static void SetCurrentCulture(string lang)
		{
			// A null or empty lang selects the device language, mapped to one specific culture:
			// "pt" gives "pt-BR", and an unlisted code such as "ja" gives "en-US". A non-empty
			// lang is used as given.
			if (string.IsNullOrEmpty(lang))
			{
				switch (CultureInfo.CurrentCulture.TwoLetterISOLanguageName)
				{
					case "sv":
						lang = "sv-SE";
						break;
					case "it":
						lang = "it-IT";
						break;
					case "fr":
						lang = "fr-FR";
						break;
					case "de":
						lang = "de-DE";
						break;
					case "nl":
						lang = "nl-NL";
						break;
					case "es":
						lang = "es-ES";
						break;
					case "el":
						lang = "el-GR";
						break;
					case "ko":
						lang = "ko-KR";
						break;
					case "hu":
						lang = "hu-HU";
						break;
					case "pt":
						lang = "pt-BR";
						break;
                    case "cs":
				        lang = "cs-CZ";
				        break;
                    case "ru":
				        lang = "ru-RU";
				        break;
                    case "uk":
				        lang = "uk-UA";
				        break;
					default:
						lang = "en-US";
						break;
				}
			}

		    CultureInfo culture;
			// A culture name that cannot be created falls back to en-US; only
			// PlatformNotSupportedException tells the user, other failures fall back silently.
			try
			{
				culture = new CultureInfo(lang);
			}
			catch (PlatformNotSupportedException)
			{
				lang = "en-US";
				MessageBox.Show("The selected language is not supported on your device. Reverting to English");
				culture = new CultureInfo(lang);
			}
			catch (Exception)
			{
				lang = "en-US";
				culture = new CultureInfo(lang);
			}

		    MainResources.Culture = culture;
			MenuResources.Culture = culture;
		    MiscFormResources.Culture = culture;
			GpsLocalization.Culture = culture;
			TravelMethodResources.Culture = culture;
			ItemDescriptions.Culture = culture;

			// Stores the name actually applied, so it is "en-US" after a fallback.
			Settings.Language = lang;
		}
		
		public static CultureInfo CurrentCulture
		{
            get
            {
                // Null means no culture has been applied yet, so the first read applies the saved
                // language.
                if (MainResources.Culture == null)
                {
                    SetCurrentCulture(Settings.Language);
                }
                return MainResources.Culture;
            }
		}

		public class CultureAwareComparer : IComparer<string>
		{
			public int Compare(string x, string y)
			{
				// Case-sensitive, ordered by the current UI culture.
				return string.Compare(x, y, false, Global.CurrentCulture);
			}
		}

		public static Marathon.Mobile.Model.Settings Settings { get; private set; }

		public static string AppName
		{
			get { return "Marathon"; }
		}

		private static readonly string appPath;

		#region Settings Save

		private static void Settings_Updated(object sender, EventArgs e)
		{
			XmlRepository repo = new XmlRepository();
			repo.SaveSettings(Settings);
		}

		#endregion
	}
}
