using System.Linq;
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.HardwareWorkspace;

namespace Elsalix.Rooster.ViewModel.ProcessingWorkspace
{
    public partial class ProcessingWorkspace_VM
    {
        /// <summary>
        /// Brings the audio ports selected on the processing palette onto the workspace: each is
        /// joined to the block of its channel (the block its linked node stands on, made by the
        /// Model with the device), and those blocks become the workspace's selection.
        /// </summary>
        public void AddHardwareProcessingBlock()
        {
            AudioPort_VM[] audioPorts = IOSelectionManager.CurrentSelection.OfType<AudioPort_VM>().ToArray();
            IOSelectionManager.DeselectAll();
            SelectionManager.DeselectAll();
            foreach (AudioPort_VM audioPort in audioPorts)
            {
                Node node = audioPort.AudioPort.LinkedNode;
                Block_VM blockVM = node == null ? null : FindBlockVM(node.ParentBlock);
                if (blockVM != null)
                {
                    audioPort.BlockVM = blockVM;
                    SelectionManager.AddToSelection(blockVM);
                }
            }
        }
    }
}
