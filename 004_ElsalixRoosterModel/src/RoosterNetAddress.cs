/*
 * A network address made of two uint parts, Net and Node, which are both zero by default.
 */
namespace Elsalix.Rooster.Model
{
    public struct RoosterNetAddress
    {
        public uint Net;
        public uint Node;
    }
}
