/*
 * Hosts RectTracker controls on the inner screenCanvas and keeps them in step with a bound
 * ObservableCollection of MDRegionInfoModel. Each tracker is paired with a model by storing the
 * model's GetHashCode in DataObjectHash. Replacing or changing the collection runs a diff that
 * adds trackers for unmatched models and removes trackers left without one. When adding is
 * enabled, a left click drops a one-unit tracker on the clicked grid cell's corner, and that
 * tracker's Created event either discards it or appends a new model. Each Resizing event snaps the
 * tracker to gridSize, keeps it inside the canvas and writes the geometry back to its model, while
 * selection changes go to the bound commands and selecting one tracker deselects the others.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Controls;
using System.Windows;
using System.Collections.Generic;
using System.Windows.Input;
using BririTor.Common.ViewModel;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace BririTor.Common.UserControls
{
    /// <summary>
    /// RectTrackerCanvas.xaml 的交互逻辑
    /// </summary>
    public partial class RectTrackerCanvas : UserControl
    {
        /// <summary>
        /// Win32 call that moves the system pointer to the given screen coordinates.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetCursorPos")]
        private static extern bool SetCursorPos(int x, int y);

        /// <summary>
        /// A finished drawing narrower or shorter than this is discarded; while drawing, a tracker
        /// smaller than this in both dimensions is held at MinDrawingSize.
        /// </summary>
        private const double MinAddingSize = 16;
        /// <summary>
        /// Initial width and height of a tracker dropped by a click.
        /// </summary>
        private const double MinDrawingSize = 1;

        /// <summary>
        /// Trackers currently on screenCanvas; every add and removal updates both this list and the
        /// canvas Children.
        /// </summary>
        private List<RectTracker> trackerList;

        /// <summary>
        /// Snapping unit in canvas units, also given to each tracker as its step.
        /// </summary>
        private double gridSize = 32;

        public RectTrackerCanvas()
        {
            this.InitializeComponent();

            trackerList = new List<RectTracker>();
        }

        #region 属性依赖

        /// <summary>
        /// Changing this clears every tracker selection through its callback.
        /// </summary>
        public static readonly DependencyProperty IsEnableToAddRegionProperty = DependencyProperty.Register(
           nameof(IsEnableToAddRegion),
           typeof(bool),
           typeof(RectTrackerCanvas),
           new UIPropertyMetadata(IsEnableToAddRegionChanged));

        public bool IsEnableToAddRegion
        {
            get { return (bool)GetValue(IsEnableToAddRegionProperty); }
            set
            {
                SetValue(IsEnableToAddRegionProperty, value);
            }
        }

        /// <summary>
        /// The canvas listens to whichever collection is currently set here and mirrors it with
        /// trackers.
        /// </summary>
        public static readonly DependencyProperty MDRegionListProperty = DependencyProperty.Register(
            nameof(MDRegionList),
            typeof(ObservableCollection<MDRegionInfoModel>),
            typeof(RectTrackerCanvas),
            new UIPropertyMetadata(MDRegionListChanged));

        public ObservableCollection<MDRegionInfoModel> MDRegionList
        {
            get { return (ObservableCollection<MDRegionInfoModel>)GetValue(MDRegionListProperty); }
            set
            {
                SetValue(MDRegionListProperty, value);
            }
        }

        /// <summary>
        /// Executed with the model of a tracker that becomes selected; the deselected and added
        /// commands below likewise receive a model.
        /// </summary>
        public static readonly DependencyProperty RegionSelectedCommandProperty = DependencyProperty.Register(
            nameof(RegionSelected),
            typeof(ICommand),
            typeof(RectTrackerCanvas),
            new UIPropertyMetadata(null));

        public ICommand RegionSelected
        {
            get { return (ICommand)GetValue(RegionSelectedCommandProperty); }
            set
            {
                SetValue(RegionSelectedCommandProperty, value);
            }
        }

        public static readonly DependencyProperty RegionDeselectedCommandProperty = DependencyProperty.Register(
            nameof(RegionDeselected),
            typeof(ICommand),
            typeof(RectTrackerCanvas),
            new UIPropertyMetadata(null));

        public ICommand RegionDeselected
        {
            get { return (ICommand)GetValue(RegionDeselectedCommandProperty); }
            set
            {
                SetValue(RegionDeselectedCommandProperty, value);
            }
        }

        public static readonly DependencyProperty RegionAddedCommandProperty = DependencyProperty.Register(
          nameof(RegionAdded),
          typeof(ICommand),
          typeof(RectTrackerCanvas),
          new UIPropertyMetadata(null));

        public ICommand RegionAdded
        {
            get { return (ICommand)GetValue(RegionAddedCommandProperty); }
            set
            {
                SetValue(RegionAddedCommandProperty, value);
            }
        }

        /// <summary>
        /// Shows or hides every tracker; trackers added while it is false start hidden.
        /// </summary>
        public static readonly DependencyProperty IsTrackerVisibleProperty = DependencyProperty.Register(
           nameof(IsTrackerVisible),
           typeof(bool),
           typeof(RectTrackerCanvas),
           new FrameworkPropertyMetadata(false, IsTrackerVisibleCallback));

        public bool IsTrackerVisible
        {
            get { return (bool)GetValue(IsTrackerVisibleProperty); }
            set
            {
                SetValue(IsTrackerVisibleProperty, value);
            }
        }

        #endregion

        #region 属性变更回调

        /// <summary>
        /// Passing null deselects all trackers, raising RegionDeselected for each one that was
        /// selected.
        /// </summary>
        private static void IsEnableToAddRegionChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender != null && sender is RectTrackerCanvas)
            {
                var trackerCanvas = sender as RectTrackerCanvas;

                trackerCanvas.DeselectOtherTrackers(null);
            }
        }

        private static void IsTrackerVisibleCallback(DependencyObject sender, DependencyPropertyChangedEventArgs arg)
        {
            if (sender != null && sender is RectTrackerCanvas)
            {
                var trackerCanvas = sender as RectTrackerCanvas;
                if ((bool)arg.NewValue)
                {
                    foreach (RectTracker rectTracker in trackerCanvas.trackerList)
                    {
                        rectTracker.Visibility = Visibility.Visible;
                    }
                }
                else
                {
                    foreach (RectTracker rectTracker in trackerCanvas.trackerList)
                    {
                        rectTracker.Visibility = Visibility.Hidden;
                    }
                }
            }
        }

        /// <summary>
        /// The old collection is unsubscribed first so it no longer triggers refreshes; then the
        /// new one is diffed and subscribed.
        /// </summary>
        private static void MDRegionListChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender != null && sender is RectTrackerCanvas)
            {
                var trackerCanvas = sender as RectTrackerCanvas;
                var oldList = e.OldValue as ObservableCollection<MDRegionInfoModel>;
                if (oldList != null)
                {
                    oldList.CollectionChanged -= trackerCanvas.MDRegionListCollectionChanged;
                }
                trackerCanvas.MDRegionListChangedHandler();
            }
        }

        /// <summary>
        /// Builds trackers for the current list, then follows later changes to it so trackers stay
        /// in step. A null list removes every tracker.
        /// </summary>
        private void MDRegionListChangedHandler()
        {
            RefreshRectTrackers(MDRegionList ?? new ObservableCollection<MDRegionInfoModel>());

            if (MDRegionList != null)
            {
                MDRegionList.CollectionChanged += MDRegionListCollectionChanged;
            }
        }

        /// <summary>
        /// Every kind of change, including Reset, rebuilds by diffing against the whole list rather
        /// than reading the changed items from e.
        /// </summary>
        private void MDRegionListCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RefreshRectTrackers(MDRegionList);
        }

        #endregion

        /// <summary>
        /// Example with gridSize 32: a click at (70, 45) gives left 70 - 6 = 64 and top 45 - 13 =
        /// 32, the corner of the clicked cell.
        /// </summary>
        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this.IsEnableToAddRegion)
            {
                double clickedLeft = e.GetPosition(screenCanvas).X;
                double clickedTop = e.GetPosition(screenCanvas).Y;

                double left = clickedLeft - (clickedLeft % gridSize);
                double top = clickedTop - (clickedTop % gridSize);

                // 初始化矩形跟踪器
                AddTracker(new Rect(left, top, MinDrawingSize, MinDrawingSize), true, 0);

                // The pointer is moved onto the new tracker's corner, converted to screen
                // coordinates, so the drag that follows sizes it from the snapped corner rather
                // than from the clicked point.
                System.Windows.Point screenPoint = this.PointToScreen(new System.Windows.Point(left, top));
                SetCursorPos((int)screenPoint.X, (int)screenPoint.Y);
            }
        }

        /// <summary>
        /// The tracker joins the canvas before Initialize, so it is in the visual tree when
        /// Initialize selects and focuses it; handlers are attached afterwards.
        /// </summary>
        private void AddTracker(Rect position, bool createByMouse, int dataObjectHash)
        {
            var tracker = new RectTracker();
            screenCanvas.Children.Add(tracker);
            tracker.Initialize(position, gridSize, createByMouse, dataObjectHash);

            tracker.Resizing += OnTrackerSizeChanged;
            tracker.RectTrackerSelected += OnRectTrackerSelected;
            tracker.RectTrackerDeselected += OnRectTrackerDeselected;
            tracker.RectTrackerCreated += OnRectTrackerCreated;
            trackerList.Add(tracker);

            if (!this.IsTrackerVisible)
            {
                tracker.Visibility = Visibility.Hidden;
            }

            // Runs for trackers built from the list too, so adding any tracker deselects every
            // other one.
            DeselectOtherTrackers(tracker);
        }

        /// <summary>
        /// Snaps a tracker after each drag step and writes the result back. newLeft and newTop are
        /// the edges rounded toward zero to a grid multiple; C# remainders keep the sign of the
        /// dividend, so oLeft -40 gives newLeft -32.
        /// </summary>
        private void OnTrackerSizeChanged(object sender, ResizingEventArgs e)
        {
            RectTracker rt = (RectTracker)sender;
            double oLeft = rt.GetLeft();
            double oTop = rt.GetTop();

            double newLeft = oLeft - (oLeft % gridSize);
            double newTop = oTop - (oTop % gridSize);

            // While drawing, a rectangle below MinAddingSize in both dimensions is reset to 1 by 1
            // and left unsnapped, so small pointer motions do not jump to a full cell.
            if (rt.IsCreating && rt.Width < MinAddingSize && rt.Height < MinAddingSize)
            {
                rt.Width = MinDrawingSize;
                rt.Height = MinDrawingSize;
                return;
            }

            switch (e.Handle)
            {
                // The left edge moves down to the grid and the width grows by the same amount,
                // keeping the right edge fixed: oLeft 70 gives left 64 and width plus 6. A left
                // edge below zero is clamped to 0 and the overhang is taken off the width; the top
                // edge is handled the same way.
                case ResizingPosition.LeftTop:
                    {
                        rt.SetLeft(newLeft);
                        rt.Width = rt.Width + (oLeft % gridSize);
                        if (newLeft < 0)
                        {// 拖出边界
                            rt.Width = rt.Width - (0 - newLeft);
                            rt.SetLeft(0);
                        }

                        rt.SetTop(newTop);
                        rt.Height = rt.Height + (oTop % gridSize);
                        if (newTop < 0)
                        {// 拖出边界
                            rt.Height = rt.Height - (0 - newTop);
                            rt.SetTop(0);
                        }

                        break;
                    }
                case ResizingPosition.RightBottom:
                    {
                        // Rounds the size to the next grid multiple, adding a full step even when
                        // it is already on the grid: widths 70 and 64 both become 96. The result
                        // is then cut back at the canvas right and bottom edges.
                        rt.Width = rt.Width - (rt.Width % gridSize) + gridSize;
                        rt.Height = rt.Height - (rt.Height % gridSize) + gridSize;
                        if (oLeft + rt.Width > screenCanvas.ActualWidth)
                        {
                            rt.Width = screenCanvas.ActualWidth - oLeft;
                        }
                        if (oTop + rt.Height > screenCanvas.ActualHeight)
                        {
                            rt.Height = screenCanvas.ActualHeight - oTop;
                        }

                        break;
                    }
                // Combines the left-edge rule of LeftTop with the bottom-edge rule of RightBottom.
                case ResizingPosition.LeftBottom:
                    {
                        rt.SetLeft(oLeft - (oLeft % gridSize));
                        rt.Width = rt.Width + (oLeft % gridSize);
                        if (newLeft < 0)
                        {// 拖出边界
                            rt.Width = rt.Width - (0 - newLeft);
                            rt.SetLeft(0);
                        }

                        rt.Height = rt.Height - (rt.Height % gridSize) + gridSize;
                        if (oTop + rt.Height > screenCanvas.ActualHeight)
                        {
                            rt.Height = screenCanvas.ActualHeight - oTop;
                        }

                        break;
                    }
                // Combines the top-edge rule of LeftTop with the right-edge rule of RightBottom.
                case ResizingPosition.RightTop:
                    {
                        rt.SetTop(oTop - (oTop % gridSize));
                        rt.Height = rt.Height + (oTop % gridSize);
                        if (newTop < 0)
                        {
                            // 拖出边界
                            rt.Height = rt.Height - (0 - newTop);
                            rt.SetTop(0);
                        }

                        rt.Width = rt.Width - (rt.Width % gridSize) + gridSize;
                        if (oLeft + rt.Width > screenCanvas.ActualWidth)
                        {
                            rt.Width = screenCanvas.ActualWidth - oLeft;
                        }

                        break;
                    }
                // A move keeps the size, snaps the position to the grid and pulls the rectangle
                // back inside the canvas. Example: canvas width 640, tracker width 96 and newLeft
                // 576 reach 672, so left becomes 640 - 96 = 544.
                case ResizingPosition.All:
                    {
                        if (newLeft + rt.Width <= screenCanvas.ActualWidth
                            && newLeft >= 0)
                        {
                            rt.SetLeft(newLeft);
                        }
                        else if (newLeft + rt.Width > screenCanvas.ActualWidth)
                        {
                            rt.SetLeft(screenCanvas.ActualWidth - rt.Width);
                        }
                        else if (newLeft < 0)
                        {
                            rt.SetLeft(0);
                        }

                        if (newTop + rt.Height <= screenCanvas.ActualHeight
                            && newTop >= 0)
                        {
                            rt.SetTop(newTop);
                        }
                        else if (newTop + rt.Height > screenCanvas.ActualHeight)
                        {
                            rt.SetTop(screenCanvas.ActualHeight - rt.Height);
                        }
                        else if (newTop < 0)
                        {
                            rt.SetTop(0);
                        }

                        break;
                    }
            }

            // Rounds any size left off the grid, such as one cut at a canvas edge, up to the next
            // multiple.
            FixRegionSize(rt);

            // Geometry is stored truncated to int; if no model carries the tracker's hash, nothing
            // is written.
            var regionInfo = MDRegionList.FirstOrDefault(x => x.GetHashCode().Equals(rt.DataObjectHash));
            if (regionInfo != null)
            {
                regionInfo.Left = (int)rt.GetLeft();
                regionInfo.Top = (int)rt.GetTop();
                regionInfo.Width = (int)rt.Width;
                regionInfo.Height = (int)rt.Height;
            }
        }

        private void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {

        }

        private void OnRectTrackerSelected(object sender, EventArgs e)
        {
            var rt = sender as RectTracker;

            // The model is looked up before other trackers are deselected, and the command runs
            // only if a model is found.
            var dataObj = MDRegionList.FirstOrDefault(x => x.GetHashCode().Equals(rt.DataObjectHash));

            DeselectOtherTrackers(rt);

            if (RegionSelected != null && dataObj != null)
            {
                RegionSelected.Execute(dataObj);
            }
        }

        private void OnRectTrackerDeselected(object sender, EventArgs e)
        {
            var rt = sender as RectTracker;

            var dataObj = MDRegionList.FirstOrDefault(x => x.GetHashCode().Equals(rt.DataObjectHash));

            if (RegionDeselected != null && dataObj != null)
            {
                RegionDeselected.Execute(dataObj);
            }
        }

        /// <summary>
        /// Ends a mouse drawing: a result below MinAddingSize in either dimension is removed from
        /// both the list and the canvas, and no model is added.
        /// </summary>
        private void OnRectTrackerCreated(object sender, EventArgs e)
        {
            var rt = sender as RectTracker;
            if (rt.Width < MinAddingSize || rt.Height < MinAddingSize)
            {
                trackerList.Remove(rt);
                screenCanvas.Children.Remove(rt);
                return;
            }

            MDRegionInfoModel model = new MDRegionInfoModel
            {
                Left = (int)rt.GetLeft(),
                Top = (int)rt.GetTop(),
                Width = (int)rt.Width,
                Height = (int)rt.Height,
            };

            // The hash is stored before the Add because Add raises CollectionChanged, and the
            // refresh it triggers must find this tracker already matched to the model instead of
            // adding another tracker for it.
            rt.DataObjectHash = model.GetHashCode();
            MDRegionList.Add(model);

            if (RegionAdded != null)
            {
                RegionAdded.Execute(model);
            }
        }

        /// <summary>
        /// Rounds each dimension up to the next grid multiple only when it is off the grid: with
        /// gridSize 32, 70 becomes 96 while 64 stays 64.
        /// </summary>
        private void FixRegionSize(RectTracker tracker)
        {
            if (tracker.Width % gridSize != 0)
            {
                tracker.Width = tracker.Width - (tracker.Width % gridSize) + gridSize;
            }

            if (tracker.Height % gridSize != 0)
            {
                tracker.Height = tracker.Height - (tracker.Height % gridSize) + gridSize;
            }
        }

        /// <summary>
        /// Diffs trackers against models by hash: it first adds a tracker for each model with no
        /// match, then removes trackers whose hash matches no model. Models with equal hash codes
        /// share one tracker. An exception while checking or adding an item skips only that item.
        /// </summary>
        private void RefreshRectTrackers(ObservableCollection<MDRegionInfoModel> newValue)
        {
            foreach (var region in newValue)
            {
                try
                {
                    if (trackerList.FirstOrDefault(x => x.DataObjectHash == region.GetHashCode()) == null)
                    {
                        AddTracker(new Rect(region.Left, region.Top, region.Width, region.Height), false, region.GetHashCode());
                    }
                }
                catch
                {
                    continue;
                }
            }

            // Removals are collected first because removing from trackerList while enumerating it
            // would throw.
            var toDelete = new List<RectTracker>();
            foreach (var tracker in trackerList)
            {
                try
                {
                    if (newValue.FirstOrDefault(x => x.GetHashCode() == tracker.DataObjectHash) == null)
                    {
                        toDelete.Add(tracker);
                    }
                }
                catch
                {
                    continue;
                }
            }

            foreach (var deleting in toDelete)
            {
                trackerList.Remove(deleting);
                screenCanvas.Children.Remove(deleting);
            }
        }

        /// <summary>
        /// Clears selection on every tracker except selectedTracker; null clears all. The
        /// deselected handler is called directly because setting IsSelected raises no tracker
        /// event.
        /// </summary>
        private void DeselectOtherTrackers(RectTracker selectedTracker)
        {
            foreach (var rt in trackerList)
            {
                if (!rt.Equals(selectedTracker) && rt.IsSelected)
                {
                    rt.IsSelected = false;
                    OnRectTrackerDeselected(rt, new EventArgs());
                }
            }
        }
    }
}
