using System;

namespace BririTor.Common.UserControls
{
    /// <summary>
    /// The buttons that MessageDialog shows; they combine with |.
    /// </summary>
    [Flags]
    public enum MessageButton
    {
        Yes = 1,
        No = 2,
        Cancel = 4,
        Close = 8,
        OK = 16,
        Restart = 32,
        Continue = 64
    }
}
