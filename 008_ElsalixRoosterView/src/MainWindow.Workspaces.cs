/*
 * Builds the main window's workspace aids in code: the palette, the scroll controls of both
 * workspaces, the hardware workspace's bird's-eye view and expansion navigator, and a blur whose
 * radius follows the framework state. Their bindings have no explicit source, so they resolve
 * against the window's main view model, and paths through ConfigurationVM follow each new
 * configuration. Both workspaces are drawn through navigationTransform, which binds a translate
 * and a scale to a navigation manager. The hardware side also reports its viewport and workspace
 * sizes back to that manager.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

using Elsalix.Rooster.View.Converters;
using Elsalix.Rooster.View.UserControls;
using Elsalix.Rooster.View.UserControls.HardwareControls;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Managers;

namespace Elsalix.Rooster.View
{
    public partial class MainWindow
    {
        /// <summary>
        /// The palettes (following the active workspace), the workspaces' edge scrolling, the
        /// bird's-eye view and the expansion navigator of the hardware workspace, and the blur
        /// that follows the framework's state.
        /// </summary>
        partial void showWorkspaces()
        {
            PaletteControl palette = new PaletteControl();
            // With no Source, "ActiveWorkspace" resolves against the palette's inherited
            // DataContext once it sits in its host.
            palette.SetBinding(PaletteControl.ActiveStateProperty, new Binding("ActiveWorkspace"));
            _paletteHost.Content = palette;

            WorkspaceScrollControl hardwareScroll = new WorkspaceScrollControl { Workspace = ACTIVE_WORKSPACE.Hardware };
            hardwareScroll.SetBinding(DataContextProperty, new Binding("ConfigurationVM.HardwareWorkspaceVM.NavigationManagerVM"));
            _hardwareScrollHost.Content = hardwareScroll;
            // Each scroll control is tagged with its workspace and bound to that workspace's own
            // navigation manager.
            WorkspaceScrollControl processingScroll = new WorkspaceScrollControl { Workspace = ACTIVE_WORKSPACE.Processing };
            processingScroll.SetBinding(DataContextProperty, new Binding("ConfigurationVM.ProcessingWorkspaceVM.NavigationManagerVM"));
            _processingScrollHost.Content = processingScroll;

            BirdsEyeNavControl birdsEye = new BirdsEyeNavControl();
            birdsEye.SetBinding(DataContextProperty, new Binding("ConfigurationVM.HardwareWorkspaceVM.NavigationManagerVM"));
            _birdsEyeHost.Content = birdsEye;

            EXPNavControl expNav = new EXPNavControl();
            // Unlike the other navigators, this one takes the hardware workspace VM itself, not
            // its navigation manager.
            expNav.SetBinding(DataContextProperty, new Binding("ConfigurationVM.HardwareWorkspaceVM"));
            _expNavHost.Content = expNav;

            showHardwareNavigation();

            // The effect is bound directly, with the radius derived from FrameworkState by
            // FrameworkStateToBlurRadius.
            BindingOperations.SetBinding(_blurEffect, System.Windows.Media.Effects.BlurEffect.RadiusProperty,
                new Binding("FrameworkState") { Converter = new FrameworkStateToBlurRadius() });
        }

        /// <summary>
        /// The hardware workspace is drawn at its navigation manager's offset and scale, and tells
        /// it the sizes of the view and of the workspace, so that scrolling, the bird's-eye
        /// rectangle and the expansion navigator move it.
        /// </summary>
        private void showHardwareNavigation()
        {
            _hardwareWorkspaceHost.RenderTransform = navigationTransform("ConfigurationVM.HardwareWorkspaceVM.NavigationManagerVM.");

            // The handler looks the manager up again on each call because the configuration can be
            // replaced. It does nothing while there is no configuration or hardware workspace.
            EventHandler updateSizes = (sender, e) =>
            {
                NavigationManager_VM navigationManagerVM = VMLocator.MainStatic.ConfigurationVM == null || VMLocator.MainStatic.ConfigurationVM.HardwareWorkspaceVM == null
                    ? null : VMLocator.MainStatic.ConfigurationVM.HardwareWorkspaceVM.NavigationManagerVM;
                if (navigationManagerVM != null)
                {
                    navigationManagerVM.ViewportSize = new Size(_hardwareViewport.ActualWidth, _hardwareViewport.ActualHeight);
                    // ActualWidth and ActualHeight are layout sizes that the render transform
                    // leaves unchanged, so this is the unscaled workspace size.
                    navigationManagerVM.WorkspaceBoundarySize = new Size(_hardwareWorkspaceHost.ActualWidth, _hardwareWorkspaceHost.ActualHeight);
                }
            };
            // SizeChanged has its own handler signature, so the shared EventHandler is wrapped.
            _hardwareViewport.SizeChanged += (sender, e) => updateSizes(sender, e);
            _hardwareWorkspaceHost.SizeChanged += (sender, e) => updateSizes(sender, e);
            // This also fires when the host's content is replaced, so a new workspace gets its
            // sizes even if no size changes.
            DependencyPropertyDescriptor.FromProperty(ContentControl.ContentProperty, typeof(ContentControl)).AddValueChanged(_hardwareWorkspaceHost, updateSizes);
        }

        /// <summary>
        /// A workspace's transform, bound to the offset and scale of its navigation manager (the
        /// main view model's member at the path).
        /// </summary>
        private Transform navigationTransform(string navigation)
        {
            TranslateTransform offset = new TranslateTransform();
            ScaleTransform scale = new ScaleTransform();
            // DataContext is read now, not bound, so the constructor must set it before
            // showWorkspaces runs.
            BindingOperations.SetBinding(offset, TranslateTransform.XProperty, new Binding(navigation + "WS_Offset.X") { Source = DataContext, Converter = new NegateConverter() });
            BindingOperations.SetBinding(offset, TranslateTransform.YProperty, new Binding(navigation + "WS_Offset.Y") { Source = DataContext, Converter = new NegateConverter() });
            BindingOperations.SetBinding(scale, ScaleTransform.ScaleXProperty, new Binding(navigation + "WS_ScaleFactor") { Source = DataContext });
            BindingOperations.SetBinding(scale, ScaleTransform.ScaleYProperty, new Binding(navigation + "WS_ScaleFactor") { Source = DataContext });
            TransformGroup transform = new TransformGroup();
            // The translate comes before the scale, so offsets are in workspace units. With offset
            // X 100 and scale 2, workspace x 150 is drawn at (150-100)*2 = 100.
            transform.Children.Add(offset);
            transform.Children.Add(scale);
            return transform;
        }

        /// <summary>
        /// The workspace moves the other way of its offset.
        /// </summary>
        private class NegateConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                // An offset of 40 gives a translate of -40, which moves the content left as the
                // view moves right.
                return -System.Convert.ToDouble(value, culture);
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                // The transforms are only read from the view model, so no value goes back.
                throw new NotSupportedException();
            }
        }
    }
}
