/*
 * A room carries its own Room_ID flag and the Room_ID of its current combination.
 */
namespace Elsalix.Rooster.Model
{
    public interface IRoom
    {
        Room_ID RoomID { get; set; }
        bool IsInLayout { get; set; }

        Room_ID RoomCombinationID { get; set; }
        bool CanDeleteRoom { get; }

        void Delete();
    }
}
