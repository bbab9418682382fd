/*
 * Static helpers around System.Diagnostics.Process. They start a file or program with a success
 * flag and message, detect another running copy of the entry executable, and open a web address in
 * Internet Explorer. Start failures are logged through BririTorLogger rather than thrown.
 */
using BririTor.Common.AppLogger;
using BririTor.Common.I18N;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace BririTor.Common.Utility
{
    public class ProcessManager
    {
        #region fields

        private const string IExplorerName = "IExplore.exe";
        private const string HttpAddressFormater = @"http://{0}";
        private const string HttpAddressHeader = "http://";
        private const string HttpsAddressHeader = "https://";

        private static readonly string MessageInvalidPath = UILabelResource.GetValue("MessageInvalidPath");
        
        #endregion fields

        #region public methods

        /// <summary>
        /// Start application.
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns>Invoke status</returns>
        public static bool CreateProcess(string fileName, out string errorMessage)
        {
            try
            {
                // On failure, the exception message goes to errorMessage and false is returned; on
                // success, errorMessage is null.
                Process.Start(fileName);
                errorMessage = null;
                return true;
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                BririTorLogger.Log(ex, TraceEventType.Error);
                return false;
            }
        }

        public static bool HasStarted()
        {
            Process curProcess = Process.GetCurrentProcess();
            Process[] processList = Process.GetProcessesByName(curProcess.ProcessName);
            foreach (Process process in processList)
            {
                // A matching process name is not enough. Another process counts only when its ID
                // differs and its main module resolves to the same full path as the entry
                // assembly.
                if ((process.Id != curProcess.Id) &&
                    (Path.GetFullPath(Assembly.GetEntryAssembly().Location) ==
                    Path.GetFullPath(process.MainModule.FileName)))
                {
                    return true;
                }
            }
            return false;
        }

        public static void OpenWebSite(string httpPath)
        {
            if (!httpPath.StartsWith(HttpAddressHeader, StringComparison.CurrentCultureIgnoreCase) &&
                !httpPath.StartsWith(HttpsAddressHeader, StringComparison.CurrentCultureIgnoreCase))
            {
                httpPath = string.Format(HttpAddressFormater, httpPath);
            }

            try
            {
                // The address is wrapped in quotes, with inner quotes escaped as %22, so it
                // reaches the browser as a single argument.
                Process.Start(IExplorerName, "\"" + httpPath.Replace("\"", "%22") + "\"");
            }
            catch (Exception e)
            {
                BririTorLogger.Log(e, TraceEventType.Error);
            }
        }

        #endregion public methods
    }
}
