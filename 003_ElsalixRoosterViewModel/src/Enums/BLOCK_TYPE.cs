
/*
 * Names every kind of block the view model handles. These are device input and output blocks for
 * each hardware family, then shared signal-processing blocks, math and generator blocks, paging
 * and zone blocks, three room-combine sets, conference routing blocks, tracking blocks and a web
 * control block. No member has an explicit value, so each member's number is its position in the
 * list, counting from DEFAULT at 0.
 */
namespace Elsalix.Rooster.ViewModel.Enums
{
    public enum BLOCK_TYPE
    {

        /// <summary>
        /// DEFAULT is 0, the value an unset BLOCK_TYPE field or default(BLOCK_TYPE) holds, so it
        /// doubles as "no block type".
        /// </summary>
        DEFAULT,
        // Device related blocks
        // HAL
        FIXED_MICLINE_INPUT,
        FIXED_LINEPLUS_INPUT,
        FIXED_LINEPLUSPLUS_INPUT,
        FIXED_DIGITAL_INPUT,
        FIXED_LINE_OUTPUT,
        FIXED_DIGITAL_OUTPUT,
        // Dante-enabled RAD
        DANTE_INPUT,
        DANTE_OUTPUT,
        // EXP3x
        EXP3x_ZONE,
        /// <summary>
        /// The EXP3x_ZONE_ and EXP3x_ZONE_ZP_ members follow EXP3x_ZONE only by name and position.
        /// The enum stores no parent link, so any code that groups a zone with its parts must do it
        /// by listing the members.
        /// </summary>
        EXP3x_ZONE_ZONEPROCESSOR,
        EXP3x_ZONE_ZP_PRIORITYSELECTOR,
        EXP3x_ZONE_ZP_LEVEL,
        EXP3x_ZONE_ZP_PAGINGZONE,
        EXP3x_ZONE_EMERGPAGE,
        EXP3x_ZONE_COMP,
        EXP3x_ZONE_PEQ,
        EXP3x_ZONE_OUTPUT,
        EXP3x_LINE,
        EXP3x_LINE_COMP,
        EXP3x_LINE_PEQ,
        EXP3x_LINE_OUTPUT,
        // EXP5x
        EXP5x_MICLINE,
        EXP5x_MICLINE_INPUT,
        EXP5x_MICLINE_COMP,
        EXP5x_MICLINE_PEQ,
        // RAD16, has four modes: linein, micin, lineplusin, digitalin
        RAD16_INPUT,
        // RAD14,RAD15,RAD16 have similar structure
        RAD_MIC_INPUT,
        // Same as RAD_MIC_INPUT except "MicPhantomPwr" not required
        RAD_MIC_NOPHANTOM_INPUT,
        RAD_LINE_INPUT,
        RAD_DIGITAL_INPUT,
        RAD_MIX_INPUT,
        // RAD17, RAD18, RAD23
        RAD_LINEPLUSPLUS_INPUT,
        RAD26_LINEPLUSAUX_INPUT,
        RAD_LINE_OUTPUT,
        RAD_DIGITAL_OUTPUT,
        RAD_AMP_OUTPUT,
        RAD26_HEADAMPLINE_OUTPUT,
        PAGER1,
        PAGER1_MIC_INPUT,
        // Shared processing blocks
        AGC,
        ANC,
        FEEDBACK_SUP,
        COMPRESSOR,
        DUCKER,
        EXPANDER,
        GATE,
        LIMITER,
        CUT,
        SHELF,
        SHELF_MULTICHANNEL,
        PARAMETRIC_EQ,
        PARAMETRIC_EQ_MULTICHANNEL,
        GRAPHIC_EQ,
        FIR_FILTER,
        XOVER_2WAY_MONO,
        XOVER_3WAY_MONO,
        XOVER_4WAY_MONO,
        XOVER_2WAY_STEREO,
        XOVER_3WAY_STEREO,
        XOVER_4WAY_STEREO,
        ALL_PASS,
        CDHORN_EQ,
        // Math Blocks
        LEVEL,
        DELAY_SIMPLE,
        DELAY_DISTANCE,
        DELAY_VIDEO,
        METER,
        NOISE_SIMPLE,
        NOISE_RAMPED,
        NOISE_SWEPT,
        SINE,
        VOICE_DETECT,
        MIXER,
        MATRIX_MIXER,
        GAINSHARE_AUTO_MIXER,
        GAINSHARE_AUTO_MATRIX_MIXER,
        // DPB - Distributed Program Bus
        DIST_PROG_BUS,
        // Paging
        PAGING_STATION,
        PAGING_STATION_LEVEL,
        PAGING_STATION_COMP,
        PAGING_STATION_PEQ,
        PAGING_STATION_VDC,
        /// <summary>
        /// The PS_..._VDC members are distinct values from the PAGING_STATION_ members, so
        /// PS_PEQ_VDC and PAGING_STATION_PEQ never compare equal.
        /// </summary>
        PS_VOICEDETECT_VDC,
        PS_PEQ_VDC,
        PS_COMPRESSOR_VDC,
        PS_CHIME_VDC,
        PS_MIXER_VDC,
        PAGING_ZONE,
        PAGING_ZONE_EMERG,
        ZONE_PROCESSOR,
        ZONE_PROCESSOR_PRIORITY_SELECTOR,
        ZONE_PROCESSOR_LEVEL,
        ZONE_PROCESSOR_PAGING_ZONE,
        // Crosspoint Mixer room combine blocks
        ROOM_COMBINE_PROCESSOR,
        RC_BASEROOM,
        ROOM_PROCESSOR,
        RP_AUTOMIXER,
        RP_MIXER,
        RP_SELECTOR,
        RP_LEVEL,
        RP_PAGING,
        // Matrix Mixer room combine blocks
        ROOM_COMBINE_PROCESSOR_MM,
        RC_BASEROOM_MM,
        ROOM_PROCESSOR_MM,
        // Common for all room processor blocks.
        RP_AUTOMIXER_MM,
        RP_MIXER_MM,
        RP_SELECTOR_MM,
        RP_MATRIXMIXER_MM,
        RP_PAGING_MM,
        // EXP7x
        EXP7x_AEC,
        EXP7x_AEC_AEC,
        EXP7x_AEC_AGC,
        EXP7x_AEC_PEQ,
        // Conference
        CONF_SWITCHBOARD,
        /// <summary>
        /// The _CONF members form a third room-combine set with their own RP_ sub-blocks, again
        /// separate from the two sets above.
        /// </summary>
        ROOM_COMBINE_PROCESSOR_CONF,
        RC_BASEROOM_CONF,
        ROOM_PROCESSOR_CONF,
        RP_FAREND_AUTOMIX_CONF,
        RP_LOCAL_AUTOMIX_CONF,
        RP_LOCALAV_MIX_CONF,
        RP_SELECTOR_CONF,
        RP_FROMFAREND_MIX_CONF,
        RP_TOFAREND_MIX_CONF,
        RP_ROOMOUT_MATRIXMIX_CONF,
        RP_PAGING_CONF,
        RP_TOFAREND_SPLIT_CONF,
        RP_RECORDOUT_SPLIT_CONF,
        RP_REFERENCEOUT_SPLIT_CONF,
        RP_ROOMOUT_SPLIT_CONF,

        // Tracking Blocks
        COMPRESSOR_TRACKING,
        ANC_TRACKING,
        SELECTOR,
        PRIORITY_SELECTOR,
        ROUTER,
        SUM,
        LABEL,
        WIRE_TAG_SOURCE,
        WIRE_TAG_DESTINATION,
        //UI Blocks
        WEB_CONTROL
    }
}
