// Stand-in for the outside ShellToolkit assembly: the tree and dispatcher helpers that
// UndoRedoSelector and ScrollViewportMonitor call.
namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers
{
    using System;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Threading;

    /// <summary>
    /// Visual tree helpers.
    /// </summary>
    public static class TreeHelper
    {
        /// <summary>
        /// Returns the element itself or its nearest visual ancestor of type T; null when there
        /// is none or the element is null.
        /// </summary>
        public static T FindVisualAncestor<T>(DependencyObject element) where T : class
        {
            while (element != null && !(element is T))
            {
                element = VisualTreeHelper.GetParent(element);
            }

            return element as T;
        }
    }

    /// <summary>
    /// Dispatcher helpers.
    /// </summary>
    public static class DispatcherHelper
    {
        /// <summary>
        /// Queues the action on the application's UI dispatcher at Normal priority.
        /// </summary>
        public static void DispatchNormal(Action action)
        {
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, action);
        }
    }
}
