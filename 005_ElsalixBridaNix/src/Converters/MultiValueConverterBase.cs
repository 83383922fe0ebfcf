using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Elsalix.BridaNix.Converters
{
    /// <summary>
    /// Base of the multi-value converters: one shared instance of T serves XAML as a markup
    /// extension; Convert records whether every value is usable (AreValuesValid) and hands on to
    /// DoConvert.
    /// </summary>
    public abstract class MultiValueConverterBase<T> : MarkupExtension, IMultiValueConverter where T : class, new()
    {
        private static T _converter;

        /// <summary>
        /// False when any of the values is null or unset (a binding not yet resolved).
        /// </summary>
        protected bool AreValuesValid { get; private set; }

        /// <summary>
        /// A converter that takes null and unset values as they come turns this off; its values
        /// then always count as valid.
        /// </summary>
        protected bool ValidateValues { get; set; } = true;

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return _converter ?? (_converter = new T());
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            AreValuesValid = !ValidateValues || values != null && values.All(v => v != null && v != DependencyProperty.UnsetValue);
            return DoConvert(values, targetType, parameter, culture);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return DoConvertBack(value, targetTypes, parameter, culture);
        }

        public abstract object DoConvert(object[] value, Type targetType, object parameter, CultureInfo culture);

        /// <summary>
        /// Converters that convert one way only leave the sources as they are.
        /// </summary>
        public virtual object[] DoConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
