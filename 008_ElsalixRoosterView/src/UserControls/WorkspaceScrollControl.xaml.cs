using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.ViewModel.Managers;
using Elsalix.Rooster.ViewModel.Utility;

namespace Elsalix.Rooster.View.UserControls
{
	/// <summary>
	/// Interaction logic for WorkspaceScrollControl.xaml
	/// </summary>
	public partial class WorkspaceScrollControl : UserControl
	{
		#region Constructors ***************************************************
		/// <summary>
		/// Constructor for the WorkspaceScrollControl.
		/// </summary>
		public WorkspaceScrollControl()
		{
			InitializeComponent();

			// Named children exist only after InitializeComponent, so this must follow it. It
			// pushes the default HARDWARE value down, because the change callback does not fire
			// for a default.
			setEdgeScrollControl_Workspace();
			DataContextChanged += WorkspaceScrollControl_DataContextChanged;
		}
		#endregion // Constructors


		#region Dependency Properties ******************************************
		#region Dependency Property DP_WORKSPACE Property Declaration
		/// <summary>
		/// The DependencyProperty to support the Workspace property.  
		/// </summary>
		public static readonly DependencyProperty WorkspaceProperty =
			DependencyProperty.Register(
				"Workspace",
				typeof(ACTIVE_WORKSPACE),
				typeof(WorkspaceScrollControl),
				new FrameworkPropertyMetadata(ACTIVE_WORKSPACE.Hardware, OnWorkspaceChanged));

		/// <summary>
		/// The .NET property getter and setter that exposes the dependency property 
		/// "Workspace" to the world.  Notice that this is a READ/WRITE property.  
		/// The value is passed on to every WorkspaceEdgeScrollControl of this control.
		/// </summary>
		public ACTIVE_WORKSPACE Workspace
		{
			get { return (ACTIVE_WORKSPACE)GetValue(WorkspaceProperty); }
			set { SetValue(WorkspaceProperty, value); }
		}
		#endregion // Workspace

		#region Dependency Property Change Notification Handlers
		/// <summary>
		/// Runs on every change of Workspace and copies the new value to all eight edge areas,
		/// keeping them in step with this control.
		/// </summary>
		private static void OnWorkspaceChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
		{
			// The custom control instance that changed.
			var control = source as WorkspaceScrollControl;

			if (control != null)
			{
				control.setEdgeScrollControl_Workspace();
			}
		}
		#endregion // Dependency Property Change Notification Handlers
		#endregion // Dependency Properties


		#region Button Event Handlers ******************************************
		/// <summary>
		/// The RepeatButton Click event handler.  The direction is taken
		/// from the name of the button that was clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void RepeatButton_Click(object sender, RoutedEventArgs e)
		{
			// SOUTH is only a starting value; the if chain below always sets the direction.
			MOVE_DIRECTION direction = MOVE_DIRECTION.SOUTH;

			// The direction comes from the button's x:Name, so renaming a button changes where it
			// pans. Any name without North, East or South falls through to WEST.
			if ((sender as RepeatButton).Name.Contains("North"))
			{
				direction = MOVE_DIRECTION.NORTH;
			}
            else if ((sender as RepeatButton).Name.Contains("East"))
			{
				direction = MOVE_DIRECTION.EAST;
			}
            else if ((sender as RepeatButton).Name.Contains("South"))
			{
				direction = MOVE_DIRECTION.SOUTH;
			}
			else
			{
				direction = MOVE_DIRECTION.WEST;
			}

			MoveMapOnClick(direction, MOVE_TYPE.BUTTON_NUGDE);
		}

		/// <summary>
		/// Pans the active workspace through its navigation manager.
		/// </summary>
		/// <param name="direction"></param>
		private void MoveMapOnClick(MOVE_DIRECTION direction, MOVE_TYPE moveType)
		{
			Elsalix.Rooster.ViewModel.Managers.NavigationManager_VM navionManagerVM = null;
            // Pans the workspace that is active in the main view model, not this control's
            // Workspace property. For any other active workspace, nothing moves.
            if (Elsalix.Rooster.ViewModel.VMLocator.MainStatic.ActiveWorkspace == ACTIVE_WORKSPACE.Hardware)
            {
                navionManagerVM = Elsalix.Rooster.ViewModel.VMLocator.ConfigurationStatic.HardwareWorkspaceVM.NavigationManagerVM;
            }
            else if (Elsalix.Rooster.ViewModel.VMLocator.MainStatic.ActiveWorkspace == ACTIVE_WORKSPACE.Processing)
            {
                navionManagerVM = Elsalix.Rooster.ViewModel.VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.NavigationManagerVM;
            }

			// Stays null when neither HARDWARE nor PROCESSING is active, and then the click does
			// nothing.
			if (navionManagerVM != null)
			{
				navionManagerVM.PanWorkspace(direction, moveType);
			}
		}

		/// <summary>
		/// The DataContext is the workspace's navigation manager: each edge area gets an
		/// EdgeDrag_VM on it that pans toward that edge.
		/// </summary>
		private void WorkspaceScrollControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			NavigationManager_VM navigationManagerVM = DataContext as NavigationManager_VM;
			if (navigationManagerVM == null)
			{
				return;
			}
			workspaceScrollNorth.DataContext = new EdgeDrag_VM(navigationManagerVM, MOVE_DIRECTION.NORTH, MOVE_DIRECTION.NONE);
			workspaceScrollSouth.DataContext = new EdgeDrag_VM(navigationManagerVM, MOVE_DIRECTION.SOUTH, MOVE_DIRECTION.NONE);
			workspaceScrollEast.DataContext = new EdgeDrag_VM(navigationManagerVM, MOVE_DIRECTION.NONE, MOVE_DIRECTION.EAST);
			workspaceScrollWest.DataContext = new EdgeDrag_VM(navigationManagerVM, MOVE_DIRECTION.NONE, MOVE_DIRECTION.WEST);
			workspaceScrollNorthEast.DataContext = new EdgeDrag_VM(navigationManagerVM, MOVE_DIRECTION.NORTH, MOVE_DIRECTION.EAST);
			workspaceScrollSouthEast.DataContext = new EdgeDrag_VM(navigationManagerVM, MOVE_DIRECTION.SOUTH, MOVE_DIRECTION.EAST);
			workspaceScrollSouthWest.DataContext = new EdgeDrag_VM(navigationManagerVM, MOVE_DIRECTION.SOUTH, MOVE_DIRECTION.WEST);
			workspaceScrollNorthWest.DataContext = new EdgeDrag_VM(navigationManagerVM, MOVE_DIRECTION.NORTH, MOVE_DIRECTION.WEST);
		}
		#endregion // Button Event Handlers


		#region Methods ********************************************************
		/// <summary>
		/// Set the Workspace property on all sub user controls.
		/// </summary>
		private void setEdgeScrollControl_Workspace()
		{
			workspaceScrollNorth.Workspace = Workspace;
			workspaceScrollSouth.Workspace = Workspace;
			workspaceScrollEast.Workspace = Workspace;
			workspaceScrollWest.Workspace = Workspace;
			workspaceScrollNorthEast.Workspace = Workspace;
			workspaceScrollSouthEast.Workspace = Workspace;
			workspaceScrollSouthWest.Workspace = Workspace;
			workspaceScrollNorthWest.Workspace = Workspace;
		}
		#endregion // Methods
	}
}
