/*
 * Draws the saving screen: the title image, a boxed, centred saving label with a spinner under it,
 * then the credits strip; DrawCredits is static so it can run without an instance.
 */
namespace Game
{
    class SavingRenderer
    {
        public void Draw()
        {
            ImageDrawUtil.DrawImage(Resource.title, ProgramState.midScreenX - 32, (int)ProgramState.menuTitlePosition);

            Graphics2D.DrawRoundedBox(ProgramState.actionInterfaceColour, ProgramState.midScreenX-10, ProgramState.midScreenY - 2, ProgramState.midScreenX + 10, ProgramState.midScreenY + 9);
            // The label starts half its length plus 3 left of centre; with midScreenX 40 and a
            // 6-character text it starts at 34.
            UiDrawUtil.DrawButton(ProgramState.language.GetText("saving"), 0, ProgramState.midScreenX-(ProgramState.language.GetText("saving").Length/2)-3, ProgramState.midScreenY, 2);
            
            UiDrawUtil.DrawLoadingSpinner(ProgramState.midScreenX-2, ProgramState.midScreenY + 5);
            
            DrawCredits();
        }

        public static void DrawCredits()
        {
            string copywriteText = ProgramState.language.GetText("credits1") + " " + ProgramState.language.GetText("credits2");
            // Both boxes lie on the bottom row as backdrops, one under the version text and one
            // spanning the right-aligned credits line to the last column.
            Graphics2D.DrawRoundedBox(0, 0, ProgramState.screenHeight-1, "v0.135".Length - 1, ProgramState.screenHeight - 1);
            Graphics2D.DrawRoundedBox(0, ProgramState.screenWidth-copywriteText.Length, ProgramState.screenHeight-1, ProgramState.screenWidth-1, ProgramState.screenHeight - 1);
            Graphics2D.DrawRightText(copywriteText, ProgramState.screenWidth-1, ProgramState.screenHeight-1);
            Graphics2D.DrawText("v0.135", 0, ProgramState.screenHeight-1);
        }
    }
}
