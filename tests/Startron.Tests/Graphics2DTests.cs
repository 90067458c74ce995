/*
 * Checks Graphics2D's drawing primitives by reading the static screen buffer back, indexed [x, y].
 * The constructor clears that buffer to black and turns highlight-character mode off. xUnit makes
 * a new instance for every test, so each test starts from a blank screen. RowText reads characters
 * along a row. SetField writes private TerminalHandler fields through reflection, so the Render
 * test can build a terminal without the front end.
 */
using System.Reflection;
using Xunit;

namespace Game.Tests
{
    // The rules every renderer's drawing rests on: clipping, text alignment, transparency, key highlighting,
    // the SDARS menu layout, and the frame reaching the front end.
    [Collection("Global state")]
    public class Graphics2DTests
    {
        private const int W = Graphics2D.CHARACTERS_WIDE;
        private const int H = Graphics2D.CHARACTERS_HIGH;

        public Graphics2DTests()
        {
            ProgramState.wipeColour = Colour.BLACK;
            ProgramState.highlightCharacterMode = false;
            Graphics2D.ClearScreenBuffer();
        }

        [Fact]
        public void DrawingPastTheEdgesIsClippedNotAnError()
        {
            // Every call below starts or ends off screen; the test passes only if none throws and
            // the in-bounds cells still come out right.
            Graphics2D.DrawBox(Colour.RED, W - 2, H - 2, W + 5, H + 5);
            // With x = -1, 'a' is dropped, so 'b' lands at 0 and 'c' at 1.
            Graphics2D.DrawText("abc", -1, 0);
            // Right text ends on x, so with x = W the 'z' is clipped and 'y' lands on the last
            // column.
            Graphics2D.DrawRightText("xyz", W, H - 1);
            Graphics2D.DrawRoundedBox(Colour.RED, -5, -5, 10, -1);
            Graphics2D.DrawLine(Colour.WHITE, -10, 3, W + 10, 3);
            // This line lies wholly off screen at x = -3; nothing is asserted for it beyond not
            // throwing.
            Graphics2D.DrawLine(Colour.WHITE, -3, -3, -3, H + 3, Dir.S);
            // Text runs down from y = H - 2: 'v' sits at H - 2, 'e' at H - 1, and the rest falls
            // below the screen.
            Graphics2D.DrawTextVertically("vertical", 5, H - 2);
            // The image's top two pixel rows fall on cell row -1 and are clipped; its column 0,
            // rows 2 and 3, lands in cell (W - 1, 0).
            ImageDrawUtil.DrawImage(new short[4, 4], W - 1, -1);

            Assert.Equal('b', Graphics2D.screen[0, 0].Character);
            Assert.Equal('c', Graphics2D.screen[1, 0].Character);
            Assert.Equal('y', Graphics2D.screen[W - 1, H - 1].Character);
            Assert.Equal(Colour.RED, Graphics2D.screen[W - 1, H - 2].BackColour);
            Assert.Equal('─', Graphics2D.screen[0, 3].Character);
            Assert.Equal('─', Graphics2D.screen[W - 1, 3].Character);
            Assert.Equal('e', Graphics2D.screen[5, H - 1].Character);
            Assert.Equal('█', Graphics2D.screen[W - 1, 0].Character);
        }

        [Fact]
        public void CentredTextIsCentredOnXAndRightTextEndsOnX()
        {
            // Five characters centred on 10 start at 10 - 5 / 2 = 8 and cover 8 to 12.
            Graphics2D.DrawCentreText("abcde", 10, 1);
            // "xyz" ending on 10 covers 8 to 10, which leaves 11 blank.
            Graphics2D.DrawRightText("xyz", 10, 2);
            Graphics2D.DrawColouredRightText("12", Colour.WHITE, Colour.RED, 10, 3);

            Assert.Equal("abcde", RowText(8, 1, 5));
            Assert.Equal("xyz", RowText(8, 2, 3));
            Assert.Equal("12", RowText(9, 3, 2));
            Assert.Equal(Colour.RED, Graphics2D.screen[10, 3].BackColour);
            Assert.Equal(' ', Graphics2D.screen[11, 2].Character);
        }

        [Fact]
        public void ImagesDrawTwoPixelRowsACellAndLeaveTransparentPixelsAlone()
        {
            // The image is 3 pixels wide and 4 high. Pixel rows 0 and 1 share cell row 1, and rows
            // 2 and 3 share cell row 2.
            Graphics2D.DrawBox(Colour.BLUE, 0, 0, 3, 3);
            short[,] image = new short[3, 4];
            image[0, 0] = Colour.TRANSPARENT; image[0, 1] = Colour.RED;
            image[1, 0] = Colour.RED; image[1, 1] = Colour.TRANSPARENT;
            image[2, 0] = Colour.RED; image[2, 1] = Colour.GREEN;
            for (int x = 0; x < 3; x++)
            {
                image[x, 2] = Colour.TRANSPARENT;
                image[x, 3] = Colour.TRANSPARENT;
            }

            ImageDrawUtil.DrawImage(image, 1, 1);
            // A null image draws nothing and does not throw.
            ImageDrawUtil.DrawImage(null, 0, 0);

            // Column 0 has a transparent top over red, so it becomes '▄' in red, keeping the box's
            // blue background.
            Assert.Equal('▄', Graphics2D.screen[1, 1].Character);
            Assert.Equal(Colour.RED, Graphics2D.screen[1, 1].FrontColour);
            Assert.Equal(Colour.BLUE, Graphics2D.screen[1, 1].BackColour);
            Assert.Equal('▀', Graphics2D.screen[2, 1].Character);
            Assert.Equal(Colour.BLUE, Graphics2D.screen[2, 1].BackColour);
            // Column 2 has red over green, and with no transparent half, green becomes the
            // background.
            Assert.Equal(Colour.GREEN, Graphics2D.screen[3, 1].BackColour);
            // Pixel rows 2 and 3 are both transparent, so the cell below keeps the box's blank
            // blue.
            Assert.Equal(' ', Graphics2D.screen[1, 2].Character);
            Assert.Equal(Colour.BLUE, Graphics2D.screen[1, 2].BackColour);
        }

        [Fact]
        public void TheKeyCharacterIsWhiteOnRedOrRedAsTheOptionSays()
        {
            Graphics2D.DrawBox(Colour.BLUE, 0, 0, 20, 1);
            // The key 'f' highlights the 'F' at 0 regardless of case. The 'f' of "futons" at 5
            // stays plain blue, so only the first match is marked.
            Graphics2D.DrawText("Fire futons", 0, 0, 'f');
            ProgramState.highlightCharacterMode = true;
            Graphics2D.DrawText("Fire futons", 0, 1, 'f');

            Assert.Equal(Colour.RED, Graphics2D.screen[0, 0].BackColour);
            Assert.Equal(Colour.WHITE, Graphics2D.screen[0, 0].FrontColour);
            Assert.Equal(Colour.BLUE, Graphics2D.screen[5, 0].BackColour);
            Assert.Equal(Colour.RED, Graphics2D.screen[0, 1].FrontColour);
            Assert.Equal(Colour.BLUE, Graphics2D.screen[0, 1].BackColour);
        }

        [Fact]
        public void AnSdarsMenuStandsOnYGreysWhatIsUnavailableAndHidesHiddenButtons()
        {
            // All actions are on except ACTION_BACK, and animation is off, so buttons are drawn
            // whole in a single call.
            ProgramState.language = new DefaultLanguage();
            ProgramState.uiAnimation = false;
            ProgramState.actionInterfaceColour = Colour.BLUE;
            for (int i = 0; i < Sdars.MAX_ACTIONS; i++)
            {
                Sdars.availableActions[i] = true;
            }
            Sdars.availableActions[Sdars.ACTION_BACK] = false;

            // Bridge, Readyroom, Cargo bay, Engineering, Quarters, Cosmic database, (John: hidden), Log,
            // Transmissions, Leave (dynamic, unavailable), Quit.
            SdarsDrawUtil.DrawMenu(Sdars.INTERIOR_SHIP_MENU, 0, H);
            // With y = H, buttons stack upward from row H - 1, one per row, and their text starts
            // at x + 1. The hidden button takes no row, so the ten shown end with Bridge at H -
            // 10.
            Assert.Equal("Quit", RowText(1, H - 1, 4));
            Assert.Equal(Colour.RED, Graphics2D.screen[1, H - 1].BackColour);
            Assert.Equal("Leave", RowText(1, H - 2, 5));
            Assert.Equal(Colour.DARK_GREY, Graphics2D.screen[1, H - 2].BackColour);
            Assert.Equal("Log (`)", RowText(1, H - 4, 7));
            Assert.Equal("Cosmic database", RowText(1, H - 5, 15));
            Assert.Equal("Bridge", RowText(1, H - 10, 6));

            // Drawn to the right from x = W - 1, the first button again sits one row above y.
            // Quit's four letters take W - 5 to W - 2, and the edge cell W - 1 gets the interface
            // colour.
            SdarsDrawUtil.DrawMenu(Sdars.TUTORIAL_GENERAL_MENU, W - 1, H - 20, drawToRight: true);
            Assert.Equal("Quit", RowText(W - 5, H - 21, 4));
            Assert.Equal(Colour.BLUE, Graphics2D.screen[W - 1, H - 21].BackColour);
        }

        [Fact]
        public void RenderHandsTheFrameToTheUnityTerminalTopRowFirst()
        {
            // Chunk sizes of W and H with 1 by 1 dirty arrays make a single chunk cover the whole
            // screen. isUnity sends Render to UnityConsole.terminalHandler.
            TerminalHandler handler = new TerminalHandler { width = W, height = H };
            SetField(handler, "screen", new ColouredChar[W, H]);
            SetField(handler, "horizontalChunkSize", W);
            SetField(handler, "verticalChunkSize", H);
            handler.dirtyFrontChunks = new bool[1, 1];
            handler.dirtyBackChunks = new bool[1, 1];
            UnityConsole.terminalHandler = handler;
            ProgramState.isUnity = true;

            Graphics2D.DrawCharacter(Colour.GOLD, Colour.PURPLE, '@', 3, 0);
            Graphics2D.Render();
            // Turned off before the asserts, so a failing assert cannot leave Unity mode on for
            // later tests.
            ProgramState.isUnity = false;

            // Rows are flipped on the way: buffer row y becomes terminal row H - 1 - y, so (3, 0)
            // arrives at (3, H - 1).
            ColouredChar top = handler.GetScreen()[3, H - 1];
            Assert.Equal('@', top.Character);
            Assert.Equal(Colour.GOLD, top.FrontColour);
            Assert.Equal(Colour.PURPLE, top.BackColour);
            Assert.True(handler.dirtyFrontChunks[0, 0]);
        }

        /// <summary>
        /// Reads length characters rightward from (x, y); RowText(8, 1, 5) reads columns 8 to 12,
        /// and a run past the edge throws IndexOutOfRangeException.
        /// </summary>
        private static string RowText(int x, int y, int length)
        {
            string text = "";
            for (int i = 0; i < length; i++)
            {
                text += Graphics2D.screen[x + i, y].Character;
            }
            return text;
        }

        /// <summary>
        /// GetField returns null when no private instance field has that name, and SetValue then
        /// throws NullReferenceException.
        /// </summary>
        private static void SetField(object target, string name, object value)
        {
            target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
        }
    }
}
