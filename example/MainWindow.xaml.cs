namespace Example
{
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// One window placing the library's controls as a caller would.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            this.InitializeComponent();
        }

        private void OnApply(object sender, ExecutedRoutedEventArgs e)
        {
            MessageBox.Show(this, "Applied");
        }

        private void OnCancel(object sender, ExecutedRoutedEventArgs e)
        {
            this.Close();
        }
    }
}
