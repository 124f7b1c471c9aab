namespace JaldeMex.Automation.SoMachineBasic.UI.Controls
{
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Threading;

    /// <summary>
    /// Control to display and edit a search field.
    /// </summary>
    public partial class SearchControl
    {
        #region Dependency properties
        /// <summary>
        /// Hint text establishment identifier.
        /// </summary>
        public static readonly DependencyProperty HintTextProperty =
            DependencyProperty.Register("HintText", typeof(string), typeof(SearchControl), new UIPropertyMetadata(null, OnSearchFieldPropertyChanged));

        /// <summary>
        /// Search field property establishment identifier.
        /// </summary>
        public static readonly DependencyProperty SearchFieldProperty =
            DependencyProperty.Register("SearchField", typeof(string), typeof(SearchControl), new UIPropertyMetadata(null, OnSearchFieldPropertyChanged));
        #endregion

        #region Fields
        /// <summary>
        /// TRUE if in the process of establishing the edition, FALSE otherwise
        /// </summary>
        private bool _isSettingEdition;
        #endregion

        #region Public properties
        /// <summary>
        /// Gets or sets the hint text
        /// </summary>
        public string HintText
        {
            get
            {
                return (string)GetValue(HintTextProperty);
            }

            set
            {
                SetValue(HintTextProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the search field
        /// </summary>
        public string SearchField
        {
            get
            {
                return (string)GetValue(SearchFieldProperty);
            }

            set
            {
                SetValue(SearchFieldProperty, value);
            }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Default constructor
        /// </summary>
        public SearchControl()
        {
            this.InitializeComponent();

            // The control never gets the focus by way of OnMouseDown, so we keep
            // track differently
            this.GotFocus += this.OnGotFocus;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Triggered if the "SearchFieldProperty" or "HintTextProperty" property is modified.
        /// </summary>
        /// <param name="d">Object that state the property.</param>
        /// <param name="e">Event description of the property.</param>
        private static void OnSearchFieldPropertyChanged(
            DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            // One callback serves both HintText and SearchField, so changing either one refreshes
            // the display.
            var control = d as SearchControl;
            if (control != null)
            {
                // The read-only box is filled by code rather than a binding, so it must be
                // refreshed on every change.
                control.ReadOnlySearchField.Text = control.SearchField;

                // Make sure at any point in time ReadOnly or Edition search field is displayed
                if (control.EditionSearchField.Visibility == Visibility.Collapsed)
                {
                    // Visibility is only adjusted while not editing. A null or empty search term
                    // shows the hint; any other value shows the read-only text.
                    control.ReadOnlySearchField.Visibility = string.IsNullOrEmpty(control.SearchField) ? Visibility.Collapsed : Visibility.Visible;
                    control.HintTextBlock.Visibility = string.IsNullOrEmpty(control.SearchField) ? Visibility.Visible : Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Entering edition mode
        /// </summary>
        private void EnterInEdition()
        {
            this.HintTextBlock.Visibility = Visibility.Collapsed;
            this.EditionSearchField.Visibility = Visibility.Visible;
            this.ReadOnlySearchField.Visibility = Visibility.Collapsed;

            // Focus on edition field
            this.Dispatcher.BeginInvoke(
                DispatcherPriority.Input,
                new System.Action(() =>
                {
                    this.EditionSearchField.Focus();
                    Keyboard.Focus(this.EditionSearchField);
                    // The flag is cleared only after focus has moved, so the LostFocus raised
                    // during the move does not exit editing.
                    this._isSettingEdition = false;
                }));
        }

        /// <summary>
        /// Exiting edition mode
        /// </summary>
        private void ExitEdition()
        {
            this.HintTextBlock.Visibility = Visibility.Collapsed;
            this.EditionSearchField.Visibility = Visibility.Collapsed;
            this.ReadOnlySearchField.Visibility = Visibility.Visible;

            // An empty or null search term falls back to the hint instead of showing a blank
            // read-only box.
            if (string.IsNullOrEmpty(this.SearchField))
            {
                this.HintTextBlock.Visibility = Visibility.Visible;
                this.ReadOnlySearchField.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Event triggered when the control or the edition field loses the focus
        /// </summary>
        /// <param name="sender">
        /// The event sender.
        /// </param>
        /// <param name="e">
        /// The evenement arguments.
        /// </param>
        private void OnTextBoxLostFocus(object sender, RoutedEventArgs e)
        {
            // Ignores focus loss while entering edit mode, which would otherwise collapse the edit
            // box immediately.
            if (!this._isSettingEdition)
            {
                this.ExitEdition();
            }
        }

        /// <summary>
        /// Event triggered when we click on the hint text block
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void OnTextBlockMouseDown(object sender, MouseButtonEventArgs e)
        {
            this.EnterInEdition();
        }

        /// <summary>
        /// Event triggered when the current editor gets the focus
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="routedEventArgs">Event arguments</param>
        private void OnGotFocus(object sender, RoutedEventArgs routedEventArgs)
        {
            // The flag is set before entering edit mode; the deferred focus call clears it.
            _isSettingEdition = true;
            EnterInEdition();
        }
        #endregion
    }
}
