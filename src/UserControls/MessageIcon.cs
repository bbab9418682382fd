namespace BririTor.Common.UserControls
{
    /// <summary>
    /// The icon that MessageDialog shows beside its message.
    /// </summary>
    public enum MessageIcon
    {
        InformationIcon,
        WarningIcon,
        CriticalIcon
    }
}
