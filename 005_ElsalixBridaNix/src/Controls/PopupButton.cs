using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Markup;

namespace Elsalix.BridaNix.Controls
{
    /// <summary>
    /// A button that opens a popup below itself holding PopupContent (the XAML content of the
    /// element); clicking it again, clicking elsewhere or ClosePopup closes it.
    /// </summary>
    [ContentProperty("PopupContent")]
    public class PopupButton : ToggleButton
    {
        public static readonly DependencyProperty PopupContentProperty =
            DependencyProperty.Register("PopupContent", typeof(object), typeof(PopupButton), new FrameworkPropertyMetadata(null));

        private readonly Popup _popup;

        /// <summary>
        /// Raised just before the popup opens, so its fields can be filled and focused.
        /// </summary>
        public event RoutedEventHandler PopupOpening;

        public PopupButton()
        {
            ContentPresenter presenter = new ContentPresenter();
            presenter.SetBinding(ContentPresenter.ContentProperty, new Binding("PopupContent") { Source = this });
            _popup = new Popup
            {
                PlacementTarget = this,
                Placement = PlacementMode.Bottom,
                StaysOpen = false,
                Child = new Border { Child = presenter, Background = SystemColors.ControlBrush, BorderBrush = SystemColors.ActiveBorderBrush, BorderThickness = new Thickness(1) }
            };
            // The popup is no logical child of the button: it takes the button's DataContext.
            _popup.SetBinding(DataContextProperty, new Binding("DataContext") { Source = this });
            // A click on the button itself closes the popup first; the click then unchecks it.
            _popup.Closed += (sender, e) =>
            {
                if (!IsMouseOver)
                {
                    IsChecked = false;
                }
            };
        }

        public object PopupContent
        {
            get { return GetValue(PopupContentProperty); }
            set { SetValue(PopupContentProperty, value); }
        }

        public void ClosePopup()
        {
            IsChecked = false;
        }

        protected override void OnChecked(RoutedEventArgs e)
        {
            base.OnChecked(e);
            if (PopupOpening != null)
            {
                PopupOpening(this, new RoutedEventArgs());
            }
            _popup.IsOpen = true;
        }

        protected override void OnUnchecked(RoutedEventArgs e)
        {
            base.OnUnchecked(e);
            _popup.IsOpen = false;
        }
    }
}
