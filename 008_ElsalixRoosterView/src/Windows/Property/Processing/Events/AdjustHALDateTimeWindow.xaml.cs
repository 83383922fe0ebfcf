/*
 * Tells the AdjustHALDateTimeProperty_VM whether this window is open. It sets the open flag on
 * first load and clears it while the window is closing, and does neither if the DataContext is not
 * that view model.
 */
using Elsalix.Rooster.ViewModel.Windows.Property.Hardware;
using Elsalix.BridaNix.Controls;
using System.ComponentModel;
using System.Windows;

namespace Elsalix.Rooster.View.Windows.Property.Processing.Events
{
  /// <summary>
  /// Interaction logic for AdjustHALDateTimeWindow.xaml
  /// </summary>
  public partial class AdjustHALDateTimeWindow : PropertyWindow
  {
    private AdjustHALDateTimeProperty_VM _adjustHalDateTimePropertyVM;
    private bool _loaded;
    public AdjustHALDateTimeWindow()
    {
      InitializeComponent();
      Loaded              += AdjustHALDateTimeWindow_Loaded;
      Closing             += AdjustHALDateTimeWindow_Closing;
    }

    private void AdjustHALDateTimeWindow_Loaded( object sender, RoutedEventArgs e )
    {
      // This guard keeps a repeated Loaded event from re-reading the DataContext or setting the
      // flag again.
      if( _loaded )
        return;

      _loaded = true;

      _adjustHalDateTimePropertyVM = DataContext as AdjustHALDateTimeProperty_VM;

      if( _adjustHalDateTimePropertyVM != null )
      {
        _adjustHalDateTimePropertyVM.SetAdjustDateTimeWindowOpen( true );
      }
    }

    private void AdjustHALDateTimeWindow_Closing( object sender, CancelEventArgs e )
    {
      if( _adjustHalDateTimePropertyVM != null )
      {
        _adjustHalDateTimePropertyVM.SetAdjustDateTimeWindowOpen( false );
      }
    }
  }
}
