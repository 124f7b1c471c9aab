namespace JaldeMex.Automation.SoMachineBasic.UI.Controls
{
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Input;
	using System.Windows.Markup;
	using JaldeMex.Automation.SoMachineBasic.UI.Controls.Resources;

	/// <summary>
	/// Interaction logic for ApplyCancelButtons.xaml
	/// </summary>
	public partial class ApplyCancelButtons : UserControl
	{
		#region Properties

		#region Commands

		/// <summary>
		/// Registered without metadata, so the command is null until a caller sets or binds it.
		/// </summary>
		public static readonly DependencyProperty ApplyCommandProperty = DependencyProperty.Register("ApplyCommand", typeof(ICommand), typeof(ApplyCancelButtons));

		/// <summary>
		/// Gets or sets the apply command.
		/// </summary>
		/// <value>The apply command.</value>
		public ICommand ApplyCommand
		{
			get
			{
				return (ICommand)this.GetValue(ApplyCommandProperty);
			}

			set
			{
				this.SetValue(ApplyCommandProperty, value);
			}
		}

		public static readonly DependencyProperty CancelCommandProperty = DependencyProperty.Register("CancelCommand", typeof(ICommand), typeof(ApplyCancelButtons));

		/// <summary>
		/// Gets or sets the cancel command.
		/// </summary>
		/// <value>The cancel command.</value>
		public ICommand CancelCommand
		{
			get
			{
				return (ICommand)this.GetValue(CancelCommandProperty);
			}

			set
			{
				this.SetValue(CancelCommandProperty, value);
			}
		}

		#endregion Commands

		#region Events

		/// <summary>
		/// Bubble routing lets any ancestor handle the click with a class-level handler, not only
		/// code holding a reference to this control.
		/// </summary>
		public static readonly RoutedEvent ApplyButtonClickEvent = EventManager.RegisterRoutedEvent(
		  "ApplyButtonClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ApplyCancelButtons));

		/// <summary>
		/// Occurs when [apply button click].
		/// </summary>
		public event RoutedEventHandler ApplyButtonClick
		{
			add
			{
				this.AddHandler(ApplyButtonClickEvent, value);
			}

			remove
			{
				this.RemoveHandler(ApplyButtonClickEvent, value);
			}
		}

		public static readonly RoutedEvent CancelButtonClickEvent = EventManager.RegisterRoutedEvent(
		  "CancelButtonClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ApplyCancelButtons));

		/// <summary>
		/// Occurs when [cancel button click].
		/// </summary>
		public event RoutedEventHandler CancelButtonClick
		{
			add
			{
				this.AddHandler(CancelButtonClickEvent, value);
			}

			remove
			{
				this.RemoveHandler(CancelButtonClickEvent, value);
			}
		}

		#endregion Events

		#region Options

		/// <summary>
		/// Defaults to false.
		/// </summary>
		public static readonly DependencyProperty NeedsAdminToApplyProperty = DependencyProperty.Register("NeedsAdminToApply", typeof(bool), typeof(ApplyCancelButtons), new UIPropertyMetadata(false));

		public bool NeedsAdminToApply
		{
			get
			{
				return (bool)this.GetValue(NeedsAdminToApplyProperty);
			}

			set
			{
				this.SetValue(NeedsAdminToApplyProperty, value);
			}
		}

		public static readonly DependencyProperty ReducedWidthProperty = DependencyProperty.Register("ReducedWidth", typeof(bool), typeof(ApplyCancelButtons), new UIPropertyMetadata(false));

		public bool ReducedWidth
		{
			get
			{
				return (bool)this.GetValue(ReducedWidthProperty);
			}

			set
			{
				this.SetValue(ReducedWidthProperty, value);
			}
		}

		#endregion Options

		#endregion Properties

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="ApplyCancelButtons"/> class.
		/// </summary>
		public ApplyCancelButtons()
		{
		  this.InitializeComponent();

		  // The captions come from the internal LocalizationResources, which x:Static cannot reach.
		  this.applyText.Text = LocalizationResources.lblApply;
		  this.cancelButton.Content = LocalizationResources.lblCancel;
		}
		#endregion Constructor

		#region Public Methods
		/// <summary>
		/// Gets the apply button.
		/// </summary>
		/// <value>The apply button.</value>
		public UIElement ApplyButton
		{
			// Typed as UIElement, so callers need a cast to reach Button-specific members.
			get { return this.applyButton; }
		}

		/// <summary>
		/// Gets the cancel button.
		/// </summary>
		/// <value>The cancel button.</value>
		public UIElement CancelButton
		{
			get { return this.cancelButton; }
		}
		#endregion Public Methods

		#region Private Methods
		/// <summary>
		/// Handles the Click event of the applyButton control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
		private void OnApplyButtonClick(object sender, RoutedEventArgs e)
		{
			// Re-raises the inner click as this control's own event, with this control as the
			// source. The inner Button.Click is not marked handled, so it keeps bubbling too, and
			// an ancestor listening to both sees two events per click.
			this.RaiseEvent(new RoutedEventArgs(ApplyButtonClickEvent, this));
		}

		/// <summary>
		/// Handles the Click event of the cancelButton control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
		private void OnCancelButtonClick(object sender, RoutedEventArgs e)
		{
			// Same pattern as apply: the inner Button.Click still bubbles alongside
			// CancelButtonClick.
			this.RaiseEvent(new RoutedEventArgs(CancelButtonClickEvent, this));
		}
		#endregion Private Methods
	}
}
