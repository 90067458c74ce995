// GAP-SCAFFOLD: section F members owned by helper Core; merge into Constant.cs or repoint callers
namespace Game
{
    internal static partial class Constant
    {
        public const int MODE_MAPSAVE_CUTSCENE = 138; // GAP
    }
}
