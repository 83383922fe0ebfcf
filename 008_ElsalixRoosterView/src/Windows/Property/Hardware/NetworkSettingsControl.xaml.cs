/*
 * Wires up the network settings panel in code. On first load it binds each popup's confirm button
 * to its IP address control, so the typed address (or the address plus subnet as a
 * StaticIPAndSubnetMask) becomes the command parameter and the button is enabled only while the
 * control is valid. The add-static-IP button is further gated by EnableAddIPConverter, but only
 * when the DataContext is a HALProperty_VM. Popup-opening handlers prefill the gateway and DNS
 * editors from that view model, and click handlers close the popups. The DHCP selector writes
 * IsDHCPEnabled back, reverting when the view model refuses to disable DHCP.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Elsalix.Rooster.View.Converters;
using Elsalix.Rooster.ViewModel.Windows.Property.Hardware;
using Elsalix.ElsalixFrame.Network;
using Elsalix.BridaNix.Converters;

namespace Elsalix.Rooster.View.Windows.Property.Hardware
{
  /// <summary>
  /// Interaction logic for NetworkSettingsControl.xaml
  /// </summary>
  public partial class NetworkSettingsControl : UserControl
  {
    /// <summary>
    /// Captured once in the Loaded handler and stays null when the DataContext is not a
    /// HALProperty_VM, in which case every view-model step below is skipped.
    /// </summary>
    private HALProperty_VM _halPropertyVM;

    private bool _loadedEventCalled;

    public NetworkSettingsControl()
    {
      InitializeComponent();

      Loaded += NetworkSettingsControl_Loaded;
    }

    private void NetworkSettingsControl_Loaded( object sender, RoutedEventArgs e )
    {
      // Loaded can be raised more than once for the same control, so this guard keeps the bindings
      // and the SelectionChanged subscription from being added again.
      if( _loadedEventCalled )
        return;

      _loadedEventCalled = true;

      MultiBinding mb = new MultiBinding();
      Binding b = new Binding();
      b.Source = ipAddressControl;
      b.Path = new PropertyPath( "Address" );
      b.Mode = BindingMode.OneWay;
      mb.Bindings.Add( b );
      Binding addressBinding = b;
      b = new Binding();
      b.Source = ipAddressControlSubnet;
      b.Path = new PropertyPath( "Address" );
      b.Mode = BindingMode.OneWay;
      mb.Bindings.Add( b );
      Binding subnetBinding = b;
      // The command parameter is re-evaluated whenever either address changes, giving a fresh
      // StaticIPAndSubnetMask built from the current address and subnet text.
      mb.Converter = new IPAndSubnetConverter();     // instance of class which extends IMultiValueConverter               
      buttonAddIP.SetBinding( ButtonBase.CommandParameterProperty, mb );

      b = new Binding();
      b.Source = ipAddressControl_DefaultGateway;     
      b.Path = new PropertyPath( "Address" );
      b.Mode = BindingMode.OneWay;
      buttonSetDefaultGateway.SetBinding( ButtonBase.CommandParameterProperty, b );
      b = new Binding();
      b.Source = ipAddressControl_DefaultGateway;
      b.Path = new PropertyPath( "IsValid" );
      b.Mode = BindingMode.OneWay;
      // The set button is enabled only while the gateway control reports a valid address; the two
      // DNS buttons below follow the same pattern.
      buttonSetDefaultGateway.SetBinding( IsEnabledProperty, b );

      b = new Binding();
      b.Source = ipAddressControl_PreferredDNSAddress;
      b.Path = new PropertyPath( "Address" );
      b.Mode = BindingMode.OneWay;
      buttonSetPreferredDNSAddress.SetBinding( ButtonBase.CommandParameterProperty, b );
      b = new Binding();
      b.Source = ipAddressControl_PreferredDNSAddress;
      b.Path = new PropertyPath( "IsValid" );
      b.Mode = BindingMode.OneWay;
      buttonSetPreferredDNSAddress.SetBinding( IsEnabledProperty, b );

      b = new Binding();
      b.Source = ipAddressControl_AlternateDNSAddress;
      b.Path = new PropertyPath( "Address" );
      b.Mode = BindingMode.OneWay;
      buttonSetAlternateDNSAddress.SetBinding( ButtonBase.CommandParameterProperty, b );
      b = new Binding();
      b.Source = ipAddressControl_AlternateDNSAddress;
      b.Path = new PropertyPath( "IsValid" );
      b.Mode = BindingMode.OneWay;
      buttonSetAlternateDNSAddress.SetBinding( IsEnabledProperty, b );

      // DataContext is read only here, so a DataContext assigned after the first load is not
      // picked up.
      _halPropertyVM = DataContext as HALProperty_VM;
      if( _halPropertyVM != null )
      {
        mb = new MultiBinding();
        b = new Binding();
        b.Source = ipAddressControl;
        b.Path = new PropertyPath( "IsValid" );
        b.Mode = BindingMode.OneWay;
        mb.Bindings.Add( b );
        b = new Binding();
        b.Source = ipAddressControlSubnet;
        b.Path = new PropertyPath( "IsValid" );
        b.Mode = BindingMode.OneWay;
        mb.Bindings.Add( b );
        // The order of bindings matters: EnableAddIPConverter reads the two IsValid flags at
        // indexes 0 and 1, the address and subnet text at 2 and 3, and the existing list at 4.
        mb.Bindings.Add( addressBinding );
        mb.Bindings.Add( subnetBinding );
        b = new Binding();
        b.Source = _halPropertyVM;
        b.Path = new PropertyPath( "StaticIPAndSubnetMasks" );
        b.Mode = BindingMode.OneWay;
        mb.Bindings.Add( b );
        mb.Converter = new EnableAddIPConverter();     // instance of class which extends IMultiValueConverter
        buttonAddIP.SetBinding( IsEnabledProperty, mb );

        EnabledBoolToSelectorIndex enabledBoolToSelectorIndex = new EnabledBoolToSelectorIndex();
        // The index is set before the handler is attached, so this initial sync does not write
        // IsDHCPEnabled back to the view model.
        listboxDHCPEnable.SelectedIndex = (int) enabledBoolToSelectorIndex.Convert( _halPropertyVM.IsDHCPEnabled, null, null, null );
        listboxDHCPEnable.SelectionChanged += listboxDHCPEnable_SelectionChanged;
      }
    }

    private void ipAddressControl_FirstOctetLostFocus( object sender, RoutedEventArgs e )
    {
      if( ipAddressControlSubnet.IsAddressUnSet() && ipAddressControl.FirstOctet != string.Empty )
      {
        int firstOctet;
        if( Int32.TryParse( ipAddressControl.FirstOctet, out firstOctet ) )
        {
          if( firstOctet >= 0 && firstOctet <= 126)
            ipAddressControlSubnet.Address = "255.0.0.0";
          else if (firstOctet >= 128 && firstOctet <= 191)
            ipAddressControlSubnet.Address = "255.255.0.0";
          else if (firstOctet >= 192 && firstOctet <= 223)
            ipAddressControlSubnet.Address = "255.255.255.0";
        }
      }
    }

    private void buttonAddIP_Click( object sender, RoutedEventArgs e )
    {
      popupbuttonAddStaticIP.ClosePopup();
    }

    private void buttonAddStaticIP_PopupOpening( object sender, RoutedEventArgs e )
    {
      ipAddressControl.SetInitialFocus();
    }

    private void buttonSetDefaultGateway_Click( object sender, RoutedEventArgs e )
    {
      popupbuttonSetDefaultGateway.ClosePopup();
    }

    private void buttonSetDefaultGateway_PopupOpening( object sender, RoutedEventArgs e )
    {
      // The address is copied only when the DataContext was a HALProperty_VM.
      if( _halPropertyVM != null )
        ipAddressControl_DefaultGateway.Address = _halPropertyVM.DefaultGateway;
      if( _halPropertyVM != null && _halPropertyVM.DefaultGateway != string.Empty )
        ipAddressControl_DefaultGateway.SetInitialFocus_Last();
      else
        ipAddressControl_DefaultGateway.SetInitialFocus();
    }

    private void buttonSetPreferredDNSAddress_Click( object sender, RoutedEventArgs e )
    {
      popupbuttonSetPreferredDNSAddress.ClosePopup();
    }

    private void buttonSetPreferredDNSAddress_PopupOpening( object sender, RoutedEventArgs e )
    {
      // Same prefill and focus choice as for the default gateway, using PreferredDNSAddress.
      if( _halPropertyVM != null )
        ipAddressControl_PreferredDNSAddress.Address = _halPropertyVM.PreferredDNSAddress;
      if( _halPropertyVM != null && _halPropertyVM.PreferredDNSAddress != string.Empty )
        ipAddressControl_PreferredDNSAddress.SetInitialFocus_Last();
      else
        ipAddressControl_PreferredDNSAddress.SetInitialFocus();
    }

    private void buttonSetAlternateDNSAddress_Click( object sender, RoutedEventArgs e )
    {
      popupbuttonSetAlternateDNSAddress.ClosePopup();
    }

    private void buttonSetAlternateDNSAddress_PopupOpening( object sender, RoutedEventArgs e )
    {
      if( _halPropertyVM != null )
        ipAddressControl_AlternateDNSAddress.Address = _halPropertyVM.AlternateDNSAddress;
      if( _halPropertyVM != null && _halPropertyVM.AlternateDNSAddress != string.Empty )
        ipAddressControl_AlternateDNSAddress.SetInitialFocus_Last();
      else
        ipAddressControl_AlternateDNSAddress.SetInitialFocus();
    }

    private void listboxDHCPEnable_SelectionChanged( object sender, SelectionChangedEventArgs e )
    {
      if( _halPropertyVM != null )
      {
        // An index of -1 means nothing is selected, and it is ignored rather than treated as a
        // choice.
        if( listboxDHCPEnable.SelectedIndex == -1 )
          return;

        // Index 1 turns DHCP off and any other index turns it on, so this local flag is the
        // inverse of the IsDHCPEnabled value written below.
        bool enable = listboxDHCPEnable.SelectedIndex == 1;

        if( enable )
        {
          if( !_halPropertyVM.IsOKToDisableDHCP() )
          {
            // Snapping back to index 0 raises SelectionChanged again, and that nested call takes
            // the else branch and sets IsDHCPEnabled to true.
            listboxDHCPEnable.SelectedIndex = 0;
            return;
          }

          _halPropertyVM.IsDHCPEnabled = false;
        }
        else
        {          
          _halPropertyVM.IsDHCPEnabled = true;
        }
      }
    }
  }

  /// <summary>
  /// Decides whether the add-static-IP button is enabled, returning false unless the address is
  /// valid, is neither the network nor the broadcast address, and is not already listed.
  /// </summary>
  internal class EnableAddIPConverter : MultiValueConverterBase<EnableAddIPConverter>
  {
    public override object DoConvert( object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
    {
      bool enabled = false;

      bool isStaticIpAddress = (bool) value[0];
      bool isStaticIpSubnetMask = (bool) value[1];

      // Use isStaticIpAddress and isStaticIpSubnetMask values to determine validity 
      if( isStaticIpAddress )
      {
        if( isStaticIpSubnetMask )
        {
          try                                                   // try in case there are any errors converting String to UInt
          {
            String ipAddress = (String) value[2];                       // first value will be the IP address
            String subnetMask = (String) value[3];                      // next value will be the subnet mask

            uint address = StaticAddress.AddressStringToUint( ipAddress );
            uint mask = StaticAddress.AddressStringToUint( subnetMask );
            uint hostPart = address & ~mask;

            if( hostPart != 0 && hostPart != ~mask )                   // host part may be neither the network nor the broadcast address
            {
              ObservableCollection<StaticIPAndSubnetMask> staticIPAndSubnetMasks = value[4] as ObservableCollection<StaticIPAndSubnetMask>;
              // A missing or differently typed list also leaves the button disabled.
              if( staticIPAndSubnetMasks != null )
              {
                bool ipAddressExists = false;
                foreach( var ipAndSubnetMask in staticIPAndSubnetMasks )
                {
                  // Only the IP text is compared, so the same address with a different subnet mask
                  // still counts as a duplicate.
                  if( String.Compare( ipAndSubnetMask.StaticIP, ipAddress ) == 0 )
                  {
                    ipAddressExists = true;
                    break;
                  }
                }

                if( !ipAddressExists )                               // if IP Address does not exist enable AddIP - don't allow same IP Addresses
                  enabled = true;
              }
            }
          }
          catch( Exception ) // if any errors just set back to false
          {
          }
        }
      }

      return enabled;
    }
  }

  internal class IPAndSubnetConverter : MultiValueConverterBase<IPAndSubnetConverter>
  {
    public override object DoConvert( object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
    {
      // Builds the add button's command parameter: value[0] is the address text and value[1] the
      // subnet text, in the order they were added to the MultiBinding.
      return new StaticIPAndSubnetMask { StaticIP = (String) value[0], SubnetMask = (String) value[1] };
    }
  }
}
