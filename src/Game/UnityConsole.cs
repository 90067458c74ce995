/*
 * Unity backend: it sets the resource path to the streaming assets folder, records the grid size
 * and forwards each frame and the quit request to terminalHandler. terminalHandler must be
 * assigned before RenderScreen or Quit is called.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game
{
    //Unity UI Rendering specific
    internal class UnityConsole
    {
        public static TerminalHandler terminalHandler;

        public static void SetupProgram()
        {
            ProgramState.resourcePath = Application.streamingAssetsPath + "/";
        }

        public static void SetupConsole(short screenWidth, short screenHeight)
        {
            ProgramState.screenWidth = screenWidth;
            ProgramState.screenHeight = screenHeight;
        }

        public static void RenderScreen(ColouredChar[,] screen)
        {
            terminalHandler.Render(screen);
        }

        public static void Quit()
        {
            terminalHandler.Quit();
        }
    }
}
