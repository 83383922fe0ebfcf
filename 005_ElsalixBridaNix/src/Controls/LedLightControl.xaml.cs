using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Elsalix.BridaNix.Utilities;
using System.Windows.Input;


namespace Elsalix.BridaNix.Controls
{
    public enum LED_TYPE
    {
        Green,
        OK,
        Warning,
        Error,
        Updating,
        Locate, 
        Signal, 
        Overload, 
        AES3Lock,
        Conductor,
        Link, 
        RADStatus_Off,
        RADStatus_Green, 
        RADStatus_Red, 
        Default 
    }

    public enum LED_BEHAVIOR
    {
        Default,
        Solid,
        Blinking
    }

    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    public partial class LedLightControl : UserControl {
        public static readonly DependencyProperty LedTypeProperty 
            = DependencyProperty.Register("LedType", typeof(LED_TYPE), typeof(LedLightControl),
              new FrameworkPropertyMetadata(LED_TYPE.Green, OnLedTypeChanged));

        public static readonly DependencyProperty LedBehaviorProperty
            = DependencyProperty.Register("LedBehavior", typeof(LED_BEHAVIOR), typeof(LedLightControl),
              new FrameworkPropertyMetadata(LED_BEHAVIOR.Solid, OnLedBehaviorChanged));

        public static readonly DependencyProperty LightStateProperty
            = DependencyProperty.Register("LightState", typeof(bool), typeof(LedLightControl),
              new FrameworkPropertyMetadata(false, OnLightStateChanged));

        private bool IsOn { get; set; }
        private bool IsBlinking { get; set; }

        public LED_TYPE LedType
        {
            get { return (LED_TYPE) GetValue(LedTypeProperty); }
            set { SetValue(LedTypeProperty, value); }
        }

        private static void OnLedTypeChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            var light = source as LedLightControl;
            
            light.SetLedState(false);
        }
        
        public LED_BEHAVIOR LedBehavior
        {
            get { return (LED_BEHAVIOR)GetValue(LedBehaviorProperty); }
            set { SetValue(LedBehaviorProperty, value); }
        }

        private static void OnLedBehaviorChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            
        }
        
        public bool LightState
        {
            get { return (bool) GetValue(LightStateProperty); }
            set { SetValue(LightStateProperty, value); }
        }

        private static void OnLightStateChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            SetLightOnState(source as LedLightControl, (bool) e.NewValue);
        }
       
        public LedLightControl() 
        {
            this.InitializeComponent();
            IsOn = false;
            SetLedState(false);

            CursorHelper.SetOnElement(ElsalixCursorType.OVER_LOCATE, this);
        }

        public void SetLedState(bool lit)
        {
            var stateName = "Off";
            switch (LedType)
            {
                case LED_TYPE.Locate:
                    stateName = lit ? "GreenOn" : "Green";
                    break;
                case LED_TYPE.RADStatus_Off:
                    stateName = "Off";
                    break;
                case LED_TYPE.Green:
                case LED_TYPE.OK:
                case LED_TYPE.Signal:
                case LED_TYPE.AES3Lock:
                case LED_TYPE.Link:
                case LED_TYPE.RADStatus_Green:
                    stateName = lit ? "GreenOn" : "Green";
                    break;

                case LED_TYPE.Warning:
                case LED_TYPE.Conductor:
                    stateName = lit ? "YellowOn" : "Yellow";
                    break;
                case LED_TYPE.Error:
                case LED_TYPE.Overload:
                case LED_TYPE.RADStatus_Red:
                    stateName = lit ? "RedOn" : "Red";
                    break;

                case LED_TYPE.Default:
                case LED_TYPE.Updating:
                default:
                    stateName = lit ? "BlueOn" : "Blue";
                    break;
            }

            VisualStateManager.GoToState(this, stateName, true);
        }


        private void LayoutRoot_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (IsEnabled)
            {
                if (LedBehavior == LED_BEHAVIOR.Blinking)
                {
                    LightState = !IsBlinking;
                }
                else
                {
                    LightState = !IsOn;
                }
                e.Handled = true;
            }
        }

        private void BlinkMe() {
            var bAnim =	(Storyboard)FindResource("BlinkAnim");
            bAnim.Begin(this, true);
        }

        private static void SetLightOnState(LedLightControl light, bool turnOn)
        {
            if (light.LedType == LED_TYPE.Locate)
            {
                if (light.LedBehavior == LED_BEHAVIOR.Blinking)
                {
                    if (turnOn)
                    {
                        if (!light.IsBlinking)
                        {
                            light.BlinkMe();
                        }
                        light.IsBlinking = true;
                    }
                    else
                    {
                        light.IsBlinking = false;
                        Storyboard  sb = (Storyboard)light.FindResource("BlinkAnim");
                        sb.Stop(light);
                        light.SetLedState(false);
                    }
                }
                else 
                {
                    light.IsOn = turnOn;
                    light.SetLedState(light.IsOn);
                }
            }
        }
    }
}
