using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.IO;
using Elsalix.Rooster.ViewModel.Enums;
using Elsalix.Rooster.Model;
using Image = Elsalix.Rooster.Model.Image;

namespace Elsalix.Rooster.ViewModel.Utility
{
    /// <summary>
    /// Static helper for the web page editor. Every size here is in pixels and is built from the
    /// grid unit below, so changing the grid unit rescales nearly every control default at once.
    /// </summary>
    public class WebControlsUtil
    {
        /// <summary>
        /// The scale factor stays between Min and Max. With coarse steps of 0.2, the range from 0.2
        /// to 2.0 gives ten stops; fine steps of 0.02 give ninety intervals across the same range.
        /// </summary>
        public const double Default_ScaleFactor = 1.0;
        public const double Min_ScaleFactor = 0.2;
        public const double Max_ScaleFactor = 2.0;
        public const double ScaleFactorCoarseStepSize = 0.2;
        public const double ScaleFactorFineStepSize = 0.02;

        /// <summary>
        /// Default blank margin, in pixels, around the workspace on each side.
        /// </summary>
        public const int Default_WorkspaceBorderX = 20;
        public const int Default_WorkspaceBorderY = 20;

        //
        // Based on the layout of legacy (pre-Rooster 2.0) web pages, the grid unit size is set to 8 pixels.
        // While this is debatable, it was found that this works much better for compatibility with legacy Web pages.
        // To compensate for this, the controls are larger at 8x the ScaleFactorCoarseStepSize.
        //
        private static int WEBCONTROLS_WORKSPACE_GRIDUNIT_HORZ = 8;
        private static int WEBCONTROLS_WORKSPACE_GRIDUNIT_VERT = 8;

        //
        // Legacy Pages are loaded in that are up to 625 coarse grid units (5000 pixels or 50 0.1 inch grid units wide).
        // This is possible to be able to have slightly larger images in some cases (the grid size to pixel ratio was not the same on
        // these legacy pages).  Also, there are DSPs out there that have more channels than the DSPs we currently have available to test
        // with (Dugan mixers in particular).
        //
        // So, make sure that the maximum sizes are actually settings for now, not the real max for Rooster 2.0.
        //
        private static int WEB_PAGE_WORKSPACE_LEVELCONTROL_UNITS_HORZ = WEBCONTROLS_WORKSPACE_GRIDUNIT_HORZ * 8;
        private static int WEB_PAGE_WORKSPACE_LEVELCONTROL_UNITS_VERT = WEBCONTROLS_WORKSPACE_GRIDUNIT_VERT * 20;

        private static int WEB_PAGE_WORKSPACE_TOGGLECONTROL_UNITS_HORZ = WEBCONTROLS_WORKSPACE_GRIDUNIT_HORZ * 14;
        private static int WEB_PAGE_WORKSPACE_TOGGLECONTROL_UNITS_VERT = WEBCONTROLS_WORKSPACE_GRIDUNIT_VERT * 4;

        private static int WEB_PAGE_WORKSPACE_SELECTORCONTROL_UNITS_HORZ = WEBCONTROLS_WORKSPACE_GRIDUNIT_HORZ * 16;
        private static int WEB_PAGE_WORKSPACE_SELECTORCONTROL_UNITS_VERT = WEBCONTROLS_WORKSPACE_GRIDUNIT_VERT * 6;  //Allow for about 8 buttons vertically (yes, I saw that in some old pages)

        private static int WEB_PAGE_WORKSPACE_COMMANDCONTROL_UNITS_HORZ = WEBCONTROLS_WORKSPACE_GRIDUNIT_HORZ * 14;
        private static int WEB_PAGE_WORKSPACE_COMMANDCONTROL_UNITS_VERT = WEBCONTROLS_WORKSPACE_GRIDUNIT_VERT * 4;

        private static int WEB_PAGE_WORKSPACE_IMAGE_UNITS_HORZ = WEBCONTROLS_WORKSPACE_GRIDUNIT_HORZ * 20;
        private static int WEB_PAGE_WORKSPACE_IMAGE_UNITS_VERT = WEBCONTROLS_WORKSPACE_GRIDUNIT_VERT * 20;

        private static int WEB_PAGE_WORKSPACE_PAGELINK_UNITS_HORZ = WEBCONTROLS_WORKSPACE_GRIDUNIT_HORZ * 18;
        private static int WEB_PAGE_WORKSPACE_PAGELINK_UNITS_VERT = WEBCONTROLS_WORKSPACE_GRIDUNIT_VERT * 4;

        private static int WEB_PAGE_WORKSPACE_WORKSPACELABELELEMENT_UNITS_HORZ = WEBCONTROLS_WORKSPACE_GRIDUNIT_HORZ * 40;
        private static int WEB_PAGE_WORKSPACE_WORKSPACELABELELEMENT_UNITS_VERT = WEBCONTROLS_WORKSPACE_GRIDUNIT_VERT * 8;

        private static int WEB_PAGE_WORKSPACE_HORIZONTAL_SEPARATORELEMENT_UNITS_HORZ = WEBCONTROLS_WORKSPACE_GRIDUNIT_HORZ * 30;   // Seems wide!
        private static int WEB_PAGE_WORKSPACE_HORIZONTAL_SEPARATORELEMENT_UNITS_VERT = WEBCONTROLS_WORKSPACE_GRIDUNIT_VERT * 2;

        private static int WEB_PAGE_WORKSPACE_VERTICAL_SEPARATORELEMENT_UNITS_HORZ = WEBCONTROLS_WORKSPACE_GRIDUNIT_HORZ * 2;
        private static int WEB_PAGE_WORKSPACE_VERTICAL_SEPARATORELEMENT_UNITS_VERT = WEBCONTROLS_WORKSPACE_GRIDUNIT_VERT * 30;    // Seems tall!

        private static int WEB_PAGE_WORKSPACE_LOGINCONTROL_UNITS_HORZ = WEBCONTROLS_WORKSPACE_GRIDUNIT_HORZ * 14;
        private static int WEB_PAGE_WORKSPACE_LOGINCONTROL_UNITS_VERT = WEBCONTROLS_WORKSPACE_GRIDUNIT_VERT * 4;

        private static int WEB_PAGE_WORKSPACE_LOGOUTCONTROL_UNITS_HORZ = WEBCONTROLS_WORKSPACE_GRIDUNIT_HORZ * 14;
        private static int WEB_PAGE_WORKSPACE_LOGOUTCONTROL_UNITS_VERT = WEBCONTROLS_WORKSPACE_GRIDUNIT_VERT * 4;

        private static int WEB_PAGE_WORKSPACE_ACCESSCODECONTROL_UNITS_HORZ = WEBCONTROLS_WORKSPACE_GRIDUNIT_HORZ * 25;
        private static int WEB_PAGE_WORKSPACE_ACCESSCODECONTROL_UNITS_VERT = WEBCONTROLS_WORKSPACE_GRIDUNIT_VERT * 4;

        /// <summary>
        /// 625 units x 8 px = 5000 px in each direction. This matches the canvas limit below, so a
        /// single control, separator or image may span the whole canvas.
        /// </summary>
        private static int MAX_WEB_CONTROL_WIDTH = WEBCONTROLS_WORKSPACE_GRIDUNIT_HORZ * 625;   //Based on the maximum size of a page at 0.8 ScaleFactor (or 160 of the 8x grid units)
        private static int MAX_WEB_CONTROL_HEIGHT = WEBCONTROLS_WORKSPACE_GRIDUNIT_VERT * 625;
        private static int MAX_WEB_SEPARATOR_WIDTH = WEBCONTROLS_WORKSPACE_GRIDUNIT_HORZ * 625;
        private static int MAX_WEB_SEPARATOR_HEIGHT = WEBCONTROLS_WORKSPACE_GRIDUNIT_VERT * 625;
        private static int MAX_WEB_IMAGE_WIDTH = WEBCONTROLS_WORKSPACE_GRIDUNIT_HORZ * 625;
        private static int MAX_WEB_IMAGE_HEIGHT = WEBCONTROLS_WORKSPACE_GRIDUNIT_VERT * 625;

        /// <summary>
        /// Canvas limits are public and mutable static fields. Any assignment elsewhere changes the
        /// limit for the whole process.
        /// </summary>
        public static int MAX_WEB_CONTROLS_CANVAS_X = ( WEBCONTROLS_WORKSPACE_GRIDUNIT_HORZ * 625 );
        public static int MAX_WEB_CONTROLS_CANVAS_Y = ( WEBCONTROLS_WORKSPACE_GRIDUNIT_VERT * 625 );

        /// <summary>
        /// Exposed as double so callers can do arithmetic without casting. The value is still a
        /// whole number of pixels.
        /// </summary>
        public static double GridUnits_Horz
        {
            get { return WEBCONTROLS_WORKSPACE_GRIDUNIT_HORZ; }
        }
        public static double GridUnits_Vert
        {
            get { return WEBCONTROLS_WORKSPACE_GRIDUNIT_VERT; }
        }

        public static double LevelControlUnits_Horz
        {
            get { return WEB_PAGE_WORKSPACE_LEVELCONTROL_UNITS_HORZ; }
        }
        public static double LevelControlUnits_Vert
        {
            get { return WEB_PAGE_WORKSPACE_LEVELCONTROL_UNITS_VERT; }
        }
        public static double ToggleControlUnits_Horz
        {
            get { return WEB_PAGE_WORKSPACE_TOGGLECONTROL_UNITS_HORZ; }
        }
        public static double ToggleControlUnits_Vert
        {
            get { return WEB_PAGE_WORKSPACE_TOGGLECONTROL_UNITS_VERT; }
        }
        public static double SelectorControlUnits_Horz
        {
            get { return WEB_PAGE_WORKSPACE_SELECTORCONTROL_UNITS_HORZ; }
        }
        public static double SelectorControlUnits_Vert
        {
            get { return WEB_PAGE_WORKSPACE_SELECTORCONTROL_UNITS_VERT; }
        }
        public static double CommandControlUnits_Horz
        {
            get { return WEB_PAGE_WORKSPACE_COMMANDCONTROL_UNITS_HORZ; }
        }
        public static double CommandControlUnits_Vert
        {
            get { return WEB_PAGE_WORKSPACE_COMMANDCONTROL_UNITS_VERT; }
        }
        public static double ImageUnits_Horz
        {
            get { return WEB_PAGE_WORKSPACE_IMAGE_UNITS_HORZ; }
        }
        public static double ImageUnits_Vert
        {
            get { return WEB_PAGE_WORKSPACE_IMAGE_UNITS_VERT; }
        }
        public static double PageLinkUnits_Horz
        {
            get { return WEB_PAGE_WORKSPACE_PAGELINK_UNITS_HORZ; }
        }
        public static double PageLinkUnits_Vert
        {
            get { return WEB_PAGE_WORKSPACE_PAGELINK_UNITS_VERT; }
        }
        public static double WorkspaceLabelElementUnits_Horz
        {
            get { return WEB_PAGE_WORKSPACE_WORKSPACELABELELEMENT_UNITS_HORZ; }
        }
        public static double WorkspaceLabelElementUnits_Vert
        {
            get { return WEB_PAGE_WORKSPACE_WORKSPACELABELELEMENT_UNITS_VERT; }
        }
        public static double HorizontalSeparatorElementUnits_Horz
        {
            get { return WEB_PAGE_WORKSPACE_HORIZONTAL_SEPARATORELEMENT_UNITS_HORZ; }
        }
        public static double HorizontalSeparatorElementUnits_Vert
        {
            get { return WEB_PAGE_WORKSPACE_HORIZONTAL_SEPARATORELEMENT_UNITS_VERT; }
        }
        public static double VerticalSeparatorElementUnits_Horz
        {
            get { return WEB_PAGE_WORKSPACE_VERTICAL_SEPARATORELEMENT_UNITS_HORZ; }
        }
        public static double VerticalSeparatorElementUnits_Vert
        {
            get { return WEB_PAGE_WORKSPACE_VERTICAL_SEPARATORELEMENT_UNITS_VERT; }
        }
        public static double LogoutButtonElementUnits_Horz
        {
            get { return WEB_PAGE_WORKSPACE_LOGOUTCONTROL_UNITS_HORZ; }
        }
        public static double LogoutButtonElementUnits_Vert
        {
            get { return WEB_PAGE_WORKSPACE_LOGOUTCONTROL_UNITS_VERT; }
        }

        /// <summary>
        /// The maximum sizes are all 5000 px. Callers that clamp width and height can rely on every
        /// Max value being the same.
        /// </summary>
        public static double MaxControlUnits_Horz
        {
            get { return MAX_WEB_CONTROL_WIDTH; }
        }
        public static double MaxControlUnits_Vert
        {
            get { return MAX_WEB_CONTROL_HEIGHT; }
        }
        public static double MaxSeparatorUnits_Horz
        {
            get { return MAX_WEB_SEPARATOR_WIDTH; }
        }
        public static double MaxSeparatorUnits_Vert
        {
            get { return MAX_WEB_SEPARATOR_HEIGHT; }
        }
        public static double MaxImageUnits_Horz
        {
            get { return MAX_WEB_IMAGE_WIDTH; }
        }
        public static double MaxImageUnits_Vert
        {
            get { return MAX_WEB_IMAGE_HEIGHT; }
        }
        //
        // Consider the Default Normal Width to be the width of a command button
        //
        public static double NormalCommandControlWidth
        {
            get { return ( WEBCONTROLS_WORKSPACE_GRIDUNIT_HORZ * 14 ); }
        }
        public static double NormalCommandControlHeight
        {
            get { return ( WEBCONTROLS_WORKSPACE_GRIDUNIT_VERT * 4 ); }
        }
        //
        // The Large Size is 20x6 Grid Units, wider and taller than the Normal Size
        //
        public static double LargeCommandControlWidth
        {
            get { return ( WEBCONTROLS_WORKSPACE_GRIDUNIT_HORZ * 20 ); }
        }
        public static double LargeCommandControlHeight
        {
            get { return ( WEBCONTROLS_WORKSPACE_GRIDUNIT_VERT * 6 ); }
        }
        //
        // All Level Control Dimensions are broken up into elements that Rooster 1.0 used.  We still need control
        // these dimensions, at least roughly, in order to keep controls in the default dimensions that we're
        // used to, while still be able to support expansion and contraction of the controls that is needed.
        //
        // The Normal Level Control is derived from Rooster 1.0, as is the large one, with one major exception:
        // The vertical size of the Level Control for Rooster 1.0 was based on the PDF page, at 96 DPI, so these sizes
        // for larger controls are obvious in vertical endpoints.  However, the 1.0 horizontal endpoints were not,
        // so, for simplicities sake, they were made to match the vertical endpoints.  They are stil proportional (96/72),
        // but they don't end up at a nice round endpoint at either level.
        //
        // HORIZONTAL LEVEL CONTROL (Normal or Large is 8x5 or 12x6 Grid Units respectively)
        public static double NormalLevelControl_Horizontal_UpButton_Width
        {
            get { return ( 43 ); }   //Compensates for 8 unit grid usage
        }
        public static double NormalLevelControl_Horizontal_DownButton_Width
        {
            get { return ( 46 ); }   //Widened to accomodate slider backdrop
        }
        public static double NormalLevelControl_Horizontal_Value_Width
        {
            get { return ( 47 ); }   //Adjusted width for slider backdrop
        }
        public static double NormalLevelControl_Horizontal_Slider_Width
        {
            get { return ( 85 ); }   //Slider backdrop is wider (accomodate accurate mouse clicks)
        }
        public static double NormalLevelControl_Horizontal_Height
        {
            get { return ( WEBCONTROLS_WORKSPACE_GRIDUNIT_VERT * 5 ); }   //Compensates for 8 unit grid usage
        }
        public static double LargeLevelControl_Horizontal_UpButton_Width
        {
            get { return ( 59 ); }   //Linear interpolation for between 1.0 and 2.0
        }
        public static double LargeLevelControl_Horizontal_DownButton_Width
        {
            get { return ( 62 ); }   //Widened to accomodate slider backdrop
        }
        public static double LargeLevelControl_Horizontal_Value_Width
        {
            get { return ( 70 ); }   //Adjusted width for slider backdrop
        }
        public static double LargeLevelControl_Horizontal_Slider_Width
        {
            get { return ( 110 ); }   //Slider backdrop is wider (accomodate accurate mouse clicks)
        }
        public static double LargeLevelControl_Horizontal_Height
        {
            get { return ( WEBCONTROLS_WORKSPACE_GRIDUNIT_VERT * 6 ); }   //Compensates for 8 unit grid usage
        }
        //
        // VERTICAL LEVEL CONTROL (Normal or Large is 8x20 or 10x24 Grid Units respectively)

        //Some people want fine tuning, so we have to be on Grid Unit, vs. 10
        public static double NormalLevelControl_Vertical_Width
        {
            get { return ( WEBCONTROLS_WORKSPACE_GRIDUNIT_HORZ * 8 ); }   //Compensates for 8 unit grid usage
        }
        public static double NormalLevelControl_Vertical_UpButton_Height
        {
            get { return ( 21 ); }   //Compensates for 20 unit grid usage
        }
        public static double NormalLevelControl_Vertical_DownButton_Height
        {
            get { return ( 24 ); }   //Compensates for 20 unit grid usage (also similar to horizontal control Down button)
        }
        public static double NormalLevelControl_Vertical_Value_Height
        {
            get { return ( 20 ); }   //There is a extra 0.01 (or 0.72 point) on the bottom of every element in the
        }                               //the Rooster 1.0 (which is why the down button and the value add up to 45 here)
        public static double NormalLevelControl_Vertical_Slider_Height
        {
            get { return ( 75 ); }   //The exception for this is the Level Control's slider backdrop, which is the same
        }                               //size as the vertical value, and additional 0.01 on the bottom.
         
        public static double LargeLevelControl_Vertical_Width
        {
            get { return ( WEBCONTROLS_WORKSPACE_GRIDUNIT_HORZ * 10 ); }   //Compensates for 8 unit grid usage
        }
        public static double LargeLevelControl_Vertical_UpButton_Height
        {
            get { return ( 27 ); }   //Linear Interpolation between Rooster 1.0 at 1.0 and 2.0
        }
        public static double LargeLevelControl_Vertical_DownButton_Height
        {
            get { return ( 30 ); }   //Linear Interpolation between Rooster 1.0 at 1.0 and 2.0
        }
        public static double LargeLevelControl_Vertical_Value_Height
        {
            get { return ( 25 ); }    //There is a extra 0.01 (or 0.72 point) on the bottom of every element in the
        }                                //the Rooster 1.0 (which is why the down button and the value add up to 45 here)
        public static double LargeLevelControl_Vertical_Slider_Height
        {
            get { return ( 124 ); }   //The exception for this is the Level Control's slider backdrop, which is the same
        }                                //size as the vertical value, and additional 0.01 on the bottom.
        //
        // Depending upon whether the control is normal or large, The Label for the Control (which
        // was positioned to be 0.045 above the control, fixed in the Model Level Control) needs to be
        // expanded to at least be as wide as the control.
        public static double NormalLevelControlLabelWidth
        {
            get { return ( WEBCONTROLS_WORKSPACE_GRIDUNIT_HORZ * 14 ); }
        }
        public static double NormalLevelControlLabelHeight
        {
            get { return ( WEBCONTROLS_WORKSPACE_GRIDUNIT_VERT * 3 ); }   //Compensates for 8 unit grid usage
        }
        public static double LargeLevelControlLabelWidth
        {
            get { return ( WEBCONTROLS_WORKSPACE_GRIDUNIT_HORZ * 20 ); }
        }
        public static double LargeLevelControlLabelHeight
        {
            get { return ( WEBCONTROLS_WORKSPACE_GRIDUNIT_VERT * 4 ); }
        }

        //
        // The Normal Toggle Control Button width is 14x4 Grid Units.
        //
        public static double NormalToggleControl_Button_Width // Normal
        {
            get { return ( WEBCONTROLS_WORKSPACE_GRIDUNIT_HORZ * 14 ); }
        }
        public static double NormalToggleControl_Button_Height // Normal
        {
            get { return ( WEBCONTROLS_WORKSPACE_GRIDUNIT_VERT * 4 ); }
        }
        //
        // The Large Toggle Control Button is 18x6 Grid Units and expands the Normal size slightly, as
        // the Rooster 1.0 pixel bitmaps ( 108x38 ) have a slight margin, allowing for the button to expand some.
        //
        public static double LargeToggleControl_Button_Width // Large
        {
            get { return ( WEBCONTROLS_WORKSPACE_GRIDUNIT_HORZ * 18 ); }
        }
        public static double LargeToggleControl_Button_Height // Large
        {
            get { return ( WEBCONTROLS_WORKSPACE_GRIDUNIT_VERT * 6 ); }
        }
        //
        // The Normal Size Switch is 8x4 Grid Units and the switch bitmaps are 36x14 pixels for most page.
        //
        public static double NormalToggleControl_Switch_Width // Normal
        {
            get { return ( WEBCONTROLS_WORKSPACE_GRIDUNIT_HORZ * 8 ); }  //Keeping with the 8x4 size we had in 1.0
        }
        public static double NormalToggleControl_Switch_Height // Normal
        {
            get { return ( WEBCONTROLS_WORKSPACE_GRIDUNIT_VERT * 4 ); }
        }
        //
        // The Large Size Switch is 12x6 Grid Units.
        //
        public static double LargeToggleControl_Switch_Width
        {
            get { return ( WEBCONTROLS_WORKSPACE_GRIDUNIT_HORZ * 12 ); }
        }
        public static double LargeToggleControl_Switch_Height
        {
            get { return ( WEBCONTROLS_WORKSPACE_GRIDUNIT_VERT * 6 ); }
        }
        //
        // The Normal Status Indicator is 14x4 Grid Units, just like the normal toggle button.
        //
        public static double NormalToggleControl_Status_Width // Normal
        {
            get { return ( WEBCONTROLS_WORKSPACE_GRIDUNIT_HORZ * 14 ); }
        }
        public static double NormalToggleControl_Status_Height // Normal
        {
            get { return ( WEBCONTROLS_WORKSPACE_GRIDUNIT_VERT * 4 ); }
        }
        //
        // The Large Status Indicator is 20x6 Grid Units.
        //
        public static double LargeToggleControl_Status_Width
        {
            get { return ( WEBCONTROLS_WORKSPACE_GRIDUNIT_HORZ * 20 ); }
        }
        public static double LargeToggleControl_Status_Height
        {
            get { return ( WEBCONTROLS_WORKSPACE_GRIDUNIT_VERT * 6 ); }
        }
        //
        // Depending upon whether the control is normal or large, The Label for the Control (which
        // was positioned to be 0.045 above the control, fixed in the Model Level Control) needs to be
        // expanded to at least be as wide as the control.
        //
        // This is the same for the Toggle Controls
        //    
        public static double NormalToggleControlLabelWidth
        {
            get { return ( WEBCONTROLS_WORKSPACE_GRIDUNIT_HORZ * 14 ); }  //Alignment with an even boundary is slightly better
        }
        public static double NormalToggleControlLabelHeight
        {
            get { return ( WEBCONTROLS_WORKSPACE_GRIDUNIT_VERT * 3 ); }
        }
        public static double LargeToggleControlLabelWidth
        {
            get { return ( WEBCONTROLS_WORKSPACE_GRIDUNIT_HORZ * 20 ); }  //Alignment with an even boundary is slightly better
        }
        public static double LargeToggleControlLabelHeight
        {
            get { return ( WEBCONTROLS_WORKSPACE_GRIDUNIT_VERT * 4 ); }
        }
        //
        // The Normal Selector Control is 16 Grid Units wide
        //
        public static double NormalSelectorControlWidth
        {
            get { return ( WEBCONTROLS_WORKSPACE_GRIDUNIT_HORZ * 16 ); }
        }
        //
        // The Large Size Selector Control is 22 Grid Units wide
        //
        public static double LargeSelectorControlWidth
        {
            get { return ( WEBCONTROLS_WORKSPACE_GRIDUNIT_VERT * 22 ); }
        }
        //
        // Each Increment for the vertical size of the Selector Control Button is 24 pixels
        // for the Normal Size and 40 pixels for the Large Size.
        //
        // Horizontally, the Normal Size is the is the same size as the Selector Control Width,
        //               the Large Size is the same minus 4 grid units (for now, a 32 pixel reduction)
        //         Rooster 1.0 had a special case to be able to color the background of a large size
        //         button, but since we don't know how the resize of the control will be handled
        //         yet, so we'll just go with 4 grid units (which also buys as some clearance, I think).
        // Horizontally, the Normal Size is the is the same size as the Selector Control Width (no change)
        //               the Large Size is the same (with the exception that Rooster 1.0 was 4 pixels less)
        //         because the font size was smaller between 1.0 and 2.0.  Font size is reduced by 1 ponit
        //         or 4 pixels in height.
        //
        public static double NormalSelectorControlItemHeight
        {
            get { return 24; }  //Compensates for 8 unit grid usage (should be close to what Rooster 1.0 had)
        }

        public static double LargeSelectorControlItemHeight
        {
            get { return 40; }  //Compensates for 8 unit grid usage (very large, so change is fairly obvious)
        }

        public static double NormalSelectorControlLabelWidth
        {
            get { return ( WEBCONTROLS_WORKSPACE_GRIDUNIT_HORZ * 14 ); }
        }

        public static double NormalSelectorControlLabelHeight
        {
            get { return ( WEBCONTROLS_WORKSPACE_GRIDUNIT_VERT * 3 ); } //Compensates for 8 unit grid usage
        }

        public static double LargeSelectorControlLabelWidth
        {
            get { return ( WEBCONTROLS_WORKSPACE_GRIDUNIT_HORZ * 20 ); }
        }

        public static double LargeSelectorControlLabelHeight
        {
            get { return ( WEBCONTROLS_WORKSPACE_GRIDUNIT_VERT * 4 ); }
        }

        //
        // The Normal Page Link Control is 18x4 Grid Units.
        //
        public static double NormalPageLinkControlWidth // Normal 18 Grid Units
        {
            get { return ( WEBCONTROLS_WORKSPACE_GRIDUNIT_HORZ * 18 ); }
        }
        public static double NormalPageLinkControlHeight // Normal
        {
            get { return ( WEBCONTROLS_WORKSPACE_GRIDUNIT_VERT * 4 ); }
        }

        //
        // The Large Page Link control is 26x6 Grid Units (bitmap size expands just a little)
        //
        public static double LargePageLinkControlWidth
        {
            get { return ( WEBCONTROLS_WORKSPACE_GRIDUNIT_HORZ * 26 ); }
        }
        public static double LargePageLinkControlHeight
        {
            get { return ( WEBCONTROLS_WORKSPACE_GRIDUNIT_VERT * 6 ); }
        }

        //
        // These controls don't approximate legacy controls very well, as they are new
        // to Rooster 2.0.
        //
        public static double DefaultControlLabelVerticalMargin
        {
            get { return 0.000; }
        }

        public static double NormalLoginControlWidth
        {
            get { return ( WEBCONTROLS_WORKSPACE_GRIDUNIT_HORZ * 14 ); }
        }
        public static double NormalLoginControlHeight
        {
            get { return ( WEBCONTROLS_WORKSPACE_GRIDUNIT_VERT * 4 ); }
        }
        public static double LargeLoginControlWidth
        {
            get { return ( WEBCONTROLS_WORKSPACE_GRIDUNIT_HORZ * 20 ); }
        }
        public static double LargeLoginControlHeight
        {
            get { return ( WEBCONTROLS_WORKSPACE_GRIDUNIT_VERT * 6 ); }
        }
        public static double NormalLogoutControlWidth
        {
            get { return ( WEBCONTROLS_WORKSPACE_GRIDUNIT_HORZ * 14 ); }
        }
        public static double NormalLogoutControlHeight
        {
            get { return ( WEBCONTROLS_WORKSPACE_GRIDUNIT_VERT * 4 ); }
        }
        public static double LargeLogoutControlWidth
        {
            get { return ( WEBCONTROLS_WORKSPACE_GRIDUNIT_HORZ * 20 ); }
        }
        public static double LargeLogoutControlHeight
        {
            get { return ( WEBCONTROLS_WORKSPACE_GRIDUNIT_VERT * 6 ); }
        }
        public static double NormalAccessCodeControlWidth
        {
            get { return ( WEBCONTROLS_WORKSPACE_GRIDUNIT_HORZ * 30 ); }  //Make sure that there is room to adequately enter 5-8 characters
        }
        public static double NormalAccessCodeControlHeight
        {
            get { return ( WEBCONTROLS_WORKSPACE_GRIDUNIT_VERT * 4 ); }
        }
        public static double LargeAccessCodeControlWidth
        {
            get { return ( WEBCONTROLS_WORKSPACE_GRIDUNIT_HORZ * 45 ); }  //Make sure that there is room to adequately enter 10-20+ characters with a larger font
        }
        public static double LargeAccessCodeControlHeight
        {
            get { return ( WEBCONTROLS_WORKSPACE_GRIDUNIT_VERT * 6 ); }
        }

        //Grid Positioning Functions
        public static int RoundToClosestGridBoundry_Horz( double pixels )
        {
            return ( (int) Math.Floor( pixels / WEBCONTROLS_WORKSPACE_GRIDUNIT_HORZ ) ) * WEBCONTROLS_WORKSPACE_GRIDUNIT_HORZ;
        }

        public static int RoundToClosestGridBoundry_Vert( double pixels )
        {
            return ( (int) Math.Floor( pixels / WEBCONTROLS_WORKSPACE_GRIDUNIT_VERT ) ) * WEBCONTROLS_WORKSPACE_GRIDUNIT_VERT;
        }

        /*******************  Theme Colors   **********************/

        private static string ThemeLightColor1 = "#eee8d5";
        private static string ThemeLightColor2 = "#596e75";
        private static string ThemeLightColor3 = "#ababab";
        private static string ThemeLightColor4 = "#d1d1d1";
        private static string ThemeLightColor5 = "#df9f1c";
        private static string ThemeLightColor6 = "#93a1a1";
        private static string ThemeLightColor7 = "#938c7e";
        private static string ThemeLightColor8 = "#b2ac9e";
        private static string ThemeLightColor9 = "#d2cbc3";
        private static string ThemeLightColor10 = "#585858";
        private static string ThemeLightColor11 = "#84827d";
        /// <summary>
        /// The same colour variable appears at several indexes. Editing one ThemeLightColor string
        /// changes every element that shares it.
        /// </summary>
        private static readonly string[] ThemeColorLight = new[] 
        {
		    ThemeLightColor1, ThemeLightColor2, ThemeLightColor3, ThemeLightColor4, ThemeLightColor2, 
		    ThemeLightColor5, ThemeLightColor2, ThemeLightColor3, ThemeLightColor4, ThemeLightColor6, 
		    ThemeLightColor7, ThemeLightColor8, ThemeLightColor4, ThemeLightColor9, ThemeLightColor8, 
		    ThemeLightColor8, ThemeLightColor10, ThemeLightColor5, ThemeLightColor11, ThemeLightColor10, 
		    ThemeLightColor10, ThemeLightColor10, ThemeLightColor2           
        };

        private static string ThemeDarkColor1 = "#787d86";
        private static string ThemeDarkColor2 = "#64676f";
        private static string ThemeDarkColor3 = "#414348";
        private static string ThemeDarkColor4 = "#9ca2ad";
        private static string ThemeDarkColor5 = "#27282b";
        private static string ThemeDarkColor6 = "#323438";
        private static string ThemeDarkColor7 = "#bfc6d4";
        private static string ThemeDarkColor8 = "#737780";
        private static string ThemeDarkColor9 = "#c2a268";
        private static string ThemeDarkColor10 = "#b8862a";
        private static string ThemeDarkColor11 = "#141414";
        private static string ThemeDarkColor12 = "#737780";
        private static string ThemeDarkColor13 = "#b6b9bf";
        private static string ThemeDarkColor14 = "#43454a";
        /// <summary>
        /// Like the light palette, these 23 slots must line up index for index with the other
        /// themes.
        /// </summary>
        private static readonly string[] ThemeColorDark = new[] 
        {
		    ThemeDarkColor5, ThemeDarkColor6, ThemeDarkColor3, ThemeDarkColor13, ThemeDarkColor12, 
		    ThemeDarkColor10, ThemeDarkColor6, ThemeDarkColor2, ThemeDarkColor7, ThemeDarkColor14, 
		    ThemeDarkColor6, ThemeDarkColor3, ThemeDarkColor4, ThemeDarkColor2, ThemeDarkColor1, 
		    ThemeDarkColor8, ThemeDarkColor11, ThemeDarkColor10, ThemeDarkColor8, ThemeDarkColor11, 
		    ThemeDarkColor11, ThemeDarkColor13, ThemeDarkColor6
        };

        private static string ThemeBlueColor1 = "#4e6cad";
        private static string ThemeBlueColor2 = "#465f99";
        private static string ThemeBlueColor3 = "#324980";
        private static string ThemeBlueColor4 = "#2a4070";
        private static string ThemeBlueColor5 = "#404f70";
        private static string ThemeBlueColor6 = "#4e6189";
        private static string ThemeBlueColor7 = "#354870";
        private static string ThemeBlueColor8 = "#41588a";
        private static string ThemeBlueColor9 = "#3b507d";
        private static string ThemeBlueColor10 = "#476096";
        private static string ThemeBlueColor11 = "#cccccc";
        private static string ThemeBlueColor12 = "#cca352";
        private static string ThemeBlueColor13 = "#cc9629";
        private static string ThemeBlueColor14 = "#5d6880";
        /// <summary>
        /// The blue, green and red palettes share a layout: the same slot numbers and the same
        /// neutral and accent strings (#cccccc, #cca352, #cc9629). Only the base hues differ.
        /// </summary>
        private static readonly string[] ThemeColorBlue = new[] 
        {
		    ThemeBlueColor1, ThemeBlueColor4, ThemeBlueColor5, ThemeBlueColor6, ThemeBlueColor3, 
		    ThemeBlueColor12, ThemeBlueColor4, ThemeBlueColor5, ThemeBlueColor6, ThemeBlueColor2, 
		    ThemeBlueColor4, ThemeBlueColor7, ThemeBlueColor8, ThemeBlueColor9, ThemeBlueColor10, 
		    ThemeBlueColor14, ThemeBlueColor11, ThemeBlueColor13, ThemeBlueColor14, ThemeBlueColor11,  
            ThemeBlueColor11, ThemeBlueColor11, ThemeBlueColor4
        };

        private static string ThemeGreenColor1 = "#4ead86";
        private static string ThemeGreenColor2 = "#469978";
        private static string ThemeGreenColor3 = "#328061";
        private static string ThemeGreenColor4 = "#2a7053";
        private static string ThemeGreenColor5 = "#40705c";
        private static string ThemeGreenColor6 = "#4e8970";
        private static string ThemeGreenColor7 = "#357057";
        private static string ThemeGreenColor8 = "#418a6b";
        private static string ThemeGreenColor9 = "#3b7d61";
        private static string ThemeGreenColor10 = "#479675";
        private static string ThemeGreenColor11 = "#cccccc";
        private static string ThemeGreenColor12 = "#cca352";
        private static string ThemeGreenColor13 = "#cc9629";
        private static string ThemeGreenColor14 = "#5d8071";
        private static readonly string[] ThemeColorGreen = new[] 
        {
		    ThemeGreenColor1, ThemeGreenColor4, ThemeGreenColor5, ThemeGreenColor6, ThemeGreenColor3, 
		    ThemeGreenColor12, ThemeGreenColor4, ThemeGreenColor5, ThemeGreenColor6, ThemeGreenColor2, 
		    ThemeGreenColor4, ThemeGreenColor7, ThemeGreenColor8, ThemeGreenColor9, ThemeGreenColor10, 
		    ThemeGreenColor14, ThemeGreenColor11, ThemeGreenColor13, ThemeGreenColor14, ThemeGreenColor11, 
		    ThemeGreenColor11, ThemeGreenColor11, ThemeGreenColor4
        };

        private static string ThemeRedColor1 = "#ad504e";
        private static string ThemeRedColor2 = "#994846";
        private static string ThemeRedColor3 = "#803432";
        private static string ThemeRedColor4 = "#702b2a";
        private static string ThemeRedColor5 = "#704140";
        private static string ThemeRedColor6 = "#894f4e";
        private static string ThemeRedColor7 = "#703635";
        private static string ThemeRedColor8 = "#8a4241";
        private static string ThemeRedColor9 = "#7d3c3b";
        private static string ThemeRedColor10 = "#964847";
        private static string ThemeRedColor11 = "#cccccc";
        private static string ThemeRedColor12 = "#cca352";
        private static string ThemeRedColor13 = "#cc9629";
        private static string ThemeRedColor14 = "#805e5d";
        private static readonly string[] ThemeColorRed = new[] 
        {
		    ThemeRedColor1, ThemeRedColor4, ThemeRedColor5, ThemeRedColor6, ThemeRedColor3, 
		    ThemeRedColor12, ThemeRedColor4, ThemeRedColor5, ThemeRedColor6, ThemeRedColor2, 
		    ThemeRedColor4, ThemeRedColor7, ThemeRedColor8, ThemeRedColor9, ThemeRedColor10, 
		    ThemeRedColor14, ThemeRedColor11, ThemeRedColor13, ThemeRedColor14, ThemeRedColor11, 
		    ThemeRedColor11, ThemeRedColor11, ThemeRedColor4
        };

        private static string ThemeYellowColor1 = "#ad9a4e";
        private static string ThemeYellowColor2 = "#998946";
        private static string ThemeYellowColor3 = "#807132";
        private static string ThemeYellowColor4 = "#70622a";
        private static string ThemeYellowColor5 = "#706740";
        private static string ThemeYellowColor6 = "#897d4e";
        private static string ThemeYellowColor7 = "#706435";
        private static string ThemeYellowColor8 = "#8a7b41";
        private static string ThemeYellowColor9 = "#7d703b";
        private static string ThemeYellowColor10 = "#968747";
        private static string ThemeYellowColor11 = "#cccccc";
        private static string ThemeYellowColor12 = "#803b33";
        private static string ThemeYellowColor13 = "#cc3929";
        private static string ThemeYellowColor14 = "#80795d";
        /// <summary>
        /// The yellow palette follows the same slot layout, but slots 12 and 13 use its own accent
        /// strings in place of the shared gold ones.
        /// </summary>
        private static readonly string[] ThemeColorYellow = new[] 
        {
		    ThemeYellowColor1, ThemeYellowColor4, ThemeYellowColor5, ThemeYellowColor6, ThemeYellowColor3, 
		    ThemeYellowColor12, ThemeYellowColor4, ThemeYellowColor5, ThemeYellowColor6, ThemeYellowColor2, 
		    ThemeYellowColor4, ThemeYellowColor7, ThemeYellowColor8, ThemeYellowColor9, ThemeYellowColor10, 
		    ThemeYellowColor14, ThemeYellowColor11, ThemeYellowColor13, ThemeYellowColor14, ThemeYellowColor11, 
		    ThemeYellowColor11, ThemeYellowColor11, ThemeYellowColor4
        };

        /// <summary>
        /// Converts the palette string through the model's colour parser, so the result matches how
        /// the model reads colour strings.
        /// </summary>
        public static Color GetThemeColor( WEB_THEME theme, WEB_ELEMENT_COLOR_ID colorId )
        {
            return ( Model_ParamConverters.WebElementColor_FromModelColorString( GetThemeColorString( theme, colorId ) ) );
        }

        /// <summary>
        /// A new brush is created on every call, so each caller gets its own instance.
        /// </summary>
        public static Brush GetThemeColorBrush( WEB_THEME theme, WEB_ELEMENT_COLOR_ID colorId )
        {
            return ( new SolidColorBrush( GetThemeColor( theme, colorId ) ) );
        }

        /// <summary>
        /// Returns white when the theme is not one of the six handled cases, or when the id is past
        /// the end of that theme's array.
        /// </summary>
        public static string GetThemeColorString( WEB_THEME theme, WEB_ELEMENT_COLOR_ID colorId )
        {
            string color = "#FFFFFF"; //White if there's an error
            //
            // Make sure that the color Id passed is not bigger than any of the array sizes
            // to protect against someone adding a new color and modifying this method.
            //
            int colorIdIndex = ( (int) colorId );

            switch ( theme )
            {
                case WEB_THEME.DARK:
                    {
                        if ( colorIdIndex < ThemeColorDark.Length )
                        {
                            color = ThemeColorDark[( (int) colorId )];
                        }
                        break;
                    }
                case WEB_THEME.LIGHT:
                    {
                        if ( colorIdIndex < ThemeColorLight.Length )
                        {
                            color = ThemeColorLight[( (int) colorId )];
                        }
                        break;
                    }
                case WEB_THEME.BLUE:
                    {
                        if ( colorIdIndex < ThemeColorBlue.Length )
                        {
                            color = ThemeColorBlue[( (int) colorId )];
                        }
                        break;
                    }
                case WEB_THEME.GREEN:
                    {
                        if ( colorIdIndex < ThemeColorGreen.Length )
                        {
                            color = ThemeColorGreen[( (int) colorId )];
                        }
                        break;
                    }
                case WEB_THEME.RED:
                    {
                        if ( colorIdIndex < ThemeColorRed.Length )
                        {
                            color = ThemeColorRed[( (int) colorId )];
                        }
                        break;
                    }
                case WEB_THEME.YELLOW:
                    {
                        if ( colorIdIndex < ThemeColorYellow.Length )
                        {
                            color = ThemeColorYellow[( (int) colorId )];
                        }
                        break;
                    }
            }

            return ( color );
        }

        /// <summary>
        /// Only level, selector and toggle controls have a default label. Any other item type, or
        /// any size other than NORMAL or LARGE, returns 0.
        /// </summary>
        public static double getDefaultLabelWidth( WEB_PAGE_ITEM_TYPE type, WEB_ELEMENT_SIZE size )
        {
            double labelWidth = 0.0;

            switch ( size )
            {
                case WEB_ELEMENT_SIZE.NORMAL:
                    {
                        switch ( type )
                        {
                            case WEB_PAGE_ITEM_TYPE.LEVEL_CONTROL:
                                {
                                    labelWidth = NormalLevelControlLabelWidth;
                                    break;
                                }
                            case WEB_PAGE_ITEM_TYPE.SELECTOR_CONTROL:
                                {
                                    labelWidth = NormalSelectorControlLabelWidth;
                                    break;
                                }
                            case WEB_PAGE_ITEM_TYPE.TOGGLE_CONTROL:
                                {
                                    labelWidth = NormalToggleControlLabelWidth;
                                    break;
                                }
                        }
                        break;
                    }
                case WEB_ELEMENT_SIZE.LARGE:
                    {
                        switch ( type )
                        {
                            case WEB_PAGE_ITEM_TYPE.LEVEL_CONTROL:
                                {
                                    labelWidth = LargeLevelControlLabelWidth;
                                    break;
                                }
                            case WEB_PAGE_ITEM_TYPE.SELECTOR_CONTROL:
                                {
                                    labelWidth = LargeSelectorControlLabelWidth;
                                    break;
                                }
                            case WEB_PAGE_ITEM_TYPE.TOGGLE_CONTROL:
                                {
                                    labelWidth = LargeToggleControlLabelWidth;
                                    break;
                                }
                        }
                        break;
                    }
            }

            return labelWidth;
        }

        /// <summary>
        /// Follows the same cases as getDefaultLabelWidth. An unhandled type or size returns 0, and
        /// the label position then ends up equal to the parent position.
        /// </summary>
        public static double getDefaultLabelHeight( WEB_PAGE_ITEM_TYPE type, WEB_ELEMENT_SIZE size )
        {
            double labelHeight = 0.0;

            switch ( size )
            {
                case WEB_ELEMENT_SIZE.NORMAL:
                    {
                        switch ( type )
                        {
                            case WEB_PAGE_ITEM_TYPE.LEVEL_CONTROL:
                                {
                                    labelHeight = NormalLevelControlLabelHeight;
                                    break;
                                }
                            case WEB_PAGE_ITEM_TYPE.SELECTOR_CONTROL:
                                {
                                    labelHeight = NormalSelectorControlLabelHeight;
                                    break;
                                }
                            case WEB_PAGE_ITEM_TYPE.TOGGLE_CONTROL:
                                {
                                    labelHeight = NormalToggleControlLabelHeight;
                                    break;
                                }
                        }
                        break;
                    }
                case WEB_ELEMENT_SIZE.LARGE:
                    {
                        switch ( type )
                        {
                            case WEB_PAGE_ITEM_TYPE.LEVEL_CONTROL:
                                {
                                    labelHeight = LargeLevelControlLabelHeight;
                                    break;
                                }
                            case WEB_PAGE_ITEM_TYPE.SELECTOR_CONTROL:
                                {
                                    labelHeight = LargeSelectorControlLabelHeight;
                                    break;
                                }
                            case WEB_PAGE_ITEM_TYPE.TOGGLE_CONTROL:
                                {
                                    labelHeight = LargeToggleControlLabelHeight;
                                    break;
                                }
                        }
                        break;
                    }
            }

            return labelHeight;
        }

        /// <summary>
        /// Puts the label directly above the parent control, aligned at the parent's left edge. For
        /// example, a normal level control at Y = 100 has a 24 px label and a 0 margin, so the
        /// label goes at Y = 76.
        /// </summary>
        public static Point getDefaultLabelPosition( WEB_PAGE_ITEM_TYPE type, WEB_ELEMENT_SIZE size, double parentPositionX, double parentPositionY )
        {
            double labelHeight = getDefaultLabelHeight( type, size );

            Point labelPosition = new Point( 0.0, 0.0 );

            //
            // Place the label up above the parent element, with margin's between
            // the label and it's parent.
            //
            labelPosition.Y = parentPositionY - ( labelHeight + DefaultControlLabelVerticalMargin );

            //
            // Don't let the value of labelPosition.Y be smaller than 0.0 (negative).  That's way off
            // the canvas as is.
            //
            labelPosition.Y = ( labelPosition.Y < 0.0 ) ? 0.0 : labelPosition.Y;

            labelPosition.X = parentPositionX; //Just keep it where it is now, it's most likely a bit bigger, but stays within the parent's confines.

            return labelPosition;
        }

        /// <summary>
        /// Checks a candidate image and returns a set of WEB_FILE_ERROR flags combined with |=.
        /// FILE_OK means no flag was set, and several size flags can be returned together.
        /// </summary>
        public static WEB_FILE_ERROR CheckImageFile( string imageFilePath, WebManager webManager )
        {
            WEB_FILE_ERROR fileError = WEB_FILE_ERROR.FILE_OK;
            Elsalix.Rooster.Model.WebContentType imageType = default( WebContentType );

            String fileExtension = Path.GetExtension( imageFilePath );
            String infoFilename = Path.GetFileNameWithoutExtension( imageFilePath );

            //
            // First, check to see that it's a valid file extension
            //
            imageType = Image.getTypeFromExtension( fileExtension );

            if ( imageType == default( WebContentType ) )
            {
                //
                // Nope, that means that this isn't an acceptable filename extension
                //
                fileError |= WEB_FILE_ERROR.INVALID_EXTENSION;
            }

            // File and decoder checks run only when the extension passed. A bad extension
            // therefore comes back as INVALID_EXTENSION alone.
            if ( fileError == WEB_FILE_ERROR.FILE_OK )
            {
                //
                // Ok, we got past the extension check, now let's look at common properties
                // of the file that are independent of file type.
                //
                System.IO.FileInfo bitmapFile = new System.IO.FileInfo(imageFilePath);

                if ((webManager.TotalImageBytes + bitmapFile.Length) > webManager.MaxImageBytes)
                {
                    //
                    // This can't get added, so reject this file.
                    //
                    fileError |= WEB_FILE_ERROR.TOTAL_IMAGE_SIZE_EXCEEDED;
                }

                //
                // Check to see if the Image is compatible with the Image System
                //
                try
                {
                    //
                    // Check the image parameters (within WPF's engine as much as possible) 
                    // to see if the image can be displayed.

                    BitmapDecoder decoder = BitmapDecoder.Create(new System.Uri(imageFilePath), BitmapCreateOptions.None, BitmapCacheOption.None);

                    // This is the default frame for display.
                    BitmapFrame defaultFrame = decoder.Frames[0];

                    //
                    // Check the size of the image and make sure that we have room left for it
                    //
                    if ( ( defaultFrame.PixelHeight * defaultFrame.PixelWidth ) > webManager.MaxImageSize )
                    {
                        fileError |= WEB_FILE_ERROR.IMAGE_XY_SIZE_EXCEEDED;
                    }

                    // Each side is also limited to 5000 px. A 6000 x 100 image passes the area
                    // check but still sets IMAGE_X_SIZE_EXCEEDED.
                    if ( defaultFrame.PixelHeight > MAX_WEB_IMAGE_HEIGHT )
                    {
                        fileError |= WEB_FILE_ERROR.IMAGE_Y_SIZE_EXCEEDED;
                    }
                    if ( defaultFrame.PixelWidth > MAX_WEB_IMAGE_WIDTH )
                    {
                        fileError |= WEB_FILE_ERROR.IMAGE_X_SIZE_EXCEEDED;
                    }

                }
                catch ( Exception )
                {
                    //
                    // Error: It is not, suspect the image is too large or of a different type
                    // than what was specified.
                    //
                    fileError |= WEB_FILE_ERROR.INVALID_FILE_TYPE;

                }
            }

            return fileError;
        }
    }
}
