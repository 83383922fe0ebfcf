using System.Collections;
using System.Collections.Generic;

using GalaSoft.MvvmLight;

using Elsalix.Rooster.ViewModel;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;

namespace Elsalix.Rooster.View.Utility
{
    /// <summary>
    /// The palettes' selection of hardware processing items (PaletteControl and
    /// ProcessingPaletteControl call it on a top level item).
    /// </summary>
    public static class PaletteSelection
    {
        /// <summary>
        /// Selects the audio ports under a top level item (a device, the port it is on, or a port group of it) that
        /// are not yet on the workspace; when all of them are selected already, a second click
        /// deselects them.
        /// </summary>
        public static void selectHardwareProcessingItems(ViewModelBase item)
        {
            List<AudioPort_VM> audioPorts = new List<AudioPort_VM>();
            collectAudioPorts(item, audioPorts);

            bool select = audioPorts.Exists(audioPort => !audioPort.IsSelected);
            foreach (AudioPort_VM audioPort in audioPorts)
            {
                if (select && !audioPort.IsSelected)
                {
                    VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.IOSelectionManager.AddToSelection(audioPort);
                }
                else if (!select)
                {
                    VMLocator.ConfigurationStatic.ProcessingWorkspaceVM.IOSelectionManager.RemoveFromSelection(audioPort);
                }
            }
        }

        private static void collectAudioPorts(object item, List<AudioPort_VM> audioPorts)
        {
            AudioPort_VM audioPort = (item as Port_VM)?.ConfiguredDeviceVM as AudioPort_VM;
            if (audioPort != null)
            {
                if (audioPort.IsNOTUsedOnWorkspace)
                {
                    audioPorts.Add(audioPort);
                }
                return;
            }

            IEnumerable children = (IEnumerable)(item as Device_VM)?.Children ?? (IEnumerable)(item as PortGroup_VM)?.Children
                ?? ((item as Port_VM)?.ConfiguredDeviceVM as Device_VM)?.Children;
            if (children != null)
            {
                foreach (object child in children)
                {
                    collectAudioPorts(child, audioPorts);
                }
            }
        }
    }
}
