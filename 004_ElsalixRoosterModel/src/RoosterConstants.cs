using System;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// Shared limits and defaults. HIGH_ and LOW_ pairs give the same limit for larger and smaller
    /// hosts.
    /// </summary>
    public static class RoosterConstants
    {
        // String name length constraints
        public const int MAX_DISPLAY_NAME_LENGTH = 80;
        /// <summary>
        /// Most name limits are 80 characters. Node names and access codes allow 20, and workspace
        /// labels allow 500.
        /// </summary>
        public const int MAX_DEVICE_NAME_LENGTH = 80;
        public const int MAX_CONTROL_NAME_LENGTH = 80;
        public const int MAX_AUDIOPORT_NAME_LENGTH = 80;
        public const int MAX_CHANNEL_NAME_LENGTH = 80;
        public const int MAX_BLOCK_NAME_LENGTH = 80;
        /// <summary>
        /// Node names allow 20 characters, a quarter of the usual 80.
        /// </summary>
        public const int MAX_NODE_NAME_LENGTH = 20;
        public const int MAX_PRESET_NAME_LENGTH = 80;
        public const int MAX_LINK_NAME_LENGTH = 80;
        public const int MAX_ZONE_NAME_LENGTH = 80;
        public const int MAX_CONTROL_PAGE_NAME_LENGTH = 80;
        public const int MAX_CONTROL_PAGE_TITLE_LENGTH = 80;
        public const int MAX_CONTROL_PAGE_ELEMENT_LABEL_LENGTH = 80;
        public const int MAX_CONTROL_PAGE_ELEMENT_LINK_LENGTH = 80;
        /// <summary>
        /// Access codes are 2 to 20 characters and may contain only letters and digits.
        /// </summary>
        public const int MAX_CONTROL_PAGE_ACCESS_CODE_LENGTH = 20;
        public const int MAX_CONTROL_PAGE_USER_NAME_LENGTH = 80;
        public const int MAX_CONTROL_PAGE_WORKSPACE_LABEL_LENGTH = 500;

        // Hostname length constraints
        public const int MAX_HOSTNAME_LENGTH = 63;

        // String name length constraints
        public const int MIN_DISPLAY_NAME_LENGTH = 1;
        /// <summary>
        /// Every minimum is 1 except the access code, which needs at least 2 characters.
        /// </summary>
        public const int MIN_DEVICE_NAME_LENGTH = 1;
        public const int MIN_CONTROL_NAME_LENGTH = 1;
        public const int MIN_AUDIOPORT_NAME_LENGTH = 1;
        public const int MIN_CHANNEL_NAME_LENGTH = 1;
        public const int MIN_BLOCK_NAME_LENGTH = 1;
        public const int MIN_NODE_NAME_LENGTH = 1;
        public const int MIN_PRESET_NAME_LENGTH = 1;
        public const int MIN_LINK_NAME_LENGTH = 1;
        public const int MIN_ZONE_NAME_LENGTH = 1;
        public const int MIN_CONTROL_PAGE_NAME_LENGTH = 1;
        public const int MIN_CONTROL_PAGE_TITLE_LENGTH = 1;
        public const int MIN_CONTROL_PAGE_ELEMENT_LABEL_LENGTH = 1;
        public const int MIN_CONTROL_PAGE_ELEMENT_LINK_LENGTH = 1;
        public const int MIN_CONTROL_PAGE_ACCESS_CODE_LENGTH = 2;
        public const int MIN_CONTROL_PAGE_USER_NAME_LENGTH = 1;

        // Hostname length constraints
        public const int MIN_HOSTNAME_LENGTH = 1;


        // Characters valid for naming purposes
        public const string VALID_NAME_CHARS = "[^\\w\\d\\s@#$%^&*()\\-_+={}[\\]:;!?,./|'~<>`\"\\\\€‚ƒ„…†‡ˆ‰‹‘’“”•–—˜™›¡¢£¤¥¦§¨©ª«¬" + "\u00AD" + "®¯°±²³´µ¶·¸®¹º»¼½¾¿×÷]";
        /// <summary>
        /// These patterns are negated classes, so each matches one disallowed character. A name is
        /// valid when no match is found.
        /// </summary>
        public const string VALID_CONTROL_PAGE_NAME_CHARS = "[^a-zA-Z0-9_.]";
        /// <summary>
        /// Access codes accept only ASCII letters and digits. Control page names also allow
        /// underscore and dot.
        /// </summary>
        public const string VALID_CONTROL_PAGE_ACCESS_CODE_CHARS = "[^a-zA-Z0-9]";

        // Characters valid for hostname purposes
        public const string VALID_HOSTNAME_CHARS = "[^a-zA-Z0-9-]";

        /// <summary>
        /// Unlike the negated VALID_ patterns, this one is anchored and matches a whole string of
        /// one or more digits.
        /// </summary>
        public const string REGEX_NUMERIC_ONLY = "^[0-9]+$";

        // Default block size information
        public const double STANDARD_BLOCK_HEADER_HEIGHT = 2.0;

        // Minimum number of transmit channels able to be created on a device.
        public const int MIN_TRANSMIT_CHANNEL = 2;

        // Baseline preset id. 0 is used to mean "Mixed state" and "Init".
        public const uint BASELINE_PRESET_ID = 1;

        // Room/Zone combining information
        public const int MIN_ROOM_COUNT = 1;            // Minimum number of rooms
        /// <summary>
        /// HIGH_ and LOW_ room limits depend on the host model, as the trailing comments list.
        /// </summary>
        public const int HIGH_MAX_ROOM_COUNT = 12;      // Max number of rooms on an HAL3, HAL4, HAL3S or HAL1X
        /// <summary>
        /// Conferencing rooms are capped at 7 even where 12 rooms are allowed.
        /// </summary>
        public const int HIGH_MAX_CONF_ROOM_COUNT = 7;  // Max number of Conferencing rooms on an HAL3, HAL4, HAL3S or HAL1X
        public const int LOW_MAX_ROOM_COUNT = 2;        // Max number of rooms on an HAL1, HAL2
        /// <summary>
        /// 11 walls is one fewer than the 12-room maximum.
        /// </summary>
        public const int MAX_WALL_COUNT = 11;
        /// <summary>
        /// The default paging priority of 50 lies within the 0 to 9999 scenario priority range.
        /// </summary>
        public const uint DEFAULT_PAGING_PRIORITY = 50;
        /// <summary>
        /// Scenario numbers and priorities share the 9999 ceiling, at most four decimal digits.
        /// </summary>
        public const uint MAX_PAGING_SCENARIO_NUMBER = 9999;
        public const uint MAX_PAGING_SCENARIO_PRIORITY = 9999;
        public const int HIGH_MAX_PAGING_BUS_COUNT = 32;// Max number of Paging Bus Buss, Update this for different device family, NOW for HAL3
        /// <summary>
        /// Paging bus limit for smaller hosts, paired with HIGH_MAX_PAGING_BUS_COUNT (32).
        /// </summary>
        public const int LOW_MAX_PAGING_BUS_COUNT = 4;

        /// <summary>
        /// For example, 1024 crosspoints allow 32 inputs by 32 outputs, and the automixer's 256
        /// allow 16 by 16.
        /// </summary>
        public const uint MAX_MIXER_CROSSPOINT_COUNT = 1024;
        public const uint MAX_AUTOMIXER_CROSSPOINT_COUNT = 256;


        /// <summary>
        /// Cascading automixer and room processor caps have no HIGH/LOW split.
        /// </summary>
        public const int MAX_CASCADING_AUTOMIXER_COUNT = 36;
        public const int MAX_ROOM_PROCESSOR_COUNT = 150;
        /// <summary>
        /// Room combining input node limits for larger and smaller hosts, 80 and 20.
        /// </summary>
        public const int HIGH_MAX_ROOM_COMBINE_INPUT_NODE_COUNT = 80;
        public const int LOW_MAX_ROOM_COMBINE_INPUT_NODE_COUNT = 20;

        // Steps in the model configuration process
        public const int MODEL_CONFIG_LOAD_STEPS = 10;

        // Maximum length of database commands. (This safety is required to avoid crashing the hosts.)
        public const int MAX_MESSAGE_SQL_LENGTH = 500 * 1000;

        // Maximum number of selections for a pager 1.
        public const int MAX_PAGER1_SELECTION_COUNT = 20;

        // Maximum length of 3rd party number portion
        public const int MAX_3RD_PARTY_CONTROL_NUMBER = 999;

        // Maximum number of 3rd party controls
        public const int MAX_3RD_PARTY_CONTROL_COUNT = 1000;

        public const int MAX_CONTROL_PAGE_IMAGE_COMMON_COUNT = 1000;

        // Maximum number of Expansion ports supported
        public const int MAX_EXP_COUNT = 4;

        // Maximum number of Expansion ports supported by HAL3As
        public const int MAX_EXPX_COUNT = 32;

        // Default Block height/width
        public const int DEFAULT_LABEL_BLOCK_HEIGHT = 8;    // Default height for the label block.
        public const int DEFAULT_LABEL_BLOCK_WIDTH = 18;    // Default width for the label block.
        public const int DEFAULT_RC_BLOCK_WIDTH = 12;       // Default width for the RC Setup block.

        // Room combining reload threshold 
        public const int PCOPS_RELOAD_ROOM_PROCESSOR_COUNT = 12;

        internal const uint EMPTY_ROUTE_TABLE_ID = 2047;

        /* Username for the SFTP default user on the devices.*/
        internal const string SFTP_USERNAME = "elsalix";

        /* Username for the SFTP user with update permission on the devices.*/
        internal const string SFTP_UPDATE_USERNAME = "root";

        /* Password of the SFTP default user on the devices.*/
        internal const string SFTP_PASSWORD = "<SFTP_PASSWORD>";

        internal const string DEFAULT_WEB_ACCESS_CODE = "1234";

        // Maximum size of a stored background image for a single device. (Same for logo.)
        internal const int MAX_TOTAL_IMAGE_BYTES = 15 * 1024 * 1024;

        // Maximum size of a single background image when stored in the database, not counting the Base64 overhead, so should be slightly higher than the real value e.g., logo / theme / background.
        internal const int MAX_SINGLE_IMAGE_BYTES = 15 * 1024 * 1024;

        // Maximum number of delay channels supported by the HAL1 family.
        internal const int HAL1_MAX_DELAY_CHANNEL_COUNT = 320;

        // Maximum number of delay channels supported by the HAL2 family.
        internal const int HAL2_MAX_DELAY_CHANNEL_COUNT = 160;

        // Maximum number of delay channels supported by the HAL3 family.
        internal const int HAL3_MAX_DELAY_CHANNEL_COUNT = 80;

        // Maximum number of delay channels supported by the HAL3s family.
        internal const int HAL3s_MAX_DELAY_CHANNEL_COUNT = 80;

        // Maximum number of delay channels supported by the HAL4 family.
        internal const int HAL4_MAX_DELAY_CHANNEL_COUNT = 8;

        // Maximum number of delay channels supported by the HAL1x family.
        internal const int HAL1x_MAX_DELAY_CHANNEL_COUNT = 320;

        // Maximum number of channels supported by the expansion bus.
        internal const int MAX_EXPANSION_BUS_CHANNELS = 512;

        /// <summary>
        /// Constant number holding the estimated count of rows in the database for an empty HAL1 device.
        /// </summary>
        internal const float HAL1_EMPTY_DB_ROW_COUNT = 8229;

        /// <summary>
        /// Constant number holding the estimated count of rows in the database for an empty HAL1X device.
        /// </summary>
        internal const float HAL1x_EMPTY_DB_ROW_COUNT = 8132;

        /// <summary>
        /// Constant number holding the estimated count of rows in the database for an empty HAL2 device.
        /// </summary>
        internal const float HAL2_EMPTY_DB_ROW_COUNT = 8137;

        /// <summary>
        /// Constant number holding the estimated count of rows in the database for an empty HAL3 device.
        /// </summary>
        internal const float HAL3_EMPTY_DB_ROW_COUNT = 8025;

        /// <summary>
        /// Constant number holding the estimated count of rows in the database for an empty HAL3s device.
        /// </summary>
        internal const float HAL3s_EMPTY_DB_ROW_COUNT = 8027;

        /// <summary>
        /// Constant number holding the estimated count of rows in the database for an empty HAL4 device.
        /// </summary>
        internal const float HAL4_EMPTY_DB_ROW_COUNT = 7980;

        /// <summary>
        /// Constant number holding the maximum reasonably expected number of rows to load from an empty device. This
        /// limit specifically applies to the configuration DB file as delivered by a host. Config files that have
        /// significantly larger row counts than this indicate a major design flaw and are not indicative of loading
        /// a completed configuration from a host -- loading such huge files would likely fail and would only result in
        /// leaving Rooster in a mixed state (that is to say partially loaded.)
        /// </summary>
        internal const float MAX_DB_ROW_COUNT = 200000;

        internal const int MAX_RAD26_CONTROL_COUNT = 40;
    };
}
