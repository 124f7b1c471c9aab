namespace JaldeMex.Automation.SoMachineBasic.UI.Controls.Icons
{
	using System.Windows.Controls;
	
	/// <summary>
	/// Interaction logic for IconError.xaml
	/// </summary>
	public partial class IconError : Grid
	{
	  #region Constructor
    /// <summary>
    /// Initializes a new instance of the <see cref="IconError"/> class.
    /// </summary>
		public IconError()
		{
			// The control derives from Grid, so the elements loaded from its XAML become the
			// panel's own children.
			this.InitializeComponent();
		}
		#endregion Constructor
	}
}
