namespace JaldeMex.Automation.SoMachineBasic.UI.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// TextBoxHelper class.
    /// </summary>
    public static class TextBoxHelper
    {
        /// <summary>
        /// DefaultNumericValue constant.
        /// </summary>
        private const string DefaultNumericValue = "0";

        /// <summary>
        /// Specifies whether or not to update the source when a user presses the Enter key within the field.
        /// </summary>
        public static readonly DependencyProperty ApplyOnEnterKeyDownProperty = DependencyProperty.RegisterAttached(
            "ApplyOnEnterKeyDown", 
            typeof(bool),
            typeof(TextBoxHelper), 
            new UIPropertyMetadata(false, ApplyOnEnterKeyDownChanged));

        /// <summary>
        /// Specifies whether the TextBox allows only numbers
        /// </summary>
        public static readonly DependencyProperty IsNumericTextBoxProperty = DependencyProperty.RegisterAttached(
            "IsNumericTextBox",
             typeof(bool),
             typeof(TextBoxHelper),
             new UIPropertyMetadata(false, IsNumericTextBoxChanged));

        /// <summary>
        /// Specifies whether the TextBox allows negative numbers.
        /// This property must be always associated with the IsNumericTextBoxProperty.
        /// </summary>
        public static readonly DependencyProperty AllowNegativeNumberProperty = DependencyProperty.RegisterAttached(
            "AllowNegativeNumber",
            typeof(bool),
            typeof(TextBoxHelper),
            new UIPropertyMetadata(false));

        /// <summary>
        /// Specifies whether the TextBox allows only relative (positive or negative) integers.
        /// </summary>
        public static readonly DependencyProperty IsRelativeIntegerTextBoxProperty = DependencyProperty.RegisterAttached(
            "IsRelativeIntegerTextBox",
             typeof(bool),
             typeof(TextBoxHelper),
             new UIPropertyMetadata(false, IsRelativeIntegerTextBoxChanged));

        /// <summary>
        /// ApplyOnEnterKeyDownChanged : update source when press enter key.
        /// </summary>
        /// <param name="d">The DependencyObject as DependencyObject.</param>
        /// <param name="e">The DependencyPropertyChangedEventArgs as DependencyPropertyChangedEventArgs.</param>
        private static void ApplyOnEnterKeyDownChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Only a TextBox target is handled; attaching the property to any other element does
            // nothing.
            if (d is TextBox)
            {
                var textBox = d as TextBox;
                if ((bool)e.NewValue)
                {
                    textBox.KeyDown += OnTextBoxKeyDown;
                }
                else
                {
                    textBox.KeyDown -= OnTextBoxKeyDown;
                }
            }
        }

        /// <summary>
        /// OnTextBoxKeyDown : update source when press enter key for the Text only.
        /// </summary>
        /// <param name="sender">The sender as object.</param>
        /// <param name="e">The KeyEventArgs as KeyEventArgs.</param>
        private static void OnTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            var textBox = sender as TextBox;

            if (textBox == null)
            {
                return;
            }

            // Only Return commits; the binding is pushed to its source here regardless of its
            // UpdateSourceTrigger, so a LostFocus binding updates without leaving the field.
            if (e.Key == Key.Return)
            {
                var be = textBox.GetBindingExpression(TextBox.TextProperty);
                // A TextBox whose Text is not bound has no expression, and Enter is then ignored.
                if (be != null)
                {
                    be.UpdateSource();
                }
            }
        }

        /// <summary>
        /// Translates the ApplyOnEnterKeyDownProperty value Attached to XML - > XAML representation when is changed in the code behind.
        /// </summary>
        /// <param name="obj">
        /// The object that changed the ApplyOnEnterKeyDownProperty.
        /// </param>
        /// <returns>
        /// True if update source need to be apply otherwise false.
        /// </returns>
        public static bool GetApplyOnEnterKeyDown(DependencyObject obj)
        {
            // A null object reads as false instead of throwing, and a null object is ignored by
            // the setter below.
            return obj != null && (bool)obj.GetValue(ApplyOnEnterKeyDownProperty);
        }

        /// <summary>
        /// Translates the ApplyOnEnterKeyDownProperty value Attached to XAML - > XML representation when needs to be changed in the XAML view.
        /// </summary>
        /// <param name="obj">
        /// The object that contains ApplyOnEnterKeyDownProperty.
        /// </param>
        /// <param name="value">
        /// The ApplyOnEnterKeyDownProperty value.
        /// </param>
        public static void SetApplyOnEnterKeyDown(DependencyObject obj, bool value)
        {
            if (obj != null)
            {
                obj.SetValue(ApplyOnEnterKeyDownProperty, value);
            }
        }

        /// <summary>
        /// Translates the IsNumericTextBoxProperty value Attached to XML - > XAML representation when is changed in the code behind.
        /// </summary>
        /// <param name="obj">
        /// The object that changed the IsNumericTextBoxProperty.
        /// </param>
        /// <returns>
        /// True if the TextBox allows only numbers otherwise false.
        /// </returns>
        public static bool GetIsNumericTextBox(DependencyObject obj)
        {
            return obj != null && (bool)obj.GetValue(IsNumericTextBoxProperty);
        }

        /// <summary>
        /// Translates the IsNumericTextBoxProperty value Attached to XAML - > XML representation when needs to be changed in the XAML view.
        /// </summary>
        /// <param name="obj">
        /// The object that contains IsNumericTextBoxProperty.
        /// </param>
        /// <param name="value">
        /// The IsNumericTextBoxProperty value.
        /// </param>
        public static void SetIsNumericTextBox(DependencyObject obj, bool value)
        {
            if (obj != null)
            {
                obj.SetValue(IsNumericTextBoxProperty, value);
            }
        }

        /// <summary>
        /// Translates the AllowNegativeNumberProperty value Attached to XML - > XAML representation when is changed in the code behind.
        /// </summary>
        /// <param name="obj">
        /// The object.
        /// </param>
        /// <returns>
        /// True or false.
        /// </returns>
        public static bool GetAllowNegativeNumber(DependencyObject obj)
        {
            return obj != null && (bool)obj.GetValue(AllowNegativeNumberProperty);
        }

        /// <summary>
        /// Translates the AllowNegativeNumberProperty value Attached to XAML - > XML representation when needs to be changed in the XAML view.
        /// </summary>
        /// <param name="obj">
        /// The object that contains AllowNegativeNumberProperty.
        /// </param>
        /// <param name="value">
        /// The AllowNegativeNumberProperty value.
        /// </param>
        public static void SetAllowNegativeNumber(DependencyObject obj, bool value)
        {
            if (obj != null)
            {
                obj.SetValue(AllowNegativeNumberProperty, value);
            }
        }

        /// <summary>
        /// TextBoxNumericOnlyChanged : Only allow numbers/restrict space entry
        /// </summary>
        /// <param name="d">The DependencyObject.</param>
        /// <param name="e">The DependencyPropertyChangedEventArgs.</param>
        private static void IsNumericTextBoxChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is TextBox)
            {
                var textBox = d as TextBox;
                // Handlers are attached on true and detached on false.
                if ((bool)e.NewValue)
                {
                    textBox.PreviewTextInput += HandlerNumericTextBoxPreviewTextInput;
                    textBox.PreviewKeyDown += HandlerNumericTextBoxPreviewKeyDownHandler;
                    // Pasting goes through the clipboard pipeline rather than PreviewTextInput, so
                    // it needs its own check to keep non-digits out.
                    DataObject.AddPastingHandler(textBox, CheckPasteFormat);
                }
                else
                {
                    textBox.PreviewTextInput -= HandlerNumericTextBoxPreviewTextInput;
                    textBox.PreviewKeyDown -= HandlerNumericTextBoxPreviewKeyDownHandler;
                    DataObject.RemovePastingHandler(textBox, CheckPasteFormat);
                }
            }
        }

        /// <summary>
        /// HandlerNumericTextBoxPreviewKeyDownHandler
        /// </summary>
        /// <param name="sender">The sender as object.</param>
        /// <param name="e">The KeyEventArgs as KeyEventArgs.</param>
        private static void HandlerNumericTextBoxPreviewKeyDownHandler(object sender, KeyEventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox != null)
            {
                // text variable contains the value which is in future (after event occurrence).
                string text = null;
                // Backspace and Delete do not raise PreviewTextInput, so the text they would leave
                // is worked out here before the key is applied.
                if (e.Key == Key.Back)
                {
                    // With a selection the whole selection is removed; otherwise Backspace drops
                    // the character before the caret, e.g. "123" with caret at 2 becomes "13".
                    if (!TreatSelectedText(textBox, out text)
                        && textBox.SelectionStart > 0
                        && textBox.SelectionStart <= textBox.Text.Length)
                    {
                        text = textBox.Text.Remove(textBox.SelectionStart - 1, 1);
                    }
                }
                else if (e.Key == Key.Delete)
                {
                    // Delete drops the character at the caret, and nothing happens when the caret
                    // is already at the end.
                    if (!TreatSelectedText(textBox, out text)
                        && !string.IsNullOrEmpty(textBox.Text)
                        && textBox.Text.Length > 0
                        && textBox.SelectionStart < textBox.Text.Length)
                    {
                        text = textBox.Text.Remove(textBox.SelectionStart, 1);
                    }
                }
                else if (e.Key == Key.Space)
                {
                    // Forbid the space
                    e.Handled = true;
                }

                // Erasing the last character would leave an empty field, so "0" is written instead
                // and the key is swallowed; e.g. deleting "5" leaves "0".
                if (text == string.Empty)
                {
                    // Setting the default value when the field is empty
                    textBox.Text = DefaultNumericValue;
                    // Assigning Text resets the caret to the start, so it is moved past the
                    // inserted default.
                    textBox.SelectionStart += DefaultNumericValue.Length;
                    e.Handled = true;
                }
                else if (text == "-")
                {
                    // Complete the value in UI.
                    textBox.Text = text + DefaultNumericValue;
                    textBox.SelectionStart += DefaultNumericValue.Length;
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// The TreatSelectedText.
        /// </summary>
        /// <param name="textBox">The textbox.</param>
        /// <param name="text">The text.</param>
        /// <returns>True if the text is selected; else False.</returns>
        private static bool TreatSelectedText(TextBox textBox, out string text)
        {
            text = null;
            if (textBox.SelectionLength > 0)
            {
                // A selection longer than the text is treated as clearing everything, which avoids
                // Remove throwing out of range.
                text = textBox.SelectionLength > textBox.Text.Length
                    ? string.Empty
                    : textBox.Text.Remove(textBox.SelectionStart, textBox.SelectionLength);
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// HandlerNumericTextBoxPreviewTextInput
        /// </summary>
        /// <param name="sender">The sender as object.</param>
        /// <param name="e">The TextCompositionEventArgs as TextCompositionEventArgs.</param>
        private static void HandlerNumericTextBoxPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The text the input would leave is judged, so a '-' passes only in front of the
            // digits, and only in a box that allows negative numbers.
            var textBox = sender as TextBox;
            var futureText = textBox == null ? e.Text : textBox.Text.Remove(textBox.SelectionStart, textBox.SelectionLength).Insert(textBox.SelectionStart, e.Text);
            e.Handled = !AllCharsAreNumeric(futureText, GetAllowNegativeNumber(textBox));
        }

        /// <summary>
        /// The action to check that pasted text is numeric.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event.</param>
        public static void CheckPasteFormat(object sender, DataObjectPastingEventArgs e)
        {
            // Only string data is checked; other paste formats go through unfiltered.
            if (e != null && e.DataObject != null && e.DataObject.GetDataPresent(typeof(string)))
            {
                var rawData = e.DataObject.GetData(typeof(string)) as string;
                // Judged as the text the paste would leave in the box, as typing is.
                var textBox = sender as TextBox;
                if (textBox != null && rawData != null)
                {
                    rawData = textBox.Text.Remove(textBox.SelectionStart, textBox.SelectionLength).Insert(textBox.SelectionStart, rawData);
                }

                if (!AllCharsAreNumeric(rawData, GetAllowNegativeNumber(textBox)))
                {
                    e.CancelCommand();
                }
            }
        }

        /// <summary>
        /// Checks the if the sequence has only a punctuator at the beginning and the rest are numbers
        /// </summary>
        /// <param name="sequence">The sequence.</param>
        /// <param name="allowNegativeNumber">True if a leading '-' is accepted.</param>
        /// <returns>True if the source has only a punctuator at the beginning and the rest are numbers otherwise False.</returns>
        private static bool AllCharsAreNumeric(IEnumerable<char> sequence, bool allowNegativeNumber)
        {
            // A leading '-' is accepted only when the box allows negative numbers; the rest must
            // all be digits, so "-" alone passes as an empty tail.
            if (sequence != null && sequence.Any() && allowNegativeNumber)
            {
                // Checks that there is a negative numerical value
                if (sequence.First().Equals('-'))
                {
                    return sequence.Skip(1).All(char.IsNumber);
                }
            }

            // Checks that all characters are numbers
            return sequence == null || sequence.All(char.IsNumber);
        }

        /// <summary>
        /// Translates the IsRelativeIntegerTextBoxProperty value Attached to XML - > XAML representation when is changed in the code behind.
        /// </summary>
        /// <param name="obj">
        /// The object that changed the IsRelativeIntegerTextBoxProperty.
        /// </param>
        /// <returns>
        /// True if the TextBox allows only relative integers otherwise false.
        /// </returns>
        public static bool GetIsRelativeIntegerTextBox(DependencyObject obj)
        {
            return obj != null && (bool)obj.GetValue(IsRelativeIntegerTextBoxProperty);
        }

        /// <summary>
        /// Translates the IsRelativeIntegerTextBoxProperty value Attached to XAML - > XML representation when needs to be changed in the XAML view.
        /// </summary>
        /// <param name="obj">
        /// The object that contains IsRelativeIntegerTextBoxProperty.
        /// </param>
        /// <param name="value">
        /// The IsRelativeIntegerTextBoxProperty value.
        /// </param>
        public static void SetIsRelativeIntegerTextBox(DependencyObject obj, bool value)
        {
            if (obj != null)
            {
                obj.SetValue(IsRelativeIntegerTextBoxProperty, value);
            }
        }

        /// <summary>
        /// Stakes actions that need to be run when the IsRelativeIntegerTextBoxProperty changes
        /// </summary>
        /// <param name="d">The DependencyObject.</param>
        /// <param name="e">The DependencyPropertyChangedEventArgs.</param>
        private static void IsRelativeIntegerTextBoxChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is TextBox)
            {
                var textBox = d as TextBox;
                if ((bool)e.NewValue)
                {
                    textBox.PreviewTextInput += HandlerRelativeIntegerTextBoxPreviewTextInput;
                    DataObject.AddPastingHandler(textBox, HandlerRelativeIntegerTextBoxPasting);
                }
                else
                {
                    textBox.PreviewTextInput -= HandlerRelativeIntegerTextBoxPreviewTextInput;
                    DataObject.RemovePastingHandler(textBox, HandlerRelativeIntegerTextBoxPasting);
                }
            }
        }

        /// <summary>
        /// HandlerRelativeIntegerTextBoxPreviewTextInput
        /// </summary>
        /// <param name="sender">The sender as object.</param>
        /// <param name="e">The TextCompositionEventArgs as TextCompositionEventArgs.</param>
        private static void HandlerRelativeIntegerTextBoxPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox == null)
            {
                return;
            }

            string futureText = GetFutureText(textBox, e.Text);
            // A typed '-' toggles the sign of the whole value instead of being inserted at the
            // caret, so it is applied directly and the caret placed at the end.
            if (e.Text == "-")
            {
                // This bypasses the long check, so "-" may be shown alone or on a value that then
                // fails to parse.
                textBox.Text = futureText;
                textBox.CaretIndex = futureText.Length;
                e.Handled = true;
            }
            else
            {
                // The input is rejected unless the text it would produce still parses as a long.
                e.Handled = !IsRelativeInteger(futureText);
            }
        }

        /// <summary>
        /// HandlerRelativeIntegerTextBoxPasting
        /// </summary>
        /// <param name="sender">The sender as object.</param>
        /// <param name="e">The DataObjectPastingEventArgs as DataObjectPastingEventArgs.</param>
        public static void HandlerRelativeIntegerTextBoxPasting(object sender, DataObjectPastingEventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox == null)
            {
                return;
            }

            if (e != null && e.DataObject != null && e.DataObject.GetDataPresent(typeof(string)))
            {
                var pasteText = e.DataObject.GetData(typeof(string)) as string;
                // The paste is judged as the full resulting text, replacing any selection, so
                // pasting "12" into "3" gives "123" or "312" depending on the caret.
                if (!IsRelativeInteger(GetFutureText(textBox, pasteText)))
                {
                    e.CancelCommand();
                }
            }
        }

        /// <summary>
        /// The future value of the textBox
        /// </summary>
        /// <param name="textBox">A textbox.</param>
        /// <param name="inputText">The input text.</param>
        /// <returns>The future text of the text box.</returns>
        private static string GetFutureText(TextBox textBox, string inputText)
        {
            if (textBox == null)
            {
                throw new ArgumentNullException("textBox");
            }

            // Current box value retrieved
            string futureText = textBox.Text;

            // A single "-" never inserts at the caret: "12" becomes "-12" and "-12" becomes "12".
            if (inputText.Equals("-", StringComparison.InvariantCultureIgnoreCase))
            {
                // If the new text is a '-', let's check:
                // * If no '-' exists => insert it at the beginning
                // * If a '-' exists => remove it
                futureText = !futureText.StartsWith("-", StringComparison.InvariantCultureIgnoreCase) ? futureText.Insert(0, "-") : futureText.Remove(0, 1);
            }
            else
            {
                // Else, check if there is text selection
                futureText = textBox.SelectionLength <= 0
                    ? futureText.Insert(textBox.SelectionStart, inputText)
                    : futureText.Remove(textBox.SelectionStart, textBox.SelectionLength).Insert(textBox.SelectionStart, inputText);
            }

            return futureText;
        }

        /// <summary>
        /// Checks if the source is a correct integer, positive or negative, based on C# type long
        /// </summary>
        /// <param name="stNumber">A string.</param>
        /// <returns>True if it is a good integer literal
        /// False otherwise
        /// </returns>
        private static bool IsRelativeInteger(string stNumber)
        {
            long convertedValue;
            // Parsing follows long.TryParse with the current culture, so values beyond the long
            // range such as "9223372036854775808" are refused, while surrounding whitespace is
            // accepted.
            return long.TryParse(stNumber, out convertedValue);
        }
    }
}
