/*
 * Draws a title bar whose skin and properties-button cursor follow the FamilyType dependency
 * property. A FamilyType change moves the control into the visual state named after the new value,
 * then picks a wait cursor for _imagebuttonProperties by family. Clicking the properties button
 * first records a screen position just below the bar, then executes ShowModelProperties on the
 * Device_VM taken from the Port_VM DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using System;

using Elsalix.BridaNix.Utilities;

using Elsalix.Rooster.View.Managers;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Utility;

namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
    public partial class TypeTitleBarControl : UserControl
    {
        public TypeTitleBarControl()
        {
            InitializeComponent();
        }

        #region Dependency properties

        /// <summary>
        /// The default DEFAULT never runs OnFamilyTypeChanged, so neither a visual state nor a
        /// cursor is set until the first real change.
        /// </summary>
        public static readonly DependencyProperty FamilyTypeProperty =
            DependencyProperty.Register(
                "FamilyType",
                typeof(FAMILY_TYPE),
                typeof(TypeTitleBarControl),
                new FrameworkPropertyMetadata(FAMILY_TYPE.DEFAULT, OnFamilyTypeChanged));

        public FAMILY_TYPE FamilyType
        {
            get
            {
                return (FAMILY_TYPE)this.GetValue(FamilyTypeProperty);
            }

            set
            {
                this.SetValue(FamilyTypeProperty, value);
            }
        }

        /// <summary>
        /// Registered with null metadata, so the default is null and no change callback exists.
        /// </summary>
        public static readonly DependencyProperty TitleTextProperty = DependencyProperty.Register(
            "TitleText",
            typeof(string),
            typeof(TypeTitleBarControl),
            null);

        public string TitleText
        {
            get
            {
                return (string)this.GetValue(TitleTextProperty);
            }

            set
            {
                this.SetValue(TitleTextProperty, value);
            }
        }

        #endregion

        #region Callback Event Handlers

        /// <summary>
        /// The on family type changed.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private static void OnFamilyTypeChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
                var tbInfo = source as TypeTitleBarControl;

            if (tbInfo == null) return;
            //Update theoutfit with Defined Family Type Skin.
                VisualStateManager.GoToState(tbInfo, e.NewValue.ToString(), true);
                // DIGITAL_RADIO, RESIDENTIAL and COMMERCIAL each get their own wait cursor;
                // DEFAULT after a change back, and any other value, falls to BusyHour.
                switch ((FAMILY_TYPE)e.NewValue)
                {
                    case FAMILY_TYPE.DIGITAL_RADIO:
                        CursorHelper.SetOnElement(ElsalixCursorType.RadWait, tbInfo._imagebuttonProperties);
                        break;
                    case FAMILY_TYPE.RESIDENTIAL:
                        CursorHelper.SetOnElement(ElsalixCursorType.ResWait, tbInfo._imagebuttonProperties);
                        break;
                    case FAMILY_TYPE.COMMERCIAL:
                        CursorHelper.SetOnElement(ElsalixCursorType.ComWait, tbInfo._imagebuttonProperties);
                        break;
                    default:
                        CursorHelper.SetOnElement(ElsalixCursorType.BusyHour, tbInfo._imagebuttonProperties);
                        break;
                }
            }

        /// <summary>
        ///     Called when the properties button is clicked.
        /// </summary>
        /// <param name="sender">
        ///     The sender.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        private void Properties_Click(object sender, RoutedEventArgs e)
        {
            // The point is in this control's coordinates, with x from GetGridUnits() and y being
            // GetGridUnits_Half() below the bottom edge; if they returned 10 and 5 for a bar 30
            // high, the point would be (10, 35) before conversion to screen pixels.
            Point currentMousePoint = this.PointToScreen(new Point(ProcessingUtil.GetGridUnits(), ProcessingUtil.GetGridUnits_Half()+this.ActualHeight));
            PropertyWinMessageManager.SetNextWindowPosition(currentMousePoint);

            // Needs a Port_VM DataContext whose ConfiguredDeviceVM is a Device_VM; the position
            // above is recorded before the command runs.
            var device = (this.DataContext as Port_VM).ConfiguredDeviceVM as Device_VM;
            VMLocator.MainStatic.ConfigurationVM.HardwareWorkspaceVM.ShowModelProperties.Execute(device);

        }

        #endregion

    }
}
