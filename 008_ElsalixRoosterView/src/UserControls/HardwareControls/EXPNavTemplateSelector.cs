/*
 * Picks the data template for each item in the expansion navigation list by the item's runtime
 * type. HalBase_VM items get HALModelTemplate, ExpansionBase_VM items get ExpModelTemplate, and
 * anything else gets EmptyTemplate. The three templates are plain settable properties, and one
 * left unset makes SelectTemplate return null for its kind of item.
 */
using System.Windows;
using System.Windows.Controls;

using Elsalix.Rooster.ViewModel.HardwareWorkspace;

namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
    /// <summary>
    /// Template Selector for the EXP Nav View-Model
    /// </summary>
    public class EXPNavTemplateSelector : DataTemplateSelector
    {
    #region Property Backing Variables

        private DataTemplate _emptyTemplate;
        private DataTemplate _HALModelTemplate;
        private DataTemplate _expModelTemplate;

    #endregion Property Backing Variables


    #region Properties

        public DataTemplate EmptyTemplate
        {
            get { return this._emptyTemplate; }
            set { this._emptyTemplate = value; }
        }

        public DataTemplate HALModelTemplate
        {
            get { return this._HALModelTemplate; }
            set { this._HALModelTemplate = value; }
        }

        public DataTemplate ExpModelTemplate
        {
            get { return this._expModelTemplate; }
            set { this._expModelTemplate = value; }
        }

    #endregion Properties


    #region Constructors
    #endregion Constructors


    #region Methods

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            DataTemplate dataTemplate = null;

            // Tested first, so an item that is both a HalBase_VM and an ExpansionBase_VM gets the
            // HAL template.
            if (item is HalBase_VM)
            {
                dataTemplate = this.HALModelTemplate;
            }
            else if (item is ExpansionBase_VM)
            {
                dataTemplate = this.ExpModelTemplate;
            }
            else
            {
                // A null item fails both "is" tests and also lands here, receiving EmptyTemplate.
                dataTemplate = this.EmptyTemplate;
            }

            return dataTemplate;
        }

    #endregion Methods
    }
}
