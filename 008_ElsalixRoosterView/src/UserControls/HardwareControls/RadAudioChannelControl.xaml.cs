/*
 * Shows one audio channel whose look follows two dependency properties. Each Direction change
 * moves the control into the visual state named after the new CHANNEL_DIRECTION value. A Connector
 * change replaces the ControlTemplate of contentConnector with the one cast from RH.Get under a
 * fixed key for each CONNECTOR_TYPE. Both callbacks are static and run only when the value
 * actually changes, so the registered defaults INPUT and DEFAULT never run them on their own.
 */
namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
    using System.Windows;
    using System.Windows.Controls;

    using Elsalix.ElsalixFrame.Utilities;
    using Elsalix.Rooster.ViewModel.Enums;

    public partial class RadAudioChannelControl : UserControl
    {
        #region Static Fields

        /// <summary>
        ///     The direction property.
        /// </summary>
        public static readonly DependencyProperty DirectionProperty = DependencyProperty.Register(
            "Direction",
            typeof(CHANNEL_DIRECTION),
            typeof(RadAudioChannelControl),
            new FrameworkPropertyMetadata(CHANNEL_DIRECTION.INPUT, OnDirectionChanged));

        /// <summary>
        /// The connector property.
        /// </summary>
        public static readonly DependencyProperty ConnectorProperty =
            DependencyProperty.Register(
                "Connector",
                typeof(CONNECTOR_TYPE),
                typeof(RadAudioChannelControl),
                new FrameworkPropertyMetadata(
                    CONNECTOR_TYPE.DEFAULT,
                    OnConnectorChanged));

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="RadAudioChannelControl" /> class.
        /// </summary>
        public RadAudioChannelControl()
        {
            // Builds the XAML tree, including contentConnector, which OnConnectorChanged assigns
            // templates to.
            this.InitializeComponent();
        }
        #endregion


        #region Public Properties

        /// <summary>
        /// Gets or sets the direction.
        /// </summary>
        public CHANNEL_DIRECTION Direction
        {
            get
            {
                // The cast holds for any stored value because the property is registered with type
                // CHANNEL_DIRECTION, and SetValue rejects values of other types.
                return (CHANNEL_DIRECTION)this.GetValue(DirectionProperty);
            }

            set
            {
                // Going through SetValue is what triggers OnDirectionChanged; assigning the value
                // already held raises no callback and no state change.
                this.SetValue(DirectionProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the connector.
        /// </summary>
        public CONNECTOR_TYPE Connector
        {
            get
            {
                return (CONNECTOR_TYPE)this.GetValue(ConnectorProperty);
            }

            set
            {
                // A change here reaches OnConnectorChanged; setting the same connector twice
                // leaves the template untouched.
                this.SetValue(ConnectorProperty, value);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The on direction changed.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private static void OnDirectionChanged(
            DependencyObject source,
            DependencyPropertyChangedEventArgs e)
        {
            // No need to check the NULL since property has a default value
            VisualStateManager.GoToState(source as RadAudioChannelControl, e.NewValue.ToString(), true);
        }

        /// <summary>
        /// The on connector changed.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private static void OnConnectorChanged(
            DependencyObject source,
            DependencyPropertyChangedEventArgs e)
        {
            // Cast from the callback source; the callback is registered only for this control
            // type, so the source is a RadAudioChannelControl.
            var ctrl = source as RadAudioChannelControl;

            // There is no default branch, so CONNECTOR_TYPE.DEFAULT or any value without a case
            // keeps the template assigned last; for example, switching from TRS to DEFAULT keeps
            // the TRS image.
            switch ((CONNECTOR_TYPE)e.NewValue)
            {
                // Input and output variants of the same connector get separate keys, so XLR_IN and
                // XLR_OUT draw different templates.
                case CONNECTOR_TYPE.XLR_IN:

                    ctrl.contentConnector.Template = (ControlTemplate)RH.Get("Template.Image.XLRIn_Low");
                    break;

                case CONNECTOR_TYPE.XLR_OUT:

                    ctrl.contentConnector.Template = (ControlTemplate)RH.Get("Template.Image.XLROut_Low");
                    break;

                // Euro connectors have in, out and fixed black variants, each with its own key.
                case CONNECTOR_TYPE.EURO_IN:

                    ctrl.contentConnector.Template = (ControlTemplate)RH.Get("Template.Image.EuroIn_Low");
                    break;

                case CONNECTOR_TYPE.EURO_OUT:

                    ctrl.contentConnector.Template = (ControlTemplate)RH.Get("Template.Image.EuroOut_Low");
                    break;

                case CONNECTOR_TYPE.EURO_FIXED_BLACK:

                    ctrl.contentConnector.Template = (ControlTemplate)RH.Get("Template.Image.EuroFixed_Black_Low");
                    break;

                case CONNECTOR_TYPE.TRS:

                    ctrl.contentConnector.Template = (ControlTemplate)RH.Get("Template.Image.TRS_Low");
                    break;

                case CONNECTOR_TYPE.TRS_MINI:

                    ctrl.contentConnector.Template = (ControlTemplate)RH.Get("Template.Image.TRSMini_Low");
                    break;

                case CONNECTOR_TYPE.RCA_MONO:

                    ctrl.contentConnector.Template = (ControlTemplate)RH.Get("Template.Image.RCAMono_Low");
                    break;

                // The three RCA cases combined with TRS mini map to separate keys: one for mono
                // and ones naming white and red for RCA_1 and RCA_2.
                case CONNECTOR_TYPE.RCA_MONO_WITH_TRSMINI:

                    ctrl.contentConnector.Template = (ControlTemplate)RH.Get("Template.Image.RCAMonoWithTRS_Low");
                    break;

                case CONNECTOR_TYPE.RCA_1_WITH_TRSMINI:

                    ctrl.contentConnector.Template = (ControlTemplate)RH.Get("Template.Image.RCAWhiteWithTRS_Low");
                    break;

                case CONNECTOR_TYPE.RCA_2_WITH_TRSMINI:

                    ctrl.contentConnector.Template = (ControlTemplate)RH.Get("Template.Image.RCARedWithTRS_Low");
                    break;

                // USB connectors map to three keys: type A, and two type B keys told apart by the
                // colour in the key name.
                case CONNECTOR_TYPE.USB_A:

                    ctrl.contentConnector.Template = (ControlTemplate)RH.Get("Template.Image.USB_A_Low");
                    break;

                case CONNECTOR_TYPE.USB_B_ORANGE:

                    ctrl.contentConnector.Template = (ControlTemplate)RH.Get("Template.Image.USB_B_Orange_Low");
                    break;

                case CONNECTOR_TYPE.USB_B_BLACK:

                    ctrl.contentConnector.Template = (ControlTemplate)RH.Get("Template.Image.USB_B_Black_Low");
                    break;

                // MICROPHONE is the one case whose key carries no _Low suffix.
                case CONNECTOR_TYPE.MICROPHONE:

                    ctrl.contentConnector.Template = (ControlTemplate)RH.Get("Template.Image.Microphone");
                    break;
            }
        }
        #endregion

    }
}
