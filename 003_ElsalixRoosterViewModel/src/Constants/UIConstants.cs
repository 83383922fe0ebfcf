using Elsalix.Rooster.ViewModel.Enums;

namespace Elsalix.Rooster.ViewModel.Constants
{
	public static class UIConstants
	{
		public const int MAX_CANVAS_X = 32000;
		/// <summary>
		/// Leaves room for a block 160 wide, since 32000 - 160 = 31840, so a block placed at this X
		/// still ends inside the canvas.
		/// </summary>
		public const int MAX_CANVAS_X_POS = 31840;		// MAX_CANVAS_X - WIDTH of block.
		public const int MAX_CANVAS_Y = 32000;
		/// <summary>
		/// Leaves room for a block 80 high, since 32000 - 80 = 31920.
		/// </summary>
		public const int MAX_CANVAS_Y_POS = 31920;		// MAX_CANVAS_Y - HEIGTH of block.  Also see LogicCanvasHelper.MAX_CANVAS_DIAMETER.
		public const int MAX_PATH_LENGTH = 250;
		public const int MAX_NOTES_LENGTH = 32000;
		public const int MAX_PROCLABEL_LENGTH = 3000;

		public const int MAX_DRCONTROLS_LIST = 20;
		public const int MAX_METERWINDOWMETERS = 8;

		public const int MAX_PAGINGSOURCES = 32;
		public const int MAX_HAL4_PAGINGSOURCES = 4;

		public const int MAX_ROOMPROCESSORBLOCKS = 100;				// Keep this one
		public const int MAX_MAX_ROOMPROCESSORBLOCKS = 150;			// Use this one

		// Default # of Baserooms to restore a project to.  If changed, be sure to change the descriptive comment in the CommonResDict.xaml for "none".
		public const int DEFAULT_RC_BASEROOMS_COUNT = 3;
		public const int MAX_RC_BASEROOMS_COUNT = 12;
		public const int MAX_CONF_RC_BASEROOMS_COUNT = 7;

		public const int MAX_HAL1x_DELAYCHANNELS = 320;
		public const int MAX_HAL1_DELAYCHANNELS = 320;
		public const int MAX_HAL2_DELAYCHANNELS = 160;
		public const int MAX_HAL3_DELAYCHANNELS = 80;
		public const int MAX_HAL3s_DELAYCHANNELS = 80;
		public const int MAX_HAL4_DELAYCHANNELS = 8;

		public const int MAX_EXPFIREWIRE_UNITS = 4;
		public const int MAX_EXPETHERNET_UNITS = 32;

		public const int MAX_BUSCHANNELS_EXP = 32;
		public const int MAX_BUSCHANNELS_EXPX = 512;

		/// <summary>
		/// Different constants to convert a (red, green, blue) triplet to the color data format used
		/// on the LGC hw DSP.  Those bits that need to be zero in the mask value are shown on the
		/// right of the triplet.  For example, a DSP RGB value of:
		/// 
		///    11001 010101 00111 />  R  G    B
		///
		///  would be masked with:
		///  
		///    RGB_RED_MASK = 11111 000 or 248 decimal
		///  RGB_GREEN_MASK = 111111 00 or 252 decimal
		///   RGB_BLUE_MASK = 11111 000 or 248 decimal
		/// 
		/// These constants are used by the RenderColor helper class.
		/// </summary>
		public const byte RGB_RED_MASK = 0xF8;
		/// <summary>
		/// Green keeps its top six bits (11111100) while red and blue keep five, which matches the
		/// 5-6-5 split in the comment above.
		/// </summary>
		public const byte RGB_GREEN_MASK = 0xFC;
		public const byte RGB_BLUE_MASK = 0xF8;


		/// <summary>
		/// HAL4 gets 4 paging sources and every other model, including ones not listed, gets 32.
		/// </summary>
		static public int GetMaxPagingResources()
		{
			switch (VMLocator.ConfigurationStatic.HardwareWorkspaceVM.HostDeviceVM.Model)
			{
				case DEVICE_MODEL.HAL4:
					return MAX_HAL4_PAGINGSOURCES;

				default:
					return MAX_PAGINGSOURCES;
			}
		}


		/// <summary>
		/// Returns the maximum number of delay channels for the current device.
		/// </summary>
		/// <returns>Max # of delay channels.</returns>
 		static public int GetMaxDelayChannelCount( )
 		{
 			// Models without their own case fall through to default and get the largest limit of
 			// 320.
 			switch (VMLocator.ConfigurationStatic.HardwareWorkspaceVM.HostDeviceVM.Model)
 			{
 				case DEVICE_MODEL.HAL1x:
				case DEVICE_MODEL.HAL1:
				default:
					return MAX_HAL1x_DELAYCHANNELS;

				case DEVICE_MODEL.HAL2:
					return MAX_HAL2_DELAYCHANNELS;

				case DEVICE_MODEL.HAL3:
					return MAX_HAL3_DELAYCHANNELS;

				case DEVICE_MODEL.HAL3s:
					return MAX_HAL3s_DELAYCHANNELS;

				case DEVICE_MODEL.HAL4:
					return MAX_HAL4_DELAYCHANNELS;
 			}
 		}
	}
}
