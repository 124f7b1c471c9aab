/*
 * Exception type with only a parameterless constructor, so it carries the default message.
 */
using System;

namespace JaldeMex.Automation.SoMachineBasic.UI.Controls.Virtualization
{
    public class VirtualizationSynchronizationException : Exception
    {
        public VirtualizationSynchronizationException()
        {
        }
    }
}
