namespace Game
{
    // Images (short[x, y] of colours, Colour.TRANSPARENT = 16 not drawn) are drawn two pixel rows to a cell,
    // with half blocks, so an image w x h pixels covers w x h/2 cells from (x, y). Scenes are text, a line a row.
    internal static class ImageDrawUtil
    {
        private static readonly global::System.Random random = new global::System.Random();

        // A missing image (an art file that failed to load) draws nothing.
        public static void DrawImage(short[,] image, int x, int y)
        {
            if (image == null)
            {
                return;
            }

            int width = image.GetLength(0);
            int height = image.GetLength(1);
            for (int i = 0; i < width; i++)
            {
                for (int j = 0; j < height; j += 2)
                {
                    short top = image[i, j];
                    short bottom = j + 1 < height ? image[i, j + 1] : Colour.TRANSPARENT;
                    DrawPixels(top, bottom, x + i, y + j / 2);
                }
            }
        }

        private static void DrawPixels(short top, short bottom, int x, int y)
        {
            if (top == Colour.TRANSPARENT && bottom == Colour.TRANSPARENT)
            {
                return;
            }
            if (top == Colour.TRANSPARENT)
            {
                Graphics2D.DrawCharacter(bottom, '▄', x, y);
            }
            else if (bottom == Colour.TRANSPARENT)
            {
                Graphics2D.DrawCharacter(top, '▀', x, y);
            }
            else if (top == bottom)
            {
                Graphics2D.DrawCharacter(top, top, '█', x, y);
            }
            else
            {
                Graphics2D.DrawCharacter(top, bottom, '▀', x, y);
            }
        }

        // A scene over what is drawn already: its spaces let the picture behind show through.
        public static void DrawScene(string[] scene)
        {
            if (scene == null)
            {
                return;
            }

            for (int y = 0; y < scene.Length; y++)
            {
                for (int x = 0; x < scene[y].Length; x++)
                {
                    if (scene[y][x] != ' ')
                    {
                        Graphics2D.DrawCharacter(scene[y][x], x, y);
                    }
                }
            }
        }

        // A scene painted on a colour: every cell of it, spaces too, gets that background.
        public static void DrawScene(string[] scene, short colour)
        {
            if (scene == null)
            {
                return;
            }

            for (int y = 0; y < scene.Length; y++)
            {
                for (int x = 0; x < scene[y].Length; x++)
                {
                    Graphics2D.DrawCharacter(Colour.WHITE, colour, scene[y][x], x, y);
                }
            }
        }

        /*
         * The off-screen image the intro composes its slides in (GameState.bufferedIntroImage), in pixels.
         */

        public static void WipeBuffer(short[,] buffer, short colour)
        {
            for (int i = 0; i < buffer.GetLength(0); i++)
            {
                for (int j = 0; j < buffer.GetLength(1); j++)
                {
                    buffer[i, j] = colour;
                }
            }
        }

        // Stamps the image into the buffer with its top-left pixel at (x, y), leaving its transparent pixels out.
        public static void BufferImage(short[,] buffer, short[,] image, int x, int y)
        {
            if (image == null)
            {
                return;
            }

            for (int i = 0; i < image.GetLength(0); i++)
            {
                for (int j = 0; j < image.GetLength(1); j++)
                {
                    int bufferX = x + i;
                    int bufferY = y + j;
                    if (image[i, j] != Colour.TRANSPARENT && bufferX >= 0 && bufferY >= 0 &&
                        bufferX < buffer.GetLength(0) && bufferY < buffer.GetLength(1))
                    {
                        buffer[bufferX, bufferY] = image[i, j];
                    }
                }
            }
        }

        /*
         * Character frames: the 7 x 5 cell portraits of the crew and of whoever sends a transmission.
         * Frames 4s + 0..3 are the moods of species s + 1 (CrewUtil.GetRandomFrame: catto, beeboop, vectron,
         * lintorian, grog A, grog B), 27..30 the doggo's; 24 and 25 are static (no signal) and 26 and 31 the
         * catto and doggo officials.
         */

        private const int FRAME_WIDTH = 7;
        private const int FRAME_HEIGHT = 5;

        // Top rows (ears, antennae, hair) of each species, catto first, doggo last.
        private static readonly string[] FRAME_TOPS = new string[] {
            " ▲   ▲ ",
            "   ╥   ",
            " ▄▀▀▀▄ ",
            " ≈≈≈≈≈ ",
            " ▲▲▲▲▲ ",
            " ▄▄▄▄▄ ",
            "▐▀   ▀▌"
        };

        private static readonly short[] FRAME_COLOURS = new short[] {
            Colour.GOLD, Colour.TEAL, Colour.PINK, Colour.MINT, Colour.PURPLE, Colour.MAGENTA, Colour.BEIGE
        };

        // Eyes and mouth of the four moods.
        private static readonly string[] FRAME_EYES = new string[] { "o█o", "-█-", "^█^", "o█-" };
        private static readonly string[] FRAME_MOUTHS = new string[] { "▄▄▄", "───", "█ω█", "█o█" };

        public static void DrawCharacterFrame(byte frame, int x, int y)
        {
            if (frame == 24 || frame == 25)
            {
                DrawStaticFrame(x, y);
                return;
            }

            int species;
            int mood;
            string hat = null;
            if (frame == 26 || frame == 31)
            {
                species = frame == 26 ? 0 : 6;
                mood = 1;
                hat = " ▄███▄ ";
            }
            else if (frame >= 27)
            {
                species = 6;
                mood = frame - 27;
            }
            else
            {
                species = frame / 4;
                mood = frame % 4;
            }

            string[] rows = new string[] {
                hat ?? FRAME_TOPS[species],
                " █████ ",
                " █" + FRAME_EYES[mood] + "█ ",
                " █" + FRAME_MOUTHS[mood] + "█ ",
                "▄█████▄"
            };
            short colour = FRAME_COLOURS[species];

            for (int j = 0; j < FRAME_HEIGHT; j++)
            {
                for (int i = 0; i < FRAME_WIDTH; i++)
                {
                    char character = rows[j][i];
                    if (character == '█')
                    {
                        Graphics2D.DrawCharacter(colour, colour, ' ', x + i, y + j);
                    }
                    else if (j == 0 || j == FRAME_HEIGHT - 1)
                    {
                        if (character != ' ')
                        {
                            Graphics2D.DrawCharacter(hat != null && j == 0 ? Colour.DARK_GREY : colour, character, x + i, y + j);
                        }
                    }
                    else if (character != ' ')
                    {
                        Graphics2D.DrawCharacter(Colour.BLACK, colour, character, x + i, y + j);
                    }
                }
            }
        }

        private static void DrawStaticFrame(int x, int y)
        {
            for (int i = 0; i < FRAME_WIDTH; i++)
            {
                for (int j = 0; j < FRAME_HEIGHT; j++)
                {
                    Graphics2D.DrawCharacter(random.Next(2) == 0 ? Colour.LIGHT_GREY : Colour.DARK_GREY, Colour.BLACK, "░▒▓ "[random.Next(4)], x + i, y + j);
                }
            }
        }
    }
}
