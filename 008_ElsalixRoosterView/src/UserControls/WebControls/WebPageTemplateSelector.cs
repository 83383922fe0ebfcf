/*
 * Chooses the DataTemplate used to display a web page item by testing the item's view model type
 * and returning one of thirteen template properties, which the owner fills in before the selector
 * is used. The tests run in a fixed order and the first match wins, so an item matching an earlier
 * test never reaches a later one. Several item kinds share a template: level, toggle and selector
 * labels all use the control label template, and login and logout buttons both use the button
 * template. An item of any other type, or a null item, gets null back.
 */
using System.Windows;
using System.Windows.Controls;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls;

namespace Elsalix.Rooster.View.UserControls.WebControls
{
    /// <summary>
    /// Class that determines proper control based on underlying VM Class type.
    /// 
    /// Although WPF already includes this capability by using DataTemplates for VM types, this class
    /// was originally created before that capability was used across the board, so this
    /// class continues to perform this useful function.
    /// </summary>
    public class WebPageTemplateSelector : DataTemplateSelector
    {
        // Template names
        private DataTemplate _workspaceLevelTemplate;
        /// <summary>
        /// Each field backs the template property of the same name. None is assigned here, so one
        /// left unset stays null.
        /// </summary>
        private DataTemplate _workspaceToggleTemplate;
        private DataTemplate _workspaceSelectorTemplate;
        private DataTemplate _workspaceCommandTemplate;
        private DataTemplate _workspaceControlLabelTemplate;
        private DataTemplate _workspacePageLinkTemplate;
        private DataTemplate _workspaceWorkspaceLabelTemplate;
        private DataTemplate _workspaceHorizontalSeparatorTemplate;
        private DataTemplate _workspaceVerticalSeparatorTemplate;
        private DataTemplate _workspaceImageTemplate;
        private DataTemplate _workspaceTextBoxTemplate;
        private DataTemplate _workspaceButtonTemplate;
        private DataTemplate _workspaceErrorTextTemplate;

        /// <summary>
        /// Gets the WorkspaceLevelTemplate property
        /// </summary>
        public DataTemplate WorkspaceLevelTemplate
        {
            // The setter accepts any value, including null; a null here makes every level control
            // item resolve to null in SelectTemplate.
            get { return _workspaceLevelTemplate; }
            set { _workspaceLevelTemplate = value; }
        }

        /// <summary>
        /// Gets the WorkspaceToggleTemplate property
        /// </summary>
        public DataTemplate WorkspaceToggleTemplate
        {
            get { return _workspaceToggleTemplate; }
            set { _workspaceToggleTemplate = value; }
        }

        /// <summary>
        /// Gets the WorkspaceSelectorTemplate property
        /// </summary>
        public DataTemplate WorkspaceSelectorTemplate
        {
            get { return _workspaceSelectorTemplate; }
            set { _workspaceSelectorTemplate = value; }
        }

        /// <summary>
        /// Gets the WorkspaceCommandTemplate property
        /// </summary>
        public DataTemplate WorkspaceCommandTemplate
        {
            get { return _workspaceCommandTemplate; }
            set { _workspaceCommandTemplate = value; }
        }

        /// <summary>
        /// Gets the WorkspaceControlLabelTemplate property
        /// </summary>
        public DataTemplate WorkspaceControlLabelTemplate
        {
            // Shared by three item kinds in SelectTemplate, so changing this template changes how
            // level, toggle and selector labels all look.
            get { return _workspaceControlLabelTemplate; }
            set { _workspaceControlLabelTemplate = value; }
        }

        /// <summary>
        /// Gets the WorkspacePageLinkTemplate property
        /// </summary>
        public DataTemplate WorkspacePageLinkTemplate
        {
            get { return _workspacePageLinkTemplate; }
            set { _workspacePageLinkTemplate = value; }
        }

        /// <summary>
        /// Gets the WorkspaceWorkspaceLabelTemplate property
        /// </summary>
        public DataTemplate WorkspaceWorkspaceLabelTemplate
        {
            get { return _workspaceWorkspaceLabelTemplate; }
            set { _workspaceWorkspaceLabelTemplate = value; }
        }

        /// <summary>
        /// Gets the WorkspaceHorizontalSeparatorTemplate property
        /// </summary>
        public DataTemplate WorkspaceHorizontalSeparatorTemplate
        {
            get { return _workspaceHorizontalSeparatorTemplate; }
            set { _workspaceHorizontalSeparatorTemplate = value; }
        }

        /// <summary>
        /// Gets the WorkspaceVerticalSeparatorTemplate property
        /// </summary>
        public DataTemplate WorkspaceVerticalSeparatorTemplate
        {
            get { return _workspaceVerticalSeparatorTemplate; }
            set { _workspaceVerticalSeparatorTemplate = value; }
        }

        /// <summary>
        /// Gets the WorkspaceImageTemplate property
        /// </summary>
        public DataTemplate WorkspaceImageTemplate
        {
            get { return _workspaceImageTemplate; }
            set { _workspaceImageTemplate = value; }
        }

        /// <summary>
        /// Gets the WorkspaceTextBoxTemplate property
        /// </summary>
        public DataTemplate WorkspaceTextBoxTemplate
        {
            // Used for access code entry items.
            get { return _workspaceTextBoxTemplate; }
            set { _workspaceTextBoxTemplate = value; }
        }

        /// <summary>
        /// Gets the WorkspaceButtonTemplate property
        /// </summary>
        public DataTemplate WorkspaceButtonTemplate
        {
            get { return _workspaceButtonTemplate; }
            set { _workspaceButtonTemplate = value; }
        }

        /// <summary>
        /// Gets the WorkspaceErrorTextTemplate property
        /// </summary>
        public DataTemplate WorkspaceErrorTextTemplate
        {
            // Read by SelectTemplate only for error text items, the last test in the chain.
            get { return _workspaceErrorTextTemplate; }
            set { _workspaceErrorTextTemplate = value; }
        }

        /// <summary>
        /// Determine template from Template selector.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="container"></param>
        /// <returns></returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Starts as null, so an item matching none of the tests, including a null item,
            // reaches the return unchanged.
            DataTemplate template = null;

            // Each control type is tested before its matching label type. The branches are
            // independent type checks, so their order matters only if one of these view model
            // types derives from another.
            if (item is LevelControlPageItem_VM)
            {
                template = _workspaceLevelTemplate;
            }
            else if (item is LevelLabelPageItem_VM)
            {
                // Label items for levels, toggles and selectors get no templates of their own;
                // they share the control label template.
                template = _workspaceControlLabelTemplate;
            }
            else if (item is ToggleControlPageItem_VM)
            {
                template = _workspaceToggleTemplate;
            }
            else if (item is ToggleLabelPageItem_VM)
            {
                template = _workspaceControlLabelTemplate;
            }
            else if (item is SelectorControlPageItem_VM)
            {
                template = _workspaceSelectorTemplate;
            }
            else if (item is SelectorLabelPageItem_VM)
            {
                template = _workspaceControlLabelTemplate;
            }
            else if (item is CommandControlPageItem_VM)
            {
                template = _workspaceCommandTemplate;
            }
            else if (item is PageLinkPageItem_VM)
            {
                template = _workspacePageLinkTemplate;
            }
            else if (item is WorkspaceLabelPageItem_VM)
            {
                template = _workspaceWorkspaceLabelTemplate;
            }
            else if (item is HorizontalSeparatorPageItem_VM)
            {
                template = _workspaceHorizontalSeparatorTemplate;
            }
            else if (item is VerticalSeparatorPageItem_VM)
            {
                template = _workspaceVerticalSeparatorTemplate;
            }
            else if (item is ImagePageItem_VM)
            {
                template = _workspaceImageTemplate;
            }
            else if (item is AccessCodeEntryPageItem_VM)
            {
                // Access code entry items are mapped to the text box template rather than a
                // template named after them.
                template = _workspaceTextBoxTemplate;
            }
            else if ((item is LoginButtonPageItem_VM) || (item is LogoutButtonPageItem_VM))
            {
                // A single test covers both button types, so login and logout items render with
                // the same template.
                template = _workspaceButtonTemplate;
            }
            else if (item is ErrorTextPageItem_VM)
            {
                // Example: an ErrorTextPageItem_VM fails the fourteen earlier branches and gets
                // whatever WorkspaceErrorTextTemplate holds, which is null if it was never
                // assigned.
                template = _workspaceErrorTextTemplate;
            }

            // Returning null leaves WPF to fall back on its default presentation of the item.
            return template;
        }
    }
}
