/*
 * Event data carrying a single FrameworkElement child, set only through the constructor.
 */
using System;
using System.Windows;

namespace JaldeMex.Automation.SoMachineBasic.UI.Controls.Virtualization
{
	public class ChildInOutEventArgs : EventArgs
	{
		public FrameworkElement Child { get; private set; }
		
		public ChildInOutEventArgs(FrameworkElement child)
		{
			Child = child;
		}
	}
}
