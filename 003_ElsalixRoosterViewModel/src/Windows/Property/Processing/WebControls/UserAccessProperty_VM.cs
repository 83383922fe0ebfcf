/*
 * Property panel view model for web access control: it exposes the enabled flag and the access
 * code, and writes changes to them through to the WebManager. A PropertyObserver copies later
 * AccessCode changes from the manager back in. Changing the code is a three-step flow: reset
 * starts an edit in NewAccessCode_VM, set commits a valid proposed code, and cancel drops it.
 * IsResetInProgress gates which of the three commands can run.
 */
using System;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.ElsalixFrame.MVVM;
using Elsalix.Rooster.Model;

#pragma warning disable 105
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
#pragma warning restore 105

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls
{
	public class UserAccessProperty_VM : BaseProperty_VM
	{
		private WebManager _webManager;

		private Boolean _isAccessControlEnabled;
		private String _accessCode;
		private Boolean _isResetInProgress;
		private PropertyObserver<WebManager> _observerWebManager;

		public UserAccessProperty_VM(WebManager webManager)
			: base(WINDOW_OWNER.PROCESSING)
		{
            _webManager = webManager;

			// Assigned through the setters, which then see the model already holds these values
			// and skip writing them back.
			IsAccessControlEnabled = _webManager.AccessControlEnabled;
			AccessCode = _webManager.AccessCode;
			IsResetInProgress = false;

            NewAccessCode_VM = new AccessCodeValidation_VM("");

			// Keeps AccessCode in step when the manager's code changes elsewhere; the setter's
			// equality checks stop a change bouncing back and forth.
			_observerWebManager = new PropertyObserver<WebManager>(webManager)
				.RegisterHandler(n => n.AccessCode, n => { AccessCode = n.AccessCode; });

			HelpTopicID = HelpTopics.WEB_CONTROLS_SETTINGS;
		}

        #region Public Properties

        public BaseProperty_VM PropertyVM
        {
            get { return this; }
        }

        public AccessCodeValidation_VM NewAccessCode_VM { get; set; }

		public Boolean IsAccessControlEnabled
		{
			get { return _isAccessControlEnabled; }
			set
			{
				if (value != _isAccessControlEnabled)
				{
					_isAccessControlEnabled = value;
					RaisePropertyChanged("IsAccessControlEnabled");

					// Compared first so the model is written only when it really differs.
					if (_webManager.AccessControlEnabled != _isAccessControlEnabled)
						_webManager.AccessControlEnabled = _isAccessControlEnabled;

					// Turning access control on or off ends any code edit that is in progress.
					IsResetInProgress = false;
				}
			}
		}

		public String AccessCode
		{
			get { return _accessCode; }
			set
			{
				if (value != _accessCode)
				{
					_accessCode = value;
					RaisePropertyChanged("AccessCode");

					if (_webManager.AccessCode != _accessCode)
						_webManager.AccessCode = _accessCode;
				}
			}
		}

		public Boolean IsResetInProgress
		{
			get { return _isResetInProgress; }
			set
			{
				if (value != _isResetInProgress)
				{
					_isResetInProgress = value;
					RaisePropertyChanged("IsResetInProgress");
				}
			}
		}

		public Boolean IsNewAccessCodeValid
		{
			// Valid only when the name validator reports OK for the proposed code.
			get { return (NewAccessCode_VM.NameVM.NameValidationStatus == NAME_VALIDATION_STATUS.OK); }
		}

		#endregion Public Properties

		#region ViewModelBase Overrides

		public override void Cleanup()
		{
			if (_observerWebManager != null)
			{
				// Unregisters the one handler added in the constructor and drops the observer, so
				// a second Cleanup call skips this block.
				_observerWebManager.UnregisterHandler(s => s.AccessCode);
				
				_observerWebManager = null;
			}
			NewAccessCode_VM.Cleanup();

			base.Cleanup();
		}

		#endregion ViewModelBase Overrides

		#region Commands

		RelayCommand resetAccessCodeCommand;
		public ICommand ResetAccessCodeCommand
		{
			get
			{
				if (resetAccessCodeCommand == null)
				{
					resetAccessCodeCommand = new RelayCommand(
						() => doResetAccessCodeCommand(),
						() => canResetAccessCode()
					);
				}
				return resetAccessCodeCommand;
			}
		}
		private void doResetAccessCodeCommand()
		{
			resetAccessCode();
		}
		private bool canResetAccessCode()
		{
			return !IsResetInProgress;
		}

		RelayCommand setAccessCodeCommand;
		public ICommand SetAccessCodeCommand
		{
			get
			{
				if (setAccessCodeCommand == null)
				{
					setAccessCodeCommand = new RelayCommand(
						() => doSetAccessCodeCommand(),
						() => canSetAccessCode()
					);
				}
				return setAccessCodeCommand;
			}
		}
		private void doSetAccessCodeCommand()
		{
			setAccessCode();
		}
		private bool canSetAccessCode()
		{
			// Set is enabled only during an edit, and only while the proposed code passes
			// validation.
			return IsResetInProgress && IsNewAccessCodeValid;
		}

		RelayCommand cancelAccessCodeCommand;
		public ICommand CancelAccessCodeCommand
		{
			get
			{
				if (cancelAccessCodeCommand == null)
				{
					cancelAccessCodeCommand = new RelayCommand(
						() => doCancelAccessCodeCommand(),
						() => canCancelAccessCode()
					);
				}
				return cancelAccessCodeCommand;
			}
		}
		private void doCancelAccessCodeCommand()
		{
			cancelSetAccessCode();
		}
		private bool canCancelAccessCode()
		{
			return IsResetInProgress;
		}



		#endregion

		#region Private Methods

		private void resetAccessCode()
		{
            // Pre-fills the editor with the current code before the edit starts.
            NewAccessCode_VM.NameVM.Name = AccessCode;
			IsResetInProgress = true;
		}

		private void setAccessCode()
		{
			// Validity is checked again at commit time; an invalid code is discarded, but the edit
			// still ends.
			if (IsNewAccessCodeValid == true)
				AccessCode = NewAccessCode_VM.NameVM.ProposedName;

			IsResetInProgress = false;
		}

		private void cancelSetAccessCode()
		{
			// Ending the edit leaves AccessCode and the model unchanged.
			IsResetInProgress = false;
		}

		#endregion Private Methods
	}

}
