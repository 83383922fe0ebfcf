using System.Windows;
using System.Windows.Controls;

namespace Elsalix.Rooster.View.UserControls.ProcessingControls
{
    /// <summary>
    /// The panel of the processing workspace: blocks and branches stand where their Canvas.Left and
    /// Canvas.Top put them, and the panel grows to hold the farthest of them, so that it scrolls.
    /// </summary>
    public class ProcessingCanvas : Canvas
    {
        protected override Size MeasureOverride(Size constraint)
        {
            base.MeasureOverride(constraint);
            double width = 0;
            double height = 0;
            foreach (UIElement child in InternalChildren)
            {
                double left = GetLeft(child);
                double top = GetTop(child);
                width = System.Math.Max(width, (double.IsNaN(left) ? 0 : left) + child.DesiredSize.Width);
                height = System.Math.Max(height, (double.IsNaN(top) ? 0 : top) + child.DesiredSize.Height);
            }
            return new Size(width, height);
        }
    }
}
