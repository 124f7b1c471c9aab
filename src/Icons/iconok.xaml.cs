using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.Controls.Icons
{
    /// <summary>
    /// 'Ok' icon.
    /// </summary>
    public partial class IconOk : Grid
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public IconOk()
        {
            // Loads this icon's XAML markup, which defines the grid named containerGrid.
            InitializeComponent();
        }
    }
}
