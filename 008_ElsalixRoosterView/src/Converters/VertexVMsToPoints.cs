using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

using Elsalix.BridaNix.Converters;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Utility;

namespace Elsalix.Rooster.View.Converters
{
    /// <summary>
    /// A branch's vertices as the points of the line drawn through them: the middle of each
    /// vertex's grid unit, in pixels.
    /// </summary>
    [ValueConversion(typeof(IEnumerable<Vertex_VM>), typeof(PointCollection))]
    public class VertexVMsToPoints : ValueConverterBase<VertexVMsToPoints>
    {
        public override object DoConvert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            PointCollection points = new PointCollection();
            double half = ProcessingUtil.GRID_UNIT_PIXELS / 2;
            foreach (Vertex_VM vertexVM in value as IEnumerable<Vertex_VM> ?? new Vertex_VM[0])
            {
                points.Add(new Point(vertexVM.WorkspaceX_PU + half, vertexVM.WorkspaceY_PU + half));
            }
            return points;
        }
    }
}
