/*
 * Wraps a WebPage together with a Name_VM for its name, and cleans itself up once the model page
 * raises OnObjectDeleted. IsMatch compares against the wrapped page by reference, so collection
 * code can find this view model from its model page.
 */
using System;
using GalaSoft.MvvmLight;
using Elsalix.Rooster.ViewModel.Common;
using Elsalix.Rooster.Model;

#pragma warning disable 105
#pragma warning restore 105

namespace Elsalix.Rooster.ViewModel.Windows.Property.Processing.WebControls
{
	public class HomeWebPage_VM : ViewModelBase, IMatchable
	{
        public HomeWebPage_VM(WebPage webPage)
		{
			WebPage = webPage;
			NameVM = new Name_VM(webPage);

			webPage.OnObjectDeleted += webPage_OnObjectDeleted;
		}

        public Name_VM NameVM { get; private set; }

        public WebPage WebPage { get; private set; }       

		private void webPage_OnObjectDeleted(Object sender)
		{
			Cleanup();
		}

		public override void Cleanup()
        {
            // Undoes the subscription made in the constructor before the child Name_VM is cleaned
            // up.
            if (WebPage != null)
                WebPage.OnObjectDeleted -= webPage_OnObjectDeleted;
            NameVM.Cleanup();

            base.Cleanup();
        }

        public Boolean IsMatch(object webPage)
        {
            return (WebPage == webPage);
        }

        public Boolean IsMatchingVM(HomeWebPage_VM homeWebPageVM)
        {
            return (this == homeWebPageVM);
        }
	}
}
