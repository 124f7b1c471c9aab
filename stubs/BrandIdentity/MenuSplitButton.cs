// Stand-in for the outside BrandIdentity assembly: the split button that UndoRedoSelector.xaml
// places. A click on its face runs Command; the arrow beside the face opens the drop-down, the
// child given in XAML, in a Popup below the button.
namespace JaldeMex.BrandIdentity.Controls
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media;

    /// <summary>
    /// A button with a face that runs a command and an arrow that opens a drop-down.
    /// </summary>
    [ContentProperty("DropDown")]
    public class MenuSplitButton : UserControl
    {
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(MenuSplitButton));

        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register("Icon", typeof(object), typeof(MenuSplitButton));

        private readonly Border dropDownHost = new Border { Background = SystemColors.WindowBrush, BorderBrush = Brushes.Gray, BorderThickness = new Thickness(1) };

        public MenuSplitButton()
        {
            var face = new Button();
            face.SetBinding(Button.CommandProperty, new Binding("Command") { Source = this });
            face.SetBinding(ContentControl.ContentProperty, new Binding("Icon") { Source = this });

            var arrow = new ToggleButton { Content = "\u25BE" };
            var popup = new Popup { Child = this.dropDownHost, PlacementTarget = this, Placement = PlacementMode.Bottom, StaysOpen = false };
            popup.SetBinding(Popup.IsOpenProperty, new Binding("IsChecked") { Source = arrow, Mode = BindingMode.TwoWay });

            var panel = new StackPanel { Orientation = Orientation.Horizontal };
            panel.Children.Add(face);
            panel.Children.Add(arrow);
            panel.Children.Add(popup);
            this.Content = panel;
        }

        public ICommand Command
        {
            get { return (ICommand)this.GetValue(CommandProperty); }
            set { this.SetValue(CommandProperty, value); }
        }

        /// <summary>
        /// Gets or sets what the face shows.
        /// </summary>
        public object Icon
        {
            get { return this.GetValue(IconProperty); }
            set { this.SetValue(IconProperty, value); }
        }

        /// <summary>
        /// Gets or sets what the drop-down shows.
        /// </summary>
        public UIElement DropDown
        {
            get { return this.dropDownHost.Child; }
            set { this.dropDownHost.Child = value; }
        }
    }
}
