/*
 * Starts the app: registers a logger for unhandled exceptions, reads strings from several resource
 * classes, then runs MainForm on the message loop until it closes.
 */
using System;
using System.Windows.Forms;
using Marathon.Mobile.Model;
using Marathon.Mobile.Presentation.UserInterface;
using Marathon.Mobile.Properties;
using Marathon.Shared.Services.LogServices;
using Marathon.Shared.Model;
using Marathon.Shared.Resources;

namespace Marathon.Mobile
{
    static class Program
    {
        [MTAThread]
        static void Main()
        {
            // Registered first so that a failure during the resource reads or inside the form is
            // still written to the device log.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            EnsureDllUsage();

            Application.Run(new MainForm());
        }

        private static void EnsureDllUsage()
        {
            //Making sure that the resource library and Marathon.Shared are referenced, since it is used by the 
            //annoucement instructions
            var s = MainResources.AltitudeDiagramDescription;
            s += MiscFormResources.AnnouncementGoalComparation;
            s += MenuResources.Altitude;
            s += Marathon.Mobile.Services.GpsServices.GpsLocalization.DopExcellent;
            s += TravelMethodResources.All;
            s += ItemDescriptions.AverageSpeedDescription;
            // Passing the concatenated text to a method makes the reads above real uses of the
            // value.
            DoNothing(s);
        }

        /// <summary>
        /// Dummy method
        /// </summary>
        /// <param name="dummy"></param>
        /// <returns>Dummy string</returns>
        static string DoNothing(string dummy)
        {
            return dummy;
        }

        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // Any exception from the logger is swallowed, so the handler itself never throws while
            // the runtime is already reporting a failure.
            try
            {
                LogService.Get().WriteLine(DeviceLogLevel.Normal, e.ExceptionObject.ToString());
            }
            catch (Exception)
            {
            }
        }
    }
}
