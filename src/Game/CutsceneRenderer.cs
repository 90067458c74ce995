namespace Game
{
    // Draws the slide of the cutscene that GameState.cutsceneIndex and cutsceneSlide select (Resource.cutscenes: 0 the
    // ship's self-destruct, 1 Rotingula, 2 the big seed, 3 the ending) on black: its image in the middle of the screen,
    // its three lines of text under it. CutsceneProcessor moves the slides and GameState.cutsceneFrame on.
    internal class CutsceneRenderer
    {
        // CutsceneSlide.mode: 0 one image (or none); 2 its three images in turn, one a frame; 3 its two images side by side
        private const byte MODE_ANIMATED = 2;
        private const byte MODE_SIDE_BY_SIDE = 3;

        private const int SIDE_BY_SIDE_SPACING = 4;
        // rows left under the images for the text
        private const int TEXT_ROWS = 10;

        public void Draw()
        {
            // read once: the processing thread moves them on (and back to 0) while this draws
            byte cutsceneIndex = GameState.cutsceneIndex;
            byte slideIndex = GameState.cutsceneSlide;
            // Past the last slide, where the processor switches mode one step later, nothing is
            // drawn.
            if (cutsceneIndex >= Resource.cutscenes.Length || slideIndex >= Resource.cutscenes[cutsceneIndex].slides.Length)
            {
                return;
            }

            CutsceneSlide slide = Resource.cutscenes[cutsceneIndex].slides[slideIndex];
            // Centres images above the text rows: screenHeight 60 gives imageY 25.
            int imageY = (ProgramState.screenHeight - TEXT_ROWS) / 2;

            switch (slide.mode)
            {
                case MODE_ANIMATED:
                    // cutsceneFrame rises once per 100 ms step, so each image shows for one step.
                    switch (GameState.cutsceneFrame % 3)
                    {
                        case 0: DrawCentredImage(slide.image1, ProgramState.midScreenX, imageY); break;
                        case 1: DrawCentredImage(slide.image2, ProgramState.midScreenX, imageY); break;
                        default: DrawCentredImage(slide.image3, ProgramState.midScreenX, imageY); break;
                    }
                    break;

                case MODE_SIDE_BY_SIDE:
                    int width1 = slide.image1 == null ? 0 : slide.image1.GetLength(0);
                    int width2 = slide.image2 == null ? 0 : slide.image2.GetLength(0);
                    // Centres the pair with its gap: widths 20 and 30 at midScreenX 80 give left
                    // 53 and centres 63 and 92.
                    int left = ProgramState.midScreenX - (width1 + SIDE_BY_SIDE_SPACING + width2) / 2;
                    DrawCentredImage(slide.image1, left + width1 / 2, imageY);
                    DrawCentredImage(slide.image2, left + width1 + SIDE_BY_SIDE_SPACING + width2 / 2, imageY);
                    break;

                default:
                    DrawCentredImage(slide.image1, ProgramState.midScreenX, imageY);
                    break;
            }

            // Text sits two rows into the bottom area: height 60 draws rows 52 to 54.
            int textY = ProgramState.screenHeight - TEXT_ROWS + 2;
            Graphics2D.DrawCentreText(slide.topLine, ProgramState.midScreenX, textY);
            Graphics2D.DrawCentreText(slide.middleLine, ProgramState.midScreenX, textY + 1);
            Graphics2D.DrawCentreText(slide.bottomLine, ProgramState.midScreenX, textY + 2);
        }

        // An image of w x h pixels covers w x h/2 cells (ImageDrawUtil); a missing one draws nothing
        private static void DrawCentredImage(short[,] image, int x, int y)
        {
            if (image == null)
            {
                return;
            }

            // h/4 is half of the h/2 cells: a 40 x 32 image at (80, 25) starts at (60, 17).
            ImageDrawUtil.DrawImage(image, x - image.GetLength(0) / 2, y - image.GetLength(1) / 4);
        }
    }
}
