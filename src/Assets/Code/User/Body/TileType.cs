// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    internal static class TileType
    {
        public const byte ACCELERATOR = 101; // GAP
        public const byte ACCELERATOR_BLUEPRINT = 102; // GAP
        public const byte APPLES = 103; // GAP
        public const byte BLANK = 104; // GAP
        public const byte BLANK2 = 105; // GAP
        public const byte BOX_OPEN = 106; // GAP
        public const byte CARDBOARD = 107; // GAP
        public const byte CARRIER = 108; // GAP
        public const byte COLLECTIBLE = 109; // GAP
        public const byte CRASH = 110; // GAP
        public const byte CRYSTAL = 111; // GAP
        public const byte ENERGY_FUNNEL = 112; // GAP
        public const byte ENERGY_FUNNEL_BLUEPRINT = 113; // GAP
        public const byte FLOWER = 114; // GAP
        public const byte HANGAR_E = 115; // GAP
        public const byte MEDICAL_CLOSED = 116; // GAP
        public const byte MEDICAL_OPEN = 117; // GAP
        public const byte MISSILES = 118; // GAP
        public const byte MONEY = 119; // GAP
        public const byte PEPPERS = 120; // GAP
        public const byte PIRATE_BEAM = 121; // GAP
        public const byte PLAN = 122; // GAP
        public const byte PORT = 123; // GAP
        public const byte SHIP_FACTORY = 124; // GAP
        public const byte SHIP_FACTORY_BLUEPRINT = 125; // GAP
        public const byte TELEPORTER_CARRIER = 126; // GAP
        public const byte TERRAFORMER = 127; // GAP
        public const byte TERRAFORMER_BLUEPRINT = 128; // GAP
        public const byte TERRAFORM_DATA = 129; // GAP
        public const byte TERRAFORM_PLAN = 130; // GAP
        public const byte THIN_AIR = 131; // GAP
        public const byte THIN_GRASS = 132; // GAP
        public const byte TOMATOES = 133; // GAP
        public const byte VERSE_BLUEPRINT = 134; // GAP
        public const byte VERSE_PORTAL = 135; // GAP
        public const byte VICTORIA_SPONGE = 136; // GAP
        public const byte Air = 137; // GAP
        public const byte AirAsGround = 138; // GAP
        public const byte Alarm = 139; // GAP
        public const byte Aquarum = 140; // GAP
        public const byte BackingWallTile = 141; // GAP
        public const byte Conduit = 142; // GAP
        public const byte CrashedShip = 143; // GAP
        public const byte CryolateEngine = 144; // GAP
        public const byte Design = 145; // GAP
        public const byte Dirt = 146; // GAP
        public const byte Door = 147; // GAP
        public const byte Floorspace = 148; // GAP
        public const byte FluoridineEngine = 149; // GAP
        public const byte Fuel = 150; // GAP
        public const byte FuelEfficiencyAddon = 151; // GAP
        public const byte Nothing = 152; // GAP
        public const byte Nothingness = 153; // GAP
        public const byte Power1 = 154; // GAP
        public const byte Power2 = 155; // GAP
        public const byte PressureSphere = 156; // GAP
        public const byte PressureSphereThrown = 157; // GAP
        public const byte ResearchTile = 158; // GAP
        public const byte Road = 159; // GAP
        public const byte RoadTwoLane = 160; // GAP
        public const byte Rocket = 161; // GAP
        public const byte RocketEngine = 162; // GAP
        public const byte RocketShadow = 163; // GAP
        public const byte RubbleFlashing = 164; // GAP
        public const byte ShelterBottom = 165; // GAP
        public const byte ShelterBottomDisintegratorAbove = 166; // GAP
        public const byte ShelterBottomDisintegratorBelow = 167; // GAP
        public const byte ShelterBottomDisintegratorLeft = 168; // GAP
        public const byte ShelterBottomDisintegratorRight = 169; // GAP
        public const byte ShelterMidDisintegratorAbove = 170; // GAP
        public const byte ShelterMidDisintegratorBelow = 171; // GAP
        public const byte ShelterMidDisintegratorEnd = 172; // GAP
        public const byte ShelterMidDisintegratorLeftRight = 173; // GAP
        public const byte ShelterMidFloor = 174; // GAP
        public const byte ShelterMidPipe = 175; // GAP
        public const byte SkyBackingWall = 176; // GAP
        public const byte Smoke = 177; // GAP
        public static short Space; // GAP
        public const byte TantalumEngine = 178; // GAP
        public const byte Track = 179; // GAP
        public const byte Wave = 180; // GAP
    }
}
