/*
 * Code-behind for a property window that shows four link lists: level, boolean, command and
 * selector. The window's DataContext is expected to be an AllLinksProperty_VM, which supplies the
 * selected link type, the collections and the selected indices. When a link is newly selected, the
 * selection handlers scroll it into view. The size handlers recompute each list's name column
 * width through ControlHelper.ResizeListView whenever the list resizes. The priority handler maps
 * the selected link type to its matching collection, index and list view, then scrolls the chosen
 * link into view.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Elsalix.BridaNix.Controls;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.Linking;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.View.Windows.Property.Processing.Linking
{
	/// <summary>
	/// Interaction logic for AllLinksWindow.xaml
	/// </summary>
	public partial class AllLinksWindow : PropertyWindow
	{
		#region Constructor
		public AllLinksWindow()
		{
			this.InitializeComponent();
		}
		#endregion

		#region Handler Methods
		private void _listviewLevel_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// AddedItems is empty when a selection is only cleared, so scrolling happens only for
			// a newly selected item. The as-cast skips items of any other type instead of
			// throwing.
			if (e.AddedItems.Count > 0)
			{
				LevelLink_VM levelLinkVM = e.AddedItems[0] as LevelLink_VM;
				if (levelLinkVM != null)
				{
					_listviewLevelLinks.ScrollIntoView(levelLinkVM);
				}
			}
		}

		private void _listviewBoolean_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (e.AddedItems.Count > 0)
			{
				BooleanLink_VM booleanLinkVM = e.AddedItems[0] as BooleanLink_VM;
				if (booleanLinkVM != null)
				{
					_listviewBooleanLinks.ScrollIntoView(booleanLinkVM);
				}
			}
		}

		private void _listviewCommand_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (e.AddedItems.Count > 0)
			{
				CommandLink_VM commandLinkVM = e.AddedItems[0] as CommandLink_VM;
				if (commandLinkVM != null)
				{
					_listviewCommandLinks.ScrollIntoView(commandLinkVM);
				}
			}
		}

		private void _listviewSelect_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (e.AddedItems.Count > 0)
			{
				SelectorLink_VM selectorLinkVM = e.AddedItems[0] as SelectorLink_VM;
				if (selectorLinkVM != null)
				{
					_listviewSelectLinks.ScrollIntoView(selectorLinkVM);
				}
			}
		}
		#endregion

		private void _listviewLevelLinks_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			// The name column takes the width returned for the current list size, so it is refit
			// on every resize.
			this._listviewColumnLevelName.Width = BridaNix.Utilities.ControlHelper.ResizeListView(this._listviewLevelLinks, this._listviewColumnLevelName, 30.0);
		}

		private void _listviewSelectLinks_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			this._listviewColumnSelectName.Width = BridaNix.Utilities.ControlHelper.ResizeListView(this._listviewSelectLinks, this._listviewColumnSelectName, 30.0);
		}

		private void _listviewBooleanLinks_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			this._listviewColumnBooleanName.Width = BridaNix.Utilities.ControlHelper.ResizeListView(this._listviewBooleanLinks, this._listviewColumnBooleanName, 30.0);
		}

		private void _listviewCommandLinks_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			this._listviewColumnCommandName.Width = BridaNix.Utilities.ControlHelper.ResizeListView(this._listviewCommandLinks, this._listviewColumnCommandName, 30.0);
		}

		#region Button Methods
		/// <summary>
		/// Both priority buttons share this handler and only scroll; their bound commands
		/// (RaisePriority, LowerPriority) reorder, and this keeps the selected link in view.
		/// </summary>
		private void PriorityButton_OnClick(object sender, RoutedEventArgs e)
		{
			// If DataContext is null or not an AllLinksProperty_VM, the click does nothing here.
			AllLinksProperty_VM allLinksVM = this.DataContext as AllLinksProperty_VM;
			if (allLinksVM != null)
			{
				// A value that matches none of the four cases leaves the list view and collection
				// null, so the guard below skips the scroll.
				LINK_TYPE linkType = (LINK_TYPE)allLinksVM.SelectedLinkType;
				ObservableCollection<Link_VM> linkVMs = null;
				// -1 stands for no selection, and the guard below treats any negative index as
				// nothing to scroll to.
				int selectedIndex = -1;
				ListView scrollableListView = null;

				switch (linkType)
				{
					case LINK_TYPE.Boolean:
						linkVMs = allLinksVM.BooleanLinkVMs;
						selectedIndex = allLinksVM.SelectedBooleanIndex;
						scrollableListView = _listviewBooleanLinks;
						break;
					case LINK_TYPE.Command:
						linkVMs = allLinksVM.CommandLinkVMs;
						selectedIndex = allLinksVM.SelectedCommandIndex;
						scrollableListView = _listviewCommandLinks;
						break;
					case LINK_TYPE.Level:
						linkVMs = allLinksVM.LevelLinkVMs;
						selectedIndex = allLinksVM.SelectedLevelIndex;
						scrollableListView = _listviewLevelLinks;
						break;
					case LINK_TYPE.Select:
						linkVMs = allLinksVM.SelectLinkVMs;
						selectedIndex = allLinksVM.SelectedSelectIndex;
						scrollableListView = _listviewSelectLinks;
						break;
				}

				if(scrollableListView != null && linkVMs != null && selectedIndex >= 0)
				{
					// Scrolls to whichever link sits at the view model's selected index for the
					// chosen type, read when this handler runs.
					scrollableListView.ScrollIntoView(linkVMs[selectedIndex]);
				}
			}
		}
		#endregion
	}
}
