namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// Each constant is the text for one logging tag. The trailing comment names the matching
    /// logging-module tag and its four enable columns, which are read with the KEY at the end of
    /// the class.
    /// </summary>
    public static class LogConstants
    {
        /// <summary>
        /// Discovery corresponds to the module's default tag, not to a discovery-specific one.
        /// </summary>
        public const string TAG_DISCOVERY = "Discovery";                        // TAG_DEFAULT                      B B B B
        public const string TAG_DEVICE_OP = "Configured Device Operation";     // TAG_DEVICE                       B B B B

        public const string TAG_NODE_PV = "Processing View Node Operation";     // TAG_PV_NODE                      B B B B
        public const string TAG_BLOCK_PV = "Processing View Block Operation";    // TAG_PV_BLOCK                     B B B B
        public const string TAG_PARAMETER_PV = "Processing View Parameter Operation"; // TAG_PV_PARAM               B B B B
        public const string TAG_PCOPS_PV = "PCOps Operation";                    // TAG_PV_PCOPS                     B B B B
        public const string TAG_DSP_PV = "DSP Manager Operation";                // TAG_PV_DSP                       B B B B
        public const string TAG_ENDPOINT_PV = "EndPoint Operation";              // TAG_PV_ENDPOINT                  B B B B
        public const string TAG_PRESET_PV = "Preset Operation";                  // TAG_PV_PRESET                    B B B B
        public const string TAG_LINK_PV = "Link Operation";                      // TAG_PV_LINK                      B B B B
        public const string TAG_PAGING_PV = "Paging Operation";                  // TAG_PV_PAGING                    B B B B
        public const string TAG_DPB_PV = "Dist Prog Bus Operation";              // TAG_PV_DPB                       B B B B
        /// <summary>
        /// The meter manager tag is named _OP but belongs to the Processing View group and maps to
        /// a PV tag.
        /// </summary>
        public const string TAG_METERMGR_OP = "Meter Manager Operation";         // TAG_PV_HMETERMGR                 B B B B
        /// <summary>
        /// For firmware update, and for the database and web tags below, the second (Device) column
        /// is blank. Only global, Processing View and Buildroom are marked.
        /// </summary>
        public const string TAG_FW_UPDATE = "Firmware Update";                   // TAG_FW_UPDATE                    B   B B

        public const string TAG_DB = "Database";                                 // TAG_DB                           B B B B
        public const string TAG_BRANCH = "Branch";                               // TAG_DB_BRANCH                    B   B B
        public const string TAG_VERTEX = "Vertex";                               // TAG_DB_VERTEX                    B   B B

        public const string TAG_WEB = "Web Manager";                             // TAG_WEB                          B   B B
        public const string TAG_WEB_PAGE = "Web Page Operation";                 // TAG_WEB_PAGE                     B   B B
        public const string TAG_PAGE_ELEMENT = "Page Element Operation";         // TAG_WEB_ELEMENT                  B   B B
        public const string TAG_WEB_ACL = "Web ACL Operation";                   // TAG_WEB_ACL                      B   B B
        public const string TAG_GROUP = "ACL Group Operation";                   // TAG_WEB_GROUP                    B   B B
        public const string TAG_USER = "ACL User Operation";                     // TAG_WEB_USER                     B   B B

        /// <summary>
        /// Expansion bus routing and the control page designer tag are marked in all four columns.
        /// </summary>
        public const string TAG_XBUS_ROUTING = "Expansion Bus Routing Operation";// TAG_XBUS_ROUTING                B B B B

        public const string TAG_CP_DESIGNER = "Control Page Designer Operation"; // TAG_CP_DESIGNER                  B B B B

        /* KEY       B B B B
         * -         = No logging from logging module.
         * B         = Allow logging from logging module
         * 
         * FIRST B   = Indicates global logging enabled. Specific tag logging must also be enabled to see log messages.
         * SECOND B  = Indicates Device logging is enabled.
         * THIRD B   = Indicates Processing View logging is enabled.
         * FOURTH B  = Indicates Buildroom logging is enabled. (Reserved, currently unused)
         */
    }
}
