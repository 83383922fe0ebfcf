/*
 * View model for a command control placed on a web page. The constructor takes the width from the
 * model and the height from a default chosen by the item's Size, and enables the left and right
 * edges. It subscribes to the model's deletion so that deleting the control runs Cleanup, which
 * unsubscribes before the base cleanup.
 */
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.Model;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls
{
    public class CommandControlPageItem_VM : ControlPageItem_VM
    {
        #region Constructor

        public CommandControlPageItem_VM(WebCommandControl webCommandControl, WebPage_VM webPageVM)
            : base(webCommandControl, webPageVM)
        {
            _webCommandControl = webCommandControl;

            WebPageItemType = WEB_PAGE_ITEM_TYPE.COMMAND_CONTROL;

            LeftEdge.IsEnabled = true;
            RightEdge.IsEnabled = true;

            // Only the width is read from the model; the height is the default for the current
            // Size, e.g. NORMAL gives WebControlsUtil.NormalCommandControlHeight.
            SetSizeFromModel(_webCommandControl.Width, getDefaultControlHeight());

            _webCommandControl.OnObjectDeleted += webCommandControl_OnObjectDeleted;
        }

        #endregion

        #region Public Methods

        public override void Cleanup()
        {
            // The null check lets Cleanup run even when no model is held; removing the handler
            // stops a later deletion event from calling Cleanup again.
            if (_webCommandControl != null)
            {
                _webCommandControl.OnObjectDeleted -= webCommandControl_OnObjectDeleted;
            }

            base.Cleanup();
        }

        /// <summary>
        /// These overrides return the same values as the private helpers, which the constructor
        /// calls directly.
        /// </summary>
        protected override double GetDefaultControlWidth()
        {
            return getDefaultControlWidth();
        }

        protected override double GetDefaultControlHeight()
        {
            return getDefaultControlHeight();
        }

        #endregion

        #region Event Handlers

        private void webCommandControl_OnObjectDeleted(object sender)
        {
            Cleanup();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Sizes other than NORMAL and LARGE match no case and leave the width at 0.
        /// </summary>
        private double getDefaultControlWidth()
        {
            double defaultControlWidth = 0;

            switch (Size)
            {
                case WEB_ELEMENT_SIZE.NORMAL :
                    {
                        defaultControlWidth = Rooster.ViewModel.Utility.WebControlsUtil.NormalCommandControlWidth;
                        break;
                    }
                case WEB_ELEMENT_SIZE.LARGE :
                    {
                        defaultControlWidth = Rooster.ViewModel.Utility.WebControlsUtil.LargeCommandControlWidth;
                        break;
                    }
            }

            return defaultControlWidth;
        }

        private double getDefaultControlHeight()
        {
            double defaultControlHeight = 0;

            switch (Size)
            {
                case WEB_ELEMENT_SIZE.NORMAL:
                    {
                        defaultControlHeight = Rooster.ViewModel.Utility.WebControlsUtil.NormalCommandControlHeight;
                        break;
                    }
                case WEB_ELEMENT_SIZE.LARGE:
                    {
                        defaultControlHeight = Rooster.ViewModel.Utility.WebControlsUtil.LargeCommandControlHeight;
                        break;
                    }
            }

            return defaultControlHeight;
        }

        #endregion

        #region Private Data

        WebCommandControl _webCommandControl;

        #endregion
    }
}
