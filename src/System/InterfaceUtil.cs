/*
 * Puts the interface into one of several text-entry modes and rebuilds the ship lists the
 * interface selects from. Each Initialise method closes the captain's log, sets one of four mode
 * flags and clears the other three, then starts typing with an empty string. After any of these
 * calls, exactly one of the four flags is set. The Update methods rebuild GameState's transient
 * ship lists from GameState.ships and reset the selection to the first entry.
 */
using System;
using System.Collections.Generic;

namespace Game;

internal class InterfaceUtil
{
    public static void InitialiseSign(int systemIndex, int entityIndex, int x, int z)
    {
        GameState.captainsLogOpen = false;
        GameState.placingSign = true;
        GameState.searchingForSystem = false;
        GameState.searchingForShip = false;
        GameState.searchingForPage = false;
        ProgramState.typing = true;
        ProgramState.typedString = "";
        // The target system, entity and tile position are stored in GameState next to the mode
        // flag; nothing here checks them.
        GameState.placeSignInSystem = systemIndex;
        GameState.placeSignOnEntity = entityIndex;
        GameState.placeSignAtX = x;
        GameState.placeSignAtZ = z;
    }

    public static void InitialiseSearchForSystem()
    {
        GameState.captainsLogOpen = false;
        GameState.placingSign = false;
        GameState.searchingForSystem = true;
        GameState.searchingForShip = false;
        GameState.searchingForPage = false;
        ProgramState.typing = true;
        ProgramState.typedString = "";
    }

    public static void InitialiseSearchForShip()
    {
        GameState.captainsLogOpen = false;
        GameState.placingSign = false;
        GameState.searchingForSystem = false;
        GameState.searchingForShip = true;
        GameState.searchingForPage = false;
        ProgramState.typing = true;
        ProgramState.typedString = "";
    }

    public static void InitialiseSearchForPage()
    {
        GameState.captainsLogOpen = false;
        GameState.placingSign = false;
        GameState.searchingForSystem = false;
        GameState.searchingForShip = false;
        GameState.searchingForPage = true;
        ProgramState.typing = true;
        ProgramState.typedString = "";
    }

    public static void UpdateAvailableShips()
    {
        // Both selection indices go back to zero because the list they index is rebuilt below.
        GameState.selectedOrder = 0;
        GameState.selectedShip = 0;

        GameState.transientSystemShips = new List<Ship>();
        for (int i = 0; i < GameState.shipCount; i++)
        {
            Ship ship = GameState.ships[i];
            // Ships of the Ninian faction are listed wherever they are; other ships only when they
            // are at the current cosmos position. Null slots are skipped.
            if (ship != null && (ship.faction == Constant.FACTION_NINIAN || (ship.cosmosX == GameState.cosmosPosX && ship.cosmosZ == GameState.cosmosPosZ)))
            {
                // transientIndex records the ship's slot in GameState.ships, so an entry in the
                // list can be traced back to that slot.
                ship.transientIndex = i;
                GameState.transientSystemShips.Add(ship);
            }
        }
    }

    public static void UpdateBountyShips()
    {
        GameState.selectedOrder = 0;
        GameState.selectedShip = 0;

        GameState.transientBountyShips = new List<Ship>();
        for (int i = 0; i < GameState.shipCount; i++)
        {
            // A ship is listed when its index in GameState.ships appears in bounties. Unlike
            // UpdateAvailableShips, this method leaves transientIndex unchanged.
            if (GameState.bounties.Contains(i))
            {
                Ship ship = GameState.ships[i];
                if (ship != null)
                {
                    GameState.transientBountyShips.Add(ship);
                }
            }
        }
    }
}
