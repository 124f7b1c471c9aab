namespace JaldeMex.Automation.SoMachineBasic.UI.Controls
{
  using System.ComponentModel;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Media;
  using System.Windows.Markup;

  /// <summary>
  /// Interaction logic for ArrowCaption.xaml
  /// </summary>
  public partial class ArrowCaption : UserControl
  {
    #region Properties

    /// <summary>
    /// Defaults to an empty string rather than null.
    /// </summary>
    public static readonly DependencyProperty TextProperty =
      DependencyProperty.Register("Text", typeof(string), typeof(ArrowCaption), new UIPropertyMetadata(string.Empty));

    /// <summary>
    /// Gets or sets the text.
    /// </summary>
    /// <value>The text.</value>
    [Category("Display")]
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
    /// Static defaults are handed to the metadata, so every caption that keeps the default shares
    /// the same brush instance.
    /// </summary>
    static readonly Brush LineStrokeDefault = new SolidColorBrush(Colors.DimGray);
    public static readonly DependencyProperty LineStrokeProperty =
      DependencyProperty.Register("LineStroke", typeof(Brush), typeof(ArrowCaption), new UIPropertyMetadata(LineStrokeDefault));

    /// <summary>
    /// By default only a 1-pixel top edge is drawn.
    /// </summary>
    static readonly Thickness LineThicknessDefault = new Thickness(0, 1, 0, 0);
    public static readonly DependencyProperty LineThicknessProperty =
      DependencyProperty.Register("LineThickness", typeof(Thickness), typeof(ArrowCaption), new UIPropertyMetadata(LineThicknessDefault));

    /// <summary>
    /// ConvertFromString returns object, hence the cast to Color before building the brush.
    /// </summary>
    static readonly Brush ArrowStrokeDefault = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FF424242"));
    public static readonly DependencyProperty ArrowStrokeProperty =
      DependencyProperty.Register("ArrowStroke", typeof(Brush), typeof(ArrowCaption), new UIPropertyMetadata(ArrowStrokeDefault));

    /// <summary>
    /// Opacity is set on the brush, not in the color, so the color stays opaque and the whole fill
    /// is drawn at 70%.
    /// </summary>
    static readonly Brush ArrowBackgroundDefault = new SolidColorBrush { Color = Colors.DimGray, Opacity = 0.7 };
    public static readonly DependencyProperty ArrowBackgroundProperty =
      DependencyProperty.Register("ArrowBackground", typeof(Brush), typeof(ArrowCaption), new UIPropertyMetadata(ArrowBackgroundDefault));
    /// <summary>
    /// Gets or sets the line stroke.
    /// </summary>
    /// <value>The line stroke.</value>
    [Category("Display")]
    public Brush LineStroke
    {
      get { return (Brush)this.GetValue(LineStrokeProperty); }
      set { this.SetValue(LineStrokeProperty, value); }
    }

    /// <summary>
    /// Gets or sets the line thickness.
    /// </summary>
    /// <value>The line thickness.</value>
    [Category("Display")]
    public Thickness LineThickness
    {
      get { return (Thickness)this.GetValue(LineThicknessProperty); }
      set
      {
        // Only Top is kept. Setting (2,3,4,5) stores (0,3,0,0). XAML attributes, bindings and
        // styles call SetValue directly and bypass this setter, so values from them are not
        // trimmed.
        this.SetValue(LineThicknessProperty, new Thickness(0, value.Top, 0, 0)); //Arrow is diplayed just on the top of the caption
      }
    }
    /// <summary>
    /// Gets or sets the arrow stroke.
    /// </summary>
    /// <value>The arrow stroke.</value>
    [Category("Display")]
    public Brush ArrowStroke
    {
      get { return (Brush)this.GetValue(ArrowStrokeProperty); }
      set { this.SetValue(ArrowStrokeProperty, value); }
    }

    /// <summary>
    /// Gets or sets the arrow background.
    /// </summary>
    /// <value>The arrow background.</value>
    [Category("Display")]
    public Brush ArrowBackground
    {
      get { return (Brush)this.GetValue(ArrowBackgroundProperty); }
      set { this.SetValue(ArrowBackgroundProperty, value); }
    }
    #endregion Properties
    #region Constructor
    /// <summary>
    /// Initializes a new instance of the <see cref="ArrowCaption"/> class.
    /// </summary>
    public ArrowCaption()
    {
      this.InitializeComponent();
    }
    #endregion Constructor
  }
}
