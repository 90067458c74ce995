namespace Game
{
    /// <summary>
    /// Who aboard can do what: ship actions need a crew member whose kind can perform them.
    /// Action ids are the keys of the language's action names (DefaultLanguage "action" list) and the entries of
    /// Constant.CREW_ACTION_MAP, which lists the actions of each crew kind (GameState.crew[i, 1]).
    /// </summary>
    internal static class ActionUtil
    {
        public const int ACTION_MOVE = 3;           // Pilot the ship around an entity
        public const int ACTION_REPAIR = 4;         // Repair the ship
        public const int ACTION_UPGRADE = 5;        // Upgrade the ship
        public const int ACTION_ADD = 6;            // Convert fuel to petroop from engineering
        public const int ACTION_BEAM_UP = 7;        // Beam things onto the ship
        public const int ACTION_OUTSIDE = 8;        // Beam things off the ship
        public const int ACTION_AIRLOCK = 16;       // Fire futons from an airlock
        public const int ACTION_DECONSTRUCT = 18;   // Destroy a tile on an entity
        public const int ACTION_BUILD = 20;         // Build a tile on an entity
        public const int ACTION_MINE = 21;          // Mine a tile on an entity using the ship
        public const int ACTION_COOK = 22;          // Cook oracots and drengs into salads

        /// <summary>
        /// Whether anybody aboard can perform the action.
        /// </summary>
        public static bool CanPerform(int action)
        {
            return FindCrewMemberWhoCanPerform(action) > -1;
        }

        /// <summary>
        /// Tells the player that nobody aboard is qualified.
        /// </summary>
        public static void FlagCannotPerform(Beeper beeper)
        {
            beeper.BeepError();
            ProgramUtil.Warn(ProgramState.language.GetText("warnNoQualification"));
        }

        /// <summary>
        /// The index of the crew member who performs the action (the one who speaks on the bridge); the first seat if nobody can.
        /// </summary>
        public static byte GetCrewMemberWhoCanPerform(int action)
        {
            int index = FindCrewMemberWhoCanPerform(action);

            return index > -1 ? (byte)index : (byte)0;
        }

        private static int FindCrewMemberWhoCanPerform(int action)
        {
            for (int i = 0; i < GameState.crew.GetLength(0); i++)
            {
                if (GameState.crew[i, 0] != 0)
                {
                    foreach (byte crewAction in Constant.CREW_ACTION_MAP[GameState.crew[i, 1]])
                    {
                        if (crewAction == action)
                        {
                            return i;
                        }
                    }
                }
            }

            return -1;
        }
    }
}
