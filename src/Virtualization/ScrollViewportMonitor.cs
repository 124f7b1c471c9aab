using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;
using _SystemDispatcherTimer_ = System.Windows.Threading.DispatcherTimer;

namespace JaldeMex.Automation.SoMachineBasic.UI.Controls.Virtualization
{
    /// <summary>
    /// A viewport monitor for use with a standard wpf scrollviewer.
    /// This viewport monitor exposes the viewport via the scroll content presenter.
    /// This viewport monitor since its scrollviewer safe will fire upon viewport scroll offset changes.
    /// </summary>
    internal class ScrollViewportMonitor : IViewportMonitor
    {
        /// <summary>
        /// A drag counts as settled once the current vertical offset is within 5 offset units of
        /// the average of the recent samples.
        /// </summary>
        private const int DeltaToConsiderTheMove = 5;
        /// <summary>
        /// Only the last five samples are kept. At the 50 ms poll interval, that covers about a
        /// quarter of a second of dragging.
        /// </summary>
        private const int PositionCountKeep = 5;

        private readonly FrameworkElement _monitoredElement;

        private ScrollContentPresenter _scroller;

        private double _start;
        private double _end;

        private bool _isInitialized;

        private readonly int _delay;
        private Temporizer _temporizer;
        private readonly bool _withholdUntilHalted;
        private double _lastStart, _lastEnd;

        /// <summary>
        /// Rolling window of vertical offsets, sampled only while the left mouse button is held.
        /// </summary>
        private readonly List<double> _oldMovingPosition;

        /// <summary>
        /// Last seen values, so ScrollChanged events that change none of them are ignored.
        /// </summary>
        private double _previousOffset, _previousWidth, _previousHeight;

        private readonly _SystemDispatcherTimer_ _timerMovingDetection;

        private void StartMonitoring()
        {
            if (_timerMovingDetection != null)
            {
                // Called by the constructor and again on every Loaded, so the handler is detached
                // first to stay subscribed once.
                _timerMovingDetection.Tick -= OnTimerMovingDetection;
                _timerMovingDetection.Tick += OnTimerMovingDetection;
                _timerMovingDetection.Start();
            }
        }

        /// <summary>
        /// Also called on Unloaded and by the markup extension before a monitor is replaced. Loaded
        /// starts the timer again.
        /// </summary>
        public void TerminateMonitoring()
        {
            if (_timerMovingDetection != null)
            {
                _timerMovingDetection.Stop();
                _timerMovingDetection.Tick -= OnTimerMovingDetection;
            }
        }

        /// <summary>
        /// Sets the start offset of the viewport
        /// </summary>
        /// <param name="startOffset">The offset to set</param>
        public void SetStartOffset(double startOffset)
        {
            // The presenter is only found on Loaded, so calls made before that do nothing.
            if (_scroller == null)
            {
                return;
            }

            // Negative offsets are clamped to 0. Larger ones are passed on unchanged.
            if (startOffset < 0)
            {
                startOffset = 0;
            }

            if (ViewportServices.GetViewportOrientation(_monitoredElement) == Orientation.Horizontal)
            {
                _scroller.ScrollOwner.ScrollToHorizontalOffset(startOffset);
            }
            else
            {
                _scroller.ScrollOwner.ScrollToVerticalOffset(startOffset);
            }
        }

        /// <summary>
        /// Gets the start of the viewport coordinates
        /// </summary>
        public double Start
        {
            get
            {
                // Bounds are read lazily. They keep their last values, 0 before the first load,
                // until the element is loaded and a scroll owner exists.
                if (_isInitialized == false)
                {
                    RefreshVirtualizationBounds();
                }
                return _start;
            }
        }

        /// <summary>
        /// Gets the end of the viewport coordinates
        /// </summary>
        public double End
        {
            get
            {
                if (_isInitialized == false)
                {
                    RefreshVirtualizationBounds();
                }
                return _end;
            }
        }

        /// <summary>
        /// Initializes a new instance of the ScrollViewportMonitor class.
        /// </summary>
        /// <param name="monitoredElement">The element to monitor</param>
        /// <param name="delay">The amount of delay in milliseconds to wait 
        /// after the viewport changes to detect that the viewport has been halted</param>
        /// <param name="withholdUntilHalted">If the notification of a viewport change
        /// should be withheld until the viewport changes are halted</param>
        public ScrollViewportMonitor(FrameworkElement monitoredElement, int delay, bool withholdUntilHalted)
        {
            _oldMovingPosition = new List<double>();
            _monitoredElement = monitoredElement;
            // The scroll presenter is an ancestor in the visual tree, so it can only be looked up
            // once the element is loaded.
            monitoredElement.Loaded += MonitoredElementOnLoaded;
            monitoredElement.Unloaded += MonitoredElementOnUnloaded;
            _delay = delay;
            _withholdUntilHalted = withholdUntilHalted;
            _timerMovingDetection = new _SystemDispatcherTimer_
            {
                Interval = new TimeSpan(0, 0, 0, 0, 50)
            };
            StartMonitoring();
        }

        /// <summary>
        /// An event firing once the viewport has changed
        /// </summary>
        public event EventHandler ViewportChangedFinal;

        /// <summary>
        /// An event firing while the viewport is changing.
        /// </summary>
        public event EventHandler ViewportChangedIntermediate;

        /// <summary>
        /// Example, vertical orientation: VerticalOffset 120 and ViewportHeight 400 give Start 120
        /// and End 520. _isInitialized is set only once a scroll owner was found.
        /// </summary>
        private void RefreshVirtualizationBounds()
        {
            if (_monitoredElement.IsLoaded == false)
            {
                return;
            }
            if (_scroller != null && _scroller.ScrollOwner != null)
            {
                _start = ViewportServices.GetViewportOrientation(_monitoredElement) == Orientation.Horizontal ? _scroller.HorizontalOffset : _scroller.VerticalOffset;
                _end = ViewportServices.GetViewportOrientation(_monitoredElement) == Orientation.Horizontal ? _start + _scroller.ScrollOwner.ViewportWidth : _start + _scroller.ScrollOwner.ViewportHeight;
                _isInitialized = true;
            }
        }

        private void OnTransformChanged(object sender, EventArgs e)
        {
            // Only the offset along the viewport orientation and the viewport size are compared.
            // Other ScrollChanged causes, such as an extent change, return here.
            var offset = ViewportServices.GetViewportOrientation(_monitoredElement) == Orientation.Horizontal ? _scroller.HorizontalOffset : _scroller.VerticalOffset;
            if (offset == _previousOffset && _scroller.ViewportHeight == _previousHeight && _scroller.ViewportWidth == _previousWidth)
            {
                return;
            }

            _previousOffset = offset;
            _previousHeight = _scroller.ViewportHeight;
            _previousWidth = _scroller.ViewportWidth;

            // While the left button is held and a delay is configured, reporting is handed to the
            // temporizer. Otherwise a final change is raised at once.
            if (_temporizer != null && Mouse.LeftButton == MouseButtonState.Pressed)
            {
                _temporizer.Temporize();
            }
            else
            {
                ReportTransformChange();
            }
        }

        /// <summary>
        /// Used when withholding until halted. If the bounds match the previous call and the button
        /// is released, a final change is raised. Otherwise an intermediate change is raised and
        /// the temporizer is armed again, so this repeats until the viewport stops.
        /// </summary>
        private void ReportTransformChangeIfHalted()
        {

            RefreshVirtualizationBounds();

            if ((Start == _lastStart) && (End == _lastEnd)
                && Mouse.LeftButton != MouseButtonState.Pressed)
            {
                NotifyViewportChanged();
            }
            else
            {
                NotifyViewportChanging();
                _temporizer.Temporize();
            }

            // Stored after the comparison, so the next call compares against this one.
            _lastStart = Start;
            _lastEnd = End;
        }

        private void ReportTransformChange()
        {
            RefreshVirtualizationBounds();
            NotifyViewportChanged();
        }

        private void MonitoredElementOnLoaded(object sender, EventArgs e)
        {
            // _end is 0 before the first load and is reset to 0 on Unloaded, so every load after
            // an unload raises an initial final change.
            var firstObtainOfBounds = _end <= 0;
            _scroller = TreeHelper.FindVisualAncestor<ScrollContentPresenter>(_monitoredElement);
            if (_scroller != null && _scroller.ScrollOwner != null)
            {
                _scroller.ScrollOwner.ScrollChanged += OnTransformChanged;
            }
            // A delay of zero or less leaves no temporizer, and every scroll is then reported
            // immediately.
            if (_delay > 0)
            {
                if (_withholdUntilHalted)
                {
                    _temporizer = new Temporizer(_delay, ReportTransformChangeIfHalted);
                }
                else
                {
                    _temporizer = new Temporizer(_delay, ReportTransformChange);
                }
            }
            else
            {
                _temporizer = null;
            }

            // Refreshed before notifying, so handlers read current Start and End values.
            RefreshVirtualizationBounds();
            if (firstObtainOfBounds)
            {
                NotifyViewportChanged();
            }
            StartMonitoring();
        }

        private void MonitoredElementOnUnloaded(object sender, RoutedEventArgs e)
        {
            TerminateMonitoring();
            if (_scroller != null && _scroller.ScrollOwner != null)
            {
                _scroller.ScrollOwner.ScrollChanged -= OnTransformChanged;
            }
            if (_temporizer != null)
            {
                _temporizer.Dispose();
            }

            // Zeroing _end makes the next Loaded count as a first load.
            _start = 0;
            _end = 0;
        }

        /// <summary>
        /// Example: samples 100, 102, 104, 104, 104 average 102.8. A current offset of 104 differs
        /// by 1.2, so a final change is raised, and it is raised again on every tick while the drag
        /// stays still.
        /// </summary>
        private void OnTimerMovingDetection(object sender, EventArgs e)
        {
            if (_scroller != null && Mouse.LeftButton == MouseButtonState.Pressed)
            {
                _oldMovingPosition.Add(_scroller.VerticalOffset);
                if (_oldMovingPosition.Count > PositionCountKeep)
                {
                    _oldMovingPosition.RemoveAt(0);
                }

                RefreshVirtualizationBounds();
                
                if (Math.Abs(_scroller.VerticalOffset - _oldMovingPosition.Average()) < DeltaToConsiderTheMove)
                {
                    // The scrollview doesn't raise ScrollChanged event when we drag
                    // some part of the ladder (consider a variable).
                    NotifyViewportChanged();
                }
            }
            else if (Mouse.LeftButton == MouseButtonState.Released)
            {
                // Releasing the button clears the history, so the next drag starts with no stale
                // samples.
                _oldMovingPosition.Clear();
            }
        }

        private void NotifyViewportChanged()
        {
            if (ViewportChangedFinal != null)
                ViewportChangedFinal(this, EventArgs.Empty);
        }

        private void NotifyViewportChanging()
        {
            if (ViewportChangedIntermediate != null)
                ViewportChangedIntermediate(this, EventArgs.Empty);
        }
    }
}
