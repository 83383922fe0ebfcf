using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.Messaging;
using Elsalix.Rooster.ViewModel.Windows.Property.Processing.Linking;

namespace Elsalix.Rooster.View
{
    public partial class MainWindow
    {
        /// <summary>
        /// The configuration's links, as the All Links window lists them; the link windows open
        /// on the link selected there.
        /// </summary>
        private AllLinksProperty_VM _allLinksVM;

        /// <summary>
        /// The links that _allLinksVM lists: those of the configuration loaded when it was made.
        /// </summary>
        private LinkManager _allLinksManager;

        /// <summary>
        /// A linking window: all links, the link of a type selected in them, the links of the
        /// participant selected in the selected link (its control's references; the link's first
        /// participant when none is selected), or a new link.
        /// </summary>
        partial void openLinkWindow(string token)
        {
            createAllLinksVM();
            object viewModel = null;
            switch (token)
            {
                case "All Links Window":
                    viewModel = _allLinksVM;
                    break;
                case "Create Link Window":
                    viewModel = new CreateLinkProperty_VM(VMLocator.ConfigurationStatic.ConfigManager);
                    break;
                case "Level Link Window":
                    viewModel = selectedLink(_allLinksVM.LevelLinkVMs, _allLinksVM.SelectedLevelIndex);
                    break;
                case "Selector Link Window":
                    viewModel = selectedLink(_allLinksVM.SelectLinkVMs, _allLinksVM.SelectedSelectIndex);
                    break;
                case "Boolean Link Window":
                    viewModel = selectedLink(_allLinksVM.BooleanLinkVMs, _allLinksVM.SelectedBooleanIndex);
                    break;
                case "Command Link Window":
                    viewModel = selectedLink(_allLinksVM.CommandLinkVMs, _allLinksVM.SelectedCommandIndex);
                    break;
                case "Link References Window":
                    IControllable controllable = _allLinksVM.SelectedControllable;
                    viewModel = controllable == null ? null : new LinkReferencesProperty_VM(controllable);
                    break;
            }
            if (viewModel == null)
            {
                return;
            }
            MessagingPayload payload = new MessagingPayload { DataContext = viewModel };
            if (token == "Create Link Window")
            {
                VMLocator.MainStatic.OperationWinMessenger.Send(payload, token);
            }
            else
            {
                VMLocator.MainStatic.PropertyWinMessenger.Send(payload, token);
            }
        }

        private void createAllLinksVM()
        {
            LinkManager linkManager = VMLocator.ConfigurationStatic.ConfigManager.LinkManager;
            if (_allLinksVM == null || _allLinksManager != linkManager)
            {
                if (_allLinksVM != null)
                {
                    _allLinksVM.Cleanup();
                }
                _allLinksVM = new AllLinksProperty_VM(linkManager);
                _allLinksManager = linkManager;
            }
        }

        private static Link_VM selectedLink(System.Collections.Generic.IList<Link_VM> links, int index)
        {
            return index >= 0 && index < links.Count ? links[index] : null;
        }
    }
}
