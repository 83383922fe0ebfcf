using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace Elsalix.BridaNix.Controls
{
    /// <summary>
    /// A box for an IPv4 address: four octet fields separated by dots. Address holds the dotted
    /// address ("" while every field is empty); IsValid says whether all four fields hold a number
    /// from 0 to 255.
    /// </summary>
    public class IPAddressControl : UserControl
    {
        #region Dependency properties

        public static readonly DependencyProperty AddressProperty = DependencyProperty.Register("Address", typeof(string),
            typeof(IPAddressControl), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnAddressChanged));

        public static readonly DependencyProperty IsValidProperty =
            DependencyProperty.Register("IsValid", typeof(bool), typeof(IPAddressControl), new FrameworkPropertyMetadata(false));

        #endregion

        private readonly TextBox[] _octets = new TextBox[4];

        /// <summary>
        /// Set while the fields are filled from Address, so they do not write it back.
        /// </summary>
        private bool _updatingFields;

        /// <summary>
        /// Raised when the first octet's field loses the keyboard focus.
        /// </summary>
        public event RoutedEventHandler FirstOctetLostFocus;

        public IPAddressControl()
        {
            StackPanel panel = new StackPanel { Orientation = Orientation.Horizontal };
            for (int i = 0; i < _octets.Length; i++)
            {
                if (i > 0)
                {
                    panel.Children.Add(new TextBlock { Text = ".", VerticalAlignment = VerticalAlignment.Bottom });
                }
                TextBox octet = new TextBox { Width = 32, MaxLength = 3, HorizontalContentAlignment = HorizontalAlignment.Center };
                octet.TextChanged += octet_TextChanged;
                octet.PreviewKeyDown += octet_PreviewKeyDown;
                _octets[i] = octet;
                panel.Children.Add(octet);
            }
            _octets[0].LostKeyboardFocus += (sender, e) =>
            {
                if (FirstOctetLostFocus != null)
                {
                    FirstOctetLostFocus(this, new RoutedEventArgs());
                }
            };
            Content = panel;
        }

        #region Properties

        public string Address
        {
            get { return (string)GetValue(AddressProperty); }
            set { SetValue(AddressProperty, value); }
        }

        public bool IsValid
        {
            get { return (bool)GetValue(IsValidProperty); }
            private set { SetValue(IsValidProperty, value); }
        }

        /// <summary>
        /// The text of the first octet's field.
        /// </summary>
        public string FirstOctet
        {
            get { return _octets[0].Text; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// True while no field holds anything.
        /// </summary>
        public bool IsAddressUnSet()
        {
            foreach (TextBox octet in _octets)
            {
                if (octet.Text.Length > 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Puts the keyboard focus in the first octet's field.
        /// </summary>
        public void SetInitialFocus()
        {
            focusOctet(0);
        }

        /// <summary>
        /// Puts the keyboard focus in the last octet's field, its text selected.
        /// </summary>
        public void SetInitialFocus_Last()
        {
            focusOctet(_octets.Length - 1);
        }

        private void focusOctet(int index)
        {
            // Deferred until the control is shown (in a popup that is opening, it is not yet).
            Dispatcher.BeginInvoke(new Action(() =>
            {
                _octets[index].Focus();
                _octets[index].SelectAll();
            }), DispatcherPriority.Input);
        }

        private static void OnAddressChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            IPAddressControl control = (IPAddressControl)d;
            if (control._updatingFields)
            {
                return;
            }
            string[] parts = ((string)e.NewValue ?? string.Empty).Split('.');
            control._updatingFields = true;
            for (int i = 0; i < control._octets.Length; i++)
            {
                control._octets[i].Text = parts.Length == control._octets.Length ? parts[i] : string.Empty;
            }
            control._updatingFields = false;
            control.IsValid = control.octetsAreValid();
        }

        private bool octetsAreValid()
        {
            foreach (TextBox octet in _octets)
            {
                int value;
                if (!int.TryParse(octet.Text, out value) || value < 0 || value > 255)
                {
                    return false;
                }
            }
            return true;
        }

        private void octet_TextChanged(object sender, TextChangedEventArgs e)
        {
            IsValid = octetsAreValid();
            if (_updatingFields)
            {
                return;
            }
            _updatingFields = true;
            Address = IsAddressUnSet() ? string.Empty : string.Join(".", Array.ConvertAll(_octets, o => o.Text));
            _updatingFields = false;
            TextBox octet = (TextBox)sender;
            int index = Array.IndexOf(_octets, octet);
            if (octet.Text.Length == octet.MaxLength && octet.CaretIndex == octet.Text.Length && index < _octets.Length - 1)
            {
                _octets[index + 1].Focus();
                _octets[index + 1].SelectAll();
            }
        }

        /// <summary>
        /// A dot moves on to the next field.
        /// </summary>
        private void octet_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            int index = Array.IndexOf(_octets, sender);
            if ((e.Key == Key.OemPeriod || e.Key == Key.Decimal) && index < _octets.Length - 1)
            {
                _octets[index + 1].Focus();
                _octets[index + 1].SelectAll();
                e.Handled = true;
            }
        }

        #endregion
    }
}
