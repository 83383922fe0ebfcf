using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Elsalix.BridaNix.Converters
{
    /// <summary>
    /// Base of the value converters: one shared instance of T serves XAML as a markup extension
    /// ({conv:T}); Convert records whether the value is usable (IsValueValid) and hands on to
    /// DoConvert.
    /// </summary>
    public abstract class ValueConverterBase<T> : MarkupExtension, IValueConverter where T : class, new()
    {
        private static T _converter;

        /// <summary>
        /// False when the value being converted is null or unset (a binding not yet resolved).
        /// </summary>
        protected bool IsValueValid { get; private set; }

        /// <summary>
        /// A converter that takes null and unset values as they come turns this off; its values
        /// then always count as valid.
        /// </summary>
        protected bool ValidateValues { get; set; } = true;

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return _converter ?? (_converter = new T());
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            IsValueValid = !ValidateValues || value != null && value != DependencyProperty.UnsetValue;
            return DoConvert(value, targetType, parameter, culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            IsValueValid = !ValidateValues || value != null && value != DependencyProperty.UnsetValue;
            return DoConvertBack(value, targetType, parameter, culture);
        }

        public abstract object DoConvert(object value, Type targetType, object parameter, CultureInfo culture);

        /// <summary>
        /// Converters that convert one way only leave the source as it is.
        /// </summary>
        public virtual object DoConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
