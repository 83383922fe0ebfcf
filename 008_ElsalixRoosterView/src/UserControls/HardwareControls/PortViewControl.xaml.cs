/*
 * Shows one family of hardware ports as a labelled strip with an items control listing the ports'
 * devices. Setting the family type dresses the strip, taking the bar colour, caption, connector
 * image and tooltip from the family. Assigning the port collection hooks each port's change
 * notification. When a port's configured device changes, the items control's template selector is
 * detached and reattached, so each port's template is chosen again. The bird's-eye flag follows
 * the same path, but it is first copied into the selector so the new choice can depend on it.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;

namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
   /// <summary>
   /// Interaction logic for PortViewControl.xaml
   /// </summary>
   public partial class PortViewControl : UserControl
   {
      // ================================================
      // PortFamilyType
      // ================================================    

      public static readonly DependencyProperty PortFamilyTypeProperty =
           DependencyProperty.Register("PortFamilyType", typeof(FAMILY_TYPE), typeof(PortViewControl),
            new FrameworkPropertyMetadata( FAMILY_TYPE.DEFAULT,
            new PropertyChangedCallback(OnPortFamilyTypeChanged)));
      // ------------------------------------------------
      [Bindable(true), Category("Elsalix"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public FAMILY_TYPE   PortFamilyType
      {
         get { return (FAMILY_TYPE)GetValue(PortFamilyTypeProperty); }
         set { SetValue(PortFamilyTypeProperty, value); }
      }
      // ------------------------------------------------
      static private void  OnPortFamilyTypeChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
      {
         // The callback is static and shared by all instances; the sender is cast back to the
         // control and anything else is skipped.
         PortViewControl obj = source as PortViewControl;
         if (obj != null)
         {
            DataTemplateSelector selector = obj._itemscontrolPortDevice.ItemTemplateSelector;

            // Each handled family sets the same four elements. A value with no case here, DEFAULT
            // included, leaves whatever the previous family set. FindResource throws if a key is
            // missing from the reachable resources, so every string and template key used below
            // must exist.
            switch (obj.PortFamilyType)
            {
               case FAMILY_TYPE.DSP:
                  // The bar receives the family enum itself, not a colour; turning it into a
                  // colour happens outside this method.
                  obj.BarColorBand.BarColor   = obj.PortFamilyType;

                  // Caption and tooltip use the same string key, so both read alike for a given
                  // family.
                  obj.IOText.Text =           (string)obj.FindResource("String.Hardware.InputPorts");
                  obj.IOConnector.Template =  (ControlTemplate)obj.FindResource("Template.Image.EuroIn_Low");
                  obj.ConnectTube.ToolTip =   (string)obj.FindResource("String.Hardware.InputPorts");
               break;

               // For example, MIXER gives the output caption and the EuroOut_Low connector, where
               // DSP gives the input caption and EuroIn_Low.
               case FAMILY_TYPE.MIXER:
                  obj.BarColorBand.BarColor   = obj.PortFamilyType;
                  obj.IOText.Text = (string)obj.FindResource("String.Hardware.OutputPorts");
                  obj.IOConnector.Template = (ControlTemplate)obj.FindResource("Template.Image.EuroOut_Low");
                  obj.ConnectTube.ToolTip = (string)obj.FindResource("String.Hardware.OutputPorts");

               break;
               // This family shares the EuroIn_Low connector with DSP but has its own caption.
               case FAMILY_TYPE.LINE_PLUS_INPUT:
                   obj.BarColorBand.BarColor = obj.PortFamilyType;
                   obj.IOText.Text = (string)obj.FindResource("String.Hardware.LinePlusInputPorts");
                   obj.IOConnector.Template = (ControlTemplate)obj.FindResource("Template.Image.EuroIn_Low");
                   obj.ConnectTube.ToolTip = (string)obj.FindResource("String.Hardware.LinePlusInputPorts");
               break;

               case FAMILY_TYPE.DIGITAL_INPUT:
                  obj.BarColorBand.BarColor   = obj.PortFamilyType;

                  obj.IOText.Text =           (string)obj.FindResource("String.Hardware.DigitalInputPorts");
                  obj.IOConnector.Template =  (ControlTemplate)obj.FindResource("Template.Image.XLRIn_Low");
                  obj.ConnectTube.ToolTip =   (string)obj.FindResource("String.Hardware.DigitalInputPorts");
               break;

               case FAMILY_TYPE.DIGITAL_OUTPUT:
                  obj.BarColorBand.BarColor   = obj.PortFamilyType;

                  obj.IOText.Text =           (string)obj.FindResource("String.Hardware.DigitalOutputPorts");
                  obj.IOConnector.Template =  (ControlTemplate)obj.FindResource("Template.Image.XLROut_Low");
                  obj.ConnectTube.ToolTip =   (string)obj.FindResource("String.Hardware.DigitalOutputPorts");
               break;

               // DR, RAD and IR all show the RJ45_High connector and differ only in their text.
               case FAMILY_TYPE.DR:
                  obj.BarColorBand.BarColor   = obj.PortFamilyType;

                  obj.IOText.Text =           (string)obj.FindResource("String.Hardware.DigitalRemotePorts");
                  obj.IOConnector.Template =  (ControlTemplate)obj.FindResource("Template.Image.RJ45_High");
                  obj.ConnectTube.ToolTip =   (string)obj.FindResource("String.Hardware.DigitalRemotePorts");
               break;

               // LOGIC uses the three-contact EuroControl_3_Low connector, while RELAY and
               // LOGICOUT share EuroControl_2_Low.
               case FAMILY_TYPE.LOGIC:
                  obj.BarColorBand.BarColor   = obj.PortFamilyType;

                  obj.IOText.Text =           (string)obj.FindResource("String.Hardware.LogicPorts");
                  obj.IOConnector.Template =  (ControlTemplate)obj.FindResource("Template.Image.EuroControl_3_Low");
                  obj.ConnectTube.ToolTip =   (string)obj.FindResource("String.Hardware.LogicPorts");
               break;

               case FAMILY_TYPE.RAD:
                  obj.BarColorBand.BarColor   = obj.PortFamilyType;

                  obj.IOText.Text =           (string)obj.FindResource("String.Hardware.RadPorts");
                  obj.IOConnector.Template =  (ControlTemplate)obj.FindResource("Template.Image.RJ45_High");
                  obj.ConnectTube.ToolTip =   (string)obj.FindResource("String.Hardware.RadPorts");
               break;

               case FAMILY_TYPE.RELAY:
                  obj.BarColorBand.BarColor   = obj.PortFamilyType;

                  obj.IOText.Text =           (string)obj.FindResource("String.Hardware.RelayPorts");
                  obj.IOConnector.Template =  (ControlTemplate)obj.FindResource("Template.Image.EuroControl_2_Low");
                  obj.ConnectTube.ToolTip =   (string)obj.FindResource("String.Hardware.RelayPorts");
               break; 

               case FAMILY_TYPE.IR:
                  obj.BarColorBand.BarColor   = obj.PortFamilyType;
                  obj.IOText.Text =           (string)obj.FindResource("String.Hardware.IRPorts");
                  obj.IOConnector.Template =  (ControlTemplate)obj.FindResource("Template.Image.RJ45_High");
                  obj.ConnectTube.ToolTip =   (string)obj.FindResource("String.Hardware.IRPorts");
               break;

               case FAMILY_TYPE.LOGICOUT:
                  obj.BarColorBand.BarColor   = obj.PortFamilyType;
                  obj.IOText.Text =           (string)obj.FindResource("String.Hardware.LogicOutPorts");
                  obj.IOConnector.Template =  (ControlTemplate)obj.FindResource("Template.Image.EuroControl_2_Low");
                  obj.ConnectTube.ToolTip =   (string)obj.FindResource("String.Hardware.LogicOutPorts");
               break;

            }
                      
         }
      }



      // ================================================
      // PortVMCollection
      // ================================================

      public static readonly DependencyProperty PortVMCollectionProperty =
          DependencyProperty.Register( "PortVMCollection", typeof(ObservableCollection<Port_VM>), typeof(PortViewControl),
              new FrameworkPropertyMetadata( null, new PropertyChangedCallback(OnPortVMCollectionChanged)));

      [Bindable(true), Category("Elsalix"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public ObservableCollection<Port_VM>   PortVMCollection
      {
          get { return (ObservableCollection<Port_VM>)GetValue(PortVMCollectionProperty); }
          set { SetValue(PortVMCollectionProperty, value); }
      }
      // ------------------------------------------------
      /// <summary>
      /// Watches the ports' devices: a device added, moved, swapped or deleted changes the port's
      /// ConfiguredDeviceVM, and the ports' templates are chosen again.
      /// </summary>
      static private void OnPortVMCollectionChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
      {
          PortViewControl obj = source as PortViewControl;
          if (obj != null)
          {
              // Handlers come off the old ports before going on the new ones, so a replaced
              // collection no longer triggers reselection. A null old or new value is swapped for
              // an empty collection, so its loop simply does nothing.
              foreach (Port_VM port in (e.OldValue as ObservableCollection<Port_VM>) ?? new ObservableCollection<Port_VM>())
              {
                  port.PropertyChanged -= obj.port_PropertyChanged;
              }
              // Only ports in the collection at assignment time are hooked here; the collection's
              // own add and remove notifications are not watched.
              foreach (Port_VM port in (e.NewValue as ObservableCollection<Port_VM>) ?? new ObservableCollection<Port_VM>())
              {
                  port.PropertyChanged += obj.port_PropertyChanged;
              }
          }
      }

      private void port_PropertyChanged(object sender, PropertyChangedEventArgs e)
      {
          // The name is compared as a plain string, so renaming that property means changing this
          // literal too. Every other property change, and a notification with no name, is ignored.
          if (e.PropertyName == "ConfiguredDeviceVM")
          {
              reselectTemplates();
          }
      }



      // ================================================
      // IsBirdsEyeProperty
      // ================================================

      public static readonly DependencyProperty IsBirdsEyeProperty =
           DependencyProperty.Register("IsBirdsEye", typeof(bool), typeof(PortViewControl),
            new FrameworkPropertyMetadata(false,
            new PropertyChangedCallback(OnIsBirdsEyeChanged)));

      // ------------------------------------------------

      [Bindable(true), Category("Elsalix"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public bool   IsBirdsEye
      {
         get { return (bool)GetValue(IsBirdsEyeProperty); }
         set { SetValue(IsBirdsEyeProperty, value); }
      }
      // ------------------------------------------------

      static private void OnIsBirdsEyeChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
      {
         PortViewControl obj = source as PortViewControl;
         if (obj != null)
         {
            // The selector gets the new flag first; reselecting before this would choose templates
            // with the old value.
            obj.setTemplateSelectors();
            obj.reselectTemplates();
         }
      }

      private void reselectTemplates()
      {
          // Assigning the same selector object again would not count as a property change. So it
          // is cleared and then restored, which makes the items control ask it for every item's
          // template again. If no selector is set, both assignments are null and nothing is
          // reselected.
          DataTemplateSelector selector = _itemscontrolPortDevice.ItemTemplateSelector;
          _itemscontrolPortDevice.ItemTemplateSelector = null;
          _itemscontrolPortDevice.ItemTemplateSelector = selector;
      }

      
      // ================================================
      // setTemplateSelectors
      // ================================================

      private void setTemplateSelectors()
      {
          // Only a PortViewTemplateSelector carries the bird's-eye flag; any other selector, or
          // none, is left as is, and the flag then has no effect on templates.
          PortViewTemplateSelector selector = _itemscontrolPortDevice.ItemTemplateSelector as PortViewTemplateSelector;
          if (selector != null)
          {
              selector.IsBirdsEyeView = IsBirdsEye;
          }

      }


      // ================================================
      // CTOR
      // ================================================

      public PortViewControl()
        {
            // Builds the named parts from XAML that the callbacks above write to: the colour band,
            // caption, connector, tube and items control.
            this.InitializeComponent();
        }



    }
}
