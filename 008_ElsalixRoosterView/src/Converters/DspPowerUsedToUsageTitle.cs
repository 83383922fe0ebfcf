/*
 * Turns resource-usage numbers into label text and decides whether the expansion output channel
 * readout is shown. Each title converter joins a localized caption looked up by key through SH.Get
 * with a number formatted by SH.Format. When IsValueValid is false, the converter shows 0 instead
 * of the bound value.
 */
using System;
using System.Globalization;
using System.Windows;
using Elsalix.ElsalixFrame.Utilities;
using Elsalix.BridaNix.Converters;
using Elsalix.Rooster.View.Enums;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;

namespace Elsalix.Rooster.View.Converters
{
    /// <summary>
    /// Convert the used DSP power (percent) to a resource usage title.
    /// </summary>
    public class DspPowerUsedToUsageTitle : ValueConverterBase<DspPowerUsedToUsageTitle>
    {
        /// <summary>
        /// Returns the DSP caption, a space, the percentage with one decimal and a percent sign.
        /// </summary>
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var dsp = 0f;
            if (IsValueValid)
            {
                // Unboxing needs the boxed value to be exactly a float, so a boxed double or int
                // would throw InvalidCastException here.
                dsp = (float)value;
            }

            // The format "{0:0.0}" always keeps one decimal place, so 50 becomes " 50.0%" and 7.06
            // becomes " 7.1%".
            return SH.Get("String.ProcPropWin.ResourceUsage.DspUsed") + SH.Format(" {0:0.0}%", dsp);
        }
    }

    /// <summary>
    /// Convert the used delay memory (percent) to a resource usage title.
    /// </summary>
    public class DelayMemoryUsedToUsageTitle : ValueConverterBase<DelayMemoryUsedToUsageTitle>
    {
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var dly = 0f;
            if (IsValueValid)
            {
                dly = (float)value;
            }

            return SH.Get("String.ProcPropWin.ResourceUsage.DelayUsed") + SH.Format(" {0:0.0}%", dly);
        }
    }

    /// <summary>
    /// Convert the number of used expansion output channels to a resource usage title.
    /// </summary>
    public class ExpOutChannelsUsedToUsageTitle : ValueConverterBase<ExpOutChannelsUsedToUsageTitle>
    {
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var usedChannel = 0;
            if (IsValueValid)
            {
                // Same unboxing rule, but here the boxed value must be an int; the "{0:0}" format
                // prints no decimals, so 3 yields " 3".
                usedChannel = (int)value;
            }

            return SH.Get("String.ProcPropWin.ResourceUsage.ChannelsUsed") + SH.Format(" {0:0}", usedChannel);
        }
    }

    /// <summary>
    /// Convert the number of used room processors to a resource usage title.
    /// </summary>
    public class RoomProcessorCountToUsageTitle : ValueConverterBase<RoomProcessorCountToUsageTitle>
    {
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var RoomProcessorUsed = 0;
            if (IsValueValid)
            {
                RoomProcessorUsed = (int)value;
            }

            return SH.Get("String.ProcPropWin.ResourceUsage.RoomProcessorsUsed") + SH.Format(" {0:0}", RoomProcessorUsed);
        }
    }

    /// <summary>
    /// Works on the whole device view model rather than on a single property.
    /// </summary>
    public class ExpOutChannelsVisibility : ValueConverterBase<ExpOutChannelsVisibility>
    {
        public override object DoConvert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Visibility visibility = Visibility.Visible;

            // A null value, or any object that is not a HalBase_VM, leaves the default Visible in
            // place.
            HalBase_VM vm = value as HalBase_VM;
            if (vm != null)
            {
                // Only these two models collapse the readout; every other model stays visible.
                if (vm.Model == DEVICE_MODEL.HALOGEN6 || vm.Model == DEVICE_MODEL.HALOGEN8)
                {
                    visibility = Visibility.Collapsed;
                }
            }
            return visibility;
        }
    }
}
