namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// Types of Nodes that occupy the Node_Type database field.
    /// </summary>
    public enum NodeType
    {
        /// <summary>
        /// These numbers are stored in the Node_Type database field, so each must stay fixed. New
        /// types need new numbers.
        /// </summary>
        InputPort = 1,
        OutputPort = 2,
        InputPortlink = 3,
        OutputPortlink = 4,
        PagingZoneInput = 5,
        PagingSourceOutput = 6,
        DPBInput = 7,
        DPBOutput = 8,
        RoomAutomixInput = 9,
        RoomManualmixInput = 10,
        CascadingRADAutomixInput = 11,
        TagSourceInput = 12,
        /// <summary>
        /// The input of a tag source stands in for the real sinks behind the tag's destinations,
        /// so XBusManager names it by that role. It is the same stored number.
        /// </summary>
        PlaceHolder = TagSourceInput,
        TagDestinationOutput = 13,
        FarEndAutoMixInput = 14
    }
}
