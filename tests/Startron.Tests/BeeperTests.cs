using Xunit;

namespace Game.Tests
{
    public class BeeperTests
    {
        [Fact]
        public void EachBeepRaisesItsToneForTheFrontEnd()
        {
            ProgramState.isUnity = true;
            ProgramState.beeperOn = true;
            Beeper beeper = new Beeper();

            beeper.BeepAcknowledge();
            Assert.True(beeper.beep);
            Assert.Equal((int)Tone.G, beeper.tone);
            beeper.BeepMessage();
            Assert.Equal((int)Tone.F, beeper.tone);
            beeper.BeepError();
            Assert.Equal((int)Tone.MIDDLE_C, beeper.tone);

            ProgramState.isUnity = false;
        }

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
