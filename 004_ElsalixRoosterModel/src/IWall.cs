namespace Elsalix.Rooster.Model
{
    public interface IWall
    {

        /// <summary>
        /// Parameter that controls the Closed/Open state of this wall. This parameter
        /// can be directly manipulated when creating links between a IWall and IControllable
        /// type of object.
        /// </summary>
        Parameter OpenParameter { get; }

        /// <summary>
        /// Combined is a Room_ID flag mask, so it can hold several rooms at once.
        /// </summary>
        Room_ID Combined { get; set; }

        void Delete();
    }
}
