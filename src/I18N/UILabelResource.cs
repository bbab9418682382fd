/*
 * Serves localized UI strings from the UILabel resources embedded in this assembly. Callers pass
 * one of the string constants as a key to GetValue.
 */
namespace BririTor.Common.I18N
{
    using System;
    using System.Resources;
    using System.Reflection;
    using System.Threading;

    /// <summary>
    /// Only static members are used, and the private constructor keeps instances from being
    /// created.
    /// </summary>
    public class UILabelResource
    {
        /// <summary>
        /// Each constant holds a resource key, not display text. A constant's name and its key can
        /// differ, as WarningDialogMessageDeleteRegion holds the key WarningMessageDeleteRegion, so
        /// a new entry's value must match the name in the resource file.
        /// </summary>
        public const string WarningDialogMessageDeleteRegion = "WarningMessageDeleteRegion";
        public const string WarningDialogMessageDeleteAllRegions = "WarningMessageDeleteAllRegions";
        public const string WarningDialogCaption = "WarningDialogCaption";
        public const string WarningDialogMessageMustBeOneRegion = "WarningDialogMessageMustBeOneRegion";

        public const string ExceptionConnectLNVRFailed = "ExceptionConnectLNVRFailed";
        public const string ExceptionConnectChannelFailed = "ExceptionConnectChannelFailed";
        public const string ExceptionAccessDenied = "ExceptionAccessDenied";
        public const string ExceptionLNVRVersionNotSupported = "ExceptionLNVRVersionNotSupported";
        public const string ExceptionGetChannelInfoError = "ExceptionGetChannelInfoError";
        public const string ExceptionGetMDConfigError = "ExceptionGetMDConfigError";
        public const string ExceptionSetMDConfigError = "ExceptionSetMDConfigError";
        public const string ExceptionMDConfigInfoExpired = "ExceptionMDConfigInfoExpired";
        public const string ButtonOKContent = "ButtonOKContent";
        public const string ButtonYesContent = "ButtonYesContent";
        public const string ButtonNoContent = "ButtonNoContent";
        public const string ButtonRestartContent = "ButtonRestartContent";
        public const string ButtonContinueContent = "ButtonContinueContent";
        public const string ButtonCloseContent = "ButtonCloseContent";
        public const string ButtonCancelContent = "ButtonCancelContent";
        public const string MessageInvalidPath = "MessageInvalidPath";
        /// <summary>
        /// Even the default server address comes from the resources, so it can differ by culture
        /// like any other label.
        /// </summary>
        public const string DefaultLNVRServerAddress = "DefaultLNVRServerAddress";
        public const string InvalidLNVRServerAddress = "InvalidLNVRServerAddress";
        public const string SensitivityOfChannelNeedSave = "SensitivityOfChannelNeedSave";
        public const string FainalSave = "FainalSave";
        public const string ConnectingLNVRServer = "ConnectingLNVRServer";
        public const string WarningDialogMessageReachMaxRegionCount = "WarningMessageReachMaxRegionCount";
        public const string WarningMessageReloadChannelList = "WarningMessageReloadChannelList";
        public const string WarningMessageDecodeFailed = "WarningMessageDecodeFailed";
        public const string WarningDialogValidateChannelFailed = "WarningDialogValidateChannelFailed";
        public const string ProgressValidatingChannel = "ProgressValidatingChannel";

        /// <summary>
        /// Base name of the embedded resources; ResourceManager adds culture names to it to find
        /// satellite resources and falls back to the neutral set.
        /// </summary>
        private const string ResourceName = "BririTor.Common.I18N.UILabel";
        /// <summary>
        /// Created once when the type initializes and shared by all calls; ResourceManager caches
        /// each culture's resource set after its first lookup.
        /// </summary>
        private static ResourceManager rm = new ResourceManager(ResourceName, Assembly.GetExecutingAssembly());

        private UILabelResource()
        {
        }

        /// <summary>
        /// Method with which one can get the requested string from the resource for the current locale
        /// </summary>
        /// <param name="key">Key of the corresponding Message/Text</param>
        /// <returns>Value of the requested key</returns>
        public static String GetValue(String key)
        {
            // The lookup follows the thread's CurrentUICulture. An unknown key returns null.
            return rm.GetString(key, Thread.CurrentThread.CurrentUICulture);
        }
    }
}
