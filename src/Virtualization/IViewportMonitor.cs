using System;

namespace JaldeMex.Automation.SoMachineBasic.UI.Controls.Virtualization
{
    /// <summary>
    /// Exposes the function and events that are fired by any kind of viewport monitoring
    /// function.
    /// </summary>
    public interface IViewportMonitor
    {
        /// <summary>
        /// Gets the start coordinate of the viewport
        /// </summary>
        double Start { get; }

        /// <summary>
        /// Gets the end coordinates of the viewport
        /// </summary>
        double End { get; }

        /// <summary>
        /// An event that is fired once the viewport has had the final change
        /// of any scrolling operation
        /// </summary>
        event EventHandler ViewportChangedFinal;

        /// <summary>
        /// An event fired when the viewport has changed, but while the scrolling
        /// operation is still on going.
        /// </summary>
        event EventHandler ViewportChangedIntermediate;

        /// <summary>
        /// Terminates the monitoring
        /// </summary>
        void TerminateMonitoring();

        /// <summary>
        /// Scrolls so the viewport begins at the given offset along the monitor's orientation.
        /// ScrollViewportMonitor clamps negative values to 0 and ignores calls made before the
        /// element has loaded.
        /// </summary>
        void SetStartOffset(double startOffset);
    }
}
