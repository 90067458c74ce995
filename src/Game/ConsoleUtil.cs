/*
 * Allocates an empty screen grid sized from ProgramState and indexed [x, y], the order in which
 * every renderer reads it.
 */
namespace Game
{
    internal class ConsoleUtil
    {
        public static ColouredChar[,] GetScreen()
        {
            return new ColouredChar[ProgramState.screenWidth, ProgramState.screenHeight];
        }
    }
}
