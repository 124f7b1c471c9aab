namespace JaldeMex.Automation.SoMachineBasic.UI.Controls
{
    #region

    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Threading;

    #endregion

    /// <summary>
    /// This control just simulate an "Editable" textblock. Here's some specs.
    /// 
    /// A. Lost Focus behavior
    ///     1. When lost focus, edited value will be committed and saved in Text Property. 
    ///     !! Not rolled back.
    /// 
    /// B. Key "escape" behavior
    ///     1. While in edition mode, press "Escape" key will leave edition mode without committing the edited value
    /// 
    /// C. MouseDoubleClick behavior
    ///     1. In edition mode, display edited value
    /// 
    /// D. Key "enter" behavior
    ///     1. In edition mode, press "Enter" key will commit value and display in text block.
    ///  
    /// </summary>
    public partial class EditableTextBlock
    {
        /// <summary>
        /// Identified the Text dependency property.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(EditableTextBlock),new UIPropertyMetadata(string.Empty, OnTextChanged));

        /// <summary>
        /// Identifies the TextColor dependency property.
        /// </summary>
        public static readonly DependencyProperty TextColorProperty =
            DependencyProperty.Register(
                "TextColor",
                typeof(Brush),
                typeof(EditableTextBlock),
                new UIPropertyMetadata(new SolidColorBrush(Color.FromArgb(255, 0, 0, 0))));

        /// <summary>
        /// Identifies the TextTooltip dependency property.
        /// </summary>
        public static readonly DependencyProperty TextTooltipProperty = DependencyProperty.Register(
            "TextTooltip", typeof(string), typeof(EditableTextBlock), new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Identifies the NonEditableTextAfter dependency property.
        /// </summary>
        public static readonly DependencyProperty NonEditableTextAfterProperty =
            DependencyProperty.Register(
                "NonEditableTextAfter", typeof(string), typeof(EditableTextBlock), new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Identifies the NonEditableTextBefore dependency property.
        /// </summary>
        public static readonly DependencyProperty NonEditableTextBeforeProperty =
            DependencyProperty.Register(
                "NonEditableTextBefore",
                typeof(string),
                typeof(EditableTextBlock),
                new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Identifies the HintText dependency property.
        /// </summary>
        public static readonly DependencyProperty HintTextProperty = DependencyProperty.Register(
            "HintText", typeof(string), typeof(EditableTextBlock), new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Identifies the HintTextTooltip dependency property.
        /// </summary>
        public static readonly DependencyProperty HintTextTooltipProperty =
            DependencyProperty.Register(
                "HintTextTooltip", typeof(string), typeof(EditableTextBlock), new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Identifies the MaxLength dependency property.
        /// </summary>
        public static readonly DependencyProperty MaxLengthProperty =
            DependencyProperty.Register("MaxLength", typeof(int), typeof(EditableTextBlock), new UIPropertyMetadata(64));

        /// <summary>
        /// Identifies the CanEdit dependency property.
        /// </summary>
        public static readonly DependencyProperty CanEditProperty = DependencyProperty.Register(
            "CanEdit", typeof(bool), typeof(EditableTextBlock), new UIPropertyMetadata(false, OnCanEditChanged));

        /// <summary>
        /// Identifies the SelectAllOnEdit dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectAllOnEditProperty = DependencyProperty.Register(
            "SelectAllOnEdit", typeof(bool), typeof(EditableTextBlock), new UIPropertyMetadata(true));

        /// <summary>
        /// Identifies the ApplyOnLostFocus dependency property.
        /// </summary>
        public static readonly DependencyProperty ApplyOnLostFocusProperty =
            DependencyProperty.Register(
                "ApplyOnLostFocus", typeof(bool), typeof(EditableTextBlock), new UIPropertyMetadata(true));

        /// <summary>
        /// Identifies the IsTreeNode dependency property.
        /// </summary>
        public static readonly DependencyProperty IsTreeNodeProperty = DependencyProperty.Register(
            "IsTreeNode", typeof(bool), typeof(EditableTextBlock), new UIPropertyMetadata(false));

        /// <summary>
        /// Identifies the EditionMode dependency property.
        /// </summary>
        public static readonly DependencyProperty EditionModeProperty = DependencyProperty.Register(
            "EditionMode",
            typeof(bool),
            typeof(EditableTextBlock),
            new UIPropertyMetadata(false, OnEditionModePropertyChanged));

        /// <summary>
        /// Identifies the IsMonitored dependency property.
        /// </summary>
        public static readonly DependencyProperty IsMonitoredProperty =
            DependencyProperty.Register("IsMonitored", typeof(bool), typeof(EditableTextBlock), new UIPropertyMetadata(false));

        /// <summary>
        /// Control has already entered into edition mode
        /// </summary>
        private bool _isAlreadyEntered;

        /// <summary>
        /// Control has already exited from edition mode
        /// </summary>
        private bool _isAlreadyExited;

        /// <summary>
        /// Occurs when the text of the inner text box changes.
        /// </summary>
        public event TextChangedEventHandler TextChanged;

        /// <summary>
        /// Initializes a new instance of the EditableTextBlock class.
        /// </summary>
        public EditableTextBlock()
        {
            // Binding component to window UI
            this.InitializeComponent();

            // A double-click opens the editor from either the block or the hint.
            MouseDoubleClick += (s, e) =>
                                    {
                                        this.EnterEditionMode();
                                        // The double-click is marked handled even when CanEdit is
                                        // false, so containing controls do not also act on it.
                                        e.Handled = true;
                                    };

            this.tbx.LostFocus += (s, e) =>
                                      {
                                          // LostFocus follows logical focus. Switching to another
                                          // window does not end the edit. With ApplyOnLostFocus
                                          // false, leaving the box discards the edit just like
                                          // Escape.
                                          this.ExitEditionMode(this.ApplyOnLostFocus);
                                      };

            this.tbx.KeyDown += (s, e) =>
                                    {
                                        switch (e.Key)
                                        {
                                            // Enter commits. After Enter or Escape, a later
                                            // LostFocus is ignored by the exit guard.
                                            case Key.Return:
                                                this.ExitEditionMode(true);
                                                break;
                                            case Key.Escape:
                                                // Escape leaves without committing. Text keeps its
                                                // previous value.
                                                this.ExitEditionMode(false);
                                                break;
                                        }
                                    };
            
            // The event is relayed from the inner TextBox with tbx as the sender. It fires on each
            // keystroke and also when the code reloads tbx.Text, not only when Text is committed.
            this.tbx.TextChanged +=
                (s, e) =>
                {
                    if (TextChanged != null)
                    {
                        this.TextChanged(s, e);
                    }
                };
                      

            // With both flags false, the first exit call runs even if editing never started. This
            // lets a CanEdit change set up the initial display.
            this._isAlreadyEntered = false;
            this._isAlreadyExited = false;
        }

        /// <summary>
        /// Gets or sets the Text to be displayed on component.
        /// </summary>
        /// <value> The text. </value>
        public string Text
        {
            get
            {
                return (string)this.GetValue(TextProperty);
            }

            set
            {
                this.SetValue(TextProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the brush to display the text.
        /// </summary>
        /// <value> The color of the text. </value>
        public Brush TextColor
        {
            get
            {
                return (Brush)this.GetValue(TextColorProperty);
            }

            set
            {
                this.SetValue(TextColorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the text tooltip.
        /// </summary>
        /// <value> The text tooltip. </value>
        public string TextTooltip
        {
            get
            {
                return (string)this.GetValue(TextTooltipProperty);
            }

            set
            {
                this.SetValue(TextTooltipProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the non editable text after.
        /// </summary>
        /// <value> The non editable text after. </value>
        public string NonEditableTextAfter
        {
            get
            {
                return (string)this.GetValue(NonEditableTextAfterProperty);
            }

            set
            {
                this.SetValue(NonEditableTextAfterProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the non editable text before.
        /// </summary>
        /// <value> The non editable text before. </value>
        public string NonEditableTextBefore
        {
            get
            {
                return (string)this.GetValue(NonEditableTextBeforeProperty);
            }

            set
            {
                this.SetValue(NonEditableTextBeforeProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the hint text.
        /// </summary>
        /// <value> The hint text. </value>
        public string HintText
        {
            get
            {
                return (string)this.GetValue(HintTextProperty);
            }

            set
            {
                this.SetValue(HintTextProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the hint text tooltip.
        /// </summary>
        /// <value> The hint text tooltip. </value>
        public string HintTextTooltip
        {
            get
            {
                return (string)this.GetValue(HintTextTooltipProperty);
            }

            set
            {
                this.SetValue(HintTextTooltipProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the max length.
        /// </summary>
        /// <value> The length of the max. </value>
        public int MaxLength
        {
            get
            {
                return (int)this.GetValue(MaxLengthProperty);
            }

            set
            {
                // MaxLength limits only what the user types in the box, 64 characters by default.
                // Text set from code or a binding is not cut to this length.
                this.SetValue(MaxLengthProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance can edit.
        /// </summary>
        /// <value> <c>true</c> if this instance can edit; otherwise, <c>false</c> . </value>
        public bool CanEdit
        {
            get
            {
                return (bool)this.GetValue(CanEditProperty);
            }

            set
            {
                this.SetValue(CanEditProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [select all on edit].
        /// </summary>
        /// <value><c>true</c> if [select all on edit]; otherwise, <c>false</c>.</value>
        public bool SelectAllOnEdit
        {
            get
            {
                return (bool)this.GetValue(SelectAllOnEditProperty);
            }

            set
            {
                this.SetValue(SelectAllOnEditProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [apply on lost focus].
        /// </summary>
        /// <value><c>true</c> if [apply on lost focus]; otherwise, <c>false</c>.</value>
        public bool ApplyOnLostFocus
        {
            get
            {
                return (bool)this.GetValue(ApplyOnLostFocusProperty);
            }

            set
            {
                this.SetValue(ApplyOnLostFocusProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is tree node.
        /// </summary>
        /// <value> <c>true</c> if this instance is tree node; otherwise, <c>false</c> . </value>
        public bool IsTreeNode
        {
            get
            {
                return (bool)this.GetValue(IsTreeNodeProperty);
            }

            set
            {
                this.SetValue(IsTreeNodeProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether text box component is display in edition mode
        /// </summary>
        /// <value> <c>true</c> if [edition mode]; otherwise, <c>false</c> . </value>
        public bool EditionMode
        {
            get
            {
                return (bool)this.GetValue(EditionModeProperty);
            }

            set
            {
                this.SetValue(EditionModeProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is monitored.
        /// </summary>
        /// <value> <c>true</c> if this instance is monitored; otherwise, <c>false</c> . </value>
        public bool IsMonitored
        {
            get
            {
                return (bool)this.GetValue(IsMonitoredProperty);
            }

            set
            {
                this.SetValue(IsMonitoredProperty, value);
            }
        }

        /// <summary>
        /// Controls the Text is changed.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Outside editing, a new Text value also reloads the text box, so the next edit starts
            // from it. During editing the value is only stored, so the user's typing is not
            // overwritten.
            var editableTextBlock = d as EditableTextBlock;
            if (editableTextBlock != null && !editableTextBlock.EditionMode)
            {
                editableTextBlock.tbx.Text = editableTextBlock.Text;
                // This collapses the block, whereas the exit path only hides it. It does not look
                // at IsMonitored, so empty text here always shows the hint.
                editableTextBlock.tbk.Visibility = string.IsNullOrEmpty(editableTextBlock.Text) ? Visibility.Collapsed : Visibility.Visible;
                editableTextBlock.hintTbk.Visibility = string.IsNullOrEmpty(editableTextBlock.Text) ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Controls the change of can edit .
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnCanEditChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var editableTextBlock = d as EditableTextBlock;
            if (editableTextBlock != null && !editableTextBlock.CanEdit)
            {
                // Turning CanEdit off cancels any open edit without committing it. Turning it on
                // opens nothing.
                editableTextBlock.ExitEditionMode(false);
            }
        }

        /// <summary>
        /// Controls the change of editio nmode.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnEditionModePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var editableTextBlock = d as EditableTextBlock;
            if (editableTextBlock != null)
            {
                // EditionMode can be bound from outside. Setting it to false cancels the edit
                // without committing, and setting it to true opens the editor when CanEdit allows.
                if (!editableTextBlock.EditionMode)
                {
                    editableTextBlock.ExitEditionMode(false);
                }
                else
                {
                    editableTextBlock.EnterEditionMode();
                }
            }
        }

        /// <summary>
        /// Exits the edition mode.
        /// </summary>
        /// <param name="commitValue">if set to <c>true</c> [commit value].</param>
        private void ExitEditionMode(bool commitValue)
        {
            // Both flags together make enter and exit each run once per edit session. Setting
            // EditionMode from inside these methods calls them again through
            // OnEditionModePropertyChanged, and the flags make that nested call return.
            if (!this._isAlreadyExited)
            {
                this._isAlreadyExited = true;
                this._isAlreadyEntered = false;

                // Show block
                this.tbk.Visibility = Visibility.Visible;

                // Hide textbox
                this.tbx.Visibility = Visibility.Hidden;

                //Hide hint
                this.hintTbk.Visibility = Visibility.Hidden; 

                // Text changes?
                if (commitValue)
                {
                    // Text is assigned while EditionMode is still true, so OnTextChanged skips its
                    // own visibility update and this method decides visibility. After an Escape,
                    // tbx keeps the discarded text until the next edit reloads it.
                    this.Text = this.tbx.Text;
                }

                // Text is empty and has hint ?
                if (string.IsNullOrEmpty(this.Text) && !this.IsMonitored)
                {
                    // Hide block
                    this.tbk.Visibility = Visibility.Hidden;

                    // Show hint textbox
                    this.hintTbk.Visibility = Visibility.Visible;
                }

                // Visibility is final at this point. Empty text with IsMonitored false shows the
                // hint. Otherwise the block is shown, and when IsMonitored is true and Text is
                // empty it shows only the fixed text before and after. Clearing EditionMode last
                // re-enters this method, and that nested call returns at the guard.
                if (this.EditionMode)
                {
                    this.EditionMode = false;
                }
            }
        }

        /// <summary>
        /// Enter the edition mode.
        /// </summary>
        private void EnterEditionMode()
        {
            // Editing needs CanEdit. A double-click or setting EditionMode to true does nothing
            // while CanEdit is false.
            if (this.CanEdit && !this._isAlreadyEntered)
            {
                this._isAlreadyEntered = true;
                // Clearing the exit flag lets the next exit, whether by Enter, Escape, lost focus
                // or CanEdit, run once.
                this._isAlreadyExited = false;

                // Hide textBlock
                this.tbk.Visibility = Visibility.Hidden;

                // Hide hint textbox
                this.hintTbk.Visibility = Visibility.Hidden;

                // Show textbox
                this.tbx.Visibility = Visibility.Visible;

                // Display text
                this.tbx.Text = this.Text;

                // tbx was reloaded from Text just before this, so text left over from a cancelled
                // edit is dropped and the selection covers the current name.
                if (this.SelectAllOnEdit)
                {
                    this.tbx.SelectAll();
                }

                if (!this.EditionMode)
                {
                    // This raises OnEditionModePropertyChanged, which calls this method again. The
                    // call returns because _isAlreadyEntered is already true.
                    this.EditionMode = true;
                }

                // Set Focus
                this.Dispatcher.BeginInvoke(
                    DispatcherPriority.Input, 
                    new Action(
                        () =>
                        {
                            // Focus is queued at Input priority, so it runs after this handler and
                            // the double-click have finished and the text box has just been made
                            // visible. Focus sets logical focus, and Keyboard.Focus sets keyboard
                            // focus so typing goes straight to the box.
                            this.tbx.Focus();
                            Keyboard.Focus(this.tbx);
                        }));
            }
        }
    }
}
