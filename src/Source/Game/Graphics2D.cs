namespace Game
{
    // The character-cell frame buffer and the 2D drawing primitives every renderer draws with.
    // Positions are cells, x to the right and y down from the top-left corner; colours are Game.Colour's 0-15.
    // Anything drawn outside the screen is dropped (clipped), so callers may draw partly off screen.
    internal static class Graphics2D
    {
        // The screen: a square window (960x960 in Unity) of cells half as wide as they are high.
        public const int CHARACTERS_WIDE = 128;
        public const int CHARACTERS_HIGH = 64;

        // Lines of a database page shown at once (DatabaseRenderer draws lines cursor .. cursor + 32).
        public const int DATABASE_LINES_PER_PAGE = 32;

        // Width and height, in pixels, of a frame of the database's turning planet; the planet turns through
        // PLANET_ANGLE_SQUARED frames (GameState.planet3dAngleY).
        public const int PLANET_SIZE = 32;
        public const int PLANET_ANGLE_SQUARED = 64;

        private const string LINE_BREAK = "<br/>";

        public static ColouredChar[,] screen = new ColouredChar[CHARACTERS_WIDE, CHARACTERS_HIGH];

        // Called before each frame is drawn: blanks the screen to the mode's wipe colour.
        public static void ClearScreenBuffer()
        {
            for (int x = 0; x < CHARACTERS_WIDE; x++)
            {
                for (int y = 0; y < CHARACTERS_HIGH; y++)
                {
                    screen[x, y].Character = ' ';
                    screen[x, y].FrontColour = Colour.WHITE;
                    screen[x, y].BackColour = ProgramState.wipeColour;
                }
            }
        }

        // Called after each frame is drawn: hands the buffer to the front end the program runs in.
        public static void Render()
        {
            if (ProgramState.isUnity)
            {
                UnityConsole.RenderScreen(screen);
            }
            else if (ProgramState.isWindows)
            {
                WindowsConsole.RenderScreen(screen);
            }
            else
            {
                LinuxConsole.RenderScreen(screen);
            }
        }

        // Covers the database page in white again; DatabaseProcessor then clears it away cell by cell.
        public static void RefreshDatabaseFade()
        {
            for (int x = 0; x < GameState.databaseFadeImage.GetLength(0); x++)
            {
                for (int y = 0; y < GameState.databaseFadeImage.GetLength(1); y++)
                {
                    GameState.databaseFadeImage[x, y] = true;
                }
            }
        }

        private static bool IsOnScreen(int x, int y)
        {
            return x >= 0 && y >= 0 && x < CHARACTERS_WIDE && y < CHARACTERS_HIGH;
        }

        /*
         * Characters
         */

        // White, on the background already there.
        public static void DrawCharacter(char character, int x, int y)
        {
            DrawCharacter(Colour.WHITE, character, x, y);
        }

        // In a colour, on the background already there.
        public static void DrawCharacter(short colour, char character, int x, int y)
        {
            if (IsOnScreen(x, y))
            {
                screen[x, y].Character = character;
                screen[x, y].FrontColour = colour;
            }
        }

        public static void DrawCharacter(short frontColour, short backColour, char character, int x, int y)
        {
            if (IsOnScreen(x, y))
            {
                screen[x, y].Character = character;
                screen[x, y].FrontColour = frontColour;
                screen[x, y].BackColour = backColour;
            }
        }

        // Fills the whole cell with the colour: front and back alike (a block, or a space that shows the colour).
        public static void DrawCharacterRaw(short colour, char character, int x, int y)
        {
            DrawCharacter(colour, colour, character, x, y);
        }

        // A shadow: the character in a darker shade of the background it falls on.
        public static void DrawShadowCharacter(char character, int x, int y)
        {
            if (IsOnScreen(x, y))
            {
                DrawCharacter(Colour.Darken(screen[x, y].BackColour), character, x, y);
            }
        }

        public static void SetBackground(short colour, int x, int y)
        {
            if (IsOnScreen(x, y))
            {
                screen[x, y].BackColour = colour;
            }
        }

        public static void SetForeground(short colour, int x, int y)
        {
            if (IsOnScreen(x, y))
            {
                screen[x, y].FrontColour = colour;
            }
        }

        /*
         * Text: one line from (x, y) to the right, on the background already there.
         */

        public static void DrawText(string text, int x, int y)
        {
            DrawColouredText(text, Colour.WHITE, x, y);
        }

        // Marks the key that does the action: the first letter of the text that is the key, in either case.
        public static void DrawText(string text, int x, int y, char highlight)
        {
            DrawText(text, x, y);
            DrawHighlight(text, x, y, highlight);
        }

        // Centred on x.
        public static void DrawCentreText(string text, int x, int y)
        {
            DrawText(text, x - text.Length / 2, y);
        }

        public static void DrawCentreText(string text, int x, int y, char highlight)
        {
            DrawText(text, x - text.Length / 2, y, highlight);
        }

        // Ending on x.
        public static void DrawRightText(string text, int x, int y)
        {
            DrawText(text, x - text.Length + 1, y);
        }

        public static void DrawColouredText(string text, short colour, int x, int y)
        {
            for (int i = 0; i < text.Length; i++)
            {
                DrawCharacter(colour, text[i], x + i, y);
            }
        }

        public static void DrawColouredRightText(string text, short colour, int x, int y)
        {
            DrawColouredText(text, colour, x - text.Length + 1, y);
        }

        public static void DrawColouredRightText(string text, short frontColour, short backColour, int x, int y)
        {
            int startX = x - text.Length + 1;
            for (int i = 0; i < text.Length; i++)
            {
                DrawCharacter(frontColour, backColour, text[i], startX + i, y);
            }
        }

        // Lines are separated by <br/>, as the language texts write them.
        public static void DrawMultilineText(string text, int x, int y)
        {
            string[] lines = text.Split(LINE_BREAK);
            for (int i = 0; i < lines.Length; i++)
            {
                DrawText(lines[i], x, y + i);
            }
        }

        // From (x, y) downwards.
        public static void DrawTextVertically(string text, int x, int y)
        {
            for (int i = 0; i < text.Length; i++)
            {
                DrawCharacter(text[i], x, y + i);
            }
        }

        // As the option highlightCharacterMode asks: white on red, or red on the background already there.
        private static void DrawHighlight(string text, int x, int y, char highlight)
        {
            char key = char.ToLowerInvariant(highlight);
            for (int i = 0; i < text.Length; i++)
            {
                if (char.ToLowerInvariant(text[i]) == key)
                {
                    if (ProgramState.highlightCharacterMode)
                    {
                        DrawCharacter(Colour.RED, text[i], x + i, y);
                    }
                    else
                    {
                        DrawCharacter(Colour.WHITE, Colour.RED, text[i], x + i, y);
                    }
                    return;
                }
            }
        }

        /*
         * Boxes: filled with the colour, corners included (from and to are both inside the box).
         */

        public static void DrawBox(short colour, int fromX, int fromY, int toX, int toY)
        {
            for (int x = fromX; x <= toX; x++)
            {
                for (int y = fromY; y <= toY; y++)
                {
                    DrawCharacter(Colour.WHITE, colour, ' ', x, y);
                }
            }
        }

        // As DrawBox, with its four corner cells left out so that it looks rounded.
        public static void DrawRoundedBox(short colour, int fromX, int fromY, int toX, int toY)
        {
            for (int x = fromX; x <= toX; x++)
            {
                for (int y = fromY; y <= toY; y++)
                {
                    bool corner = (x == fromX || x == toX) && (y == fromY || y == toY) && fromX < toX && fromY < toY;
                    if (!corner)
                    {
                        DrawCharacter(Colour.WHITE, colour, ' ', x, y);
                    }
                }
            }
        }

        /*
         * Lines
         */

        // A straight line, both ends included, drawn with the line character nearest its slope.
        public static void DrawLine(short colour, int fromX, int fromY, int toX, int toY)
        {
            DrawStraightLine(GetLineCharacter(toX - fromX, toY - fromY, '─', '│'), colour, fromX, fromY, toX, toY, false);
        }

        // A right-angled line, both ends included, that sets off along the direction's axis (Dir.N or Dir.S:
        // up or down first, then across; Dir.E or Dir.W: across first, then up or down).
        public static void DrawLine(short colour, int fromX, int fromY, int toX, int toY, byte direction)
        {
            bool verticalFirst = direction == Dir.N || direction == Dir.S;
            int cornerX = verticalFirst ? fromX : toX;
            int cornerY = verticalFirst ? toY : fromY;

            if (fromY != toY || fromX == toX)
            {
                DrawStraightLine('│', colour, cornerX, verticalFirst ? fromY : cornerY, cornerX, verticalFirst ? cornerY : toY, false);
            }
            if (fromX != toX)
            {
                DrawStraightLine('─', colour, verticalFirst ? cornerX : fromX, cornerY, verticalFirst ? toX : cornerX, cornerY, false);
            }

            if (fromX != toX && fromY != toY)
            {
                bool joinsAbove = verticalFirst ? fromY < toY : toY < fromY;
                bool joinsLeft = verticalFirst ? toX < fromX : fromX < toX;
                char corner = joinsAbove ? (joinsLeft ? '┘' : '└') : (joinsLeft ? '┐' : '┌');
                DrawCharacter(colour, corner, cornerX, cornerY);
            }
        }

        // A line of solid blocks, both ends included.
        public static void DrawThickLine(short colour, int fromX, int fromY, int toX, int toY)
        {
            DrawStraightLine('█', colour, fromX, fromY, toX, toY, false);
        }

        // A double line between the two points, leaving both end points as they are.
        public static void DrawDoubleLineExclusive(short colour, int fromX, int fromY, int toX, int toY)
        {
            DrawStraightLine(GetLineCharacter(toX - fromX, toY - fromY, '═', '║'), colour, fromX, fromY, toX, toY, true);
        }

        // A straight line of the given character, both ends included.
        public static void DrawDiagonalLine(char character, short colour, int fromX, int fromY, int toX, int toY)
        {
            DrawStraightLine(character, colour, fromX, fromY, toX, toY, false);
        }

        // From fromX up to, not including, toX.
        public static void DrawHorizontalLine(char character, short colour, int fromX, int y, int toX)
        {
            for (int x = fromX; x < toX; x++)
            {
                DrawCharacter(colour, character, x, y);
            }
        }

        public static void DrawHorizontalLine(char character, short frontColour, short backColour, int fromX, int y, int toX)
        {
            for (int x = fromX; x < toX; x++)
            {
                DrawCharacter(frontColour, backColour, character, x, y);
            }
        }

        // From fromY down to, not including, toY.
        public static void DrawVerticalLine(char character, short colour, int x, int fromY, int toY)
        {
            for (int y = fromY; y < toY; y++)
            {
                DrawCharacter(colour, character, x, y);
            }
        }

        public static void DrawVerticalLine(char character, short frontColour, short backColour, int x, int fromY, int toY)
        {
            for (int y = fromY; y < toY; y++)
            {
                DrawCharacter(frontColour, backColour, character, x, y);
            }
        }

        // Bresenham's line; exclusive leaves out both end points.
        private static void DrawStraightLine(char character, short colour, int fromX, int fromY, int toX, int toY, bool exclusive)
        {
            int distanceX = global::System.Math.Abs(toX - fromX);
            int distanceY = -global::System.Math.Abs(toY - fromY);
            int stepX = fromX < toX ? 1 : -1;
            int stepY = fromY < toY ? 1 : -1;
            int error = distanceX + distanceY;
            int x = fromX;
            int y = fromY;

            while (true)
            {
                bool end = x == toX && y == toY;
                if (!exclusive || ((x != fromX || y != fromY) && !end))
                {
                    DrawCharacter(colour, character, x, y);
                }
                if (end)
                {
                    break;
                }
                int doubleError = 2 * error;
                if (doubleError >= distanceY)
                {
                    error += distanceY;
                    x += stepX;
                }
                if (doubleError <= distanceX)
                {
                    error += distanceX;
                    y += stepY;
                }
            }
        }

        // The character that looks most like a line of this slope (a cell is twice as high as it is wide).
        private static char GetLineCharacter(int distanceX, int distanceY, char horizontal, char vertical)
        {
            int width = global::System.Math.Abs(distanceX);
            int height = global::System.Math.Abs(distanceY) * 2;
            if (height * 2 < width)
            {
                return horizontal;
            }
            if (width * 2 < height)
            {
                return vertical;
            }
            return (distanceX > 0) == (distanceY > 0) ? '\\' : '/';
        }

        /*
         * The database's turning planet
         */

        // Each entry of rles is one frame of the planet, turned by [planet3dAngleX, planet3dAngleY]: PLANET_SIZE x
        // PLANET_SIZE pixels as (colour, count) byte pairs, row by row. The frame is scaled and centred on (x, y).
        public static void Draw3dPlanet(byte[,][] rles, int x, int y, float scale)
        {
            if (rles == null)
            {
                return;
            }
            byte[] frame = rles[GameState.planet3dAngleX % rles.GetLength(0), GameState.planet3dAngleY % rles.GetLength(1)];
            int size = (int)(PLANET_SIZE * scale);
            if (frame == null || size < 1)
            {
                return;
            }

            short[,] planet = new short[PLANET_SIZE, PLANET_SIZE];
            int index = 0;
            for (int i = 0; i < PLANET_SIZE * PLANET_SIZE; i++)
            {
                planet[i % PLANET_SIZE, i / PLANET_SIZE] = Colour.TRANSPARENT;
            }
            for (int i = 0; i + 1 < frame.Length; i += 2)
            {
                for (int j = 0; j < frame[i + 1] && index < PLANET_SIZE * PLANET_SIZE; j++)
                {
                    planet[index % PLANET_SIZE, index / PLANET_SIZE] = frame[i];
                    index++;
                }
            }

            short[,] scaled = new short[size, size];
            for (int i = 0; i < size; i++)
            {
                for (int j = 0; j < size; j++)
                {
                    scaled[i, j] = planet[i * PLANET_SIZE / size, j * PLANET_SIZE / size];
                }
            }
            ImageDrawUtil.DrawImage(scaled, x - size / 2, y - size / 4);
        }

        /*
         * Arrows (the code page 437 ones; the diagonals are drawn as slashes)
         */

        // 0 north, 1 east, 2 south, 3 west.
        public static char GetArrow4(byte direction)
        {
            switch (direction)
            {
                case 1: return '→';
                case 2: return '↓';
                case 3: return '←';
                default: return '↑';
            }
        }

        // 0 north, then clockwise in steps of 45 degrees.
        public static char GetArrow8(byte direction)
        {
            switch (direction)
            {
                case 1: return '/';
                case 2: return '→';
                case 3: return '\\';
                case 4: return '↓';
                case 5: return '/';
                case 6: return '←';
                case 7: return '\\';
                default: return '↑';
            }
        }

        // 0 north, then clockwise in steps of 30 degrees (12 is north again).
        public static char GetArrow12(byte direction)
        {
            switch (direction)
            {
                case 1:
                case 2: return '/';
                case 3: return '→';
                case 4:
                case 5: return '\\';
                case 6: return '↓';
                case 7:
                case 8: return '/';
                case 9: return '←';
                case 10:
                case 11: return '\\';
                default: return '↑';
            }
        }

        // An angle as MathsUtil.ATanFull gives it for a screen offset: 0 up, then anticlockwise (90 left).
        public static char GetArrowDirection(int angle)
        {
            switch ((angle + 22) / 45 % 8)
            {
                case 1: return '\\';
                case 2: return '←';
                case 3: return '/';
                case 4: return '↓';
                case 5: return '\\';
                case 6: return '→';
                case 7: return '/';
                default: return '↑';
            }
        }
    }
}
