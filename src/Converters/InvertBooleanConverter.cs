namespace JaldeMex.Automation.SoMachineBasic.UI.Controls.Converters
{
	using System;
	using System.Globalization;
	using System.Windows.Data;

	/// <summary>
	/// Class that invert all booleans
	/// </summary>
	public class InvertBooleanConverter : IValueConverter
	{
		#region IValueConverter Members

		/// <summary>
		/// Converts a value.
		/// </summary>
		/// <param name="value">The value produced by the binding source.</param>
		/// <param name="targetType">The type of the binding target property.</param>
		/// <param name="parameter">The converter parameter to use.</param>
		/// <param name="culture">The culture to use in the converter.</param>
		/// <returns>
		/// A converted value. If the method returns null, the valid null value is used.
		/// </returns>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Any non-bool value, null or an unset value included, counts as false and so converts
			// to true. The result is always a bool, whatever targetType asks for.
			bool inputVal = value is bool ? (bool)value : false;
			return !inputVal;
		}

		/// <summary>
		/// Converts a value back.
		/// </summary>
		/// <param name="value">The value that is produced by the binding target.</param>
		/// <param name="targetType">The type to convert to.</param>
		/// <param name="parameter">The converter parameter to use.</param>
		/// <param name="culture">The culture to use in the converter.</param>
		/// <returns>
		/// A converted value. If the method returns null, the valid null value is used.
		/// </returns>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Inversion is its own inverse, so ConvertBack reuses Convert and a round trip returns
			// the original bool.
			return this.Convert(value, targetType, parameter, culture);
		}

		#endregion
	}
}
