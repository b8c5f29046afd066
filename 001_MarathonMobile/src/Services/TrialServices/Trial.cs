/*
 * Runs a trial period based on tick-count timestamps stored under a product subkey of the current
 * user's Software registry key. EnsureKey writes the current time into a named value when it is
 * absent and rewrites it when its content can't be read as ticks; GetKeyDate reads it back,
 * yielding DateTime.MinValue when anything fails. Execute returns at once when the pay value is
 * present, otherwise derives the days left from the install timestamp, may show an expiry warning
 * or notice, and may exit the app. The warning and shutdown dates depend on the culture passed to
 * SetLanguage, which must be called before Execute.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Marathon.Mobile.Presentation.UserInterface;
using Microsoft.Win32;
using Marathon.Shared.Services.LogServices;

namespace Marathon.Mobile.Services.TrialServices
{
    /// <summary>
    /// Provides methods related to managing a trial version.
    /// </summary>
    public class Trial
    {
        private const string PRODUCT = "ZALDANO Software Marathon";
        /// <summary>
        /// Days left are this minus elapsed days, e.g. 12 days after install gives 18.
        /// </summary>
        private const int TRIAL_PERIOD_NR_OF_DAYS = 30;
        /// <summary>
        /// Name of the registry value holding the install timestamp read by GetInstallDate.
        /// </summary>
        private const string TRIAL_EXP_KEY = "FD3732CD-0B10-46e8-8FBA-AA1E69144DB6";
        /// <summary>
        /// Name of the value whose readable non-zero tick count makes CanUseFreeBetas true.
        /// </summary>
        private const string PAY_KEY = "CE63CE16-98CD-4667-A757-6658504C9815";
        /// <summary>
        /// Culture name from SetLanguage; IsReleasedMarket calls ToLower on it, so it must be set
        /// before Execute reaches the date checks.
        /// </summary>
        private static string s_initLanguage;

        /// <summary>
        /// Ensures that free betas are unlocked.
        /// </summary>
        public static void EnsureFreeBetas()
        {
            // Failures are only logged at verbose level, so startup carries on.
            try
            {
                // Stores the current time under the pay value when missing, which makes
                // CanUseFreeBetas true once the write succeeds.
                EnsureKey(PAY_KEY, DateTime.Now);
            }
            catch(Exception ex)
            {
                LogService.Get().WriteLine(DeviceLogLevel.Verbose, ex.ToString());
            }
        }

        private static void EnsureKey(string key, DateTime keyValue)
        {
            RegistryKey regUser = Registry.CurrentUser;
            RegistryKey softwareKey = regUser.OpenSubKey("Software", true);
            // Checks the names first so an existing product subkey is opened writable and only a
            // missing one is created.
            RegistryKey product = softwareKey.GetSubKeyNames().Any(x => x == PRODUCT)
                                      ? softwareKey.OpenSubKey(PRODUCT, true)
                                      : softwareKey.CreateSubKey(PRODUCT);

            // A missing value yields null and takes the else branch.
            var installDate = product.GetValueNames().Any(x=>x==key) ? product.GetValue(key) : null;
            if(installDate != null)
            {
                try
                {
                    // Only a validity test; the result is discarded, and a non-numeric or
                    // out-of-range value throws and gets replaced.
                    new DateTime(Convert.ToInt64(installDate));
                }
                catch(Exception )
                {
                    product.SetValue(key, keyValue.Ticks);
                }
            }
            else
            {
                // New values are written as invariant-culture strings so Convert.ToInt64 in
                // GetKeyDate parses them whatever the device culture.
                product.SetValue(key, keyValue.Ticks.ToString(CultureInfo.InvariantCulture), RegistryValueKind.String);
            }
            product.Close();
            softwareKey.Close();
            regUser.Close();
        }

        /// <summary>
        /// Executes any logic related to the trial version of the application.
        /// </summary>
        /// <param name="form">The main form.</param>
        public static void Execute(MainForm form)
        {
            try
            {
            // A present pay value skips every trial check and message.
            if(CanUseFreeBetas())
                return;

            DateTime shutdownDate = GetShutdownTime();
            DateTime warningDate = GetWarningTime();
            // Creates the install value first if needed, so a first run counts 0 elapsed days and
            // yields 30.
            long dayCount = GetDaysUntillExpiration();

            // Warns only within the last 10 days and after the warning date, e.g. 25 days since
            // install leaves 5, and 5 - 10 <= 0 passes.
            if (dayCount - 10 <= 0 && DateTime.Now > warningDate)
            {
                var dayCountByDate = Convert.ToInt32((shutdownDate - DateTime.Now).TotalDays);
                // The larger count wins, so whichever source allows more time is shown, e.g. 5 by
                // install and 20 by date shows 20.
                dayCount = Math.Max(dayCountByDate, dayCount);
                
                // Zero or fewer days shows the expired message instead.
                if (dayCount > 0)
                {
                    MessageBox.Show(string.Format(MiscFormResources.TrialAboutToExpire, dayCount, MiscFormResources.Url));
                }
                else
                {
                    MessageBox.Show(string.Format(MiscFormResources.TrialExpired, MiscFormResources.Url));
                }
            }

            // dayCount may have been raised above, so exiting needs both negative days and a
            // passed shutdown date.
            if (dayCount < 0 && DateTime.Now > shutdownDate)
            {
                form.ExitApp();
            }
            }
            catch (Exception ex)
            {
                LogService.Get().WriteLine(DeviceLogLevel.Verbose, ex.ToString());
            }
        }

        /// <summary>
        /// Released-market cultures get their own fixed date; every other culture shares one date
        /// used for both warning and shutdown.
        /// </summary>
        private static DateTime GetShutdownTime()
        {
            if(IsReleasedMarket())
                return new DateTime(2009, 12, 15);
            return new DateTime(2020,1,1);
        }

        private static DateTime GetWarningTime()
        {
            if(IsReleasedMarket())
                return new DateTime(2009, 11, 15);
            return new DateTime(2020, 1, 1);
        }

        private static bool IsReleasedMarket()
        {
            // Exact match on the lowercased full culture name; a neutral name such as "en" falls
            // to default.
            switch (s_initLanguage.ToLower())
            {
            case "en-us":
                return true;
            case "en-gb":
                return true;
            case "en-au":
                return true;
            case "en-sg":
                return true;
            case "en-ca":
                return true;
            case "en-ie":
                return true;
            case "fr-be":
                return true;
            case "fr-ca":
                return true;
            case "fr-lu":
                return true;
            case "fr-fr":
                return true;
            case "it-it":
                return true;
            case "nl-be":
                return true;
            case "de-de":
                return true;
            case "el-gr":
                return true;
            case "es-es":
                return true;
            case "es-us":
                return true;
            case "nl-nl":
                return true;
            case "pt-br":
                return true;
            case "zh-hk":
                return true;
            case "ja-jp":
                return true;
            case "es-mx":
                return true;
            case "nb-no":
                return true;
            case "nn-no":
                return true;
            case "pl-pl":
                return true;
            case "pt-pt":
                return true;
            case "zh-tw":
                return true;
            default:
                return false;
            }
        }

        private static void EnsureExpirationKey()
        {
            EnsureKey(TRIAL_EXP_KEY, DateTime.Now);
        }

        private static long GetDaysUntillExpiration()
        {
            
            EnsureExpirationKey();

            // Elapsed days are rounded to the nearest whole day before being subtracted.
            long days = Convert.ToInt64((DateTime.Now - GetInstallDate()).TotalDays);

            return TRIAL_PERIOD_NR_OF_DAYS - days;
        }

        /// <summary>
        /// Gets whether or not to use the free betas.
        /// </summary>
        /// <returns></returns>
        public static bool CanUseFreeBetas() 
        {
            // A missing key or value converts to 0 ticks, which is DateTime.MinValue, so only a
            // stored non-zero count passes.
            return GetKeyDate(PAY_KEY) != DateTime.MinValue;
        }

        private static DateTime GetKeyDate(string key)
        {
            long installDate = 0;
             RegistryKey regCurrentUser = null;
            RegistryKey software = null;
            RegistryKey product = null;
            try
            {
                regCurrentUser = Registry.CurrentUser;
                // Opened read-only, unlike in EnsureKey, since nothing is written here.
                software = regCurrentUser.OpenSubKey("Software");
                product = software.OpenSubKey(PRODUCT);
                var value = product.GetValue(key);
                installDate = Convert.ToInt64(value);
            }
            catch(Exception)
            {
            }
            finally
            {
                if (regCurrentUser != null) regCurrentUser.Close();
                if (software != null) software.Close();
                if (product != null) product.Close();
            }

            // With nothing read, installDate stays 0 and this returns DateTime.MinValue, the
            // marker callers compare against.
            return new DateTime(installDate);
        }

        private static DateTime GetInstallDate()
        {
            return GetKeyDate(TRIAL_EXP_KEY);
        }

        /// <summary>
        /// Sets the language used for determining whether or not to enable the trial features.
        /// </summary>
        /// <param name="culture">The culture.</param>
        public static void SetLanguage(CultureInfo culture)
        {
            // Stores the culture name, e.g. "en-US", which IsReleasedMarket compares in lowercase.
            s_initLanguage = culture.ToString();
        }
    }
}
