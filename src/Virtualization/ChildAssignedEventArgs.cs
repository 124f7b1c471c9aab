/*
 * Event data carrying a FrameworkElement child, the data item assigned to it and an index, each
 * set only through the constructor.
 */
using System;
using System.Windows;

namespace JaldeMex.Automation.SoMachineBasic.UI.Controls.Virtualization
{
    public class ChildAssignedEventArgs : EventArgs
    {
        public FrameworkElement Child { get; private set; }
        public object DataItem { get; private set; }
        public int Index { get; private set; }

        public ChildAssignedEventArgs(FrameworkElement child, object dataItem, int index)
        {
            Child = child;
            DataItem = dataItem;
            Index = index;
        }
    }
}
