/*
 * Renders the current intro slide while introSlide is in range, and draws nothing once it passes
 * the end. The slide's puppets are painted into a shared buffer that is cleared to the slide
 * colour first, and the buffer is then drawn to the screen. Four boxes frame the screen edges, and
 * the three text lines are revealed typewriter-style by one shared character count. The fade image
 * is drawn last, over the screen's four quadrants.
 */
namespace Game {
  internal class IntroRenderer {

    public void Draw() {
      if (GameState.introSlide < Resource.introSlides.Length) {
        Slide slide = Resource.introSlides[GameState.introSlide];

        ImageDrawUtil.WipeBuffer(
          GameState.bufferedIntroImage,
          slide.wipeColour
        );

        if (slide.slidePuppets != null) {
          foreach (SlidePuppet puppet in slide.slidePuppets) {
            // Vibrating puppets shift one column left or right depending on the GameState.vibrate
            // toggle; y is doubled when buffered.
            ImageDrawUtil.BufferImage(
              GameState.bufferedIntroImage,
              puppet.image,
              (int)puppet.x + (puppet.vibrate ? GameState.vibrate ? 1 : -1 : 0),
              (int)puppet.y * 2
            );
          }
        }

        ImageDrawUtil.DrawImage(GameState.bufferedIntroImage, 0, 0);

        // Four boxes cover a 16-cell band on the left, right, top and bottom edges.
        Graphics2D.DrawBox(
          0,
          0,
          0,
          16,
          ProgramState.screenHeight
        );
        Graphics2D.DrawBox(
          0,
          ProgramState.screenWidth - 16,
          0,
          ProgramState.screenWidth,
          ProgramState.screenHeight
        );
        Graphics2D.DrawBox(
          0,
          16,
          0,
          ProgramState.screenWidth - 16,
          16
        );
        Graphics2D.DrawBox(
          0,
          16,
          ProgramState.screenHeight - 16,
          ProgramState.screenWidth - 16,
          ProgramState.screenHeight
        );

        // textLength counts characters revealed across all three lines in order; e.g. top 10,
        // middle 8, textLength 14 shows the full top line, the middle line's first 4 characters
        // and no bottom line yet.
        if (slide.topLine.Length > 0) {
          if (slide.textLength < slide.topLineLength) {
            Graphics2D.DrawText(
              slide.topLine.Substring(0, slide.textLength),
              slide.textX,
              slide.textY
            );
          } else {
            Graphics2D.DrawText(
              slide.topLine,
              slide.textX,
              slide.textY
            );
          }
        }

        if (slide.middleLine.Length > 0 && slide.textLength > slide.topLineLength) {
          if (slide.textLength - slide.topLineLength < slide.middleLineLength) {
            Graphics2D.DrawText(
              slide.middleLine.Substring(0, slide.textLength - slide.topLineLength),
              slide.textX,
              slide.textY + 1
            );
          } else {
            Graphics2D.DrawText(
              slide.middleLine,
              slide.textX,
              slide.textY + 1
            );
          }
        }

        if (slide.bottomLine.Length > 0 && slide.textLength > slide.topLineLength + slide.middleLineLength) {
          if (slide.textLength - slide.topLineLength - slide.middleLineLength < slide.bottomLineLength) {
            Graphics2D.DrawText(
              slide.bottomLine.Substring(0, slide.textLength - slide.topLineLength - slide.middleLineLength),
              slide.textX,
              slide.textY + 2
            );
          } else {
            Graphics2D.DrawText(
              slide.bottomLine,
              slide.textX,
              slide.textY + 2
            );
          }
        }

        // Drawn once per quadrant, starting at the origin and the mid-screen points, so the fade
        // image covers the whole screen.
        ImageDrawUtil.DrawImage(GameState.screenFadeImage, 0, 0);
        ImageDrawUtil.DrawImage(GameState.screenFadeImage, ProgramState.midScreenX, 0);
        ImageDrawUtil.DrawImage(GameState.screenFadeImage, 0, ProgramState.midScreenY);
        ImageDrawUtil.DrawImage(GameState.screenFadeImage, ProgramState.midScreenX, ProgramState.midScreenY);
      }
    }

  }

}
