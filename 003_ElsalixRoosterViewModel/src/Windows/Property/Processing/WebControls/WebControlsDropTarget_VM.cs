/*
 * Describes the placeholder shown while a new web page item is dragged over the page. The
 * constructor fixes the item type, which chooses a preset width and height. Hide then parks the
 * placeholder off screen at -1000,-1000 and marks it as not a valid drop. UpdatePosition moves it
 * by setting the left and top of a Thickness, which a view can use as a margin. The drop validity
 * is set separately through IsValidDropLocation.
 */
using GalaSoft.MvvmLight;
using System.Windows;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Utility;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls
{
    public class WebControlsDropTarget_VM : ViewModelBase
    {
        #region Private Attributes

        private WEB_PAGE_ITEM_TYPE _type;

        private double _width;
        private double _height;
        /// <summary>
        /// The -1000,-1000 offset keeps the placeholder outside the visible page until a position
        /// is supplied.
        /// </summary>
        private Thickness _xyPixelPos = new Thickness(-1000, -1000, 0, 0);
        private bool _isValidDropLocation = true;

        #endregion

        #region Constructor, Destructor

        /// <summary>
        /// Hide runs after Type is set, so a new drop target starts off screen with
        /// IsValidDropLocation false, overriding the field's initial true.
        /// </summary>
        public WebControlsDropTarget_VM(WEB_PAGE_ITEM_TYPE type)
        {
            Type = type;
            Hide();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Only the left and top of the Thickness carry the position, and the right and bottom stay
        /// 0. This call leaves IsValidDropLocation unchanged, so callers must set it themselves.
        /// </summary>
        public void UpdatePosition(double x, double y)
        {
            XYPixelPos = new Thickness(x, y, 0, 0);
        }

        /// <summary>
        /// This restores the off-screen sentinel and clears validity in a single call.
        /// </summary>
        public void Hide()
        {
            XYPixelPos = new Thickness(-1000, -1000, 0, 0);
            IsValidDropLocation = false;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The setter is private, so the size preset is chosen once, from the constructor. Example:
        /// TOGGLE_CONTROL sets Height to ToggleControlUnits_Vert and Width to
        /// ToggleControlUnits_Horz. A type with no case here leaves Width and Height at 0.
        /// </summary>
        public WEB_PAGE_ITEM_TYPE Type
        {
            get { return _type; }
            private set
            {
                _type = value;
                switch (_type)
                {
                    case WEB_PAGE_ITEM_TYPE.LEVEL_CONTROL:
                        Height = WebControlsUtil.LevelControlUnits_Vert;
                        Width = WebControlsUtil.LevelControlUnits_Horz;
                        break;
                    case WEB_PAGE_ITEM_TYPE.TOGGLE_CONTROL:
                        Height = WebControlsUtil.ToggleControlUnits_Vert;
                        Width = WebControlsUtil.ToggleControlUnits_Horz;
                        break;
                    case WEB_PAGE_ITEM_TYPE.SELECTOR_CONTROL:
                        Height = WebControlsUtil.SelectorControlUnits_Vert;
                        Width = WebControlsUtil.SelectorControlUnits_Horz;
                        break;
                    case WEB_PAGE_ITEM_TYPE.COMMAND_CONTROL:
                        Height = WebControlsUtil.CommandControlUnits_Vert;
                        Width = WebControlsUtil.CommandControlUnits_Horz;
                        break;
                    case WEB_PAGE_ITEM_TYPE.IMAGE_WEB_ELEMENT:
                        Height = WebControlsUtil.ImageUnits_Vert;
                        Width = WebControlsUtil.ImageUnits_Horz;
                        break;
                    case WEB_PAGE_ITEM_TYPE.PAGE_LINK:
                        Height = WebControlsUtil.PageLinkUnits_Vert;
                        Width = WebControlsUtil.PageLinkUnits_Horz;
                        break;
                    case WEB_PAGE_ITEM_TYPE.WORKSPACELABEL_WEB_ELEMENT:
                        Height = WebControlsUtil.WorkspaceLabelElementUnits_Vert;
                        Width = WebControlsUtil.WorkspaceLabelElementUnits_Horz;
                        break;
                    case WEB_PAGE_ITEM_TYPE.HORIZONTAL_SEPARATOR_WEB_ELEMENT:
                        Height = WebControlsUtil.HorizontalSeparatorElementUnits_Vert;
                        Width = WebControlsUtil.HorizontalSeparatorElementUnits_Horz;
                        break;
                    case WEB_PAGE_ITEM_TYPE.VERTICAL_SEPARATOR_WEB_ELEMENT:
                        Height = WebControlsUtil.VerticalSeparatorElementUnits_Vert;
                        Width = WebControlsUtil.VerticalSeparatorElementUnits_Horz;
                        break;
                    case WEB_PAGE_ITEM_TYPE.LOGOUT_BUTTON_WEB_ELEMENT:
                        Height = WebControlsUtil.LogoutButtonElementUnits_Vert;
                        Width = WebControlsUtil.LogoutButtonElementUnits_Horz;
                        break;
                }
            }
        }

        /// <summary>
        /// Thickness compares all four sides by value, so setting the same position again raises no
        /// notification.
        /// </summary>
        public Thickness XYPixelPos
        {
            get { return _xyPixelPos; }
            set
            {
                if (value != _xyPixelPos)
                {
                    _xyPixelPos = value;
                    RaisePropertyChanged("XYPixelPos");
                }
            }
        }

        /// <summary>
        /// Width and Height raise notifications on every set, even when the value is unchanged.
        /// </summary>
        public double Width
        {
            get { return _width; }
            set
            {
                _width = value;
                RaisePropertyChanged("Width");
            }
        }

        public double Height
        {
            get { return _height; }
            set
            {
                _height = value;
                RaisePropertyChanged("Height");
            }
        }

        /// <summary>
        /// A notification is raised only on a real change, so repeated calls to Hide or repeated
        /// validity checks stay quiet.
        /// </summary>
        public bool IsValidDropLocation
        {
            get { return _isValidDropLocation; }
            set
            {
                if (_isValidDropLocation != value)
                {
                    _isValidDropLocation = value;
                    RaisePropertyChanged("IsValidDropLocation");
                }
            }
        }

        #endregion

    }
}
