/*
 * Builds the host-processing block palette: a view model whose category lists are filled with
 * block entries, each tagged with a category and a block type.
 * CreateProcessingPalette_HostProcessingVM makes a new palette and passes it through seven
 * helpers, one per category, and each helper empties its own list and then appends a fixed
 * sequence of entries. Some entries are also handed the ConfigManager or the
 * ProcessingWorkspace_VM given to the factory, and the rest are left without them. Because every
 * helper clears its list before adding, a helper can be run again on an existing palette to
 * rebuild one category without duplicating entries.
 */
using Elsalix.Rooster.Model;
using Elsalix.Rooster.ViewModel.ProcessingWorkspace;
using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.Managers
{
    public static partial class ProcessingVMManager
    {

        #region "New Public Methods"
        /// <summary>
        /// The config manager and workspace are used only to pass on to the entries that take them.
        /// Across the seven categories the factory adds 51 entries: 7 dynamics, 16 filters, 10
        /// misc, 4 mixers, 6 paging/room-combine, 5 conferencing and 3 selectors.
        /// </summary>
        public static ProcessingPalette_HostProcessing_VM CreateProcessingPalette_HostProcessingVM(ConfigManager configManager, ProcessingWorkspace_VM processingWorkspaceVM)
        {
            // Each call creates a new palette and new entry objects, so palettes from separate
            // calls do not share entries.
            ProcessingPalette_HostProcessing_VM paletteVM = new ProcessingPalette_HostProcessing_VM();

            // block categories with all blocks have static block lists
            addDynamicsBlocks(paletteVM);
            // Each helper writes only to its own category list, so the order of these calls does
            // not change which entries end up in which list. Within a helper, the order of the Add
            // calls sets the order of the list.
            addFitersBlocks(paletteVM);
            addMiscBlocks(paletteVM, configManager);
            addMixersBlocks(paletteVM);
            addPageRoomCombineBlocks(paletteVM, configManager, processingWorkspaceVM);
            addConferencingBlocks(paletteVM, configManager, processingWorkspaceVM);
            addSelectorsBlocks(paletteVM);

            return paletteVM;
        }

        /// <summary>
        /// Clears and then refills the dynamics list with seven entries, none of which is given the
        /// config manager or the workspace.
        /// </summary>
        public static void addDynamicsBlocks(ProcessingPalette_HostProcessing_VM paletteVM)
        {
            // Clearing first stops the list from doubling when the helper is called on a palette
            // that was already filled.
            paletteVM.DynamicsCategory.Blocks.Clear();
            paletteVM.DynamicsCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM() { Category = BLOCK_CATEGORY.DYNAMICS, Type = BLOCK_TYPE.AGC });
            paletteVM.DynamicsCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM() { Category = BLOCK_CATEGORY.DYNAMICS, Type = BLOCK_TYPE.ANC });
            paletteVM.DynamicsCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM() { Category = BLOCK_CATEGORY.DYNAMICS, Type = BLOCK_TYPE.COMPRESSOR });
            paletteVM.DynamicsCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM() { Category = BLOCK_CATEGORY.DYNAMICS, Type = BLOCK_TYPE.DUCKER });
            paletteVM.DynamicsCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM() { Category = BLOCK_CATEGORY.DYNAMICS, Type = BLOCK_TYPE.EXPANDER });
            paletteVM.DynamicsCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM() { Category = BLOCK_CATEGORY.DYNAMICS, Type = BLOCK_TYPE.GATE });
            paletteVM.DynamicsCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM() { Category = BLOCK_CATEGORY.DYNAMICS, Type = BLOCK_TYPE.LIMITER });
        }

        /// <summary>
        /// Clears and refills the filters list with sixteen entries that carry only a category and
        /// a type. The six crossover types (two, three and four way) are added mono first and then
        /// stereo.
        /// </summary>
        public static void addFitersBlocks(ProcessingPalette_HostProcessing_VM paletteVM)
        {
            paletteVM.FiltersCategory.Blocks.Clear();
            paletteVM.FiltersCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM() { Category = BLOCK_CATEGORY.FILTERS, Type = BLOCK_TYPE.FEEDBACK_SUP });
            paletteVM.FiltersCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM() { Category = BLOCK_CATEGORY.FILTERS, Type = BLOCK_TYPE.CUT });
            paletteVM.FiltersCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM() { Category = BLOCK_CATEGORY.FILTERS, Type = BLOCK_TYPE.SHELF });
            paletteVM.FiltersCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM() { Category = BLOCK_CATEGORY.FILTERS, Type = BLOCK_TYPE.SHELF_MULTICHANNEL });
            paletteVM.FiltersCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM() { Category = BLOCK_CATEGORY.FILTERS, Type = BLOCK_TYPE.PARAMETRIC_EQ });
            paletteVM.FiltersCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM() { Category = BLOCK_CATEGORY.FILTERS, Type = BLOCK_TYPE.PARAMETRIC_EQ_MULTICHANNEL });
            paletteVM.FiltersCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM() { Category = BLOCK_CATEGORY.FILTERS, Type = BLOCK_TYPE.GRAPHIC_EQ });
            paletteVM.FiltersCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM() { Category = BLOCK_CATEGORY.FILTERS, Type = BLOCK_TYPE.FIR_FILTER });
            paletteVM.FiltersCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM() { Category = BLOCK_CATEGORY.FILTERS, Type = BLOCK_TYPE.XOVER_2WAY_MONO });
            paletteVM.FiltersCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM() { Category = BLOCK_CATEGORY.FILTERS, Type = BLOCK_TYPE.XOVER_3WAY_MONO });
            paletteVM.FiltersCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM() { Category = BLOCK_CATEGORY.FILTERS, Type = BLOCK_TYPE.XOVER_4WAY_MONO });
            paletteVM.FiltersCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM() { Category = BLOCK_CATEGORY.FILTERS, Type = BLOCK_TYPE.XOVER_2WAY_STEREO });
            paletteVM.FiltersCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM() { Category = BLOCK_CATEGORY.FILTERS, Type = BLOCK_TYPE.XOVER_3WAY_STEREO });
            paletteVM.FiltersCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM() { Category = BLOCK_CATEGORY.FILTERS, Type = BLOCK_TYPE.XOVER_4WAY_STEREO });
            paletteVM.FiltersCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM() { Category = BLOCK_CATEGORY.FILTERS, Type = BLOCK_TYPE.ALL_PASS });
            paletteVM.FiltersCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM() { Category = BLOCK_CATEGORY.FILTERS, Type = BLOCK_TYPE.CDHORN_EQ });
        }

        /// <summary>
        /// Clears and refills the misc list with ten entries. The three delay types and voice
        /// detection get the config manager. This code leaves it unset on the level, meter, noise
        /// and sine entries.
        /// </summary>
        public static void addMiscBlocks(ProcessingPalette_HostProcessing_VM paletteVM, ConfigManager configManager)
        {
            paletteVM.MiscCategory.Blocks.Clear();
            paletteVM.MiscCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM() { Category = BLOCK_CATEGORY.MISC, Type = BLOCK_TYPE.LEVEL });
            paletteVM.MiscCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM() { Category = BLOCK_CATEGORY.MISC, Type = BLOCK_TYPE.DELAY_SIMPLE, ConfigManager = configManager});
            paletteVM.MiscCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM() { Category = BLOCK_CATEGORY.MISC, Type = BLOCK_TYPE.DELAY_DISTANCE, ConfigManager = configManager });
            paletteVM.MiscCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM() { Category = BLOCK_CATEGORY.MISC, Type = BLOCK_TYPE.DELAY_VIDEO, ConfigManager = configManager});
            paletteVM.MiscCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM() { Category = BLOCK_CATEGORY.MISC, Type = BLOCK_TYPE.METER });
            paletteVM.MiscCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM() { Category = BLOCK_CATEGORY.MISC, Type = BLOCK_TYPE.NOISE_SIMPLE });
            paletteVM.MiscCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM() { Category = BLOCK_CATEGORY.MISC, Type = BLOCK_TYPE.NOISE_RAMPED });
            paletteVM.MiscCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM() { Category = BLOCK_CATEGORY.MISC, Type = BLOCK_TYPE.NOISE_SWEPT });
            paletteVM.MiscCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM() { Category = BLOCK_CATEGORY.MISC, Type = BLOCK_TYPE.SINE });
            paletteVM.MiscCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM() { Category = BLOCK_CATEGORY.MISC, Type = BLOCK_TYPE.VOICE_DETECT, ConfigManager = configManager });
        }

        /// <summary>
        /// Clears and refills the mixers list: first the plain and matrix mixers, then their
        /// gain-sharing auto-mixer forms, in the same order.
        /// </summary>
        public static void addMixersBlocks(ProcessingPalette_HostProcessing_VM paletteVM)
        {
            paletteVM.MixersCategory.Blocks.Clear();
            paletteVM.MixersCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM() { Category = BLOCK_CATEGORY.MIXERS, Type = BLOCK_TYPE.MIXER });
            paletteVM.MixersCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM() { Category = BLOCK_CATEGORY.MIXERS, Type = BLOCK_TYPE.MATRIX_MIXER });
            paletteVM.MixersCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM() { Category = BLOCK_CATEGORY.MIXERS, Type = BLOCK_TYPE.GAINSHARE_AUTO_MIXER });
            paletteVM.MixersCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM() { Category = BLOCK_CATEGORY.MIXERS, Type = BLOCK_TYPE.GAINSHARE_AUTO_MATRIX_MIXER });
        }

        /// <summary>
        /// Clears and refills the paging and room-combine list with six entries. The distribution
        /// bus and the paging station get the config manager. The room-combine processor gets the
        /// workspace instead. The two paging zones and the zone processor get neither.
        /// </summary>
        public static void addPageRoomCombineBlocks(ProcessingPalette_HostProcessing_VM paletteVM, ConfigManager configManager, ProcessingWorkspace_VM processingWorkspaceVM)
        {
            paletteVM.PageRoomCombineCategory.Blocks.Clear();
            paletteVM.PageRoomCombineCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM() { Category = BLOCK_CATEGORY.PAGING_ROOM_COMBINE, Type = BLOCK_TYPE.DIST_PROG_BUS, ConfigManager = configManager });
            paletteVM.PageRoomCombineCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM() { Category = BLOCK_CATEGORY.PAGING_ROOM_COMBINE, Type = BLOCK_TYPE.PAGING_STATION, ConfigManager = configManager });
            paletteVM.PageRoomCombineCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM() { Category = BLOCK_CATEGORY.PAGING_ROOM_COMBINE, Type = BLOCK_TYPE.PAGING_ZONE });
            paletteVM.PageRoomCombineCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM() { Category = BLOCK_CATEGORY.PAGING_ROOM_COMBINE, Type = BLOCK_TYPE.PAGING_ZONE_EMERG });
            paletteVM.PageRoomCombineCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM() { Category = BLOCK_CATEGORY.PAGING_ROOM_COMBINE, Type = BLOCK_TYPE.ZONE_PROCESSOR  });
            // This is the only entry in this list given the workspace view model. It receives the
            // same workspace object that the caller passed to the factory.
            paletteVM.PageRoomCombineCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM() { Category = BLOCK_CATEGORY.PAGING_ROOM_COMBINE, Type = BLOCK_TYPE.ROOM_COMBINE_PROCESSOR, ProcessingWorkspaceVM = processingWorkspaceVM });
        }

        /// <summary>
        /// Clears and refills the conferencing list with five entries. Only the AEC entry takes the
        /// config manager, and only the conferencing room-combine processor takes the workspace.
        /// </summary>
        public static void addConferencingBlocks(ProcessingPalette_HostProcessing_VM paletteVM, ConfigManager configManager, ProcessingWorkspace_VM processingWorkspaceVM)
        {
            paletteVM.ConferencingCategory.Blocks.Clear();
            paletteVM.ConferencingCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM() { Category = BLOCK_CATEGORY.CONFERENCING, Type = BLOCK_TYPE.EXP7x_AEC, ConfigManager = configManager });
            paletteVM.ConferencingCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM() { Category = BLOCK_CATEGORY.CONFERENCING, Type = BLOCK_TYPE.CONF_SWITCHBOARD });
            // This is a separate block type from the room-combine processor in the paging list,
            // but it is wired the same way, through the workspace view model.
            paletteVM.ConferencingCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM() { Category = BLOCK_CATEGORY.CONFERENCING, Type = BLOCK_TYPE.ROOM_COMBINE_PROCESSOR_CONF, ProcessingWorkspaceVM = processingWorkspaceVM });
            // The list an entry is placed in and its Category value are set independently. These
            // two tracking entries sit in the conferencing list but carry BLOCK_CATEGORY.DYNAMICS,
            // so code that reads their Category sees dynamics.
            paletteVM.ConferencingCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM() { Category = BLOCK_CATEGORY.DYNAMICS, Type = BLOCK_TYPE.COMPRESSOR_TRACKING });
            paletteVM.ConferencingCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM() { Category = BLOCK_CATEGORY.DYNAMICS, Type = BLOCK_TYPE.ANC_TRACKING });

        }

        /// <summary>
        /// Clears and refills the selectors list with three entries: the plain selector, the
        /// priority selector and the router. None of them is given the config manager or the
        /// workspace.
        /// </summary>
        public static void addSelectorsBlocks(ProcessingPalette_HostProcessing_VM paletteVM)
        {
            paletteVM.SelectorsCategory.Blocks.Clear();
            paletteVM.SelectorsCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM() { Category = BLOCK_CATEGORY.SELECTORS, Type = BLOCK_TYPE.SELECTOR });
            paletteVM.SelectorsCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM() { Category = BLOCK_CATEGORY.SELECTORS, Type = BLOCK_TYPE.PRIORITY_SELECTOR });
            paletteVM.SelectorsCategory.Blocks.Add(new ProcessingPalette_HostProcessing_Block_VM() { Category = BLOCK_CATEGORY.SELECTORS, Type = BLOCK_TYPE.ROUTER });
        }
        #endregion
    }
}
