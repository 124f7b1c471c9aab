using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using JaldeMex.Automation.SoMachineBasic.UI.Controls.Converters;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Media.Effects;

namespace JaldeMex.Automation.SoMachineBasic.UI.Controls
{
    /// <summary>
    /// UI control encapsulating a label and a combobox.
    /// The combo is displayed only when in Edition mode, when the label is displayed otherwise.
    /// </summary>
    public partial class EditableComboBox : UserControl
    {
        #region Internal Fields

        /// <summary>
        /// Public DependencyProperty. Text to be displayed / edited.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            "Text",
            typeof(string),
            typeof(EditableComboBox),
            new UIPropertyMetadata(string.Empty, new PropertyChangedCallback(OnTextChanged)));

        /// <summary>
        /// Public DependencyProperty. Text color.
        /// </summary>
        public static readonly DependencyProperty TextColorProperty = DependencyProperty.Register(
            "TextColor",
            typeof(Brush),
            typeof(EditableComboBox),
            new UIPropertyMetadata(new SolidColorBrush(Color.FromArgb(255, 0, 0, 0))));

        /// <summary>
        /// Public DependencyProperty. Text to be displayed after the combobox, but not editable.
        /// </summary>
        public static readonly DependencyProperty NonEditableTextAfterProperty = DependencyProperty.Register(
            "NonEditableTextAfter",
            typeof(string),
            typeof(EditableComboBox),
            new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Public DependencyProperty. Text to be displayed before the combobox, but not editable.
        /// </summary>
        public static readonly DependencyProperty NonEditableTextBeforeProperty = DependencyProperty.Register(
            "NonEditableTextBefore",
            typeof(string),
            typeof(EditableComboBox),
            new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Public DependencyProperty. Hint text.
        /// </summary>
        public static readonly DependencyProperty HintTextProperty = DependencyProperty.Register(
            "HintText",
            typeof(string),
            typeof(EditableComboBox),
            new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Public DependencyProperty. CanEdit boolean indicates if 
        /// the user is allowed to edit the value of the combobox.
        /// </summary>
        public static readonly DependencyProperty CanEditProperty = DependencyProperty.Register(
            "CanEdit",
            typeof(bool),
            typeof(EditableComboBox),
            new UIPropertyMetadata(false, OnCanEditChanged));

        /// <summary>
        /// Public DependencyProperty. true if the value is directly applied at each
        /// change, false if the changes should be committed at loss focus event.
        /// </summary>
        public static readonly DependencyProperty ApplyOnLostFocusProperty = DependencyProperty.Register(
            "ApplyOnLostFocus",
            typeof(bool),
            typeof(EditableComboBox),
            new UIPropertyMetadata(true));

        /// <summary>
        /// Public DependencyProperty. Indicates if the field 
        /// is in edition mode.
        /// </summary>
        /// <remarks>Warning : do not use animations to set the edition mode!</remarks>
        public static readonly DependencyProperty EditionModeProperty =
            DependencyProperty.Register(
                "EditionMode",
                typeof(bool),
                typeof(EditableComboBox),
                new UIPropertyMetadata(false, EditableComboBox.OnEditionModePropertyChanged));

        /// <summary>
        /// Public DependencyProperty. Values of the enumeration displayed.
        /// </summary>        
        public static readonly DependencyProperty EnumerationValuesProperty = DependencyProperty.Register(
            "EnumerationValues",
            typeof(string[]),
            typeof(EditableComboBox),
            new UIPropertyMetadata(null));

        #endregion 

        #region Constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        public EditableComboBox()
        {
            // Must run first: cmbEdition is created here, and the handler wiring below would
            // otherwise dereference null.
            InitializeComponent();

            // Changes mode to edition at label double click.
            this.MouseDoubleClick += this.HandlerMouseDoubleClick;

            // Event handlers related to the combobox.
            cmbEdition.KeyDown += this.HandlerCmbEditionKeyDown;
            // DropDownClosed fires whether or not an item was picked, so its handler commits only
            // when the selection differs from the displayed text.
            cmbEdition.DropDownClosed += this.HandlerCmbEditionDropDownClosed;
        }

        #endregion

        #region Public properties

        #region Text

        /// <summary>
        /// Displayed text.
        /// This the property to bind to access the value and
        /// changing the displayed text value at runtime.
        /// </summary>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// Manages changes on the text property.
        /// </summary>
        /// <param name="d">Dependency object owning the changed property (this).</param>
        /// <param name="e">Event arguments.</param>
        private static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            EditableComboBox ecbo = d as EditableComboBox;
            if (null != ecbo)
            {
                // The hint shares the label's cell, so it shows only while there is no text.
                ecbo.hintTbk.Visibility = string.IsNullOrEmpty(ecbo.Text) ? Visibility.Visible : Visibility.Collapsed;
            }

            // Runs only outside edition mode, so an outside change to Text never replaces the item
            // the user is choosing.
            if ((null != ecbo) && (false == ecbo.EditionMode))
            {
                // Keeps the combo selection in step with Text, so the next edit starts from the
                // current value.
                ecbo.cmbEdition.SelectedItem = ecbo.Text;
            }
        }
        #endregion

        #region TextColor

        /// <summary>
        /// Color of the text displayed.
        /// </summary>
        public Brush TextColor
        {
            get { return (Brush)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }

        #endregion

        #region NonEditableTextAfter

        /// <summary>
        /// Non editable text to be displayed after the value.
        /// </summary>
        public string NonEditableTextAfter
        {
            get { return (string)GetValue(NonEditableTextAfterProperty); }
            set { SetValue(NonEditableTextAfterProperty, value); }
        }

        #endregion

        #region NonEditableTextBefore
        /// <summary>
        /// Non editable text to be displayed before the value.
        /// </summary>
        public string NonEditableTextBefore
        {
            get { return (string)GetValue(NonEditableTextBeforeProperty); }
            set { SetValue(NonEditableTextBeforeProperty, value); }
        }

        #endregion

        #region HintText

        /// <summary>
        /// Hint text.
        /// </summary>
        public string HintText
        {
            get { return (string)GetValue(HintTextProperty); }
            set { SetValue(HintTextProperty, value); }
        }

        #endregion

        #region CanEdit

        /// <summary>
        /// Set to true to allow editing value as text.
        /// </summary>
        public bool CanEdit
        {
            get { return (bool)GetValue(CanEditProperty); }
            set { SetValue(CanEditProperty, value); }
        }

        /// <summary>
        /// Manages changes on the CanEdit property.
        /// Forces not in edition mode if CanEdit
        /// is changed to false.
        /// </summary>
        /// <param name="d">Dependency object owning the changed property (this).</param>
        /// <param name="e">Event arguments.</param>
        private static void OnCanEditChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            EditableComboBox ecbo = d as EditableComboBox;
            // Only a change to false acts. A change to true does not open edition mode by itself.
            if (null != ecbo  && false == ecbo.CanEdit)
            {
                // Commits whatever the combo holds if editing was under way. If not, it only
                // resets visibility and leaves Text untouched.
                ecbo.ExitEditionMode(true);
            }
        }
        #endregion

        #region ApplyOnLostFocus

        /// <summary>
        /// Indicates if the changed value is directly applied or commited afer loss focus.
        /// </summary>
        public bool ApplyOnLostFocus
        {
            get { return (bool)GetValue(ApplyOnLostFocusProperty); }
            set { SetValue(ApplyOnLostFocusProperty, value); }
        }

        #endregion
        
        #region IsTreeNode

        /// <summary>
        /// Indicates if this editable combobox is part of a TreeView node.
        /// </summary>
        public bool IsTreeNode
        {
            get { return (bool)GetValue(IsTreeNodeProperty); }
            set { SetValue(IsTreeNodeProperty, value); }
        }

        /// <summary>
        /// Public DependencyProperty. Indicates if this editable
        /// combobox is part of a TreeView node.
        /// </summary>
        public static readonly DependencyProperty IsTreeNodeProperty =
           DependencyProperty.Register(
               "IsTreeNode",
               typeof(bool),
               typeof(EditableComboBox),
               new UIPropertyMetadata(false));
               #endregion

        #region EditionMode
        /// <summary>
        /// Indicates if the combobox is in edition mode.
        /// </summary>
        public bool EditionMode
        {
            get { return (bool)GetValue(EditionModeProperty); }
            set { SetValue(EditionModeProperty, value); }
        }

        /// <summary>
        /// Manages changes on the edition mode.
        /// </summary>
        /// <param name="d">Object that triggered the change 
        /// (should be an EditableComboBox instance).</param>
        /// <param name="e">Event arguments.</param>
        private static void OnEditionModePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Affect the values in the combobox. Since we are in edition
            // mode, we won't loose value in case of external value change.
            EditableComboBox edcb = d as EditableComboBox;
            // Setting EditionMode to false from outside leads to ExitEditionMode(false), so that
            // path never commits.
            if (null != edcb)
            {
                if (true == edcb.EditionMode)
                {
                    // Enter edition mode.
                    edcb.cmbEdition.Text = edcb.Text;
                    // EditionMode is already true here, so EnterEditionMode skips its own
                    // preselection step and the Text assignment above takes its place. If CanEdit
                    // is false, nothing is shown, but EditionMode stays true.
                    edcb.EnterEditionMode();
                }
                else
                {
                    // Leave edition mode.
                    edcb.ExitEditionMode(false);
                }
            }
        }

        #endregion

        /// <summary>
        /// Possible values for the displayed enumeration.
        /// </summary>
        public string[] EnumerationValues
        {
            get { return (string[])GetValue(EnumerationValuesProperty); }
            set { SetValue(EnumerationValuesProperty, value); }
        }

        #endregion
        
        #region Event Handlers
        /// <summary>
        /// Manages events like MouseDoubleClick.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void HandlerMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Entering edition mode.
            this.EnterEditionMode();
            // Marked handled even when CanEdit is false and no edition mode was entered.
            e.Handled = true;
        }

        /// <summary>
        /// Manages events like KeyDown.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void HandlerCmbEditionKeyDown(object sender, KeyEventArgs e)
        {
            // Return key key behavior: apply change
            if (Key.Return == e.Key)
            {
                // The return keeps Return from also reaching the Escape check below.
                this.ExitEditionMode(true);
                return;
            }

            // Escape key key behavior: cancel change
            if (Key.Escape == e.Key)
            {
                // Leaves Text unchanged. The abandoned selection is overwritten when edition mode
                // is next entered.
                this.ExitEditionMode(false);
            }
        }

        /// <summary>
        /// Manages events like DropDownClosed.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void HandlerCmbEditionDropDownClosed(object sender, EventArgs e)
        {
            // If selected index changed, we commit the new value.
            this.ExitEditionMode(!this.tbk.Text.Equals(this.cmbEdition.SelectedItem as string, StringComparison.InvariantCulture));
        }
        #endregion

        #region Misc

        /// <summary>
        /// Exits edition mode.
        /// </summary>
        /// <param name="commitValue">If true, the new value is committed.</param>
        public void ExitEditionMode(bool commitValue)
        {
            // Decoration becomes the label ..
            this.tbk.Visibility = Visibility.Visible;
            // .. and the combobox is hidden.
            this.cmbEdition.Visibility = Visibility.Collapsed;

            // Visibility is reset on every call, but the commit happens only while edition mode is
            // on. A call outside edition mode therefore cannot overwrite Text.
            if (true == this.EditionMode)
            {
                // Must be cleared before Text is assigned. Clearing it re-enters through
                // OnEditionModePropertyChanged as ExitEditionMode(false), and that nested call
                // finds EditionMode false, so it only hides the combo. Setting Text afterwards
                // then reaches OnTextChanged outside edition mode.
                this.EditionMode = false;

                // With nothing selected, for example when Text is not among the items, Text keeps
                // its value. Assigning the same string Text already holds raises no change callback.
                if (true == commitValue && null != this.cmbEdition.SelectedItem)
                {
                    this.Text = (string)this.cmbEdition.SelectedItem;
                }
            }
        }

        /// <summary>
        /// Enters edition mode.
        /// </summary>
        public void EnterEditionMode()
        {
            // When CanEdit is false the whole method does nothing, including the focus request.
            if (true == this.CanEdit)
            {
                // Decoration text control hidden.
                this.tbk.Visibility = Visibility.Collapsed;
                // Combobox "visible".
                this.cmbEdition.Visibility = Visibility.Visible;

                // Edit mode = true. can be changed manually (no double click for instance) (text box visible).
                if (false == this.EditionMode)
                {
                    // Setting this re-enters through OnEditionModePropertyChanged, which calls
                    // this method again. The nested call finds EditionMode true, so it only
                    // repeats the visibility and focus steps, and focus gets queued twice.
                    this.EditionMode = true;
                    // Preselects the current value, so pressing Return without choosing anything
                    // commits the same Text.
                    this.cmbEdition.SelectedItem = this.Text;
                }

                // Set focus if not set.
                this.Dispatcher.BeginInvoke(
                    DispatcherPriority.Input,
                    new Action(
                        () => 
                        { 
                            // Deferred to Input priority so the combo's switch from Collapsed to
                            // Visible is processed first. A collapsed element cannot take focus.
                            this.cmbEdition.Focus();
                            // Keyboard focus lets Return and Escape reach
                            // HandlerCmbEditionKeyDown.
                            Keyboard.Focus(this.cmbEdition);
                        }
                    ));
            }
        }
        #endregion Misc
    }
}
