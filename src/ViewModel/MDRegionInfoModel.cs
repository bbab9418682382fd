/*
 * Bindable wrapper around a single WPF Rect that exposes its position and size as whole numbers.
 * Each setter updates the rect and raises a change notification only when the integer value
 * actually changes.
 */
using BririTor.Common.DataModel;
using BririTor.Common.PropertyChangedNotifier;
using System.Windows;

namespace BririTor.Common.ViewModel
{
    public class MDRegionInfoModel : NotifyPropertyChangedObject
    {
        /// <summary>
        /// Rect is a value type, so the default constructor leaves it at 0,0 with zero size, and
        /// the properties edit this field in place.
        /// </summary>
        private Rect regionRect;

        public MDRegionInfoModel()
        {
        }

        public MDRegionInfoModel(Rectangle rectangle)
        {
            // The fields are copied directly, so no change notifications fire during construction.
            this.regionRect.X = rectangle.Left;
            this.regionRect.Y = rectangle.Top;
            this.regionRect.Width = rectangle.Width;
            this.regionRect.Height = rectangle.Height;
        }

        public MDRegionInfoModel(Rect rect)
        {
            regionRect = rect;
        }

        public int Width
        {
            get { return (int)regionRect.Width; }
            set
            {
                // The comparison uses the truncated value: with a stored width of 10.7 the getter
                // returns 10, and setting 10 leaves 10.7 unchanged. A negative value makes Rect
                // throw.
                if (value != (int)regionRect.Width)
                {
                    regionRect.Width = value;
                    OnPropertyChanged(() => Width);
                }
            }
        }

        public int Height
        {
            get { return (int)regionRect.Height; }
            set
            {
                if (value != (int)regionRect.Height)
                {
                    regionRect.Height = value;
                    OnPropertyChanged(() => Height);
                }
            }
        }

        public int Top
        {
            get { return (int)regionRect.Top; }
            set
            {
                if (value != (int)regionRect.Top)
                {
                    regionRect.Y = value;
                    OnPropertyChanged(() => Top);
                }
            }
        }

        public int Left
        {
            get { return (int)regionRect.Left; }
            set
            {
                if (value != (int)regionRect.Left)
                {
                    regionRect.X = value;
                    OnPropertyChanged(() => Left);
                }
            }
        }
    }
}
