/*
 * A TextBox that shows the Watermark text as a grey hint while it has no text. Changing either the
 * Text or the Watermark runs UpdateWatermark. UpdateWatermark paints the hint as a background
 * brush, or removes that brush once text is present.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Eveditor.Controls
{
    /// <summary>
    /// A TextBox that shows its Watermark text, greyed, while it is empty.
    /// </summary>
    public class WatermarkTextBox : TextBox
    {
        /// <summary>
        /// The change callback redraws at once, so a watermark set while the box is empty shows up
        /// immediately.
        /// </summary>
        public static readonly DependencyProperty WatermarkProperty = DependencyProperty.Register(
            "Watermark",
            typeof(string),
            typeof(WatermarkTextBox),
            new FrameworkPropertyMetadata(string.Empty, (o, e) => ((WatermarkTextBox)o).UpdateWatermark()));

        public string Watermark
        {
            get { return (string)GetValue(WatermarkProperty); }
            set { SetValue(WatermarkProperty, value); }
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            // The base handler runs first so the TextChanged event is still raised. After that the
            // background is brought in line with the new Text.
            base.OnTextChanged(e);
            UpdateWatermark();
        }

        void UpdateWatermark()
        {
            // Clearing the local value rather than setting a brush lets the style or default
            // background come back once text is typed.
            if (!string.IsNullOrEmpty(Text))
            {
                ClearValue(BackgroundProperty);
                return;
            }

            var hint = new TextBlock { Text = Watermark, Foreground = SystemColors.GrayTextBrush, Margin = new Thickness(2, 0, 0, 0) };
            // With Stretch.None and left alignment, the hint keeps its natural size at the left
            // edge instead of being scaled across the box.
            Background = new VisualBrush(hint) { Stretch = Stretch.None, AlignmentX = AlignmentX.Left };
        }
    }
}
