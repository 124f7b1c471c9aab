using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.Controls.Icons
{
    /// <summary>
    /// 'Information' icon.
    /// </summary>
    public partial class IconInfo : Grid
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public IconInfo()
        {
            // Loads this icon's XAML markup, which defines the grid named containerGrid.
            InitializeComponent();
        }
    }
}
