/*
 * Pins a grid view column's width to its FixedWidth property. The static constructor adds a coerce
 * callback to Width that returns FixedWidth for these columns, whatever width was set. Each change
 * to FixedWidth re-runs that coercion, so a new FixedWidth takes effect at once and user resizing
 * cannot hold.
 */
using System.Windows;
using System.Windows.Controls;

namespace Eveditor.Helpers
{
    public class FixedWidthGridViewColumn : GridViewColumn
    {
        public static readonly DependencyProperty FixedWidthProperty;

        public double FixedWidth
        {
            get { return (double)GetValue(FixedWidthProperty); }
            set { SetValue(FixedWidthProperty, value); }
        }

        static void OnFixedWidthChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var column = o as FixedWidthGridViewColumn;

            if (column != null)
            {
                // Re-coercing Width makes the column pick up the new FixedWidth right away,
                // instead of waiting for Width to be set again.
                column.CoerceValue(WidthProperty);
            }
        }

        static FixedWidthGridViewColumn()
        {
            FixedWidthProperty = DependencyProperty.Register(
              "FixedWidth",
              typeof(double),
              typeof(FixedWidthGridViewColumn),
              new FrameworkPropertyMetadata(double.NaN, OnFixedWidthChanged));

            WidthProperty.OverrideMetadata(typeof(FixedWidthGridViewColumn), new FrameworkPropertyMetadata(null, OnCoerceWidth));
        }

        static object OnCoerceWidth(DependencyObject o, object baseValue)
        {            
            var column = o as FixedWidthGridViewColumn;

            if (column != null)
            {
                // The base value is ignored, so Width always equals FixedWidth on this column
                // type.
                return column.FixedWidth;
            }

            return baseValue;
        }
    }
}
