/*
 * Calls Sdars.Tick every 30 ms and resets Sdars.lastAction to -1 every 100 ms, so an action code
 * set elsewhere lasts only until the next reset.
 */
namespace Game
{
    class SdarsProcessor
    {
        // Ticks SDARS every 30 milliseconds (33.333s^-1)

        static long lastTickUpdate;
        static long lastLongTickUpdate;

        public void Process()
        {
            long millis = ProgramUtil.GetMillis();

            if (millis >= lastTickUpdate + 30)
            {
                Sdars.Tick();
                lastTickUpdate = millis;
            }

            if (millis >= lastLongTickUpdate + 100) // 10 times per second
            {
                Sdars.lastAction = -1;
                lastLongTickUpdate = millis;
            }
        }
    }
}
