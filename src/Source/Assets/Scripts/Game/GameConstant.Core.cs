// GAP-SCAFFOLD: section F members owned by helper Core; merge into GameConstant.cs or repoint callers
namespace Game
{
    internal static partial class GameConstant
    {
        public const byte MUSIC_MODE_NORMAL = 2; // GAP
        public const byte MUSIC_MODE_OFF = 0; // GAP
        public const byte VOLUME_MAX = 2; // GAP
        public const byte VOLUME_OFF = 0; // GAP
    }
}
