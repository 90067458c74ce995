namespace Game
{
    // The four directions in the order the game counts them everywhere (GetArrow4, shipDirection):
    // north (up the screen), east, south, west. Graphics2D.DrawLine takes one to say which way a line sets off.
    internal static class Dir
    {
        public const byte N = 0;
        public const byte E = 1;
        public const byte S = 2;
        public const byte W = 3;
    }
}
