/*
 * Builds the four palette categories (controls, images, web elements, pages) for the web-controls
 * pane. Each category is a CategoryPaletteItem_VM given the same two managers and the owning
 * WebControlsProperty_VM. The categories are exposed both as named properties and, in that order,
 * as one observable collection for binding. Cleanup empties the collection and then cleans up each
 * category.
 */
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight;

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls
{
    public class WebControlsPalette_VM : ViewModelBase
    {
        public WebControlsPalette_VM(WebManager webManager, ThirdPartyControlManager thirdPartyControlManager, WebControlsProperty_VM webControlsPropertyVM)
            : base()
        {
            WebControlsItemCatagoriesVM = new ObservableCollection<CategoryPaletteItem_VM>();

            ControlsCategory = new CategoryPaletteItem_VM(webManager, thirdPartyControlManager, WEB_CONTROLS_ITEM_CATEGORY.CONTROLS, webControlsPropertyVM);
            WebControlsItemCatagoriesVM.Add(ControlsCategory);

            ImagesCategory = new CategoryPaletteItem_VM(webManager, thirdPartyControlManager, WEB_CONTROLS_ITEM_CATEGORY.IMAGES, webControlsPropertyVM);
            WebControlsItemCatagoriesVM.Add(ImagesCategory);

            WebElementsCategory = new CategoryPaletteItem_VM(webManager, thirdPartyControlManager, WEB_CONTROLS_ITEM_CATEGORY.WEB_ELEMENTS, webControlsPropertyVM);
            WebControlsItemCatagoriesVM.Add(WebElementsCategory);

            PagesCategory = new CategoryPaletteItem_VM(webManager, thirdPartyControlManager, WEB_CONTROLS_ITEM_CATEGORY.PAGES, webControlsPropertyVM);
            WebControlsItemCatagoriesVM.Add(PagesCategory);
        }

        #region Model Properties
        public CategoryPaletteItem_VM ControlsCategory { get; private set; }
        public CategoryPaletteItem_VM ImagesCategory { get; private set; }
        public CategoryPaletteItem_VM WebElementsCategory { get; private set; }
        public CategoryPaletteItem_VM PagesCategory { get; private set; }
        #endregion

        public ObservableCollection<CategoryPaletteItem_VM> WebControlsItemCatagoriesVM { get; private set; }

        public override void Cleanup()
        {
            // Clearing the bound collection first detaches the categories from the view before
            // each one is cleaned up. The named properties still hold them, which is what makes
            // the calls below possible.
            WebControlsItemCatagoriesVM.Clear();

            ControlsCategory.Cleanup();
            ImagesCategory.Cleanup();
            PagesCategory.Cleanup();
            WebElementsCategory.Cleanup();
            base.Cleanup();
        }
    }
}
