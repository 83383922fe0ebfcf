/*
 * Chooses cell templates for rows of control items. One selector decides whether a row shows its
 * delete control or an empty cell, based on the remote's model, its control mode and the item's
 * type. The other picks the color-column template from the control type alone. Each selector gets
 * its two templates through settable properties, which stay null until assigned, so an unassigned
 * template makes the selector return null.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;
using Elsalix.Rooster.ViewModel.Windows.Property.Hardware;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.HardwareControl;

namespace Elsalix.Rooster.View.Windows.Property.Processing.HardwareControl
{
    public class DeleteColumnTemplateSelector : DataTemplateSelector
    {
        private DataTemplate _deleteControlTemplate = null;
        private DataTemplate _emptyTemplate = null;

        public DataTemplate DeleteControlTemplate
        {
            get { return _deleteControlTemplate; }
            set { _deleteControlTemplate = value; }
        }


        public DataTemplate EmptyTemplate
        {
            get { return _emptyTemplate; }
            set { _emptyTemplate = value; }
        }


        /// <summary>
        /// Starts from the delete template, and only a digital remote whose model and mode forbid
        /// deleting swaps in the empty one. Items that are not ControlItem_VM, and devices that are
        /// not DigitalRemote_VM, keep the delete template.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            DataTemplate template = this._deleteControlTemplate;
            if (item is ControlItem_VM remControlItem)
            {
                if (remControlItem.DeviceVM is DigitalRemote_VM digRemote)
                {
                    // ControlMode is a uint, so each mode enum is cast before comparing. Any model
                    // other than DR2 or DR3 keeps the delete template.
                    if (digRemote.Model == DEVICE_MODEL.DR2)
                    {
                        // DR2 only has 2 modes, so the delete is only disabled in the selector mode
                        if (digRemote.ControlMode == (uint)DR2_CONTROL_MODE.Select)
                            template = _emptyTemplate;
                    }
                    else if (digRemote.Model == DEVICE_MODEL.DR3)
                    {
                        // For DR3, LevelAndSelect hides delete on every row. LevelAndListOfBools
                        // hides it only on CMD_LIST_2019 rows, so other rows in that mode stay
                        // deletable.
                        if (digRemote.ControlMode == (uint)DR3_CONTROL_MODE.LevelAndSelect)
                            template = _emptyTemplate;
                        else if ((digRemote.ControlMode == (uint)DR3_CONTROL_MODE.LevelAndListOfBools) &&
                                   (remControlItem.Type == CONTROL_TYPE.CMD_LIST_2019))
                            template = _emptyTemplate;
                    }
                }
            }
            return template;
        }
    }



    public class ColorColumnTemplateSelector : DataTemplateSelector
    {
        private DataTemplate _generalControlTemplate = null;
        private DataTemplate _selectControlTemplate = null;

        public DataTemplate GeneralControlTemplate
        {
            get { return _generalControlTemplate; }
            set { _generalControlTemplate = value; }
        }


        public DataTemplate SelectControlTemplate
        {
            get { return _selectControlTemplate; }
            set { _selectControlTemplate = value; }
        }


        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Unlike the delete selector, this starts at null, so an item that is not a
            // ControlItem_VM gets no template. LST_SELECT_2019 gets the select template and every
            // other type gets the general one.
            DataTemplate template = null;
            if (item is ControlItem_VM remControlItem)
            {
                switch (remControlItem.Type)
                {
                    case CONTROL_TYPE.LST_SELECT_2019:
                        template = _selectControlTemplate;
                        break;
                    default:
                        template = _generalControlTemplate;
                        break;
                }
            }
            return template;
        }
    }
}
