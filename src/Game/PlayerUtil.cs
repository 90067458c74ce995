/*
 * Resets player-side state for a fresh game and provides lookups for where the player currently
 * is. Reset writes starting values straight into GameState and counts the current system as
 * visited once. It then calls the database, active tile, ship and crew resets in that order.
 * GetCurrentSystem and GetCurrentEntity turn the inSystem and inEntity indexes into objects,
 * returning null when an index is out of range.
 */
using System.Collections.Generic;

namespace Game
{
    class PlayerUtil
    {

        public static void Reset()
        {
            GameState.playerDataObfuscated = false;

            GameState.storyPoint = 0;
            GameState.visitedSystems = 0;
            GameState.rockBlasterHighScore = 1337;
            GameState.lintorSystemIndex = -1;
            GameState.beebopSystemIndex = -1;
            GameState.grogothSystemIndex = -1;
            GameState.galaxyAngle = GameState.lerpedGalaxyAngle = 0;
            GameState.cosmosClock = 0;
            // The headline variant depends on GameState.doggos, so that flag must be set before
            // Reset is called.
            GameState.headline = ProgramState.language.GetText(
                GameState.doggos ? "eventSpaceDoggo" : "eventSpaceCatto");
            GameState.transmissions = new List<Transmission>();

            GameState.cargoChoice = 0;
            GameState.bankChits = 0;
            GameState.buildMenuOpen = false;
            GameState.convertFuelToPetroop = true;
            GameState.transmissionsOpen = false;
            GameState.shields = false;
            GameState.roomToPathTo = 255;
            GameState.waypointToMoveTo = null;
            GameState.conversation = null;
            GameState.signCount = 0;
            // A fresh array with room for 1024 signs, starting with signCount 0.
            GameState.signs = new Sign[1024];
            GameState.currentMenu = null;
            GameState.menuChoice = 0;
            GameState.userInterface = 0;
            GameState.panningView = false;

            // Runs only when systems exist. The visited flag keeps a system that was already
            // visited from being counted again.
            if (GameState.systems != null)
            {
                var system = GameState.systems[GameState.inSystem];
                if (system != null && !system.visited)
                {
                    system.visited = true;
                    GameState.visitedSystems++;
                }
            }

            DatabaseUtil.ResetDatabase();
            CosmosUtil.ResetActiveTiles();
            ShipUtil.Reset();
            CrewUtil.GiveStartCrew();
        }

        public static void ResetCaptainsLog()
        {
            // Empties all 16 log entries.
            for (int i = 0; i < 16; i++)
            {
                GameState.captainsLog[i] = "";
            }
        }

        public static System GetCurrentSystem()
        {
            if (GameState.inSystem > -1 &&
                GameState.inSystem < GameState.systems.Length)
            {
                return GameState.systems[GameState.inSystem];
            }
            return null;
        }

        public static Entity GetCurrentEntity()
        {
            return GetCurrentEntity(GetCurrentSystem());
        }

        public static Entity GetCurrentEntity(System inSystem)
        {
            // A null system, such as one returned for an out-of-range inSystem, gives null.
            if (inSystem != null && GameState.inEntity > -1 &&
                GameState.inEntity < inSystem.entities.Length)
            {
                return inSystem.entities[GameState.inEntity];
            }
            return null;
        }

        // GameState.perspective inside the ship or a docked station (0 is the view of space)
        public const byte VIEW_PERSPECTIVE = 1;
    }

}
