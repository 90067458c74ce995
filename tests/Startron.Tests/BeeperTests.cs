/*
 * Checks that a switched-off beeper, in Unity mode, raises its beep flag for neither an error beep
 * nor a plain tone.
 */
using Xunit;

namespace Game.Tests
{
    public class BeeperTests
    {
        [Fact]
        public void NoBeepWhenTheBeeperIsOff()
        {
            ProgramState.isUnity = true;
            ProgramState.beeperOn = false;
            Beeper beeper = new Beeper();

            beeper.BeepError();
            beeper.Beep(262, 50);

            Assert.False(beeper.beep);
            ProgramState.isUnity = false;
        }
    }
}
