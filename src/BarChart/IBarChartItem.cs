using System.Windows.Media;

namespace JaldeMex.Automation.SoMachineBasic.UI.Controls.BarChart
{
    /// <summary>
    /// Interface of BarChart item		
    /// </summary>	
    public interface IBarChartItem
    {

        /// <summary>
        /// Gets or sets the value	
        /// </summary>	
        double Percentage
        {
            // The interface sets no range. Handling of values outside 0 to 100, if any, is up to
            // the implementing class.
            get;
            set;
        }
        /// <summary>	
        /// Gets or sets the color of Bar 
        /// </summary>
        Brush BackgroundColor
        {
            get;
            set;
        }
        /// <summary>		
        /// Gets or sets the color of Text 	
        /// </summary>	
        Brush TextColor
        {
            get;
            set;
        }
    }
}
