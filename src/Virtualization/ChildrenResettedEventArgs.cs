/*
 * Event data with one flag, set at construction, telling whether children were spawned.
 */
using System;

namespace JaldeMex.Automation.SoMachineBasic.UI.Controls.Virtualization
{
	public class ChildrenResettedEventArgs : EventArgs
	{
		public bool WereChildrenSpawned { get; private set; }

		public ChildrenResettedEventArgs(bool wereChildrenSpawned)
		{
			WereChildrenSpawned = wereChildrenSpawned;
		}
	}
}
