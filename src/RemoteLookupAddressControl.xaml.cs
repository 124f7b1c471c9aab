namespace JaldeMex.Automation.SoMachineBasic.UI.Controls
{
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Threading;

    /// <summary>
    /// Control to display and edit a remote lookup address.
    /// </summary>
    public partial class RemoteLookupAddressControl
    {
        #region Dependency properties
        /// <summary>
        /// Hint text establishment identifier.
        /// </summary>
        public static readonly DependencyProperty HintTextProperty =
            DependencyProperty.Register("HintText", typeof(string), typeof(RemoteLookupAddressControl), new UIPropertyMetadata(null, OnAddressPropertyChanged));

        /// <summary>
        /// Address property establishment identifier.
        /// </summary>
        public static readonly DependencyProperty AddressProperty =
            DependencyProperty.Register("Address", typeof(string), typeof(RemoteLookupAddressControl), new UIPropertyMetadata(null, OnAddressPropertyChanged));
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
        /// Gets or sets the remote lookup address
        /// </summary>
        public string Address
        {
            get
            {
                return (string)GetValue(AddressProperty);
            }

            set
            {
                SetValue(AddressProperty, value);
            }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Default constructor
        /// </summary>
        public RemoteLookupAddressControl()
        {
            // Three stacked TextBoxes share one cell; only one of the hint, the edit field or the
            // read-only display is visible at a time.
            this.InitializeComponent();

            // The control never gets the focus by way of OnMouseDown, so we keep
            // track differently
            this.GotFocus += this.OnGotFocus;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Triggered if the "AddressProperty" property is modified.
        /// </summary>
        /// <param name="d">Object that state the property.</param>
        /// <param name="e">Event description of the property.</param>
        private static void OnAddressPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The same callback serves both HintText and Address, so changing either one refreshes
            // the display.
            var control = d as RemoteLookupAddressControl;
            if (control != null)
            {
                // The read-only box is filled by code rather than a binding, so it must be
                // refreshed on every change.
                control.ReadOnlyAddress.Text = control.Address;

                // Make sure at any point in time ReadOnly or Edition address field is displayed
                if (control.EditionAddress.Visibility == Visibility.Collapsed)
                {
                    // Visibility is only adjusted while not editing. A null or empty address shows
                    // the hint; any other value shows the read-only text.
                    control.ReadOnlyAddress.Visibility = string.IsNullOrEmpty(control.Address) ? Visibility.Collapsed : Visibility.Visible;
                    control.HintTextBlock.Visibility = string.IsNullOrEmpty(control.Address) ? Visibility.Visible : Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Entering edition mode
        /// </summary>
        private void EnterInEdition()
        {
            this.HintTextBlock.Visibility = Visibility.Collapsed;
            this.EditionAddress.Visibility = Visibility.Visible;
            this.ReadOnlyAddress.Visibility = Visibility.Collapsed;

            // Focus on edition field
            this.Dispatcher.BeginInvoke(
                DispatcherPriority.Input,
                new System.Action(() =>
                        {
                            this.EditionAddress.Focus();
                            Keyboard.Focus(this.EditionAddress);
                            // The flag is cleared only after focus has moved, so the LostFocus
                            // raised while focus shifts from the control to the edit box does not
                            // exit editing.
                            this._isSettingEdition = false;
                        }));
        }

        /// <summary>
        /// Exiting edition mode
        /// </summary>
        private void ExitEdition()
        {
            this.HintTextBlock.Visibility = Visibility.Collapsed;
            this.EditionAddress.Visibility = Visibility.Collapsed;
            this.ReadOnlyAddress.Visibility = Visibility.Visible;

            // An empty or null address falls back to the hint instead of showing a blank read-only
            // box.
            if (string.IsNullOrEmpty(this.Address))
            {
                this.HintTextBlock.Visibility = Visibility.Visible;
                this.ReadOnlyAddress.Visibility = Visibility.Collapsed;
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
        private void OnTextBlockMouseDown(object sender, MouseEventArgs e)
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
