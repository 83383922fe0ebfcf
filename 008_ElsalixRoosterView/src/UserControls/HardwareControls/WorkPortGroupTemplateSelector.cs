/*
 * Picks a data template for each port in a port group by the port's family. The five HAL families
 * share AnalogIOWorkspaceTemplate, and MODE_1L and REMOTE share DeviceTemplate. Logic, relay, IR
 * and logic-out ports each get a template of their own. The templates are plain settable
 * properties, and one left unset makes SelectTemplate return null for its families. The grouping
 * follows the same families that WorkPortGroupControl styles.
 */
using System.Windows;
using System.Windows.Controls;

using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;

namespace Elsalix.Rooster.View.UserControls.HardwareControls
{
    public class WorkPortGroupTemplateSelector : DataTemplateSelector
    {
    #region Property Backing Variables

        private FAMILY_TYPE _workpacePortFamily;
        private DataTemplate _analogIOWorkspaceTemplate;
        private DataTemplate _logicWorkspaceTemplate;
        private DataTemplate _relayWorkspaceTemplate;
        private DataTemplate _irWorkspaceTemplate;
        private DataTemplate _logicOutWorkspaceTemplate;
        private DataTemplate _deviceTemplate;

    #endregion  Property Backing Variables


    #region Properties

        public FAMILY_TYPE WorkpacePortFamily
        {
            get { return this._workpacePortFamily; }
            set { this._workpacePortFamily = value; }
        }

        public DataTemplate AnalogIOWorkspaceTemplate
        {
            get { return this._analogIOWorkspaceTemplate; }
            set { this._analogIOWorkspaceTemplate = value; }
        }

        public DataTemplate LogicWorkspaceTemplate
        {
            get { return this._logicWorkspaceTemplate; }
            set { this._logicWorkspaceTemplate = value; }
        }

        public DataTemplate RelayWorkspaceTemplate
        {
            get { return this._relayWorkspaceTemplate; }
            set { this._relayWorkspaceTemplate = value; }
        }

        public DataTemplate IRWorkspaceTemplate
        {
            get { return this._irWorkspaceTemplate; }
            set { this._irWorkspaceTemplate = value; }
        }

        public DataTemplate LogicOutWorkspaceTemplate
        {
            get { return this._logicOutWorkspaceTemplate; }
            set { this._logicOutWorkspaceTemplate = value; }
        }

        public DataTemplate DeviceTemplate
        {
            get { return this._deviceTemplate; }
            set { this._deviceTemplate = value; }
        }

    #endregion Properties


    #region Constructors
    #endregion Constructors


    #region Methods

        /// <summary>
        /// Any item that is not a Port_VM, null included, is passed to the base selector.
        /// A family with no case, such as UNKNOWN, returns
        /// null, and WPF then shows the item with its default presentation.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // The as-cast gives null for any other type, which routes the item to the base
            // selector below.
            Port_VM port = item as Port_VM;
            if (port == null)
                return base.SelectTemplate(item, container);

            // Starts at null so a family that matches no case falls out of the switch with null as
            // the result.
            DataTemplate dataTemplate = null;

            // The family is read at the moment WPF asks for a template, so the template matches
            // the port's Family at that point.
            switch (port.Family)
            {
                // The stacked labels fall through to one assignment; for example, a HAL_LINE_IN
                // port gets AnalogIOWorkspaceTemplate just as HAL_IO_IN does.
                case FAMILY_TYPE.HAL_IO_IN:
                case FAMILY_TYPE.HAL_IO_OUT:
                case FAMILY_TYPE.HAL_INPUT:
                case FAMILY_TYPE.HAL_OUTPUT:
                case FAMILY_TYPE.HAL_LINE_IN:
                    dataTemplate = this.AnalogIOWorkspaceTemplate;
                    break;
                // MODE_1L and REMOTE are also the two families that WorkPortGroupControl shifts up
                // by 16 units; here both get DeviceTemplate.
                case FAMILY_TYPE.MODE_1L:
                case FAMILY_TYPE.REMOTE:
                    dataTemplate = this.DeviceTemplate;
                    break;
                case FAMILY_TYPE.LOGIC_INOUT:
                    dataTemplate = this.LogicWorkspaceTemplate;
                    break;
                case FAMILY_TYPE.RELAY:
                    dataTemplate = this.RelayWorkspaceTemplate;
                    break;
                case FAMILY_TYPE.IR:
                    dataTemplate = this.IRWorkspaceTemplate;
                    break;
                case FAMILY_TYPE.LOGICOUT:
                    dataTemplate = this.LogicOutWorkspaceTemplate;
                    break;
            }

            // Returns a template property as it stands, so an unset property yields null here just
            // as an unmatched family does.
            return dataTemplate;
        }

    #endregion Methods
    }
}
