/*
 * Keeps the link reference list sorted by priority. On load, it takes the view model from
 * DataContext, subscribes to its priority-change event and sorts. Each later priority change
 * re-sorts the list. Selecting a reference scrolls it into view, and resizing refits the name
 * column.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using Elsalix.BridaNix.Controls;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace.Linking;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.Linking;

namespace Elsalix.Rooster.View.Windows.Property.Processing.Linking
{
	/// <summary>
	/// Interaction logic for LinkReferencesWindow.xaml
	/// </summary>
	public partial class LinkReferencesWindow : PropertyWindow
	{
		#region Member Variables
		LinkReferencesProperty_VM _linkRefPropertyVM;
		#endregion

		#region Constructor
		public LinkReferencesWindow()
		{
			this.InitializeComponent();
		}

		private void LinkReferencesWindow_Loaded(object sender, RoutedEventArgs e)
		{
			// This is a direct cast, so a DataContext of another type throws InvalidCastException
			// here. A null DataContext fails on the next line.
			_linkRefPropertyVM = (LinkReferencesProperty_VM)this.DataContext;
			_linkRefPropertyVM.LinkPriorityChanged += new LinkPriorityChangedEventHandler(_linkRefPropertyVM_LinkPriorityChanged);
			sortItNow();
		}
		#endregion

		#region Handler Methods
		private void _listviewLinks_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (e.AddedItems.Count > 0)
			{
				LinkReference_VM linkVM = e.AddedItems[0] as LinkReference_VM;
				if (linkVM != null)
				{
					_listviewLinks.ScrollIntoView(linkVM);
				}
			}
		}

		private void _linkRefPropertyVM_LinkPriorityChanged(object sender, EventArgs e)
		{
			sortItNow();
		}
		#endregion

		private void _listviewLinks_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			this._listviewColumnName.Width = BridaNix.Utilities.ControlHelper.ResizeListView(this._listviewLinks, this._listviewColumnName, 30.0);
		}

		#region User Methods
		private void sortItNow()
		{
			// The sort property name comes from the priority column header's Tag in XAML, so
			// renaming that view model property means changing the Tag too.
			string fieldToSort = _columnHeaderPriority.Tag as string;
			// Clearing first keeps exactly one ascending priority key, instead of adding another
			// key on each re-sort.
			this._listviewLinks.Items.SortDescriptions.Clear();
			this._listviewLinks.Items.SortDescriptions.Add(new SortDescription(fieldToSort, ListSortDirection.Ascending));
		}
		#endregion
	}
}
