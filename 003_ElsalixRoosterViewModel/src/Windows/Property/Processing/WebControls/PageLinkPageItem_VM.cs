/*
 * View model for a page-link element placed on a web page; it keeps the item's size, label text,
 * label colour and target page in step with the model WebLink. A selector list is built from the
 * manager's linkable pages, other than the page holding the link, and kept current through
 * CollectionChanged on the shared WebPageList. Choosing a target writes it to the link and renames
 * the label after it. Changing the size resets width and height to defaults and writes position
 * and width back. Cleanup undoes the event subscriptions made in the constructor.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Media;
using System.Collections.Specialized;
using Elsalix.Rooster.ViewModel.Utility;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.Enums;

#pragma warning disable 105
#pragma warning restore 105

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls
{
	public class PageLinkPageItem_VM : WebPageItem_VM
	{
		#region Private Members

		private WebLink _webLink;
		private WebPage_VM _webPageVM;
		/// <summary>
		/// Shared list of all web pages; this item subscribes to its CollectionChanged and must
		/// unsubscribe in Cleanup.
		/// </summary>
		private WebPageList _webPageList;

		/// <summary>
		/// Index into WebPageItemCollectionVM, with -1 meaning no target is selected.
		/// </summary>
		private Int32 _selectedWebPageTargetIndex;

		private WEB_ELEMENT_SIZE _size;

		private String _labelText;

		#endregion Private Members

		public PageLinkPageItem_VM(WebLink webLink, WebPage_VM webPageVM) : base(webLink, webPageVM)
		{
			_webLink = webLink;
			_webPageVM = webPageVM;
			_webPageList = _webPageVM.WebPageWorkspaceVM.WebControlsPropertyVM.WebManager.WebPages;

			AvailableSizes = new ObservableCollection<String>();
			AvailableSizes.Add("Normal");
			AvailableSizes.Add("Large");

			WebPageItemCollectionVM = new ObservableCollection<WebPageSelectorItem_VM>();
			// The selector list is filled before the size is read, and it sets the initial
			// selected index to match the link's current target page.
			populateWebPageSelectorItems();
			// The size must be loaded before SetSizeFromModel, because getDefaultControlHeight
			// reads _size.
			updateFromModel_Size(_webLink.Size);

			LabelTextWebColorVM = new WebColor_VM(_webLink.TextColorUseTheme, Model_ParamConverters.WebElementColor_FromModelColorString(_webLink.TextColor), WEB_ELEMENT_COLOR_ID.CONTROL_LABEL_TEXT, _webPageVM, OnLabelTextUseThemeChanged, OnLabelTextCustomColorChanged);
			// Sets the field directly, so loading the label does not write the text back to the
			// model.
			updateFromModel_LabelText(_webLink.Text);
			
			_webPageList.CollectionChanged += OnWebPageCollectionChangedHandler;

			LeftEdge.IsEnabled = true;
			RightEdge.IsEnabled = true;
			SetPositionFromModel(_webLink.X, _webLink.Y);
			// The height comes from the size default rather than the model; only the width is
			// taken from the link.
			SetSizeFromModel(_webLink.Width, getDefaultControlHeight());

			WebPageItemType = WEB_PAGE_ITEM_TYPE.PAGE_LINK;

			webLink.OnObjectDeleted += webLink_OnObjectDeleted;
		}

		#region Public Properties

		public ObservableCollection<String> AvailableSizes { get; private set; }
		public ObservableCollection<WebPageSelectorItem_VM> WebPageItemCollectionVM { get; private set; }

		public WebColor_VM LabelTextWebColorVM { get; private set; }

		public String TargetPage
		{
			get { return _webLink.TargetPage.Name; }
		}

		public WEB_ELEMENT_SIZE Size
		{
			get { return _size; }
			set
			{
				if (value != _size)
				{
					_size = value;

					// _size is assigned first because the width and height defaults are looked up
					// from it.
					resetControlWidthHeight();

					RaisePropertyChanged("Size");
					RaisePropertyChanged("SelectedSize");

					_webLink.Size = Model_ParamConverters.WebElementSize_ToModelSize(_size);
				}
			}
		}

		public Int32 SelectedSize
		{
			get { return (Int32)_size; }
			set
			{
				// Casts the bound int back to the enum and goes through Size, so the same change
				// check and model write apply.
				Size = (WEB_ELEMENT_SIZE)value;
			}
		}

		public Int32 SelectedWebPageTargetIndex
		{
			get { return _selectedWebPageTargetIndex; }
			set
			{
				if (value != _selectedWebPageTargetIndex)
				{
					_selectedWebPageTargetIndex = value;

					// Out-of-range values such as -1 are stored and raised but leave the link's
					// target untouched.
					if (_selectedWebPageTargetIndex >= 0 && _selectedWebPageTargetIndex < WebPageItemCollectionVM.Count)
					{
						WebPage webPage = WebPageItemCollectionVM[_selectedWebPageTargetIndex].WebPage;
						if (webPage != _webLink.TargetPage)
						{
							_webLink.TargetPage = webPage;
							// Retargeting also renames the label after the new page, and through
							// the LabelText setter this writes _webLink.Text.
							LabelText = _webLink.TargetPage.Name;
						}
					}

					RaisePropertyChanged("SelectedWebPageTargetIndex");
				}
			}
		}

		public String LabelText
		{
			get { return _labelText; }
			set
			{
				if (value != _labelText)
				{
					_labelText = value;
					RaisePropertyChanged("LabelText");

					// The model is written only when the text actually changes, because of the
					// equality check above.
					_webLink.Text = _labelText;
				}
			}
		}

		#endregion Public Properties

		#region Private Members

		private void webLink_OnObjectDeleted(Object sender)
		{
			Cleanup();
		}

		public void OnLabelTextUseThemeChanged(Boolean useTheme)
		{
			_webLink.TextColorUseTheme = useTheme;
		}

		public void OnLabelTextCustomColorChanged(Color customColor)
		{
			_webLink.TextColor = Model_ParamConverters.WebElementColor_ToModelColorString(customColor);
		}

		public void OnWebPageCollectionChangedHandler(Object sender, NotifyCollectionChangedEventArgs e)
		{
			// On Reset every selector item is cleaned up and the selection becomes -1, which
			// leaves the link's target unchanged.
			if (e.Action == NotifyCollectionChangedAction.Reset)
			{
				if (WebPageItemCollectionVM != null)
				{
					foreach (WebPageSelectorItem_VM pageItem in WebPageItemCollectionVM)
					{
						pageItem.Cleanup();
					}

					WebPageItemCollectionVM.Clear();
					SelectedWebPageTargetIndex = -1;
				}
			}
			else
			{
				if (e.Action == NotifyCollectionChangedAction.Add)
				{
					if (e.NewItems != null)
					{
						foreach (object newItem in e.NewItems)
						{
							WebPage webPage = newItem as WebPage;
							if (webPage != null)
							{
								// Only pages with CanLinkTo are offered as targets.
								if (webPage.CanLinkTo == true)
								{
									WebPageSelectorItem_VM webPageVM = new WebPageSelectorItem_VM(newItem as WebPage);
									WebPageItemCollectionVM.Add(webPageVM);
								}
							}
						}
					}
				}

				if (e.Action == NotifyCollectionChangedAction.Remove)
				{
					if (e.OldItems != null)
					{
						foreach (object oldItem in e.OldItems)
						{
							foreach (WebPageSelectorItem_VM pageItem in WebPageItemCollectionVM)
							{
								//Find the one to remove
								if (pageItem.IsMatch(oldItem) == true)
								{
									// Stays -1 unless the removed page is the current target, and
									// in that case the selection is left alone.
									Int32 oldSelection = -1;

									//if the current target page is the one being removed. clear the target selection
									if (pageItem.IsMatch(_webLink.TargetPage) == true)
									{
										oldSelection = SelectedWebPageTargetIndex;
									}

									// Removing from the collection being enumerated is only
									// allowed because every path after this line breaks out of the
									// inner foreach.
									WebPageItemCollectionVM.Remove(pageItem);

									if (oldSelection != -1)
									{
										if (WebPageItemCollectionVM.Count == 0)
										{
											SelectedWebPageTargetIndex = -1;
											break;
										}

										// Clamps to the new last item. With 4 items and the target
										// at index 3, removal leaves 3 items, so index 2 is
										// selected.
										if (oldSelection >= WebPageItemCollectionVM.Count)
										{
											SelectedWebPageTargetIndex = WebPageItemCollectionVM.Count - 1;
											break;
										}

										// The setter ignores an unchanged value, so the field is
										// cleared first to force it through. With the target at
										// index 1 of 4, index 1 is set again and the link
										// retargets to the page that moved into that slot.
										_selectedWebPageTargetIndex = -1;
										SelectedWebPageTargetIndex = oldSelection;
									}
									break;
								}
							}
						}
					}
				}
			}
		}

		#endregion Private Members

		#region ViewModelBase Overrides

		public override void Cleanup()
		{
			if (_webLink != null)
				_webLink.OnObjectDeleted -= webLink_OnObjectDeleted;

			if (_webPageList != null)
				_webPageList.CollectionChanged -= OnWebPageCollectionChangedHandler;

			if (LabelTextWebColorVM != null)
			{
				LabelTextWebColorVM.Cleanup();
				LabelTextWebColorVM = null;
			}

			base.Cleanup();
		}

		#endregion ViewModelBase Overrides

		#region Method Overrides

		public override void SendPositionXToModel()
		{
			// Writes only changed values, so repeated calls cause no extra model updates.
			if (_webLink != null && PositionX != _webLink.X)
				_webLink.X = PositionX;
		}

		public override void SendPositionYToModel()
		{
			if (_webLink != null && PositionY != _webLink.Y)
				_webLink.Y = PositionY;
		}

		public override void SendWidthToModel()
		{
			// The width is truncated to an int before it is compared and stored; for example,
			// 120.7 becomes 120.
			if (_webLink != null && (Int32) Width != _webLink.Width)
                _webLink.Width = (Int32) Width;
		}

		public override void SendToBack()
		{
			_webLink.MoveToTop();
		}

		public override void BringToFront()
		{
			_webLink.MoveToBottom();
		}

		#endregion Method Overrides

		#region Setup Methods

		private void updateFromModel_Size(Size mSize)
		{
			_size = Model_ParamConverters.WebElementSize_FromModelSize(mSize);

			RaisePropertyChanged("Size");
			RaisePropertyChanged("SelectedSize");
		}

		private void updateFromModel_LabelText(String mText)
		{
			_labelText = mText;

			RaisePropertyChanged("LabelText");
		}

		private void populateWebPageSelectorItems()
		{
			foreach (WebPage webPage in _webPageList)
			{
				if (webPage.CanLinkTo == true)
				{
					if (webPage != _webPageVM.WebPage)
						WebPageItemCollectionVM.Add(new WebPageSelectorItem_VM(webPage));
				}
			}

			updateWebPageSelectionIndex();
		}

		private void updateWebPageSelectionIndex()
		{
			for (int i = 0; i < WebPageItemCollectionVM.Count; i++)
			{
				if (WebPageItemCollectionVM[i].IsMatch(_webLink.TargetPage) == true)
				{
					SelectedWebPageTargetIndex = i;
					break;
				}
			}
		}


		#endregion Setup Methods

		#region Private Methods

		private Double getDefaultControlWidth()
		{
			// Sizes other than NORMAL and LARGE give 0.
			Double defaultControlWidth = 0;

			switch (_size)
			{
				case WEB_ELEMENT_SIZE.NORMAL:
					defaultControlWidth = WebControlsUtil.NormalPageLinkControlWidth;
					break;

				case WEB_ELEMENT_SIZE.LARGE:
					defaultControlWidth = WebControlsUtil.LargePageLinkControlWidth;
					break;
			}

			return defaultControlWidth;
		}

		private Double getDefaultControlHeight()
		{
			Double defaultControlHeight = 0;

			switch (_size)
			{
				case WEB_ELEMENT_SIZE.NORMAL:
					defaultControlHeight = WebControlsUtil.NormalPageLinkControlHeight;
					break;

				case WEB_ELEMENT_SIZE.LARGE:
					defaultControlHeight = WebControlsUtil.LargePageLinkControlHeight;
					break;
			}

			return defaultControlHeight;
		}

		private void resetControlWidthHeight()
		{
			Height = getDefaultControlHeight();
			Width = getDefaultControlWidth();

			// Re-assigns the current position through the base setters before it is written to the
			// model.
			PositionX = PositionX;
			PositionY = PositionY;

			SendPositionXToModel();
			SendPositionYToModel();
			SendWidthToModel();
		}

		#endregion Private Methods
	}
}
