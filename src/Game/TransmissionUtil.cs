/*
 * Appends transmissions to the shared GameState list and tracks which one is being viewed. Every
 * send moves the view to the newest entry.
 */
namespace Game
{
    class TransmissionUtil
    {
        /// <summary>
        /// The shorter overloads pass -1 for each index or coordinate they omit and all end in the
        /// six-argument Send.
        /// </summary>
        public static void Send(byte frame, string text)
        {
            Send(frame, -1, -1, -1, -1, text);
        }

        public static void Send(byte frame, int systemIndex, string text)
        {
            Send(frame, systemIndex, -1, -1, -1, text);
        }

        public static void Send(byte frame, int systemIndex, int entityIndex, string text)
        {
            Send(frame, systemIndex, entityIndex, -1, -1, text);
        }

        public static void Send(byte frame, int systemIndex, int entityIndex, int bodyX, int bodyZ, string text)
        {
            GameState.transmissions.Add(new Transmission(frame, systemIndex, entityIndex, bodyX, bodyZ, text));
            // The view index is set after Add, so Count - 1 points at the entry just added.
            GameState.viewingTransmission = GameState.transmissions.Count - 1;
        }

        public static Transmission GetCurrent()
        {
            // Returns null when there is no list or the list is empty, and otherwise returns the
            // entry at viewingTransmission.
            if (GameState.transmissions == null || GameState.transmissions.Count < 1)
            {
                return null;
            }
            return GameState.transmissions[GameState.viewingTransmission];
        }
    }
}
