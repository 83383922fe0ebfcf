/*
 * Wraps a model Control for the hardware workspace, exposing its name and a CONTROL_TYPE that is
 * kept in step with the control's ControlTypeID in both directions. A property observer pushes
 * model ID changes into Type, and setting Type raises a change notification and writes the
 * converted ID back to the model only when it differs.
 */
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Utility;

namespace Elsalix.Rooster.ViewModel.HardwareWorkspace
{
	public class ControlListItem_VM : Controllable_VM
	{
		public ControlListItem_VM(Control control, Device_VM deviceVM)
			: base(control.Value)
		{
			this._control = control;
			this.NameVM = new Name_VM(this._control);
			// Goes through the Type setter, which finds the model already matches and so writes
			// nothing back.
			this.Type = Model_IDConverters.GetControlTypeFromControlTypeId(this._control.ControlTypeID);

			// Register for control type changes on the control
			this._observerControl = new PropertyObserver<Control>(_control)
							.RegisterHandler(n => n.ControlTypeID, n => 
													this.Type = Model_IDConverters.GetControlTypeFromControlTypeId(
													n.ControlTypeID));
		}

		#region Properties

		private readonly PropertyObserver<Control> _observerControl;

		public Control Control
		{
			get { return this._control; }
		}
		private Control _control;

		public Name_VM NameVM { get; set; }

		public CONTROL_TYPE Type
		{
			get { return this._type; }
			set
			{
				if (value != this._type)
				{
					this._type = value;
					this.RaisePropertyChanged("Type");

					// A change that arrived from the model through the observer already matches
					// here, so it is not written back again.
					if(this._type != Model_IDConverters.GetControlTypeFromControlTypeId(this._control.ControlTypeID))	
					{
						// The new control type is different
						this._control.ControlTypeID = Model_IDConverters.GetControlTypeIdFromControlType(this._type);
					}

				}
			}
		}
		private CONTROL_TYPE _type;

		#endregion
	}
}
