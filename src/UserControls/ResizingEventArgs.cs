/*
 * Read-only carrier for the ResizingPosition handle that a resize event reports, fixed when
 * constructed.
 */
namespace BririTor.Common.UserControls
{
    public class ResizingEventArgs
    {
        private ResizingPosition handle;

        public ResizingEventArgs(ResizingPosition handle)
        {

            this.handle = handle;
        }

        public ResizingPosition Handle
        {
            get
            {
                return this.handle;
            }
        }

    }
}
