using GalaSoft.MvvmLight;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Elsalix.Rooster.ViewModel.Common
{
	/// <summary>
	/// Keeps ItemVMs in step with a model collection, so each model item has one view-model, and
	/// tracks the current item. Any prepended view-models stay at the front, ahead of the wrapped
	/// items.
	/// </summary>
	public class Collection_VM<T> : ViewModelBase
	{
		#region Delegates & Events
		public delegate IMatchable CreateVmItemDelegate(object newItem);
		private CreateVmItemDelegate _createVmItem;

		public delegate void OnCollectionChanedEventHandler(object sender, NotifyCollectionChangedEventArgs e);
		public event OnCollectionChanedEventHandler OnCollectionChanged;

		public delegate void OnCurrentItemChangedEventHandler(IMatchable oldValue, IMatchable newValue);
		public event OnCurrentItemChangedEventHandler OnCurrentItemChanged;
		#endregion

		#region Fields & Properties
		private ObservableCollection<T> _modelCollection;
		private bool _autoSelectoOnCollectionChanged = true;
		private bool _selectionFollowsItemMove;
		/// <summary>
		/// Number of prepended view-models at the start of ItemVMs, or zero when none are given.
		/// Model indexes are shifted by this amount to get view-model indexes.
		/// </summary>
		private int prependCount;

		public ObservableCollection<IMatchable> ItemVMs { get; private set; }


		private int _selectedVmIndex = -1;
		public int CurrentVmIndex
		{
			// Returns -1 when there is no current item or it is no longer in ItemVMs.
			get { return ItemVMs.IndexOf(CurrentItemVM); }
			set
			{
				// Out-of-range values are ignored and leave the selection as it was.
				if (value >= 0 && value < ItemVMs.Count)
				{
					CurrentItemVM = ItemVMs[value];
				}
			}
		}


		private IMatchable _currentItemVM;   
		public IMatchable CurrentItemVM
		{
			get { return _currentItemVM; }
			set
			{
				// Compares references. The event runs before the property notifications, so its
				// handlers see the new value first.
				if (value != _currentItemVM)
				{
					IMatchable oldValue = _currentItemVM;
					_currentItemVM = value;
					if (OnCurrentItemChanged != null)
					{
						OnCurrentItemChanged(oldValue, _currentItemVM);
					}

					RaisePropertyChanged("CurrentItemVM");
					RaisePropertyChanged("CurrentVmIndex");
				}
			}
		}

		public int SelectedVmIndex
		{
			get
			{
				return _selectedVmIndex;
			}
			set
			{
				if (value != _selectedVmIndex)
				{
					_selectedVmIndex = value;
					RaisePropertyChanged("SelectedVmIndex");
				}
			}
		}
		#endregion


		#region Constructor & Cleanup
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="modelCollection">Model collection to be wrapped.</param>
		/// <param name="createVmDelegate">Delegate that will be called to construct ViewModel wrappers.</param>
		public Collection_VM(
			ObservableCollection<T>		modelCollection,		//!< Model collection to be wrapped.
			CreateVmItemDelegate		createVmDelegate)		//!< Delegate that will be called to construct ViewModel wrappers.
			: this(modelCollection, createVmDelegate, true)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="modelCollection">Model collection to be wrapped.</param>
		/// <param name="createVmDelegate">Delegate that will be called to construct ViewModel wrappers.</param>
		/// <param name="autoSelectOnCollectionChanged">If true, changes to the collection will be to the index of the new item.</param>
		public Collection_VM(
			ObservableCollection<T> modelCollection,			//!< Model collection to be wrapped.
			CreateVmItemDelegate createVmDelegate,				//!< Delegate that will be called to construct ViewModel wrappers.
			bool autoSelectOnCollectionChanged)					//!< If true, changes to the collection will be to the index of the new item.
			: this(modelCollection, createVmDelegate, autoSelectOnCollectionChanged, null)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="modelCollection">Model collection to be wrapped.</param>
		/// <param name="createVmDelegate">Delegate that will be called to construct ViewModel wrappers.</param>
		/// <param name="autoSelectOnCollectionChanged">If true, changes to the collection will be to the index of the new item.</param>
		/// <param name="prependedItemVMs">ItemVM objects to prepend onto the list.</param>
		public Collection_VM(
			ObservableCollection<T>		modelCollection,				//!< Model collection to be wrapped.
			CreateVmItemDelegate		createVmDelegate,				//!< Delegate that will be called to construct ViewModel wrappers.
			bool						autoSelectOnCollectionChanged,	//!< If true, changes to the collection will be to the index of the new item.
			List<IMatchable>			prependedItemVMs)				//!< ItemVM objects to prepend onto the list.
			: this(modelCollection, createVmDelegate, autoSelectOnCollectionChanged, prependedItemVMs, false)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="modelCollection">Model collection to be wrapped.</param>
		/// <param name="createVmDelegate">Delegate that will be called to construct ViewModel wrappers.</param>
		/// <param name="autoSelectOnCollectionChanged">If true, changes to the collection will be to the index of the new item.</param>
		/// <param name="selectionFollowsItemMove">If true, SelectedVmIndex is updated to point to the same VM even when the list changes.</param>
		public Collection_VM(
			ObservableCollection<T>		modelCollection,				//!< Model collection to be wrapped.
			CreateVmItemDelegate		createVmDelegate,				//!< Delegate that will be called to construct ViewModel wrappers.
			bool						autoSelectOnCollectionChanged,	//!< If true, changes to the collection will be to the index of the new item.
			bool						selectionFollowsItemMove)		//!< If true, SelectedVmIndex is updated to point to the same VM even when the list changes.
			: this(modelCollection, createVmDelegate, autoSelectOnCollectionChanged, null, selectionFollowsItemMove)
		{
		}


		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="modelCollection">Model collection to be wrapped.</param>
		/// <param name="createVmDelegate">Delegate that will be called to construct ViewModel wrappers.</param>
		/// <param name="autoSelectOnCollectionChanged">If true, changes to the collection will be to the index of the new item.</param>
		/// <param name="prependedItemVMs">ItemVM objects to prepend onto the list.</param>
		/// <param name="selectionFollowsItemMove">If true, SelectedVmIndex is updated to point to the same VM even when the list changes.</param>
		public Collection_VM(
			ObservableCollection<T>		modelCollection,				//!< Model collection to be wrapped.
			CreateVmItemDelegate		createVmDelegate,				//!< Delegate that will be called to construct ViewModel wrappers.
			bool						autoSelectOnCollectionChanged,	//!< If true, changes to the collection will be to the index of the new item.
			List<IMatchable>			prependedItemVMs,				//!< ItemVM objects to prepend onto the list.
			bool						selectionFollowsItemMove)		//!< If true, SelectedVmIndex is updated to point to the same VM even when the list changes.
		{
			_autoSelectoOnCollectionChanged = autoSelectOnCollectionChanged;
			_createVmItem = createVmDelegate;
			_modelCollection = modelCollection;
			_selectionFollowsItemMove = selectionFollowsItemMove;
			ItemVMs = new ObservableCollection<IMatchable>();

			if (prependedItemVMs != null)
			{
				prependCount = prependedItemVMs.Count;
				foreach (IMatchable item in prependedItemVMs)
				{
					ItemVMs.Add(item);
				}
			}

			populateItemVMs();
			// Subscribes only after the initial fill, so the items already in the model are not
			// wrapped twice.
			_modelCollection.CollectionChanged += _modelCollection_CollectionChanged;
		}


		/// <summary>
		/// ViewModel cleanup function. See MVVM Light documentation.
		/// </summary>
		public override void Cleanup()
		{
			if (_modelCollection != null)
			{
				// Unsubscribing stops the model collection from calling into this object after
				// cleanup.
				_modelCollection.CollectionChanged -= _modelCollection_CollectionChanged;
			}

			clearItemVMs();
			base.Cleanup();
		}
		#endregion


		#region Public Methods
		#endregion


		#region Private Methods
		private void _modelCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.Action == NotifyCollectionChangedAction.Reset)
			{
				while (ItemVMs.Count > prependCount)
				{
					IMatchable resetItemVM = ItemVMs[ItemVMs.Count - 1];
					if (resetItemVM is ViewModelBase)
					{
						(resetItemVM as ViewModelBase).Cleanup();
					}
					ItemVMs.RemoveAt(ItemVMs.Count - 1);
				}
				populateItemVMs();
			}
			else
			{
				if (e.Action == NotifyCollectionChangedAction.Add)
				{
					if (e.NewItems != null)
					{
						foreach (T newModelItem in e.NewItems)
						{
							// The model already holds the new item at this point, so its position
							// can be read back. The offset skips the prepended view-models: with 2
							// prepended, model index 0 becomes view-model index 2.
							int newIndex = _modelCollection.IndexOf((T)newModelItem) + prependCount;
							IMatchable newItemVM = _createVmItem(newModelItem);
							ItemVMs.Insert(newIndex, newItemVM);
							if (_autoSelectoOnCollectionChanged)
							{
								CurrentItemVM = newItemVM;
							}
						}
					}
				}

				if (e.Action == NotifyCollectionChangedAction.Remove)
				{
					if (e.OldItems != null)
					{
						foreach (T oldModelItem in e.OldItems)
						{
							foreach (IMatchable itemVM in ItemVMs)
							{
								// Only the first view-model that matches is removed, because both
								// exits from this branch break out of the loop. Breaking also
								// stops ItemVMs from being enumerated again after it has been
								// changed.
								if (itemVM.IsMatch((T)oldModelItem))
								{
									int oldIndex = -1;

									// A new selection is only picked when the removed view-model
									// was the current one. Its position comes from
									// SelectedVmIndex, not CurrentVmIndex.
									if (itemVM == CurrentItemVM)
									{
										oldIndex = SelectedVmIndex;
									}

									if (itemVM is ViewModelBase)
									{
										(itemVM as ViewModelBase).Cleanup();
									}

									ItemVMs.Remove(itemVM);

									if (_autoSelectoOnCollectionChanged && oldIndex != -1)
									{
										if (ItemVMs.Count == 0)
										{
											break;
										}
										// Clamps the index to the new last entry. With 3 items and
										// the last one selected, removal leaves 2 items and
										// selects index 1.
										if (oldIndex >= ItemVMs.Count)
										{
											SelectedVmIndex = ItemVMs.Count - 1;
										}
										else
										{
											SelectedVmIndex = oldIndex;
										}
									}
									break;
								}
							}
						}
					}
				}

				if (e.Action == NotifyCollectionChangedAction.Replace)
				{
					if (e.NewItems != null)
					{
						int replaceIndex = e.NewStartingIndex + prependCount;
						foreach (T newModelItem in e.NewItems)
						{
							IMatchable oldItemVM = ItemVMs[replaceIndex];
							if (oldItemVM is ViewModelBase)
							{
								(oldItemVM as ViewModelBase).Cleanup();
							}
							IMatchable newItemVM = _createVmItem(newModelItem);
							ItemVMs[replaceIndex++] = newItemVM;
							if (oldItemVM == CurrentItemVM)
							{
								CurrentItemVM = newItemVM;
							}
						}
					}
				}

				if (e.Action == NotifyCollectionChangedAction.Move)
				{
					if (e.NewItems != null)
					{
						//replicate the reorganized underlying model collection by rearranging the viewmodels.
						int oldModelCollectionCurrentItemIndex = ItemVMs.IndexOf(CurrentItemVM);

						int oldModelCollectionNewStartIndex = e.NewStartingIndex + prependCount;
						int oldModelCollectionOldStartIndex = e.OldStartingIndex + prependCount;

						foreach (T movedItem in e.NewItems)
						{
							// Moves each item one at a time and advances both indexes, so a block
							// of several items keeps its order.
							ItemVMs.Move(oldModelCollectionOldStartIndex++, oldModelCollectionNewStartIndex++);
						}

						if (_selectionFollowsItemMove)
						{
							// CurrentItemVM still refers to the same view-model, so its new
							// position is copied to SelectedVmIndex. CurrentVmIndex is raised by
							// hand because the CurrentItemVM setter does not run here.
							SelectedVmIndex = CurrentVmIndex;
							RaisePropertyChanged("CurrentVmIndex");
						}
						else
						{
							if (oldModelCollectionCurrentItemIndex >= 0)
							{
								// The selection stays at the same position and now points to
								// whichever view-model was moved into it.
								CurrentItemVM = ItemVMs[oldModelCollectionCurrentItemIndex];
							}
						}
					}
				}
			}
			// Runs after ItemVMs has been updated, so subscribers see the view-models already in
			// step with the model.
			if (OnCollectionChanged != null)
			{
				OnCollectionChanged(sender, e);
			}
		}

		private void populateItemVMs()
		{
			foreach (T modelItem in _modelCollection)
			{
				object item = modelItem;
				ItemVMs.Add(_createVmItem(item));
			}
		}

		private void clearItemVMs()
		{
			foreach (IMatchable itemVM in ItemVMs)
			{
				if (itemVM is ViewModelBase)
				{
					(itemVM as ViewModelBase).Cleanup();
				}
			}
			ItemVMs.Clear();
		}
		#endregion
	}
}
