/*
 * Chooses the WPF template for each node of the web controls palette tree based on the runtime
 * type of its view model. Category nodes are split further by their Category value into four
 * top-level templates, control type nodes get one template, and four leaf item types each get
 * their own. Every template is supplied from outside through the properties below, and
 * SelectTemplate only reads them; the selector keeps no other state.
 */
namespace Elsalix.Rooster.View.UserControls.WebControls
{
    using System.Windows;
    using System.Windows.Controls;
    using Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls;


    public class WebControlsTemplateSelector : DataTemplateSelector
    {
        #region Members

        /// <summary>
        /// Used only for a category node whose Category matches none of the four listed values; if
        /// it is unassigned, such a node gets null back from SelectTemplate.
        /// </summary>
        private DataTemplate m_EmptyTemplate;

        // Top Level Category Templates...
        //
        private HierarchicalDataTemplate m_TopLevelControlsTemplate;
        private HierarchicalDataTemplate m_TopLevelImagesTemplate;
        private HierarchicalDataTemplate m_TopLevelPagesTemplate;
        private HierarchicalDataTemplate m_TopLevelWebElementTemplate;

        // Control Type Template...
        //
        private HierarchicalDataTemplate m_ControlTypeTemplate;

        // Child Item Templates...
        //
        private DataTemplate m_ControlItemTemplate;
        private DataTemplate m_ImageItemTemplate;
        private DataTemplate m_PageItemTemplate;
        private DataTemplate m_WebElementItemTemplate;

        #endregion

        #region Properties

        /// <summary>
        /// Each property plainly wraps its field with no other logic; one left unassigned makes
        /// SelectTemplate return null for its kind of item.
        /// </summary>
        public DataTemplate EmptyTemplate
        {
            get { return m_EmptyTemplate; }
            set { m_EmptyTemplate = value; }
        } // EmptyTemplate


        public HierarchicalDataTemplate TopLevelControlsTemplate
        {
            get { return m_TopLevelControlsTemplate; }
            set { m_TopLevelControlsTemplate = value; }

        } // TopLevelControlsTemplate


        public HierarchicalDataTemplate TopLevelImagesTemplate
        {
            get { return m_TopLevelImagesTemplate; }
            set { m_TopLevelImagesTemplate = value; }

        } // TopLevelImagesTemplate


        public HierarchicalDataTemplate TopLevelPagesTemplate
        {
            get { return m_TopLevelPagesTemplate; }
            set { m_TopLevelPagesTemplate = value; }

        } // TopLevelPagesTemplate


        public HierarchicalDataTemplate TopLevelWebElementsTemplate
        {
            get { return m_TopLevelWebElementTemplate; }
            set { m_TopLevelWebElementTemplate = value; }

        } // TopLevelWebElementsTemplate


        public HierarchicalDataTemplate ControlTypeTemplate
        {
            get { return m_ControlTypeTemplate; }
            set { m_ControlTypeTemplate = value; }

        } // ControlTypeTemplate


        public DataTemplate ControlItemTemplate
        {
            get { return m_ControlItemTemplate; }
            set { m_ControlItemTemplate = value; }
        } // ControlItemTemplate


        public DataTemplate ImageItemTemplate
        {
            get { return m_ImageItemTemplate; }
            set { m_ImageItemTemplate = value; }
        } // ImageItemTemplate


        public DataTemplate PageItemTemplate
        {
            get { return m_PageItemTemplate; }
            set { m_PageItemTemplate = value; }
        } // PageItemTemplate


        public DataTemplate WebElementItemTemplate
        {
            get { return m_WebElementItemTemplate; }
            set { m_WebElementItemTemplate = value; }

        } // WebElementItemTemplate

        #endregion

        /// <summary>
        /// The item is tested against the view model types in a fixed order and the first match
        /// wins, so if one listed type derived from another listed later, the earlier branch would
        /// take it. An item of none of these types, including null, fails every test.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            DataTemplate retVal = null;

            // Our template selectors...
            //
            if (item is CategoryPaletteItem_VM)
            {
                var catItemVM = (CategoryPaletteItem_VM) item;

                // Only here does a value rather than a type decide: a CategoryPaletteItem_VM with
                // Category IMAGES gets TopLevelImagesTemplate, and any enum value not listed gets
                // EmptyTemplate.
                switch (catItemVM.Category)
                {
                    case ViewModel.Enums.WEB_CONTROLS_ITEM_CATEGORY.CONTROLS:
                        retVal = TopLevelControlsTemplate;
                        break;
                    case ViewModel.Enums.WEB_CONTROLS_ITEM_CATEGORY.IMAGES:
                        retVal = TopLevelImagesTemplate;
                        break;
                    case ViewModel.Enums.WEB_CONTROLS_ITEM_CATEGORY.PAGES:
                        retVal = TopLevelPagesTemplate;
                        break;
                    case ViewModel.Enums.WEB_CONTROLS_ITEM_CATEGORY.WEB_ELEMENTS:
                        retVal = TopLevelWebElementsTemplate;
                        break;
                    default:
                        retVal = EmptyTemplate;
                        break;
                }
            }
            else if (item is ControlTypePaletteItem_VM)
            {
                retVal = ControlTypeTemplate;
            }
            else if (item is ControlPaletteItem_VM)
            {
                retVal = ControlItemTemplate;
            }
            else if (item is ImagePaletteItem_VM)
            {
                retVal = ImageItemTemplate;
            }
            else if (item is PageLinkPaletteItem_VM)
            {
                retVal = PageItemTemplate;
            }
            else if (item is WebElementPaletteItem_VM)
            {
                retVal = WebElementItemTemplate;
            }

            // retVal is still null when no branch matched, meaning no template was chosen for this
            // item.
            return retVal;

        } // SelectTemplate()

    } // class WebControlsTemplateSelector

} // namespace
