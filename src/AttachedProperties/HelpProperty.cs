namespace JaldeMex.Automation.SoMachineBasic.UI.Controls.AttachedProperties
{
	using System.Windows;

	/// <summary>
	/// Class providing attached properties for help on elements
	/// </summary>
	public static class HelpProperty
	{
		#region Section Attached Property
		//Using a DependencyProperty as the backing store for Section
		private static readonly DependencyProperty SectionIdProperty =
		DependencyProperty.RegisterAttached("SectionId", typeof(string), typeof(HelpProperty)); // Register the proerty SectionId

		/// <summary>
		/// Gets the section corresponding to a control.
		/// </summary>
		/// <param name="o">The o.</param>
		/// <returns>a string refering to a help section</returns>
		public static string GetSectionForControl(object o)
		{
			// Anything that is not a UIElement, null included, gives an empty string. A UIElement
			// with no section set gives null, since the property has no default value, so callers
			// can get two different "no section" results.
			if (o is UIElement)
			{
				return GetSectionId((UIElement)o);
			}

			return string.Empty;
		}
		#endregion

		#region Section Attached Property Setters/Getters
		/// <summary>
		/// Set the corresponding help section value to an uielement
		/// </summary>
		/// <param name="element">the element where we want to set the property to</param>
		/// <param name="value">the string value</param>
		public static void SetSectionId(UIElement element, string value)
		{
			// The element must not be null.
			element.SetValue(SectionIdProperty, value);
		}

		/// <summary>
		/// Get the corresponding help section value from an uielement
		/// </summary>
		/// <param name="element">the element where we want to get the property from</param>
		/// <returns>the string value</returns>
		public static string GetSectionId(UIElement element)
		{
			return (string)element.GetValue(SectionIdProperty);
		}
		#endregion
	}
}
