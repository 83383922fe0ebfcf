namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// Interface for all room processors.
    /// </summary>
    public interface IRoomProcessor
    {
        bool IsActive { get; set; }
        /// <summary>
        /// RoomID is a Room_ID flag value.
        /// </summary>
        Room_ID RoomID { get; set; }

        BlockList Rooms { get; }

        PresetManager PresetManager { get; }
    }
}
