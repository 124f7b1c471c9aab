using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.Controls.Virtualization
{
    /// <summary>
    /// The viewport services, represents a class orientation
    /// </summary>
    public static class ViewportServices
    {

        /// <summary>
        /// Dependency property for the viewport services
        /// </summary>
        public static readonly DependencyProperty ViewportOrientationProperty = DependencyProperty.RegisterAttached("ViewportOrientation", typeof(Orientation), typeof(ViewportServices), new UIPropertyMetadata(Orientation.Horizontal));
        
        /// <summary>
        /// Dependency property for the element we want to virtualize
        /// </summary>
        public static readonly DependencyProperty VirtualizedElementTypeProperty = DependencyProperty.RegisterAttached("VirtualizedElementType", typeof(VirtualizableElement), typeof(ViewportServices), new UIPropertyMetadata(VirtualizableElement.Rung));

        /// <summary>
        /// Get the orientation.
        /// </summary>
        /// <param name="obj">object containing the viewport</param>
        /// <returns>The orientation</returns>
        public static Orientation GetViewportOrientation(FrameworkElement obj)
        {
            // Falls back to Horizontal when unset. ScrollViewportMonitor then uses the horizontal
            // offset and viewport width, so vertically scrolling elements must set Vertical.
            return (Orientation)obj.GetValue(ViewportOrientationProperty);
        }

        /// <summary>
        /// Set the orientation.
        /// </summary>
        /// <param name="obj">object containing the viewport</param>
        /// <param name="value">the orientation of the viewport</param>
        public static void SetViewportOrientation(FrameworkElement obj, Orientation value)
        {
            obj.SetValue(ViewportOrientationProperty, value);
        }

        /// <summary>
        /// Get the virtualizable element to apply the virtualization to.
        /// </summary>
        /// <param name="obj">object containing the viewport</param>
        /// <returns>The virtualizable element of type VirtualizableElement</returns>
        public static VirtualizableElement GetVirtualizedElementType(FrameworkElement obj)
        {
            // Falls back to Rung when unset.
            return (VirtualizableElement)obj.GetValue(VirtualizedElementTypeProperty);
        }

        /// <summary>
        /// Set the virtualizable element of the object
        /// </summary>
        /// <param name="obj">object containing the viewport</param>
        /// <param name="value">the virtualizable element setting</param>
        public static void SetVirtualizedElementType(FrameworkElement obj, VirtualizableElement value)
        {
            obj.SetValue(VirtualizedElementTypeProperty, value);
        }
    }
}
