// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    internal static class TutorialState
    {
        public static int bodyPosX; // GAP
        public static int bodyPosZ; // GAP
        public static int buildMenuChoice; // GAP
        public static int cargoChoice; // GAP
        public static int downPresses; // GAP
        public static int gridX; // GAP
        public static int gridY; // GAP
        public static int inEntity; // GAP
        public static int leftPresses; // GAP
        public static string livePrompt; // GAP
        public static string prompt; // GAP
        public static int promptCharacters; // GAP
        public static int promptLine; // GAP
        public static int promptLineCharacters; // GAP
        public static int rightPresses; // GAP
        public static byte shipDirection; // GAP
        public static byte stage; // GAP
        public static int subStage; // GAP
        public static int systemPosX; // GAP
        public static int systemPosZ; // GAP
        public static int targetEntity; // GAP
        public static int upPresses; // GAP
    }
}
