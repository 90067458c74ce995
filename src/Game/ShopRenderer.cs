/*
 * Draws the shop panel and tile info only when the UI is shown, placing the panel 10 lower while
 * transmissions or the log are open.
 */
namespace Game
{
    class ShopRenderer
    {
        public void Draw(string title)
        {
            if(ProgramState.showUi)
            {
                UiDrawUtil.DrawShop(title, ProgramState.midScreenX - 35, GameState.transmissionsOpen || GameState.captainsLogOpen ? ProgramState.midScreenY : ProgramState.midScreenY - 10);
                UiDrawUtil.DrawTileInfo(20, 8);
            }
        }
    }
}
