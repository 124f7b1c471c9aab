/*
 * Lets a grid splitter restore or collapse the row or column that follows it, and switch which
 * axis it works on. On its first Loaded event it records the actual sizes of its two neighbours.
 * UpCommand later writes those sizes back as star lengths, while DownCommand gives all star space
 * to the preceding neighbour. Orientation chooses rows (Vertical) or columns (Horizontal) in every
 * step, and ChangeViewModeCommand flips it and raises HasChanged. Each step does nothing unless
 * the parent is a Grid and the splitter's index has a neighbour on both sides.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.Controls
{
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Input;
	using System.Windows.Markup;
	using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

	/// <summary>
	/// Interaction logic for CollapsableGridSplitter.xaml
	/// </summary>
	public partial class CollapsableGridSplitter : GridSplitter
	{
		#region Fields

		/// <summary>
		/// Actual heights or widths of the neighbours at index minus one and plus one, captured by
		/// SaveSizes on the first load; nothing in this class updates them afterwards, including
		/// after an orientation change.
		/// </summary>
		private double beforeExpanderLength;
		private double afterExpanderLength;

		/// <summary>
		/// Stays true only until the first Loaded event; Loaded can fire again when the control
		/// re-enters the visual tree, and the saved sizes would otherwise be overwritten.
		/// </summary>
		private bool firstload;

		/// <summary>
		/// Each command is created by its property getter on first access, then the same instance
		/// is returned.
		/// </summary>
		private ICommand upCommand;
		private ICommand downCommand;
		private ICommand changeViewModeCommand;

		#endregion

		#region Properties

		#region Orientation Properties
		/// <summary>
		/// Vertical makes every step read Grid.Row and use RowDefinitions; Horizontal reads
		/// Grid.Column and uses ColumnDefinitions.
		/// </summary>
		public static readonly DependencyProperty OrientationProperty =
		DependencyProperty.Register("Orientation", typeof(Orientation), typeof(CollapsableGridSplitter),
		new UIPropertyMetadata(Orientation.Vertical));

		/// <summary>
		/// Gets or sets the orientation.
		/// </summary>
		/// <value>The orientation.</value>
		public Orientation Orientation
		{
			get
			{
				return (Orientation)this.GetValue(OrientationProperty);
			}
			set
			{
				this.SetValue(OrientationProperty, value);
			}
		}
		#endregion

		#region IsMoveBtnEnabled Properties
		/// <summary>
		/// Read as the CanExecute result of ChangeViewModeCommand.
		/// </summary>
		public static readonly DependencyProperty IsMoveBtnEnabledProperty =
		DependencyProperty.Register("IsMoveBtnEnabled", typeof(bool), typeof(CollapsableGridSplitter), new PropertyMetadata(true));

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="CollapsableGridSplitter"/> is changing the orientation
		/// </summary>
		/// <value>
		///   <c>true</c> if [changing orientation enabled]; otherwise, <c>false</c>.
		/// </value>
		public bool IsMoveBtnEnabled
		{
			get { return (bool)this.GetValue(IsMoveBtnEnabledProperty); }
			set { this.SetValue(IsMoveBtnEnabledProperty, value); }
		}
		#endregion IsMoveBtnEnabled Properties

		#region AfterAutoLength Properties

		/// <summary>
		/// The default is an absolute length of 30 pixels.
		/// </summary>
		public static readonly DependencyProperty AfterAutoLengthProperty =
  DependencyProperty.Register("AfterAutoLength", typeof(GridLength), typeof(CollapsableGridSplitter),
  new PropertyMetadata(new GridLength(30d)));

		public GridLength AfterAutoLength
		{
			get
			{
				return (GridLength)this.GetValue(AfterAutoLengthProperty);
			}
			set
			{
				this.SetValue(AfterAutoLengthProperty, value);
			}
		}
		#endregion

		#region Commands
		public ICommand UpCommand
		{
			get
			{
				if (this.upCommand == null)
				{
					this.upCommand = new RelayCommand(
					 (() => this.UpCommandExecute()),
					 (() =>
					 {
						 var grid = this.Parent as Grid;

						 if (Orientation == Orientation.Vertical)
						 {
							 int expanderPos = (int)this.GetValue(Grid.RowProperty);
							 // Needs a row on each side of the splitter; a splitter at index 0 or
							 // in the last row falls through to false.
							 if (grid != null && grid.RowDefinitions.Count > expanderPos + 1 && expanderPos > 0)
							 {
                // Enabled only while the current after-to-before ratio, rounded to four places, is
                // below the saved one. Example: saved 300 and 100 give 0.3333; after DownCommand
                // the following row is 0 high, 0 < 0.3333, so restoring is allowed; once back at
                // 3:1 the ratios match and it turns off.
                return Math.Round(grid.RowDefinitions[expanderPos + 1].ActualHeight / grid.RowDefinitions[expanderPos - 1].ActualHeight, 4) < Math.Round(this.afterExpanderLength / this.beforeExpanderLength, 4);
							 }
						 }
						 else
						 {
							 int expanderPos = (int)this.GetValue(Grid.ColumnProperty);
							 if (grid != null && grid.ColumnDefinitions.Count > expanderPos + 1 && expanderPos > 0)
							 {
                 return Math.Round(grid.ColumnDefinitions[expanderPos + 1].ActualWidth / grid.ColumnDefinitions[expanderPos - 1].ActualWidth, 4) < Math.Round(this.afterExpanderLength / this.beforeExpanderLength, 4);
							 }
						 }

						 return false;
					 })
					 );
				}

				return this.upCommand;
			}
		}

		public ICommand DownCommand
		{
			get
			{
				if (this.downCommand == null)
				{
					this.downCommand = new RelayCommand(
					 (() => this.DownCommandExecute()),
					 (() =>
					 {
						 var grid = this.Parent as Grid;
						 if (Orientation == Orientation.Vertical)
						 {
							 int expanderPos = (int)this.GetValue(Grid.RowProperty);

							 if (grid != null && grid.RowDefinitions.Count > expanderPos + 1 && expanderPos > 0)
							 {
								 // Enabled while the following row is still taller than its
								 // MinHeight, so it turns off once that row sits at its minimum.
								 return grid.RowDefinitions[expanderPos + 1].ActualHeight > grid.RowDefinitions[expanderPos + 1].MinHeight;
							 }
						 }
						 else
						 {
							 int expanderPos = (int)this.GetValue(Grid.ColumnProperty);

							 if (grid != null && grid.ColumnDefinitions.Count > expanderPos + 1 && expanderPos > 0)
							 {
								 // Same rule for columns, comparing ActualWidth with MinWidth.
								 return grid.ColumnDefinitions[expanderPos + 1].ActualWidth > grid.ColumnDefinitions[expanderPos + 1].MinWidth;
							 }
						 }

						 return false;
					 })
					 );
				}

				return this.downCommand;
			}
		}

		public ICommand ChangeViewModeCommand
		{
			get
			{
				if (this.changeViewModeCommand == null)
				{
					this.changeViewModeCommand = new RelayCommand(
					 (() => this.ChangeViewModeCommandExecute()),
					 (() =>
					 {
						 return this.IsMoveBtnEnabled;
					 }
					));
				}

				return this.changeViewModeCommand;
			}
		}
		#endregion
		#region bool HasChanged Event
		/// <summary>
		/// Occurs when the orientation has changed.
		/// </summary>
		public event EventHandler HasChanged;
		#endregion
		#endregion Properties

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="CollapsableGridSplitter"/> class.
		/// </summary>
		public CollapsableGridSplitter()
		{
			this.InitializeComponent();

			this.firstload = true;

			this.Loaded += this.GridSplitterLoaded;
		}
		#endregion Constructor

		#region Private Methods
		private void GridSplitterLoaded(object sender, RoutedEventArgs e)
		{
			if (this.firstload)
			{
				this.InitPositions();

				this.firstload = false;
			}
		}

		private void InitPositions()
		{
			this.SaveSizes();
		}

		/// <summary>
		/// ActualHeight and ActualWidth only hold values after layout, which is why this runs from
		/// the Loaded handler rather than the constructor.
		/// </summary>
		private void SaveSizes()
		{
			var grid = this.Parent as Grid;
			if (Orientation == Orientation.Vertical)
			{
				int expanderPos = (int)this.GetValue(Grid.RowProperty);

				if (grid != null && grid.RowDefinitions.Count > expanderPos + 1 && expanderPos > 0)
				{
					this.beforeExpanderLength = grid.RowDefinitions[expanderPos - 1].ActualHeight;
					this.afterExpanderLength = grid.RowDefinitions[expanderPos + 1].ActualHeight;
				}
			}
			else
			{
				int expanderPos = (int)this.GetValue(Grid.ColumnProperty);

				if (grid != null && grid.ColumnDefinitions.Count > expanderPos + 1 && expanderPos > 0)
				{
					this.beforeExpanderLength = grid.ColumnDefinitions[expanderPos - 1].ActualWidth;
					this.afterExpanderLength = grid.ColumnDefinitions[expanderPos + 1].ActualWidth;
				}
			}
		}

		/// <summary>
		/// Writes the given lengths to the neighbours before and after the splitter; the splitter's
		/// own row or column is left as it is.
		/// </summary>
		private void UpdateSize(GridLength previous, GridLength next)
		{
			var grid = this.Parent as Grid;
			if (Orientation == Orientation.Vertical)
			{
				int expanderPos = (int)this.GetValue(Grid.RowProperty);

				if (grid != null && grid.RowDefinitions.Count > expanderPos + 1 && expanderPos > 0)
				{
					grid.RowDefinitions[expanderPos - 1].Height = previous;
					grid.RowDefinitions[expanderPos + 1].Height = next;
				}
			}
			else
			{
				int expanderPos = (int)this.GetValue(Grid.ColumnProperty);

				if (grid != null && grid.ColumnDefinitions.Count > expanderPos + 1 && expanderPos > 0)
				{
					grid.ColumnDefinitions[expanderPos - 1].Width = previous;
					grid.ColumnDefinitions[expanderPos + 1].Width = next;
				}
			}

		}
		#endregion
		#region UpCommand Execute
		private void UpCommandExecute()
		{
			// Star lengths turn the saved pixel values into proportions, so 300 and 100 split the
			// available space 3:1 even if the grid has been resized since.
			this.UpdateSize(new GridLength(this.beforeExpanderLength, GridUnitType.Star), new GridLength(this.afterExpanderLength, GridUnitType.Star));
		}
		#endregion
		#region DownCommand Execute
		private void DownCommandExecute()
		{
			// A zero star share gives the following row or column no star space, so it shrinks to
			// its minimum while the preceding one takes the rest.
			this.UpdateSize(new GridLength(1d, GridUnitType.Star), new GridLength(0, GridUnitType.Star));
		}
		#endregion
		#region ChangeViewMode Execute
		private void ChangeViewModeCommandExecute()
		{
		  // Only the axis changes; the saved lengths and the grid's current sizes are not touched
		  // here.
		  this.Orientation = this.Orientation == Orientation.Horizontal ? Orientation.Vertical : Orientation.Horizontal;

		  // Listeners are notified after the new Orientation is already set, so they read the new
		  // value.
		  if (HasChanged != null)
		  {
			  HasChanged(this, new EventArgs());
		  }
		}
		#endregion ChangeViewMode Execute
	}
}
