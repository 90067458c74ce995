namespace Game
{
    // The tutorial's blueprint look: white line drawings on its cyan wipe colour.
    internal static class TutorialDrawUtil
    {
        // A double-lined frame (the grid lines join it with ╤ ╧ ╟ ╢), corners included.
        public static void DrawBox(int fromX, int fromY, int toX, int toY)
        {
            Graphics2D.DrawHorizontalLine('═', Colour.WHITE, fromX + 1, fromY, toX);
            Graphics2D.DrawHorizontalLine('═', Colour.WHITE, fromX + 1, toY, toX);
            Graphics2D.DrawVerticalLine('║', Colour.WHITE, fromX, fromY + 1, toY);
            Graphics2D.DrawVerticalLine('║', Colour.WHITE, toX, fromY + 1, toY);
            Graphics2D.DrawCharacter(Colour.WHITE, '╔', fromX, fromY);
            Graphics2D.DrawCharacter(Colour.WHITE, '╗', toX, fromY);
            Graphics2D.DrawCharacter(Colour.WHITE, '╚', fromX, toY);
            Graphics2D.DrawCharacter(Colour.WHITE, '╝', toX, toY);
        }

        // The entities of the tutorial's system view (its list marks them •, ○ and ╬), centred on (x, y).
        public static void DrawMinorPlanet(int x, int y)
        {
            Graphics2D.DrawText("▄▄", x - 1, y - 1);
            Graphics2D.DrawText("▀▀", x - 1, y);
        }

        public static void DrawPlanet(int x, int y)
        {
            Graphics2D.DrawText("▄███▄", x - 2, y - 1);
            Graphics2D.DrawText("█████", x - 2, y);
            Graphics2D.DrawText("▀███▀", x - 2, y + 1);
        }

        public static void DrawStation(int x, int y)
        {
            Graphics2D.DrawCharacter('║', x, y - 1);
            Graphics2D.DrawText("═╬═", x - 1, y);
            Graphics2D.DrawCharacter('║', x, y + 1);
        }

        public static void DrawSun(int x, int y)
        {
            Graphics2D.DrawText("\\│/", x - 1, y - 1);
            Graphics2D.DrawText("─☼─", x - 1, y);
            Graphics2D.DrawText("/│\\", x - 1, y + 1);
        }

        // Points out the tile at (x, y) the player is asked to build on next: it flashes white.
        public static void IndicateTile(int x, int y)
        {
            Graphics2D.DrawCharacter(Colour.CYAN, ProgramState.flash ? Colour.WHITE : Colour.CYAN, '+', x, y);
        }
    }
}
