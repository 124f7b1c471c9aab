namespace JaldeMex.Automation.SoMachineBasic.UI.Controls.UndoRedo
{
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// Stacked Selection behavior of list box for stacked undo/redo operations.
    /// </summary>
    public static class StackedSelectionBehavior
    {
        /// <summary>
        /// IsEnabled dependency.
        /// </summary>
        [Localizable(false)]
        public static readonly DependencyProperty IsEnabledProperty =
            DependencyProperty.RegisterAttached(
                "IsEnabled", 
                typeof(bool), 
                typeof(StackedSelectionBehavior), 
                new FrameworkPropertyMetadata(false, OnIsEnabledChanged));

        /// <summary>
        /// Gets IsEnabled.
        /// </summary>
        /// <param name="d">Dependency object.</param>
        /// <returns>true if IsEnabled dependency is on; otherwise false.</returns>
        public static bool GetIsEnabled(DependencyObject d)
        {
            return (bool)d.GetValue(IsEnabledProperty);
        }

        /// <summary>
        /// Sets IsEnabled.
        /// </summary>
        /// <param name="d">Dependency object.</param>
        /// <param name="value">Dependency property value.</param>
        public static void SetIsEnabled(DependencyObject d, bool value)
        {
            d.SetValue(IsEnabledProperty, value);
        }

        /// <summary>
        /// On IsEnabled is changed.
        /// </summary>
        /// <param name="sender">Changed object.</param>
        /// <param name="e">Event arguments.</param>
        private static void OnIsEnabledChanged(
            DependencyObject sender, 
            DependencyPropertyChangedEventArgs e)
        {
            // The direct cast means attaching this to anything other than a ListBox throws.
            var listBox = (ListBox)sender;
            if ((bool)e.NewValue)
            {
                listBox.MouseMove += OnListBoxMouseMove;
                listBox.MouseLeave += OnListBoxMouseLeave;
            }
            else if (!(bool)e.NewValue)
            {
                listBox.MouseMove -= OnListBoxMouseMove;
                listBox.MouseLeave -= OnListBoxMouseLeave;
            }
        }

        /// <summary>
        /// On mouse move on listbox or one element in the listbox.
        /// </summary>
        /// <param name="sender">ListBox object.</param>
        /// <param name="e">MouseEvent arguments.</param>
        private static void OnListBoxMouseMove(object sender, MouseEventArgs e)
        {
            var listBox = (ListBox)sender;
            // Every item's container is inspected to find the one under the mouse.
            for (int i = 0; i < listBox.Items.Count; i++)
            {
                // With virtualization, items scrolled out of view have no container and come back
                // null; they cannot be under the mouse and are skipped.
                var listBoxItem = (ListBoxItem)listBox.ItemContainerGenerator.ContainerFromItem(listBox.Items[i]);
                if (listBoxItem != null && listBoxItem.IsMouseOver)
                {
                    // Remove selected items before adding selected item(s).
                    listBox.SelectedItems.Clear();
                    // All entries from the top down to the hovered one are selected, so hovering
                    // the third entry selects three steps to undo or redo together.
                    for (int j = 0; j <= i; j++)
                    {
                        listBox.SelectedItems.Add(listBox.Items[j]);
                    }

                    // Only the first hovered container counts; later items are not examined.
                    break;
                }
            }
        }

        /// <summary>
        /// On mouse leave on listbox.
        /// </summary>
        /// <param name="sender">ListBox object.</param>
        /// <param name="e">MouseEvent arguments.</param>
        private static void OnListBoxMouseLeave(object sender, MouseEventArgs e)
        {
            // Leaving the list clears the preview so no stacked selection lingers.
            var listBox = (ListBox)sender;

            // Remove all selected items.
            listBox.SelectedItems.Clear();
        }
    }
}
