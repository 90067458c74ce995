// GAP-SCAFFOLD: section F members owned by helper Actions; merge into GameConstant.cs or repoint callers
namespace Game
{
    internal static partial class GameConstant
    {
        public const float DEGREES_TO_RADIANS = 0.017453292f; // GAP
        public const int ZOOM_MINIMUM = 102; // GAP
    }
}
