/*
 * A room-combining block holds its rooms, walls and room processors as BlockLists, along with the
 * combination list and a parameter that selects one combination.
 */
namespace Elsalix.Rooster.Model
{
    public interface IRoomCombine
    {
        BlockList Rooms { get; }
        BlockList Walls { get; }

        BlockList RoomProcessors { get; }
        int RoomProcessorCount { get; }

        void AddRoom();
        int AddRooms(int count);
        /// <summary>
        /// Takes the wall's position and size as doubles, plus a Room_ID set for Combined.
        /// </summary>
        void AddWall(double x, double y, double width, double height, Room_ID combined);
        void UpdateCombinations();

        RoomCombinationList RoomCombinations { get; }

        bool CanAddRoom { get; }
        bool CanAddWall { get; }

        Parameter RoomCombinationSelectorParameter { get; }
    }
}
