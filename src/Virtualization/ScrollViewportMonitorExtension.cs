using System;
using System.Reflection;
using System.Windows;
using System.Windows.Markup;
using JaldeMex.Automation.SoMachineBasic.UI.Controls.Resources;

namespace JaldeMex.Automation.SoMachineBasic.UI.Controls.Virtualization
{
    /// <summary>
    /// The scroll viewport monitor extension is used to intantiate a scroll monitoring control
    /// and attaching it as usually done in xaml when using a markup extension
    /// </summary>
    public class ScrollViewportMonitorExtension : MarkupExtension
    {
        /// <summary>
        /// A positive delay, so the monitor creates a temporizer.
        /// </summary>
        private const int ScrollDelay = 10;
        /// <summary>
        /// Intermediate changes are raised while scrolling, and the final change only once the
        /// viewport halts.
        /// </summary>
        private const bool DelayUntilHalted = true;

        /// <summary>
        /// Returns the value for the binding or the shared DB
        /// </summary>
        /// <param name="serviceProvider">Service provider</param>
        /// <returns>Returns the value for the binding or the shared DB</returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            var pvt = (IProvideValueTarget)serviceProvider.GetService(typeof(IProvideValueTarget));
            //When we are on the Shared DB, we set the binding to avoid regression.
            if (pvt.TargetObject.GetType().Name == "SharedDp")
            {
                // Inside a template the target is WPF's internal SharedDp placeholder. Returning
                // the extension itself makes WPF call ProvideValue again for each real element.
                return this;
            }
            //If we are not on shared we cast the target object and won't find the property;
            var obj = pvt.TargetObject as FrameworkElement;

            if (obj == null)
            {
                throw new InvalidOperationException(NonLocalizedExceptions.ViewportMonitorExtensionRequiresGenerator);
            }

            // A dependency property, attached ones included, is read from the element itself,
            // and a plain property through its PropertyInfo.
            object currentValue;
            var dp = pvt.TargetProperty as DependencyProperty;
            if (dp != null)
            {
                currentValue = obj.GetValue(dp);
            }
            else
            {
                currentValue = ((PropertyInfo)pvt.TargetProperty).GetValue(obj, null);
            }

            // A previous monitor is stopped before being replaced, so its timer does not keep
            // running.
            var currentMonitor = currentValue as IViewportMonitor;
            if (currentMonitor != null)
            {
                currentMonitor.TerminateMonitoring();
            }

            return new ScrollViewportMonitor(obj, ScrollDelay, DelayUntilHalted);
        }
    }
}
