/*
 * A rectangle on a Canvas that is selected by a click, moved by dragging its main body and resized
 * by dragging one of four corner handles. OnMouseMove turns the pointer position in the parent's
 * coordinates into a new Canvas position and size. It then raises Resizing with the handle that
 * moved, so the owner can snap or clamp the result. Outside creation, a drag goes ahead only after
 * a press on an already selected tracker has captured the mouse to one of its shapes. In
 * mouse-creation mode the first move captures the bottom-right handle, and the next button release
 * or focus loss ends creation by raising Created and then Selected.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace BririTor.Common.UserControls
{
    /// <summary>
    /// RectTracker.xaml 的交互逻辑
    /// </summary>
    public partial class RectTracker : UserControl
    {
        private Point clickPoint;
        /// <summary>
        /// True while one of this tracker's shapes holds mouse capture; OnMouseMove ignores
        /// movement unless it is set, and a button release clears it.
        /// </summary>
        private bool isMouseCapturedByTracker;

        /// <summary>
        /// One-shot flag set by CreateByMouse; the next OnMouseMove uses it to capture the
        /// bottom-right handle and then clears it.
        /// </summary>
        private bool isCreateByMouse;
        private bool isCreating;
        /// <summary>
        /// Step used when a left or top edge is dragged past the opposite edge; Initialize assigns
        /// it without the Step setter's positive check.
        /// </summary>
        private double gridStep;

        /// <summary>
        /// Pointer position inside the tracker at the press, so a body drag keeps the same grab
        /// point under the cursor.
        /// </summary>
        private double localMouseOffsetX, localMouseOffsetY;

        private int dataObjectHash;

        public RectTracker()
        {
            this.InitializeComponent();

            SetLeft(0);
            SetTop(0);

            IsSelected = false;
        }

        #region 事件

        /// <summary>
        /// Raised on each handled drag step, after position and size have already changed, carrying
        /// the handle that moved.
        /// </summary>
        public event ResizingEventHandler Resizing;

        public event EventHandler RectTrackerSelected; 
        public event EventHandler RectTrackerDeselected;
        public event EventHandler RectTrackerCreated;

        #endregion

        #region 属性依赖

        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register(
            nameof(IsSelected),
            typeof(bool),
            typeof(RectTracker),
            new FrameworkPropertyMetadata(false, IsSelectedCallback));

        #endregion

        #region 属性

        public bool IsCreating
        {
            get { return isCreating; }
            set
            {
                isCreating = value;
                if (isCreating)
                {
                    rightBottomHandle.Cursor = Cursors.Cross;
                }
                else
                {
                    rightBottomHandle.Cursor = Cursors.SizeNWSE;
                }
            }
        }

        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        /// <summary>
        /// A value of zero or less is ignored, so the previous step is kept.
        /// </summary>
        public double Step
        {
            get { return gridStep; }
            set
            {
                if (value > 0)
                {
                    gridStep = value;
                }
            }
        }

        public int DataObjectHash
        {
            get { return dataObjectHash; }
            set { dataObjectHash = value; }
        } 

        #endregion

        /// <summary>
        /// Example: position (64, 32, 1, 1) with createByMouse true places a one-unit tracker at
        /// (64, 32) in creation mode, selected and focused, so the first mouse move starts sizing
        /// it from that corner.
        /// </summary>
        public void Initialize(Rect position, double gridStep, bool createByMouse, int dataObjectHash)
        {
            SetLeft(position.Left);
            SetTop(position.Top);

            this.Width = position.Width;
            this.Height = position.Height;

            this.gridStep = gridStep;

            this.dataObjectHash = dataObjectHash;

            IsCreating = createByMouse;

            CreateByMouse(createByMouse);
        }

        public Double GetLeft()
        {
            return Canvas.GetLeft(this);
        }

        public void SetLeft(Double relativeLeft)
        {
            Canvas.SetLeft(this, relativeLeft);
        }

        public Double GetTop()
        {
            return Canvas.GetTop(this);
        }

        public void SetTop(Double relativeTop)
        {
            Canvas.SetTop(this, relativeTop);
        }

        #region 属性变更回调

        private static void IsSelectedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs arg)
        {
        } 

        #endregion

        private void CreateByMouse(bool isCreateByMouse)
        {
            // 通过拖拽创建矩形

            if (isCreateByMouse)
            {
                this.IsSelected = true;
                this.isCreateByMouse = true;
                this.Focus();
            }
        }

        /// <summary>
        /// Ending creation here covers focus leaving before the button is released; IsCreating is
        /// cleared first so OnMouseLeftButtonUp will not raise Created a second time.
        /// </summary>
        private void OnLostFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (this.IsCreating)
            {
                this.IsCreating = false;
                RaiseCreatedEvent();

                RaiseSelectedEvent();
            }

            // Selection is dropped only when focus moves to another RectTracker, so focusing any
            // other control keeps this tracker selected.
            if (IsSelected && e.NewFocus is RectTracker)
            {
                IsSelected = false;
                RaiseDeselectedEvent();
            }

            e.Handled = true;
        }

        /// <summary>
        /// Takes the highest ZIndex among the parent Canvas children and adds one. Because max
        /// starts at 0, negative indexes count as 0; if the parent is not a Canvas, the exception
        /// is caught and the index becomes 1.
        /// </summary>
        private void BringToTop()
        {
            int max = 0;

            try
            {
                foreach (UIElement e in (Parent as Canvas).Children)
                {
                    max = Panel.GetZIndex(e) > max ? Panel.GetZIndex(e) : max;
                }
            }
            catch (Exception)
            {

            }

            Panel.SetZIndex(this, max + 1);
        }

        /// <summary>
        /// A press on an unselected tracker, or on the tracker itself, only selects it and brings
        /// it to the top. A drag starts only when a child shape of an already selected tracker is
        /// pressed; that press captures the mouse to the shape and records the grab point.
        /// </summary>
        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this.IsSelected && !sender.Equals(this))
            {   // 如果已经被选择，且鼠标并非点击在tracker上，而是在它的子组件上
                isMouseCapturedByTracker = (sender as Shape).CaptureMouse();
                clickPoint = e.GetPosition(Parent as FrameworkElement);
                localMouseOffsetX = e.GetPosition(this).X;
                localMouseOffsetY = e.GetPosition(this).Y;
            }
            else
            {   // 如果还没有被选择，或者点击的是tracker
                IsSelected = true;
                BringToTop();
            }

            this.Focus();

            RaiseSelectedEvent();
            e.Handled = true;
        }

        /// <summary>
        /// Release ends any drag by dropping capture; if the tracker was still being created,
        /// creation finishes here with Created followed by Selected.
        /// </summary>
        private void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            (sender as Shape).ReleaseMouseCapture();

            isMouseCapturedByTracker = false;

            if (this.IsCreating)
            {
                this.IsCreating = false;
                RaiseCreatedEvent();

                RaiseSelectedEvent();
            }

            e.Handled = true;
        }

        /// <summary>
        /// Resizes or moves the tracker according to which shape sent the event; rr and rb are the
        /// inclusive right and bottom edges, so a tracker at left 10 with width 100 has rr = 109.
        /// </summary>
        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            double curLeft = e.GetPosition(Parent as FrameworkElement).X;
            double curTop = e.GetPosition(Parent as FrameworkElement).Y;

            double rl = Canvas.GetLeft(this);
            double rr = rl + this.Width - 1;
            double rt = Canvas.GetTop(this);
            double rb = rt + this.Height - 1;

            // In creation mode the first move captures the bottom-right handle and handles this
            // event as if it came from there, so moving the pointer after the press grows the new
            // rectangle from its top-left corner.
            if (isCreateByMouse)
            {
                isMouseCapturedByTracker = rightBottomHandle.CaptureMouse();
                this.isCreateByMouse = false;
                sender = rightBottomHandle;
            }

            // Nothing changes unless the left button is down, this tracker holds capture and it is
            // selected.
            if ((Mouse.LeftButton != MouseButtonState.Pressed)
                || (!isMouseCapturedByTracker)
                || (!IsSelected))
            {
                return;
            }                      

            if (sender.Equals(leftTopHandle))
            {
                // Right and bottom edges stay fixed. Example: rr = 109 and pointer x 50 give
                // newLeft 50 and width 109 - 50 + 1 = 60; a pointer at or past rr puts the left
                // edge one step before rr, giving width gridStep + 1.
                double newLeft = curLeft < rr ? curLeft + GetLeftTopOffset(curLeft) : rr - gridStep;

                double newTop = curTop < rb ? curTop + GetLeftTopOffset(curTop) : rb - gridStep;

                Canvas.SetTop(this, newTop);
                Canvas.SetLeft(this, newLeft);

                this.Width = rr - newLeft + 1;
                this.Height = rb - newTop + 1;

                RaiseResizingEvent(new ResizingEventArgs(ResizingPosition.LeftTop));
            }
            else if (sender.Equals(leftBottomHandle))
            {
                // Right edge and top stay fixed; the bottom follows the pointer, and a pointer
                // above the top gives a non-positive height that falls back to GetMinSize.
                double newLeft = curLeft < rr ? curLeft + GetLeftTopOffset(curLeft) : rr - GetMinSize();

                Canvas.SetLeft(this, newLeft);

                double newWidth = rr - newLeft + 1;
                double newHeight = curTop + GetRightBottomOffset(curTop) - rt;

                this.Width = newWidth;
                this.Height = newHeight > 0 ? newHeight : GetMinSize();

                RaiseResizingEvent(new ResizingEventArgs(ResizingPosition.LeftBottom));
            }
            else if (sender.Equals(rightTopHandle))
            {
                double newTop = curTop < rb ? curTop + GetLeftTopOffset(curTop) : rb - GetMinSize();

                Canvas.SetTop(this, newTop);

                double newWidth = curLeft + GetRightBottomOffset(curLeft) - rl;
                double newHeight = rb - newTop + 1;

                this.Width = newWidth > 0 ? newWidth : GetMinSize();
                this.Height = newHeight;

                RaiseResizingEvent(new ResizingEventArgs(ResizingPosition.RightTop));
            }
            else if (sender.Equals(rightBottomHandle))
            {
                // Top-left stays fixed. Example: rl = 10 and pointer x 75 give width 65; a pointer
                // left of rl gives a non-positive width, which is replaced by GetMinSize.
                double newWidth = curLeft + GetRightBottomOffset(curLeft) - rl;
                double newHeight = curTop + GetRightBottomOffset(curTop) - rt;

                this.Width = newWidth > 0 ? newWidth : GetMinSize();
                this.Height = newHeight > 0 ? newHeight : GetMinSize();

                if (this.Width < 32 || this.Height < 32)
                {
                    this.Width = this.Width;
                }

                RaiseResizingEvent(new ResizingEventArgs(ResizingPosition.RightBottom));
            }
            else if (sender.Equals(mainBody))
            {
                // The new top-left is the pointer minus the grab offset, and the size is
                // unchanged. Example: pointer x 200 with a grab offset of 30 puts the left edge at
                // 170.
                double offsetX = curLeft - localMouseOffsetX;
                double offsetY = curTop - localMouseOffsetY;

                offsetX += GetLeftTopOffset(offsetX);
                offsetY += GetLeftTopOffset(offsetY);

                clickPoint.X = curLeft;
                Canvas.SetLeft(this, offsetX);

                clickPoint.Y = curTop;
                Canvas.SetTop(this, offsetY);

                RaiseResizingEvent(new ResizingEventArgs(ResizingPosition.All));
            }

            e.Handled = true;
        }

        /// <summary>
        /// Returns zero, so left and top coordinates follow the pointer exactly; the Resizing
        /// subscriber does any snapping.
        /// </summary>
        private double GetLeftTopOffset(double input)
        {
            return 0;
        }

        private double GetRightBottomOffset(double input)
        {
            return 0;
        }

        private double GetMinSize()
        {
            return 1;
        }

        #region 事件触发器

        private void RaiseSelectedEvent()
        {
            if (RectTrackerSelected != null)
            {
                RectTrackerSelected(this, new EventArgs());
            }
        }

        private void RaiseDeselectedEvent()
        {
            if (RectTrackerDeselected != null)
            {
                RectTrackerDeselected(this, new EventArgs());
            }
        }

        private void RaiseCreatedEvent()
        {
            if (RectTrackerCreated != null)
            {
                RectTrackerCreated(this, new EventArgs());
            }
        }

        private void RaiseResizingEvent(ResizingEventArgs arg)
        {
            if (Resizing != null)
            {
                Resizing(this, arg);
            }
        } 

        #endregion
    }
}
