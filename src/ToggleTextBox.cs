namespace JaldeMex.Automation.SoMachineBasic.UI.Controls
{
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    /// <summary>
    /// Represents a text box control that displays a label when it does not have the focus.
    /// </summary>
    /// <remarks>
    /// When the label is displayed, the control appears as if it is valueless. A common example is
    /// when a control displays a label that welcomes or prompts the user with some text.
    /// </remarks>
    [TemplatePart(Name="Label", Type=typeof(TextBlock))]
    [TemplateVisualState(Name="LabelHidden", GroupName="LabelStates")]
    [TemplateVisualState(Name="LabelVisible", GroupName="LabelStates")]
    [StyleTypedProperty(Property="LabelStyle", StyleTargetType=typeof(TextBlock))] 
    public class ToggleTextBox : TextBox
    {
        /// <summary>
        /// Tracks focus so that UpdateState never shows the label while the user is typing.
        /// </summary>
        private bool isFocused;

        /// <summary>
        /// Identifies the <see cref="Label"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty LabelProperty =
            DependencyProperty.Register(      
                "Label",
                typeof(string),
                typeof(ToggleTextBox),
                new PropertyMetadata("Enter text here"));

        /// <summary>
        /// Shared by every instance as the LabelForeground default; opaque mid-grey, for example
        /// 134 in each of red, green and blue.
        /// </summary>
        private static readonly Brush DefaultLabelForeground = new SolidColorBrush(Color.FromArgb(255, 134, 134, 134));

        /// <summary>
        /// Identifies the <see cref="LabelForeground"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty LabelForegroundProperty =
            DependencyProperty.Register(
                "LabelForeground",
                typeof(Brush),
                typeof(ToggleTextBox),
                new PropertyMetadata(DefaultLabelForeground));

        /// <summary>
        /// Identifies the <see cref="LabelStyle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty LabelStyleProperty =
            DependencyProperty.Register(
                "LabelStyle",
                typeof(Style),
                typeof(ToggleTextBox),
                new PropertyMetadata(null));

        /// <summary>
        /// Initializes a new instance of the <see cref="ToggleTextBox"/> class.
        /// </summary>
        public ToggleTextBox()
        {
            // Makes WPF look up the default template keyed by this type rather than the TextBox
            // one.
            this.DefaultStyleKey = typeof(ToggleTextBox);
            this.GotFocus += OnGotFocus;
            this.LostFocus += OnLostFocus;
            // Text changes are hooked so that the label state is refreshed when Text is set in
            // code while the box has no focus.
            this.TextChanged += OnTextChanged;
        }

        /// <summary>
        /// Gets or sets the text to display when the text box does not have the focus and 
        /// the <see cref="TextBox.Text"/> property is empty.
        /// </summary>
        /// <value>The text to display when the text box does not have the focus and
        /// the <see cref="TextBox.Text"/> property is empty.</value>
        [Category("Toggle")]
        public string Label
        {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }

        /// <summary>
        /// Gets or sets a brush that paints the foreground of the control's <see cref="Label"/>
        /// text when the text box does not have the focus and the <see cref="TextBox.Text"/>
        /// property is empty.
        /// </summary>
        /// <value>A brush that paints the foreground of the control's label text.</value>
        [Category("Toggle")]
        public Brush LabelForeground
        {
            get { return (Brush)GetValue(LabelForegroundProperty); }
            set { SetValue(LabelForegroundProperty, value); }
        }

        /// <summary>
        /// Gets or sets the style to apply to the control's label
        /// when the text box does not have the focus and the <see cref="TextBox.Text"/>
        /// property is empty.
        /// </summary>
        [Category("Toggle")]
        public Style LabelStyle
        {
            get { return (Style)GetValue(LabelStyleProperty); }
            set { SetValue(LabelStyleProperty, value); }
        }

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes 
        /// (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>.
        /// In simplest terms, this means the method is called just before a UI element displays in an application.
        /// For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Applies the initial state once the template parts exist; before this, GoToState has
            // no states to switch to.
            UpdateState();
        }

        /// <summary>
        /// Modifies the state of the control.
        /// </summary>
        private void UpdateState()
        {
            // While unfocused, the label is shown only when Text is empty.
            if (!isFocused)
            {
                // Transitions are used here, so the label can animate back in.
                VisualStateManager.GoToState(this, string.IsNullOrEmpty(this.Text) ? "LabelVisible" : "LabelHidden", true);
            }
        }

        /// <summary>
        /// Called when the <see cref="TextBox.Text"/> property value changes.
        /// </summary>
        /// <param name="sender">A reference to the control instance where the event occurred.</param>
        /// <param name="e">Event data for the event.</param>
        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            UpdateState();
        }

        /// <summary>
        /// Called when the text box receives the focus.
        /// </summary>
        /// <param name="sender">A reference to the control instance where the event occurred.</param>
        /// <param name="e">Event data for the event.</param>
        private void OnGotFocus(object sender, RoutedEventArgs e)
        {
            // Hidden without transitions so the prompt disappears immediately when editing starts.
            VisualStateManager.GoToState(this, "LabelHidden", false);

            // Set after the state change. A TextChanged that arrives from now on leaves the label
            // hidden.
            isFocused = true;
        }

        /// <summary>
        /// Called when the text box loses the focus.
        /// </summary>
        /// <param name="sender">A reference to the control instance where the event occurred.</param>
        /// <param name="e">Event data for the event.</param>
        private void OnLostFocus(object sender, RoutedEventArgs e)
        {
            // Cleared before UpdateState, otherwise the guard would still see the box as focused
            // and the label would not return.
            this.isFocused = false;

            UpdateState();
        }
    }
}
