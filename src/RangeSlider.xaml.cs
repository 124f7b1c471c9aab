namespace JaldeMex.Automation.SoMachineBasic.UI.Controls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// An user control to model a range Slider.
    /// </summary>
    public partial class RangeSlider
    {
        /// <summary>
        /// Default value for the MinimumProperty.
        /// </summary>
        private const int MinimumDefaultValue = 0;

        /// <summary>
        /// Default value for the MaximumProperty.
        /// </summary>
        private const int MaximumDefaultValue = 100;

        /// <summary>
        /// Default value for the LowerProperty.
        /// </summary>
        private const int LowerDefaultValue = 30;

        /// <summary>
        /// Default value for the UpperProperty.
        /// </summary>
        private const int UpperDefaultValue = 70;

        /// <summary>
        /// The Minimum Property Identifier.
        /// </summary>
        public static readonly DependencyProperty MinimumProperty =
            DependencyProperty.Register("Minimum", typeof(int), typeof(RangeSlider), new UIPropertyMetadata(MinimumDefaultValue));

        /// <summary>
        /// The Maximum Property Identifier
        /// </summary>
        public static readonly DependencyProperty MaximumProperty =
            DependencyProperty.Register("Maximum", typeof(int), typeof(RangeSlider), new UIPropertyMetadata(MaximumDefaultValue));

        /// <summary>
        /// The LowerValue Property Identifier
        /// </summary>
        public static readonly DependencyProperty LowerValueProperty =
            DependencyProperty.Register("LowerValue", typeof(int), typeof(RangeSlider), new UIPropertyMetadata(LowerDefaultValue));

        /// <summary>
        /// The UpperValue Property Identifier
        /// </summary>
        public static readonly DependencyProperty UpperValueProperty =
            DependencyProperty.Register("UpperValue", typeof(int), typeof(RangeSlider), new UIPropertyMetadata(UpperDefaultValue));

        /// <summary>
        /// Lower thumb X
        /// </summary>
        public static readonly DependencyProperty LowerThumbXProperty =
            DependencyProperty.Register("LowerThumbX", typeof(int), typeof(RangeSlider), new UIPropertyMetadata(0));

        /// <summary>
        /// Upper thumb X
        /// </summary>
        public static readonly DependencyProperty UpperThumbXProperty =
            DependencyProperty.Register("UpperThumbX", typeof(int), typeof(RangeSlider), new UIPropertyMetadata(0));

        /// <summary>
        /// Lower thumb real position
        /// </summary>
        public static readonly DependencyProperty LowerThumbRealPositionProperty =
            DependencyProperty.Register("LowerThumbRealX", typeof(int), typeof(RangeSlider), new UIPropertyMetadata(0));

        /// <summary>
        /// Upper thumb real position
        /// </summary>
        public static readonly DependencyProperty UpperThumbRealPositionProperty =
            DependencyProperty.Register("UpperThumbRealX", typeof(int), typeof(RangeSlider), new UIPropertyMetadata(0));

        /// <summary>
        /// Left range legend visibility identifier
        /// </summary>
        public static readonly DependencyProperty LeftRangeLegendVisibleProperty =
            DependencyProperty.Register("LeftRangeLegendVisible", typeof(bool), typeof(RangeSlider), new UIPropertyMetadata(false));

        /// <summary>
        /// Left range legend identifier
        /// </summary>
        public static readonly DependencyProperty LeftRangeLegendProperty =
            DependencyProperty.Register("LeftRangeLegend", typeof(string), typeof(RangeSlider), new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Middle range legend visibility identifier
        /// </summary>
        public static readonly DependencyProperty MiddleRangeLegendVisibleProperty =
            DependencyProperty.Register("MiddleRangeLegendVisible", typeof(bool), typeof(RangeSlider), new UIPropertyMetadata(false));

        /// <summary>
        /// Middle range legend identifier
        /// </summary>
        public static readonly DependencyProperty MiddleRangeLegendProperty =
            DependencyProperty.Register("MiddleRangeLegend", typeof(string), typeof(RangeSlider), new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Right range legend visibility identifier
        /// </summary>
        public static readonly DependencyProperty RightRangeLegendVisibleProperty =
            DependencyProperty.Register("RightRangeLegendVisible", typeof(bool), typeof(RangeSlider), new UIPropertyMetadata(false));

        /// <summary>
        /// Right range legend identifier
        /// </summary>
        public static readonly DependencyProperty RightRangeLegendProperty =
            DependencyProperty.Register("RightRangeLegend", typeof(string), typeof(RangeSlider), new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Min / max legend visibility identifier
        /// </summary>
        public static readonly DependencyProperty MinMaxDefaultLegendProperty =
            DependencyProperty.Register("MinMaxDefaultLegend", typeof(bool), typeof(RangeSlider), new UIPropertyMetadata(false));

        /// <summary>
        /// Min value legend identifier
        /// </summary>
        public static readonly DependencyProperty MinimumValueLegendProperty =
            DependencyProperty.Register("MinimumValueLegend", typeof(string), typeof(RangeSlider), new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Max value legend identifier
        /// </summary>
        public static readonly DependencyProperty MaximumValueLegendProperty =
            DependencyProperty.Register("MaximumValueLegend", typeof(string), typeof(RangeSlider), new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Initializes a new instance of the RangeSlider class.
        /// </summary>
        public RangeSlider()
        {
            // The ArrowCaption legends, the two sliders and the min/max captions are created here;
            // the thumb positions are not computed until Loaded, when the slider width is known.
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets or sets a value for the lower limit of the range.
        /// </summary>
        [System.ComponentModel.Category("Behavior")]
        public int Minimum
        {
            get
            {
                return (int)this.GetValue(MinimumProperty);
            }

            set
            {
                this.SetValue(MinimumProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value for the upper limit of the range.
        /// </summary>
        [System.ComponentModel.Category("Behavior")]
        public int Maximum
        {
            get
            {
                return (int)this.GetValue(MaximumProperty);
            }

            set
            {
                this.SetValue(MaximumProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value for the lower limit of the range.
        /// </summary>
        [System.ComponentModel.Category("Behavior")]
        public int LowerValue
        {
            get
            {
                return (int)this.GetValue(LowerValueProperty);
            }

            set
            {
                this.SetValue(LowerValueProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value for the higher limit of the range.
        /// </summary>
        [System.ComponentModel.Category("Behavior")]
        public int UpperValue
        {
            get
            {
                return (int)this.GetValue(UpperValueProperty);
            }

            set
            {
                this.SetValue(UpperValueProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the left range legend visibility.
        /// </summary>
        [System.ComponentModel.Category("Display")]
        public bool LeftRangeLegendVisible
        {
            get
            {
                return (bool)this.GetValue(LeftRangeLegendVisibleProperty);
            }

            set
            {
                this.SetValue(LeftRangeLegendVisibleProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the left range legend.
        /// </summary>
        [System.ComponentModel.Category("Display")]
        public string LeftRangeLegend
        {
            get
            {
                return (string)this.GetValue(LeftRangeLegendProperty);
            }

            set
            {
                this.SetValue(LeftRangeLegendProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the middle range legend visibility.
        /// </summary>
        [System.ComponentModel.Category("Display")]
        public bool MiddleRangeLegendVisible
        {
            get
            {
                return (bool)this.GetValue(MiddleRangeLegendVisibleProperty);
            }

            set
            {
                this.SetValue(MiddleRangeLegendVisibleProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the middle range legend.
        /// </summary>
        [System.ComponentModel.Category("Display")]
        public string MiddleRangeLegend
        {
            get
            {
                return (string)this.GetValue(MiddleRangeLegendProperty);
            }

            set
            {
                this.SetValue(MiddleRangeLegendProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the right range legend visibility.
        /// </summary>
        [System.ComponentModel.Category("Display")]
        public bool RightRangeLegendVisible
        {
            get
            {
                return (bool)this.GetValue(RightRangeLegendVisibleProperty);
            }

            set
            {
                this.SetValue(RightRangeLegendVisibleProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the right range legend.
        /// </summary>
        [System.ComponentModel.Category("Display")]
        public string RightRangeLegend
        {
            get
            {
                return (string)this.GetValue(RightRangeLegendProperty);
            }

            set
            {
                this.SetValue(RightRangeLegendProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the min/max legend visibility.
        /// </summary>
        [System.ComponentModel.Category("Display")]
        public bool MinMaxDefaultLegend
        {
            get
            {
                return (bool)this.GetValue(MinMaxDefaultLegendProperty);
            }

            set
            {
                this.SetValue(MinMaxDefaultLegendProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the minimum value legend.
        /// </summary>
        [System.ComponentModel.Category("Display")]
        public string MinimumValueLegend
        {
            get
            {
                return (string)this.GetValue(MinimumValueLegendProperty);
            }

            set
            {
                this.SetValue(MinimumValueLegendProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the maximum value legend.
        /// </summary>
        [System.ComponentModel.Category("Display")]
        public string MaximumValueLegend
        {
            get
            {
                return (string)this.GetValue(MaximumValueLegendProperty);
            }

            set
            {
                this.SetValue(MaximumValueLegendProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the lower thumb X
        /// </summary>
        private int LowerThumbX
        {
            get
            {
                return (int)this.GetValue(LowerThumbXProperty);
            }

            set
            {
                this.SetValue(LowerThumbXProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the upper thumb X
        /// </summary>
        private int UpperThumbX
        {
            get
            {
                return (int)this.GetValue(UpperThumbXProperty);
            }

            set
            {
                this.SetValue(UpperThumbXProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the lower thumb real coordinate
        /// </summary>
        public int LowerThumbRealX
        {
            get
            {
                return (int)this.GetValue(LowerThumbRealPositionProperty);
            }

            private set
            {
                this.SetValue(LowerThumbRealPositionProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the upper thumb real coordinate
        /// </summary>
        public int UpperThumbRealX
        {
            get
            {
                return (int)this.GetValue(UpperThumbRealPositionProperty);
            }

            private set
            {
                this.SetValue(UpperThumbRealPositionProperty, value);
            }
        }

        /// <summary>
        /// Handler for the user control loaded event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">An object containing the event data.</param>
        private void HandlerUserControlLoaded(object sender, RoutedEventArgs e)
        {
            // Runs before the ValueChanged handlers are attached, so the first layout pass fixes
            // the thumb positions and initial values can never be clamped against each other
            // before the control is shown.
            this.UpdateThumbsPosition();

            // Handlers are attached only after load; values set earlier, for example the defaults
            // 30 and 70, are never checked for LowerValue < UpperValue.
            this.lowerSlider.ValueChanged += this.HandlerLowerSliderValueChanged;
            this.upperSlider.ValueChanged += this.HandlerUpperSliderValueChanged;
        }

        /// <summary>
        /// Handler for the lower slider ValueChanged event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">An object containing the event data. </param>
        private void HandlerLowerSliderValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Keeps the lower thumb at least one step below the upper one. With UpperValue 70,
            // dragging the lower thumb to 75 snaps it back to 69. The assignment raises
            // ValueChanged again, but the second pass computes the same value, so the event stops
            // after that.
            this.lowerSlider.Value = Math.Min(this.UpperValue - 1, this.LowerValue);
            this.UpdateThumbsPosition();
        }

        /// <summary>
        /// Handler for the upper slider value changed event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">An object containing the event data.</param>
        private void HandlerUpperSliderValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Keeps the upper thumb at least one step above the lower one. With LowerValue 30,
            // dragging the upper thumb to 20 snaps it back to 31.
            this.upperSlider.Value = Math.Max(this.UpperValue, this.LowerValue + 1);
            this.UpdateThumbsPosition();
        }

        /// <summary>
        /// Updates the thumb positions (X)
        /// </summary>
        private void UpdateThumbsPosition()
        {
            // Lower thumb X is measured from the left edge of the slider track.
            this.LowerThumbX = (int)this.GetThumbPosition(this.LowerValue);
            // Upper thumb X is measured from the right edge of the track, so it grows as the thumb
            // moves left. With a width of 200 on a 0..100 scale, UpperValue 70 gives 200 - 140 =
            // 60.
            this.UpperThumbX = (int)(this.upperSlider.ActualWidth - this.GetThumbPosition(this.UpperValue));

            // Adds the widths of the two Auto columns left of the track, which hold the minimum
            // caption, so the coordinate is relative to the control's left edge.
            this.LowerThumbRealX = Convert.ToInt32(this.LowerThumbX + this.mainGrid.ColumnDefinitions[0].ActualWidth + this.mainGrid.ColumnDefinitions[1].ActualWidth);
            // Adds the widths of the two Auto columns right of the track, which hold the maximum
            // caption, so the coordinate is relative to the control's right edge, not its left.
            this.UpperThumbRealX = Convert.ToInt32(this.UpperThumbX + this.mainGrid.ColumnDefinitions[3].ActualWidth + this.mainGrid.ColumnDefinitions[4].ActualWidth);
        }

        /// <summary>
        /// Converts a value to the proper position.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <returns> The position.</returns>
        private double GetThumbPosition(int value)
        {
            // Maps a value linearly onto the track width. With Minimum 0, Maximum 100 and a width
            // of 200, the value 30 gives 60. When Minimum equals Maximum the divisor is zero and
            // the float result is NaN or infinity, not an exception.
            return (((float)value - (float)this.Minimum) / ((float)this.Maximum - (float)this.Minimum)) * this.upperSlider.ActualWidth;
        }
    }
}
