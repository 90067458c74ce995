using System;
using System.Threading.Tasks;

namespace Game
{
    // The interface beeps. Unity's TerminalHandler plays the tone when beep is raised (and lowers it);
    // the Windows console beeps itself, the Linux terminal rings its bell.
    internal class Beeper
    {
        private const int BEEP_DURATION = 50;

        public bool beep;
        public int tone;

        public void BeepAcknowledge()
        {
            Beep((int)Tone.G, BEEP_DURATION);
        }

        public void BeepMessage()
        {
            Beep((int)Tone.F, BEEP_DURATION);
        }

        public void BeepError()
        {
            Beep((int)Tone.MIDDLE_C, BEEP_DURATION);
        }

        public void Beep(int frequency, int duration)
        {
            if (!ProgramState.beeperOn)
            {
                return;
            }

            tone = frequency;
            beep = true;

            if (ProgramState.isUnity)
            {
                return;
            }

            if (ProgramState.isWindows)
            {
                Task.Run(() => Console.Beep(frequency, duration)); // Console.Beep waits until the beep has finished
            }
            else
            {
                Console.Write('\a');
            }
        }
    }
}
