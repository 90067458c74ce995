/*
 * Builds the built-in set of display strings by filling the lookup tables it inherits from
 * Language inside one constructor. The tables are colour names keyed 0 to 16, tile names and tile
 * descriptions keyed by short tile ids, status suffixes, ship actions and system-centre types
 * keyed by byte, and a large text table keyed by string ids. Every Add sits in one try block, so
 * an ArgumentException from any call skips all the Adds after it and only leaves a warning through
 * ProgramUtil.Warn. After filling, the constructor reads one entry back through GetText to derive
 * incomingTransmissionBlank. Values carry literal markup such as <br/> and <tab/> and either
 * numbered or named placeholders, which the code that displays them has to resolve.
 */
using System;

namespace Game
{
  /// <summary>
  /// Declares no fields or methods of its own beyond the constructor. Everything it provides is
  /// written into tables and a field inherited from Language, so creating an instance is what loads
  /// the strings. The keys are the ids that other code looks text up by, so renaming a string key
  /// or renumbering an id changes what those lookups find, even when the visible wording stays the
  /// same.
  /// </summary>
  internal class DefaultLanguage : Language
  {
    /// <summary>
    /// Runs in two phases that must stay in this order. First every table is filled inside the try
    /// block. Then incomingTransmissionBlank is derived from a text entry that the first phase
    /// adds. Moving the second phase above the try would run GetText before the
    /// incomingTransmission entry exists. An exception thrown by an Add placed earlier than that
    /// entry would also mean the entry is never added before the blank is built.
    /// </summary>
    public DefaultLanguage()
    {
      // One try covers every Add in every table. The first Add that throws ArgumentException
      // therefore skips every later Add in source order, across all tables and not only the one
      // being filled. For example, a repeated key at the first colour Add would leave tile,
      // tileInfo, tileStatus, action, centre and text with no entries from this constructor. New
      // keys must stay distinct, and their position in the list decides how much is lost if one of
      // them fails.
      try
      {
        // Colour names are keyed by the integers 0 to 16 with no gaps, 17 entries in all. A lookup
        // for a colour number outside that range finds no entry in this table. Some of these words
        // reappear as thruster trail names in the tile table, but nothing in this constructor
        // links the two tables.
        colour.Add(0, "Black");
        colour.Add(1, "Blue");
        colour.Add(2, "Green");
        colour.Add(3, "Turquoise");
        colour.Add(4, "Red");
        colour.Add(5, "Purple");
        colour.Add(6, "Gold");
        colour.Add(7, "Light grey");
        colour.Add(8, "Dark grey");
        colour.Add(9, "Cyan");
        colour.Add(10, "Mint");
        colour.Add(11, "Teal");
        colour.Add(12, "Pink");
        colour.Add(13, "Magenta");
        colour.Add(14, "Beige");
        colour.Add(15, "White");
        // Key 16 is the one entry that is not a solid colour name. It sits directly after 15, so
        // the key range stays contiguous from 0.
        colour.Add(16, "Transparent");

        // Tile names keyed by short tile ids, each literal written with a short cast. Short rather
        // than byte matters further down, where id 262 appears; that id is above 255 and could not
        // be held in a byte. Ids 0 to 22 form an unbroken run of raw materials and natural matter,
        // starting with 0 for empty space.
        tile.Add((short)0, "Space");
        tile.Add((short)1, "Lithrogen");
        tile.Add((short)2, "Calcygen powder");
        tile.Add((short)3, "Potanium ore");
        tile.Add((short)4, "Ranium ore");
        tile.Add((short)5, "Chronc ore");
        tile.Add((short)6, "Cobron chunks");
        tile.Add((short)7, "Ird ore");
        tile.Add((short)8, "Nipper ore");
        tile.Add((short)9, "Subalt ore");
        tile.Add((short)10, "Gomium ore");
        tile.Add((short)11, "Nitygen gas");
        tile.Add((short)12, "Silitz crystals");
        tile.Add((short)13, "Susnic powder");
        tile.Add((short)14, "Letin ore");
        tile.Add((short)15, "Oxorine gas");
        tile.Add((short)16, "Plasnon");
        tile.Add((short)17, "Polluted oxorine gas");
        tile.Add((short)18, "Oracot fruit");
        tile.Add((short)19, "Dreng fruit");
        tile.Add((short)20, "Molten rock");
        tile.Add((short)21, "Bubble fruit");
        tile.Add((short)22, "Salad");

        // Processed materials take ids from 32 to 49. Inside that range, 47 is not added here; it
        // is added further down as Meteor. Several processed ids sit exactly 31 above their raw
        // source. For example 1 Lithrogen pairs with 32 Lithrogen canister, 8 Nipper ore with 39
        // Nipper bar, and 17 Polluted oxorine gas with 48 Pollution canister. 47 Meteor and 49 Old
        // parts do not follow that offset.
        tile.Add((short)32, "Lithrogen canister");
        tile.Add((short)33, "Condensed calcygen");
        tile.Add((short)34, "Potanium lattice");
        tile.Add((short)35, "Powdered ranium");
        tile.Add((short)36, "Chronc bar");
        tile.Add((short)37, "Refined cobron");
        tile.Add((short)38, "Ird bar");
        tile.Add((short)39, "Nipper bar");
        tile.Add((short)40, "Subalt bar");
        tile.Add((short)41, "Gomium bar");
        tile.Add((short)42, "Nitygen canister");
        tile.Add((short)43, "Silitz pellets");
        tile.Add((short)44, "Refined susnic");
        tile.Add((short)45, "Letin rod");
        tile.Add((short)46, "Oxorine canister");
        tile.Add((short)48, "Pollution canister");
        tile.Add((short)49, "Old parts");

        // Compound materials take ids 64 to 70, one contiguous run of seven ids. Their database
        // pages further down give each compound's two source elements.
        tile.Add((short)64, "Silird chunk");
        tile.Add((short)65, "Calron chunk");
        tile.Add((short)66, "Firework");
        tile.Add((short)67, "Chrosnic wafer");
        tile.Add((short)68, "Potron wafer");
        tile.Add((short)69, "Rantin mesh");
        tile.Add((short)70, "Lemium gel");

        // Ground features and decorations are listed out of numeric order: 94, 95, 93, 96 and then
        // 47. Listing order has no effect on which id a name is stored under. It only decides
        // which of these entries are skipped if an earlier Add throws.
        tile.Add((short)94, "Garden");
        tile.Add((short)95, "Wall");
        tile.Add((short)93, "Crater edge");
        tile.Add((short)96, "Organics");
        // Meteor takes 47, the one id left free inside the 32 to 49 processed-material run. Its
        // tileInfo text is likewise added among the ground features rather than with 46 and 48.
        tile.Add((short)47, "Meteor");

        tile.Add((short)97, "Worker");

        // Natural terrain takes ids 98 to 102, contiguous. The database pages for Rock, Soil and
        // Ice describe the same three names in longer form.
        tile.Add((short)98, "Rock");
        tile.Add((short)99, "Soil");
        tile.Add((short)100, "Grass");
        tile.Add((short)101, "Tree");
        tile.Add((short)102, "Ice");

        // 127 Power is listed first but stands apart numerically from 103 to 108, which follow it
        // and are all structures. 103 Dwelling has an occupied counterpart at 121 further down,
        // and 121's tileInfo text repeats 103's text word for word.
        tile.Add((short)127, "Power");
        tile.Add((short)103, "Dwelling");
        tile.Add((short)104, "Dock");
        tile.Add((short)105, "Mine");
        tile.Add((short)106, "Extractor");
        tile.Add((short)107, "Refinery");
        tile.Add((short)108, "Factory");

        // This group mixes machines with plant growth stages. Each crop uses three consecutive ids
        // in seed, sprout and mature order: 114 to 116 for oracot and 118 to 120 for puff plant.
        // The dreng and bubble stages further down use the same three-step layout at 154 to 156
        // and 158 to 160.
        tile.Add((short)112, "Incinerator");
        tile.Add((short)113, "Picker");
        tile.Add((short)114, "Oracot seed");
        tile.Add((short)115, "Oracot sprout");
        tile.Add((short)116, "Mature oracot plant");
        tile.Add((short)117, "Nursery");
        tile.Add((short)118, "Puff plant seed");
        tile.Add((short)119, "Puff sprout");
        tile.Add((short)120, "Mature puff plant");

        // Ids 89 to 92, 88, 87 and 86 carry exactly the same names as 105 to 108, 112, 113 and
        // 117. tileInfo gives each pair identical text too, so neither name nor description can
        // tell the two ids of a pair apart. The pairs are 89 with 105, 90 with 106, 91 with 107,
        // 92 with 108, 88 with 112, 87 with 113 and 86 with 117. Code that needs to distinguish
        // them has to compare ids.
        tile.Add((short)89, "Mine");
        tile.Add((short)90, "Extractor");
        tile.Add((short)91, "Refinery");
        tile.Add((short)92, "Factory");
        tile.Add((short)88, "Incinerator");
        tile.Add((short)87, "Picker");
        tile.Add((short)86, "Nursery");

        // Yard and the three power producers. 157 Heat pump is listed between 110 and 111,
        // although its id lies among the crop stages at 154 to 161. As elsewhere, the order in the
        // list has no bearing on the stored key.
        tile.Add((short)109, "Yard");
        tile.Add((short)110, "Sunlight absorber");
        tile.Add((short)157, "Heat pump");
        tile.Add((short)111, "Explosion chamber");

        // 121 to 126 are colony buildings. 121 is the occupied form of 103 Dwelling. 122 and 94
        // Garden share the same second line in tileInfo about raising the production rate of
        // adjacent dwellings.
        tile.Add((short)121, "Occupied dwelling");
        tile.Add((short)122, "Biosphere");
        tile.Add((short)123, "Hotel");
        tile.Add((short)124, "Laboratory");
        tile.Add((short)125, "Resonating crystal");
        tile.Add((short)126, "Petroop pump");

        // Products take ids 128 to 144 across this group and the next three, with no gaps. Their
        // tileInfo entries are all single lines with no <br/>.
        tile.Add((short)128, "Juice");
        tile.Add((short)129, "Fluff");
        tile.Add((short)130, "Hard plating");
        tile.Add((short)131, "Enriched ranium");
        tile.Add((short)132, "Support");

        tile.Add((short)133, "Crayons");
        tile.Add((short)134, "Plating");
        tile.Add((short)135, "Conductor");
        tile.Add((short)136, "Sunlight cup");
        tile.Add((short)137, "Valuables");

        tile.Add((short)138, "Fuel");
        tile.Add((short)139, "Glass");
        tile.Add((short)140, "Poison");
        tile.Add((short)141, "Soft plating");
        tile.Add((short)142, "Plasnon canister");

        tile.Add((short)143, "Stiff fibres");
        tile.Add((short)144, "Gemstone");

        // 145 and 146 are ship addons. 146's tileInfo text states a cost of one nipper bar per
        // wormhole jump. The wormholed text message and the Integrity field emitter database page
        // state the same cost, and all three are fixed text.
        tile.Add((short)145, "Exterior manipulator");
        tile.Add((short)146, "Integrity field emitter");

        // The trail colours reuse words from the colour table (12 Pink, 9 Cyan, 10 Mint). These
        // are separate tile ids, however, and nothing in this constructor ties a trail to a colour
        // key.
        tile.Add((short)147, "Pink thruster trails");
        tile.Add((short)148, "Cyan thruster trails");
        tile.Add((short)149, "Mint thruster trails");

        tile.Add((short)150, "Zoom drive");
        tile.Add((short)151, "Interference compensator");
        tile.Add((short)152, "Fuel injector");
        tile.Add((short)153, "Zipp engine");

        // 162 and 163 follow 153 after a gap. The ids between them are filled further down: 154 to
        // 156 dreng stages, 157 heat pump, 158 to 160 bubble stages, and 161 seed tray.
        tile.Add((short)162, "Engineering hardening");
        tile.Add((short)163, "Long range scanner");

        // For 164 and 165, the name and the tileInfo description are the same words, so tile info
        // shows nothing beyond the name.
        tile.Add((short)164, "Unlimited petroop");
        tile.Add((short)165, "Unlimited wormholes");

        tile.Add((short)154, "Dreng seed");
        tile.Add((short)155, "Dreng sprout");
        tile.Add((short)156, "Mature dreng plant");

        tile.Add((short)158, "Bubble seed");
        tile.Add((short)159, "Bubble sprout");
        tile.Add((short)160, "Mature bubble plant");

        tile.Add((short)161, "Seed tray");

        // The two network tiles, one carrying workers and one carrying power, sit at 192 and 196,
        // well away from the building ids. Their tileInfo texts use matching wording.
        tile.Add((short)192, "Road");
        tile.Add((short)196, "Conduit");

        // Creatures: 204 tytopop and 205 its hive, then 233 pigelus. 233 is listed here among the
        // creatures, although numerically it belongs after the collectibles and world features at
        // 234 and up.
        tile.Add((short)204, "Tytopop");
        tile.Add((short)205, "Tytopop hive");

        tile.Add((short)233, "Pigelus");

        // Five orbs take consecutive ids 206 to 210. Their names and their tileInfo texts differ
        // only in the colour word.
        tile.Add((short)206, "Grey orb");
        tile.Add((short)207, "Blue orb");
        tile.Add((short)208, "White orb");
        tile.Add((short)209, "Red orb");
        tile.Add((short)210, "Yellow orb");

        tile.Add((short)211, "Sanctuary");

        tile.Add((short)212, "Verse portal");

        tile.Add((short)213, "Particle accelerator");

        tile.Add((short)214, "Ship factory");

        tile.Add((short)215, "Terraformer");

        // 216 and 217 both display as Energy funnel. Only their tileInfo entries differ, so tile
        // info is the one place the two ids read differently. Code that must know which one it has
        // needs to test the id rather than the name.
        tile.Add((short)216, "Energy funnel");

        tile.Add((short)217, "Energy funnel");

        // 218 names a tile that stands for a piece of a structure spanning several tiles. Its
        // tileInfo text says the same thing in general terms.
        tile.Add((short)218, "Part of larger structure");

        // 234 to 239 are single world features and items. 239's name includes literal square
        // brackets, which are stored as part of the value.
        tile.Add((short)234, "Geyser");

        tile.Add((short)235, "Crashed ship");

        tile.Add((short)236, "Apology");

        tile.Add((short)237, "Station kit");

        tile.Add((short)238, "Planet seed");

        tile.Add((short)239, "[Plan]");

        // Collectibles run from 240 to 253 without gaps, fourteen ids. Most names begin with their
        // own article ('A' or 'The'); 245, 247 and 251 do not. The text table's generateNo* and
        // generationNo* messages refer to these items by their own wording rather than by id.
        tile.Add((short)240, "A purple sea urchin");

        tile.Add((short)241, "A matching pair of socks");

        tile.Add((short)242, "A golden record");

        tile.Add((short)243, "A toy spaceship");

        tile.Add((short)244, "A subterranean relic");

        tile.Add((short)245, "Codepage 437");

        tile.Add((short)246, "The scrolls of Vectron");

        tile.Add((short)247, "Beandog");

        tile.Add((short)248, "A fossil");

        tile.Add((short)249, "A plastic can harness");

        tile.Add((short)250, "A blade");

        tile.Add((short)251, "Ro-Buddy");

        tile.Add((short)252, "A footprint");

        tile.Add((short)253, "The pirate's flag");

        // 262 is the only tile id here above 255, which a short holds and a byte cannot. It is
        // added before 254 and 255, which close the table.
        tile.Add((short)262, "Commision ship");

        // 254 and 255 name broad categories of ground and air rather than single tiles. Their
        // tileInfo text repeats the name.
        tile.Add((short)254, "Any ground");

        tile.Add((short)255, "Any air");

        // Descriptions keyed by the same short ids as the tile names, added in the same grouping.
        // Many values contain <br/> tokens separating a short description from its effects or
        // requirements. The tokens are stored literally and left for whatever displays the text.
        tileInfo.Add((short)0, "Nothing to see here");


        tileInfo.Add((short)1, "A liquid raw material");

        tileInfo.Add((short)2, "A solid raw material");

        tileInfo.Add((short)3, "A solid raw material");

        // Adjectives in these raw-material descriptions are text only: 4 says radioactive, 8
        // conductive, 9 photovoltaic, 10 valuable. Nothing in this table links them to any
        // behaviour, so changing a word here changes only what is shown.
        tileInfo.Add((short)4, "A solid, radioactive raw material");

        tileInfo.Add((short)5, "A solid raw material");

        tileInfo.Add((short)6, "A solid raw material");

        tileInfo.Add((short)7, "A solid raw material");

        tileInfo.Add((short)8, "A solid, conductive raw material");

        tileInfo.Add((short)9, "A solid, photovoltaic raw material");

        tileInfo.Add((short)10, "A solid, valuable raw material");

        tileInfo.Add((short)11, "A gaseous raw material");

        tileInfo.Add((short)12, "A solid, crystalline raw material");

        tileInfo.Add((short)13, "A solid, organic raw material");

        tileInfo.Add((short)14, "A solid raw material");

        tileInfo.Add((short)15, "A gaseous raw material");

        tileInfo.Add((short)16, "Super-heated gases");

        tileInfo.Add((short)17, "A poisonous, gaseous by-product");

        tileInfo.Add((short)18, "A soft, nutritious fruit");

        tileInfo.Add((short)19, "A highly prized, crunchy fruit");

        tileInfo.Add((short)20, "Exposed melted bedrock");

        tileInfo.Add((short)21, "A tough but squashy ball of oxorine");

        // Salad's description names its inputs as fruit and organics. Action 22 and the Salad
        // database page describe the same dish in their own words. They are three separate
        // strings, so keeping them consistent has to be done by hand.
        tileInfo.Add((short)22, "A medley of edible food prepared by a cook with fruit and organics");


        // Descriptions for the processed materials 32 to 49, in the same order as their names. 47
        // is again absent here and is added with the ground features.
        tileInfo.Add((short)32, "A canister of life-sustaining liquid");

        tileInfo.Add((short)33, "A dense powdery substance");

        tileInfo.Add((short)34, "A strong metal mesh");

        tileInfo.Add((short)35, "A radioactive powder");

        tileInfo.Add((short)36, "A refined bar of ductile material");

        tileInfo.Add((short)37, "A purified, combustible briquette");

        tileInfo.Add((short)38, "A general-purpose metal");

        tileInfo.Add((short)39, "A refined bar of conductive material");

        tileInfo.Add((short)40, "A refined bar of photovoltaic material");

        tileInfo.Add((short)41, "A refined bar of valuable material");

        tileInfo.Add((short)42, "A canister of energy-dense gas");

        tileInfo.Add((short)43, "Ground regular crystals");

        tileInfo.Add((short)44, "A flaky, odorous mixture");

        tileInfo.Add((short)45, "A refined rod of soft metal");

        tileInfo.Add((short)46, "A canister of life-sustaining gas");

        tileInfo.Add((short)48, "A canister of stinky gas");

        tileInfo.Add((short)49, "Old broken parts of other things");


        tileInfo.Add((short)64, "A strong fibrous composite material");

        tileInfo.Add((short)65, "A strong organic compound");

        // 66 is the one description in this group that tells the player to do something, which is
        // to jettison it. The Fireworks database page repeats the same advice together with its
        // recipe.
        tileInfo.Add((short)66, "Creates a pretty fire flower when jettisoned");

        tileInfo.Add((short)67, "A malleable organic compound");

        tileInfo.Add((short)68, "A malleable organic compound");

        tileInfo.Add((short)69, "A malleable bundle of radioactive fibres");

        tileInfo.Add((short)70, "A thick shiny gel");


        // 94 holds the first description with a <br/>. The part before the token describes the
        // tile and the part after it gives its effect. Most multi-part descriptions below follow
        // that layout.
        tileInfo.Add((short)94, "A place for workers to relax<br/>Increases production rate of adjacent dwellings");

        tileInfo.Add((short)95, "A nearly impenetrable barrier");

        tileInfo.Add((short)93, "The edge of a crater");

        tileInfo.Add((short)96, "Various plants and bio-matter");

        // 47's description is added here among the ground features, matching where its name was
        // added in the tile table.
        tileInfo.Add((short)47, "A rare lump of valuable material");


        tileInfo.Add((short)97, "A work-ready lifeform");


        tileInfo.Add((short)98, "A heavy, condensed mineral");

        tileInfo.Add((short)99, "Life sustaining medium comprised of organic substances");

        tileInfo.Add((short)100, "Short, wiggly green plants");

        tileInfo.Add((short)101, "A tall majestic green plant");

        tileInfo.Add((short)102, "Frozen dust & dirt");


        // 127's description is informal text like its name, and it carries no requirement line.
        tileInfo.Add((short)127, "Zippy zappy stuff (we're not sure)");

        // 103's text joins three statements with <br/>. 121 below repeats it exactly, so an edit
        // to one has to be copied to the other for the two to stay equal.
        tileInfo.Add((short)103, "A place for workers to propagate along roads from<br/>Will fill adjacent roads with workers when occupied<br/>Works faster if adjacent to plantlife");

        tileInfo.Add((short)104, "A port to attach ships");

        // 105 to 108 end with the same requirement line about adjacent powered conduit and workers
        // on a populated road. 89 to 92 below repeat each of these four texts word for word.
        tileInfo.Add((short)105, "A drill for extracting solid raw materials from the ground<br/>Requires adjacent powered conduit and workers via a populated road");

        tileInfo.Add((short)106, "A collector for extracting liquid and gaseous raw materials<br/>Requires adjacent powered conduit and workers via a populated road");

        tileInfo.Add((short)107, "A processing facility for a variety of raw materials<br/>Requires adjacent powered conduit and workers via a populated road");

        tileInfo.Add((short)108, "A processing facility for a variety of advanced materials<br/>Requires adjacent powered conduit and workers via a populated road");


        // 112 and 113 mention only powered conduit, not workers. 113's text is split into three
        // parts by two <br/> tokens, and the last part also requires a material to be beamed onto
        // it.
        tileInfo.Add((short)112, "A large furnace that will destroy any materials nearby<br/>Requires adjacent powered conduit");

        tileInfo.Add((short)113, "A device which will select nearby materials of a particular type (or any nearby fruit)<br/>and move them into an adjacent yard<br/>Requires adjacent powered conduit and a specified material beamed onto it");

        // Seed and sprout descriptions for oracot, puff and dreng end with the same lithrogen
        // requirement, and the mature stage drops it. The bubble plant stages further down are
        // worded differently.
        tileInfo.Add((short)114, "The seed of an oracot plant<br/>Must be grown adjacent to lithrogen");

        tileInfo.Add((short)115, "An immature oracot plant<br/>Must be grown adjacent to lithrogen");

        tileInfo.Add((short)116, "A fruiting oracot plant");

        // 117 names three accepted foods plus crayons. The Nursery database page lists the same
        // inputs and the nursery entry in the tile table names the building, so all three texts
        // have to be kept in step by hand.
        tileInfo.Add((short)117, "A worker generating facility<br/>Must be provided with crayons and either oracots, drengs or salads for healthy development<br/>Requires adjacent powered conduit");

        tileInfo.Add((short)118, "The seed of a puff plant<br/>Must be grown adjacent to lithrogen");

        tileInfo.Add((short)119, "An immature puff plant<br/>Must be grown adjacent to lithrogen");

        tileInfo.Add((short)120, "A fruiting puff plant");


        // 89 to 92, 88, 87 and 86 reuse the text of 105 to 108, 112, 113 and 117 exactly,
        // mirroring the shared names in the tile table.
        tileInfo.Add((short)89, "A drill for extracting solid raw materials from the ground<br/>Requires adjacent powered conduit and workers via a populated road");

        tileInfo.Add((short)90, "A collector for extracting liquid and gaseous raw materials<br/>Requires adjacent powered conduit and workers via a populated road");

        tileInfo.Add((short)91, "A processing facility for a variety of raw materials<br/>Requires adjacent powered conduit and workers via a populated road");

        tileInfo.Add((short)92, "A processing facility for a variety of advanced materials<br/>Requires adjacent powered conduit and workers via a populated road");

        tileInfo.Add((short)88, "A large furnace that will destroy any materials nearby<br/>Requires adjacent powered conduit");

        tileInfo.Add((short)87, "A device which will select nearby materials of a particular type (or any nearby fruit)<br/>and move them into an adjacent yard<br/>Requires adjacent powered conduit and a specified material beamed onto it");

        tileInfo.Add((short)86, "A worker generating facility<br/>Must be provided with crayons and either oracots, drengs or salads for healthy development<br/>Requires adjacent powered conduit");


        // Yard and the three power sources. 110 is described as producing a low amount of power,
        // while 157 and 111 produce a high amount. Each states its own condition after the <br/>:
        // sunlight, a geothermal source, or lithrogen coolant.
        tileInfo.Add((short)109, "A connectable concourse for moving materials around");

        tileInfo.Add((short)110, "Produces a low amount of power that flows along adjacent conduits<br/>Requires sunlight");

        tileInfo.Add((short)157, "Produces a high amount of power that flows along adjacent conduits<br/>Requires geothermal heat source");

        tileInfo.Add((short)111, "Produces a high amount of power that flows along adjacent conduits<br/>Requires adjacent lithrogen for coolant");


        // 121 duplicates 103's text. 122's second line is the same one 94 Garden uses, about
        // increasing the production rate of adjacent dwellings.
        tileInfo.Add((short)121, "A place for workers to propagate along roads from<br/>Will fill adjacent roads with workers when occupied<br/>Works faster if adjacent to plantlife");

        tileInfo.Add((short)122, "Boosts science and tourism ratings<br/>Increases production rate of adjacent dwellings");

        tileInfo.Add((short)123, "Boosts tourism rating");

        // 124 is the only description in this group that names a material input, subalt bars. The
        // Lab database page names the same input.
        tileInfo.Add((short)124, "Boosts science rating<br/>Must be provided with subalt bars<br/>Requires adjacent powered conduit and workers via a populated road");

        // 125's description gives no effect, only a warning. The Crystal database page adds more
        // detail than the tile info does.
        tileInfo.Add((short)125, "This structure's properties have not been fully explored<br/>Use at own risk");

        tileInfo.Add((short)126, "Allows ships to refuel petroop");


        // Product descriptions for 128 to 144 are single lines with no <br/>. They restate in
        // brief what the database pages for those products say at length.
        tileInfo.Add((short)128, "All lifeforms love to drink juice, it is tasty");

        tileInfo.Add((short)129, "Sometimes gets clogged in the intakes on extractors");

        tileInfo.Add((short)130, "A sturdy plating used for volatile storage");

        tileInfo.Add((short)131, "Radioactive capsules");

        tileInfo.Add((short)132, "Framework for various structures");



        tileInfo.Add((short)133, "Coloured wax drawing implements");

        tileInfo.Add((short)134, "A general-purpose plating used in various applications");

        tileInfo.Add((short)135, "Conductive cabling used for transferring power");

        tileInfo.Add((short)136, "A photovoltaic collection module");

        tileInfo.Add((short)137, "Treasure & riches");


        tileInfo.Add((short)138, "Refined volatile material");

        tileInfo.Add((short)139, "Basic transparent material");

        tileInfo.Add((short)140, "Don't drink this");

        tileInfo.Add((short)141, "Maleable food-grade material");

        tileInfo.Add((short)142, "A canister of plasma");


        tileInfo.Add((short)143, "Woven composite material");

        tileInfo.Add((short)144, "A rough crystal of even consistency");


        tileInfo.Add((short)145, "Allows for collection of flotsam and jetsam");

        // The cost of one nipper bar per jump, stated here, is fixed text. The messages wormholed
        // and wormholedNoNipperBar in the text table state the same rule.
        tileInfo.Add((short)146, "Allows for traversal through wormholes<br/>Requires a nipper bar per jump");


        // Trail descriptions for 147 to 149 are one line each. Like the names, they differ only in
        // the colour word.
        tileInfo.Add((short)147, "Emit beautiful pink trails");

        tileInfo.Add((short)148, "Emit vibrant cyan trails");

        tileInfo.Add((short)149, "Emit minty fresh trails");


        tileInfo.Add((short)150, "Allows faster traversal between systems");

        tileInfo.Add((short)151, "Enhances communication signals");

        // 152 says it doubles a rate. That is wording only: no number in this class depends on it,
        // and the Fuel injector database page words the same upgrade as a speed-up.
        tileInfo.Add((short)152, "Doubles the rate of fuel-petroop conversion");

        tileInfo.Add((short)153, "Allows faster traversal between entities");


        // 162 and 163 describe further upgrades. 164 and 165 below have descriptions identical to
        // their names.
        tileInfo.Add((short)162, "Reduces ship component damage");

        tileInfo.Add((short)163, "Scans for valuables outside the system");

        tileInfo.Add((short)164, "Unlimited petroop");

        tileInfo.Add((short)165, "Unlimited wormholes");


        tileInfo.Add((short)154, "The seed of a dreng plant<br/>Must be grown adjacent to lithrogen");

        tileInfo.Add((short)155, "An immature dreng plant<br/>Must be grown adjacent to lithrogen");

        tileInfo.Add((short)156, "A fruiting dreng plant");

        // The bubble plant texts differ from the other crops. The seed and sprout have no
        // requirement line, and the mature plant 160 adds its own lithrogen note about the fruit
        // staying attached.
        tileInfo.Add((short)158, "The seed of a bubble plant");

        tileInfo.Add((short)159, "An immature bubble plant");

        tileInfo.Add((short)160, "A fruiting bubble plant<br/>The fruit will stay attached if adjacent to lithrogen");

        // 161's text is one short line. The seed tray's use as a substitute for soil is explained
        // on its database page instead.
        tileInfo.Add((short)161, "A place for plants to live");


        // 192 and 196 use parallel wording, one for workers and one for power. The Road and
        // Conduit database pages also share a closing note.
        tileInfo.Add((short)192, "Provides workers a route to get around");

        tileInfo.Add((short)196, "Provides power a route to get around");


        tileInfo.Add((short)204, "A small alien capable of destroying infrastructure and plants");

        tileInfo.Add((short)205, "The entrance to a subterranean nest of tytopops");


        // 233's text has two parts, the second about the waste it leaves behind. The Pigeli
        // database page describes the same by-products.
        tileInfo.Add((short)233, "A large alien that gorges on plants<br/>Remaining organic compounds are left as waste");


        // 206 to 210 differ only in the colour word, matching their names.
        tileInfo.Add((short)206, "A hard grey ball");

        tileInfo.Add((short)207, "A hard blue ball");

        tileInfo.Add((short)208, "A hard white ball");

        tileInfo.Add((short)209, "A hard red ball");

        tileInfo.Add((short)210, "A hard yellow ball");


        // 211 to 218 describe large structures and their parts. 213 is the only one here that
        // names a by-product, plasnon canisters.
        tileInfo.Add((short)211, "An ordered mass of plasnon");

        tileInfo.Add((short)212, "A small portal allowing another universe's influence to seep through");

        tileInfo.Add((short)213, "An advanced scientific facility<br/>Produces plasnon canisters as a by-product");

        tileInfo.Add((short)214, "Commission ships for a fleet here");

        tileInfo.Add((short)215, "Gradually transforms an entity to support vegetation");


        // 216 and 217 get different descriptions even though their tile names are identical, so
        // tile info is the only text that separates them.
        tileInfo.Add((short)216, "Allows mass-solar collection for large power needs");

        tileInfo.Add((short)217, "Provides power to all facilities on this entity");

        tileInfo.Add((short)218, "Some structures are so large that they don't fit on one tile");


        tileInfo.Add((short)234, "A lithrogeologically explosive spring producing lots of heat");


        tileInfo.Add((short)235, "The downed wreckage of a ship that crash landed here");


        tileInfo.Add((short)236, "A sincere letter of apology from a pirate");


        // 237 and 238 both tell the player to jettison the item. The results are announced by the
        // separate text entries stationCreated and planetCreated.
        tileInfo.Add((short)237, "Jettison this to unpack a new space station in any system");

        tileInfo.Add((short)238, "A gift from the Rotingula with the power to create a world<br/>Jettison this to let it do its work");


        // 239's text reads as a remark about a planned build, matching the literal brackets in its
        // name.
        tileInfo.Add((short)239, "Presumably you were planning to build something here");


        // Collectible descriptions for 240 to 253 are one each, mostly single humorous lines.
        tileInfo.Add((short)240, "What a useless piece of trash");

        tileInfo.Add((short)241, "Good job they stayed together");

        tileInfo.Add((short)242, "We'll never figure out what this does");

        tileInfo.Add((short)243, "It's just gold paint");

        tileInfo.Add((short)244, "Why do these all look the same?");

        tileInfo.Add((short)245, "This could be the key to understanding the cosmos");

        tileInfo.Add((short)246, "Written just last Thursday");

        tileInfo.Add((short)247, "What the heck is this thing?");

        tileInfo.Add((short)248, "Don't expect to find any DNA");

        tileInfo.Add((short)249, "Wow, these things get everywhere");

        // 250 is the one collectible description split by a <br/>.
        tileInfo.Add((short)250, "Maybe if we stand in exactly the right place<br/>it'll start a fetch quest");

        tileInfo.Add((short)251, "He eats trash");

        tileInfo.Add((short)252, "How did we even pick this up?");

        tileInfo.Add((short)253, "You mean there are space pirates out there?");


        // 262's text refers to a rank by its abbreviation. The same abbreviation begins the text
        // table's lieutenantCommander value, whose trailing space is dropped here.
        tileInfo.Add((short)262, "Commision a ship to work for you (requires a spare Lt. Cmdr. or higher)");


        // 254 and 255 repeat their names word for word, the same as their tile entries.
        tileInfo.Add((short)254, "Any ground");

        tileInfo.Add((short)255, "Any air");

        // Status suffixes keyed by byte, 0 to 9. Each value from 1 upward is wrapped in
        // parentheses. Status 0 also has an entry, holding no characters, so a lookup of 0 still
        // finds a key. The opposites sit on adjacent keys: 1 and 2, 3 and 4, 8 and 9.
        tileStatus.Add((byte)0, "");
        tileStatus.Add((byte)1, "(Off)");
        tileStatus.Add((byte)2, "(On)");
        tileStatus.Add((byte)3, "(Unhappy)");
        tileStatus.Add((byte)4, "(Happy)");
        tileStatus.Add((byte)5, "(No sun)");
        tileStatus.Add((byte)6, "(Blocked)");
        tileStatus.Add((byte)7, "(Unobscured)");
        tileStatus.Add((byte)8, "(Cool)");
        tileStatus.Add((byte)9, "(Uncool)");

        // Ship actions keyed 1 to 22 by byte, with no entry for 0. Each line names where the
        // action is carried out, such as the bridge, engineering or an airlock. Where an action
        // has result messages, those live in the text table under their own keys.
        action.Add((byte)1, "Pilot the ship between systems");
        action.Add((byte)2, "Pilot the ship between entities");
        action.Add((byte)3, "Pilot the ship around an entity");
        action.Add((byte)4, "Repair the ship");
        action.Add((byte)5, "Upgrade the ship");
        action.Add((byte)6, "Convert fuel to petroop from engineering");
        action.Add((byte)7, "Beam things onto the ship");
        action.Add((byte)8, "Beam things off the ship");
        action.Add((byte)9, "Scan entities from the bridge");
        action.Add((byte)10, "Jam frequencies from the bridge");
        action.Add((byte)11, "Manage a fleet of ships from the bridge");
        action.Add((byte)12, "Pilot the ship to ram an entity from the bridge");
        action.Add((byte)13, "Pilot the ship away from an entity from the bridge");
        action.Add((byte)14, "Pilot the ship to evade an entity from the bridge");
        action.Add((byte)15, "Adjust orbit from the bridge");
        // 16 is the only action tied to an airlock. The text table holds its two outcomes as
        // futonsFired and noFutonsFired.
        action.Add((byte)16, "Fire futons from an airlock");
        action.Add((byte)17, "Fire weapons from the bridge");
        action.Add((byte)18, "Destroy a tile on an entity");
        action.Add((byte)19, "Initiate self destruct sequence");
        action.Add((byte)20, "Build a tile on an entity");
        action.Add((byte)21, "Mine a tile on an entity using the ship");
        // 22 describes the same dish as the Salad tile description and the cook role, each as its
        // own fixed string.
        action.Add((byte)22, "Cook oracots and drengs into salads");

        // System centre types keyed 1 to 52 by byte. 1 to 16 are single objects. 17 to 52 are
        // binary pairs built from eight of them, in this order: black hole, black dwarf, brown
        // dwarf, red dwarf, white dwarf, and yellow, red and blue main sequence. White hole, worm
        // hole, neutron star, pulsar, magnetar, nebula and the two giants never appear in a binary
        // name.
        centre.Add((byte)1, "Black hole");
        centre.Add((byte)2, "White hole");
        centre.Add((byte)3, "Worm hole");
        centre.Add((byte)4, "Neutron star");
        centre.Add((byte)5, "Pulsar");
        centre.Add((byte)6, "Magnetar");
        centre.Add((byte)7, "Nebula");
        centre.Add((byte)8, "Black dwarf");
        centre.Add((byte)9, "Brown dwarf");
        centre.Add((byte)10, "Red dwarf");
        centre.Add((byte)11, "White dwarf");
        centre.Add((byte)12, "Yellow main sequence");
        centre.Add((byte)13, "Red main sequence");
        centre.Add((byte)14, "Blue main sequence");
        centre.Add((byte)15, "Red giant");
        centre.Add((byte)16, "Blue giant");
        // Binary ids follow a fixed order. Each component in the list is paired with itself and
        // then with every later component. Black hole has 8 pairs (17 to 24), black dwarf 7 (25 to
        // 31), brown dwarf 6 (32 to 37), red dwarf 5 (38 to 42), white dwarf 4 (43 to 46), yellow
        // 3 (47 to 49), red main sequence 2 (50 to 51) and blue 1 (52). That gives 8+7+6+5+4+3+2+1
        // = 36 ids, and 17 + 36 − 1 = 52.
        centre.Add((byte)17, "Black hole binary");
        centre.Add((byte)18, "Black hole & black dwarf binary");
        centre.Add((byte)19, "Black hole & brown dwarf binary");
        centre.Add((byte)20, "Black hole & red dwarf binary");
        centre.Add((byte)21, "Black hole & white dwarf binary");
        centre.Add((byte)22, "Black hole & yellow main sequence binary");
        centre.Add((byte)23, "Black hole & red main sequence binary");
        centre.Add((byte)24, "Black hole & blue main sequence binary");
        centre.Add((byte)25, "Black dwarf binary");
        centre.Add((byte)26, "Black dwarf & brown dwarf binary");
        centre.Add((byte)27, "Black dwarf & red dwarf binary");
        centre.Add((byte)28, "Black dwarf & white dwarf binary");
        centre.Add((byte)29, "Black dwarf & yellow main sequence binary");
        centre.Add((byte)30, "Black dwarf & red main sequence binary");
        centre.Add((byte)31, "Black dwarf & blue main sequence binary");
        centre.Add((byte)32, "Brown dwarf binary");
        centre.Add((byte)33, "Brown dwarf & red dwarf binary");
        centre.Add((byte)34, "Brown dwarf & white dwarf binary");
        centre.Add((byte)35, "Brown dwarf & yellow main sequence binary");
        centre.Add((byte)36, "Brown dwarf & red main sequence binary");
        centre.Add((byte)37, "Brown dwarf & blue main sequence binary");
        centre.Add((byte)38, "Red dwarf binary");
        centre.Add((byte)39, "Red dwarf & white dwarf binary");
        centre.Add((byte)40, "Red dwarf & yellow main sequence binary");
        centre.Add((byte)41, "Red dwarf & red main sequence binary");
        centre.Add((byte)42, "Red dwarf & blue main sequence binary");
        centre.Add((byte)43, "White dwarf binary");
        centre.Add((byte)44, "White dwarf & yellow main sequence binary");
        centre.Add((byte)45, "White dwarf & red main sequence binary");
        centre.Add((byte)46, "White dwarf & blue main sequence binary");
        centre.Add((byte)47, "Yellow main sequence binary");
        centre.Add((byte)48, "Yellow main sequence & red main sequence binary");
        centre.Add((byte)49, "Yellow main sequence & blue main sequence binary");
        centre.Add((byte)50, "Red main sequence binary");
        centre.Add((byte)51, "Red main sequence & blue main sequence binary");
        centre.Add((byte)52, "Blue main sequence binary");

        // From here the text table is keyed by strings. Keys like intro0_0 hold two numbers, a
        // group and a line within it: group 0 has three lines, and groups 1 and 2 have one line
        // each.
        text.Add("intro0_0", "Tower: We are go for launch.");
        text.Add("intro0_1", "Catto Command: Go for launch.");
        text.Add("intro0_2", "Crew: Go.");

        text.Add("intro1_0", "Yaaay!!!");

        text.Add("intro2_0", "Thrusters at maximum!");

        // Short words for option values. They are stored separately from the longer On and Off
        // messages further down, so changing one set does not change the other.
        text.Add("on", "On");
        text.Add("off", "Off");
        text.Add("cycle", "Cycle");
        text.Add("dynamic", "Dynamic");
        text.Add("low", "Low");
        text.Add("medium", "Medium");
        text.Add("high", "High");
        text.Add("doors", "Doors effect");
        text.Add("zoom", "Zoom effect");
        // Main menu and cosmos selection labels. The sdars* entries near the end hold another set
        // of menu labels with overlapping wording.
        text.Add("newGame", "New game");
        text.Add("play", "Play");
        text.Add("delete", "Delete");
        text.Add("chooseCosmos", "Choose cosmos");
        text.Add("noCosmos", "No cosmos generated");
        text.Add("generateCosmos", "Generate cosmos");
        text.Add("regenerateCosmos", "Regenerate cosmos");
        text.Add("generation", "Generation");
        text.Add("cosmosName", "Cosmos name:");
        text.Add("newCosmosName", "Randomise name");
        text.Add("playAs", "Play as:");
        text.Add("doggos", "Doggos");
        text.Add("cattos", "Cattos");
        text.Add("cosmosListPrompt", "Go to the cosmos list to explore your new cosmos");
        text.Add("tutorial", "Tutorial");
        text.Add("options", "Options");
        text.Add("credits", "Credits");
        text.Add("confirmDelete", "Confirm delete");
        // Has one {0} placeholder where a name fits. Filled with Alpha, it reads 'Are you sure you
        // want to delete the entire Alpha cosmos?'.
        text.Add("confirmDeleteCosmos", "Are you sure you want to delete the entire {0} cosmos?");
        text.Add("confirm", "I'm sure");
        text.Add("cancel", "Cancel");
        // Toggle messages come in pairs whose keys differ only by an On or Off suffix, such as
        // devModeOn and devModeOff. Each base key in this group has both forms, so a key built
        // from base plus suffix always has an entry for these four bases.
        text.Add("devModeOn", "Developer mode on");
        text.Add("devModeOff", "Developer mode off");
        text.Add("itemModeOn", "Item preview mode on");
        text.Add("itemModeOff", "Item preview mode off");
        text.Add("buildUnlimitedOn", "Unlimited mode on");
        text.Add("buildUnlimitedOff", "Unlimited mode off");
        text.Add("showPlacerLinesOn", "Show placer lines on");
        text.Add("showPlacerLinesOff", "Show placer lines off");
        // These two values hold link targets rather than prose.
        text.Add("websiteLink", "https://homepage.example/");
        text.Add("discordLink", "https://discord.gg/INVITE_CODE");
        text.Add("thatWasClose", "Phew! That was close");

        // menuHelp describes highlighting in red. The same colour is named in tutorialPrompt1, and
        // both are fixed wording.
        text.Add("menuHelp", "Press the keys highlighted in red to interact");

        // The arrow characters in optionsSelect and in many later entries are ordinary Unicode
        // characters inside the string. The source encoding has to keep them intact for the text
        // to show correctly.
        text.Add("optionsSelect", "Select with ↑↓ change value with ←→");
        // Option labels come in pairs: a label under a key, and a one-line explanation under the
        // same key plus 'Handhold', as with autosave and autosaveHandhold. Each of the eighteen
        // options from here to fullScreen has both keys, so adding an option means adding both.
        text.Add("language", "Language");
        text.Add("languageHandhold", "How words are spelt");
        text.Add("forceQwerty", "Force QWERTY keyboard layout");
        text.Add("forceQwertyHandhold", "Override regional keyboard layout");
        text.Add("autosave", "Auto-save");
        text.Add("autosaveHandhold", "Automatically save the cosmos every so often");
        text.Add("playerDataObfuscated", "Obfuscate saved player data");
        text.Add("playerDataObfuscatedHandhold", "Make it harder to tamper with save files");
        text.Add("transitionCinematicsMode", "Transition cinematics");
        text.Add("transitionCinematicsModeHandhold", "Change how going between places looks");
        text.Add("uiAnimation", "Animate user interface");
        text.Add("uiAnimationHandhold", "Change whether menus expand once visible");
        text.Add("drawBackgroundEntities", "Draw background entities");
        text.Add("drawBackgroundEntitiesHandhold", "Whether other planets and things show up behind the one you're on");
        text.Add("beeper", "Interface beep");
        text.Add("beeperHandhold", "Whether the interface beeps in response to your actions");
        // This option's label and explanation are the only ones here tied to a specific operating
        // system, which its explanation names.
        text.Add("refreshLinuxWindowOnDraw", "Automatic terminal refresh");
        text.Add("refreshLinuxWindowOnDrawHandhold", "Whether Linux should force clear the terminal between frames");
        text.Add("musicMode", "Music mode");
        text.Add("musicModeHandhold", "How to play music in game (or just turn it off)");
        text.Add("beeperVolume", "Interface beep volume");
        text.Add("beeperVolumeHandhold", "Adjust the volume of the interface beeps");
        text.Add("musicVolume", "Music volume");
        text.Add("musicVolumeHandhold", "Adjust the volume of the music");
        text.Add("neutralInterfaceColour", "Neutral interface colour");
        text.Add("neutralInterfaceColourHandhold", "The colour for interface boxes which are not the primary focus");
        text.Add("actionInterfaceColour", "Action interface colour");
        text.Add("actionInterfaceColourHandhold", "The colour for interface boxes which are the primary focus");
        text.Add("highlightCharacterMode", "Highlight character");
        text.Add("highlightCharacterModeHandhold", "How to show which key can be pressed for an action");
        // Labels for the 3D and display options carry their function-key shortcut in parentheses:
        // F4, F6, F7 and F8. The keys are only text here and are not read from any binding.
        text.Add("renderMode", "3D render mode (F4)");
        text.Add("renderModeHandhold", "Which characters to use when rendering 3D areas");
        text.Add("fog", "3D fog shading (F6)");
        text.Add("fogHandhold", "Whether to darken distant areas in 3D");
        text.Add("simple3dEntities", "Simple 3D entities (F7)");
        text.Add("simple3dEntitiesHandhold", "Whether to represent background entities as simple shapes or scaled versions of their true surface");
        text.Add("fullScreen", "Full screen (F8)");
        text.Add("fullScreenHandhold", "Whether to fill the screen or not");

        // neutralExample and actionExample use the same two words, neutral and action, as the
        // colour options neutralInterfaceColour and actionInterfaceColour above.
        text.Add("noLanguages", "No languages available");
        text.Add("neutralExample", "Neutral example");
        text.Add("actionExample", "Action example");
        text.Add("front", "Front");

        // Credits lines are numbered from 3 to 11 under keys credits3 to credits11. The line after
        // credits10 is a second variant under its own key, and credits11 holds a single symbol.
        text.Add("credits3", "Programming, design and artwork by Galnomex Zalreria");
        text.Add("credits4", "Intro music by Nightglow/Pixel Orchard");
        text.Add("credits5", "In-game music by Quartzline, Keytapper, CoinWise & Galnomex Zalreria");
        text.Add("credits6", "Thanks to those who support Startron on TIG forums & Discord");
        text.Add("credits7", "Special thanks to:");
        text.Add("credits8", "'TaskMarlow', 'appsmith', 'Keytapper' & 'Hedgeling'");
        text.Add("credits9", "Made possible with:");
        text.Add("credits10", ".NET Core, NCursesW, Visual Studio & C#");
        // credits10Unity repeats credits10 with one more item appended. It is a separate entry, so
        // a change to credits10 must be mirrored here by hand.
        text.Add("credits10Unity", ".NET Core, NCursesW, Visual Studio, C# & Unity");
        text.Add("credits11", "☺");

        // Progress lines for generation, saving and loading. generateStart further down holds the
        // same value as generateCosmosStart, under a different key.
        text.Add("generating", "Generating cosmos");
        text.Add("saving", "Saving");
        text.Add("loading", "Loading");
        text.Add("generateCosmosStart", "Generating cosmos...");
        text.Add("generateSystems", "Forming systems and entities...");
        text.Add("generateConnections", "Connecting systems...");
        text.Add("generateCollectibles", "Placing collectibles...");
        text.Add("generatePlayer", "Warming up player...");
        text.Add("generateHomeworlds", "Picking homeworlds...");
        text.Add("generateCleanup", "Cleaning up cosmos...");
        text.Add("generateSaving", "Saving...");
        // Each generateNo* message reports one thing the generator did not place. The first twelve
        // are collectibles and the last three are homeworlds. A similar but separate set,
        // generationNo*, follows the readout lines below.
        text.Add("generateNoUrchin", "No collectible urchin placed");
        text.Add("generateNoSocks", "No collectible pair of socks placed");
        text.Add("generateNoShip", "No collectible toy ship placed");
        text.Add("generateNoRelic", "No collectible floating relic placed");
        text.Add("generateNo437", "No collectible codepage 437 placed");
        text.Add("generateNoScroll", "No collectible scrolls of Vectron placed");
        text.Add("generateNoBeandog", "No beandogs placed");
        text.Add("generateNoFossil", "No collectible fossil placed");
        text.Add("generateNoTrash", "No trash to clean up placed");
        text.Add("generateNoBlade", "No pointless McGuffin blade placed");
        text.Add("generateNoRobuddy", "No collectible robuddy placed");
        text.Add("generateNoFootprint", "No collectible footprint to find placed");
        // The three homeworld messages have no counterpart in the generationNo* set; that set
        // stops at the twelve collectibles.
        text.Add("generateNoLintorian", "No Lintorian homeworld placed");
        text.Add("generateNoBeeboop", "No Beeboop homeworld placed");
        text.Add("generateNoGrog", "No antagonist homeworld placed");

        // Pieces for naming and labelling entities. materialName entries are numbered from 1 to 4,
        // not from 0.
        text.Add("invalid", "Invalid entity");
        text.Add("rocks", "Rocks");
        text.Add("asteroids", "Asteroids");
        text.Add("materialName1", "Debris");
        text.Add("materialName2", "Materials");
        text.Add("materialName3", "Junk");
        text.Add("materialName4", "Scrap");

        text.Add("minor", "Minor");
        text.Add("unknownEntity", "Unidentified entity");

        text.Add("debrisField", "Debris field");
        text.Add("comet", "Comet");
        text.Add("glowingHeart", "Glowing heart");
        text.Add("husk", "Husk");
        text.Add("spores", "Spores");

        // Six station name words, all single capitalised nouns under keys that start with name.
        text.Add("nameStation", "Station");
        text.Add("namePlatform", "Platform");
        text.Add("nameOutpost", "Outpost");
        text.Add("nameBase", "Base");
        text.Add("nameArray", "Array");
        text.Add("nameConstruct", "Construct");

        // Readout lines each end with <br/>, and each count line takes one {0}. Appending them one
        // after another therefore keeps a <br/> between every pair. For example, the title
        // followed by generationReadoutSystems filled with 12 gives 'Cosmos generated with:<br/>12
        // systems<br/>'.
        text.Add("generationReadoutTitle", "Cosmos generated with:<br/>");
        text.Add("generationReadoutSystems", "{0} systems<br/>");
        text.Add("generationReadoutWormholes", "{0} wormholes<br/>");
        text.Add("generationReadoutRockyPlanets", "{0} rocky planets<br/>");
        text.Add("generationReadoutGasPlanets", "{0} gas planets<br/>");
        text.Add("generationReadoutMinorPlanets", "{0} minor planets<br/>");
        text.Add("generationReadoutAsteroids", "{0} asteroid fields<br/>");
        text.Add("generationReadoutDebris", "{0} chunks of debris<br/>");
        text.Add("generationReadoutSpaceStations", "{0} space stations<br/>");
        text.Add("generationReadoutShips", "{0} other ships<br/>");
        text.Add("generationReadoutComets", "{0} comets<br/>");
        text.Add("generationReadoutCrashedShips", "{0} crashed ships<br/>");

        // Twelve generationNo* lines, each ending with <br/> like the readout lines. Their key
        // names do not always match the generateNo* set. Changing the prefix of generateNoScroll
        // gives generationNoScroll, which has no entry here; the stored key is
        // generationNoScrolls.
        text.Add("generationNoUrchin", "No collectible urchin though :(<br/>");
        text.Add("generationNoSocks", "No collectible pair of socks though :(<br/>");
        text.Add("generationNoShip", "No collectible toy ship though :(<br/>");
        text.Add("generationNoRelic", "No collectible floating relic though :(<br/>");
        text.Add("generationNo437", "No collectible codepage 437 though :(<br/>");
        text.Add("generationNoScrolls", "No collectible scrolls of Vectron though :(<br/>");
        text.Add("generationNoBeandog", "No beandogs though :(<br/>");
        text.Add("generationNoFossil", "No collectible fossil though :(<br/>");
        text.Add("generationNoTrash", "No trash to clean up though :(<br/>");
        text.Add("generationNoBlade", "No pointless McGuffin blade though :(<br/>");
        text.Add("generationNoRobuddy", "No collectible robuddy though :(<br/>");
        text.Add("generationNoFootprint", "No collectible footprint to find though :(<br/>");

        // Each of these takes a name as {0} ahead of the kind of place. Filled with Cattus, system
        // gives 'Cattus system'.
        text.Add("system", "{0} system");
        text.Add("nebula", "{0} nebula");
        text.Add("wormhole", "{0} wormhole");

        text.Add("entitiesMenu", "Entities");
        text.Add("shipsMenu", "Other ships");
        text.Add("quit", "Quit");

        text.Add("engineering", "Engineering");

        // Labels for the transmissions view. scrollTransmissions uses arrow characters for the key
        // hint.
        text.Add("transmissions", "Transmissions");
        text.Add("noTransmissions", "No transmissions received");
        text.Add("scrollTransmissions", "Ctrl+↑ / Ctrl+↓ to browse");
        text.Add("incomingTransmission", "Incoming transmission");
        // Takes a position and a total. Filled with 3 and 7, it reads '3 of 7'.
        text.Add("transmission", "{0} of {1}");
        text.Add("captainsLog", "Captain's log");

        // The three search prompts end with a colon, so typed text can follow directly.
        text.Add("searchingSystem", "Search for system by name:");
        text.Add("searchingShip", "Search for ship by name:");
        text.Add("searchingPage", "Search for page by name:");

        text.Add("autosaving", "Auto-saving");
        // Navigation hints with arrow characters. select here and selectShip below have similar
        // wording under different keys.
        text.Add("verticalSelect", "Browse with ↑↓");
        text.Add("horizontalSelect", "Browse with ←→");
        text.Add("maxHelp", "Hold Ctrl for maximum");
        text.Add("moveHelp", "Move with ↑←↓→");
        text.Add("select", "Select with ↑↓");
        // Four faction names. Three of them match the science, tourism and production ratings
        // mentioned throughout the tile and database texts.
        text.Add("scienceFaction", "Science");
        text.Add("tourismFaction", "Tourism");
        text.Add("productionFaction", "Production");
        text.Add("pirateFaction", "Pirate");

        // build and place each take one {0}, such as a building name, giving for example 'Build
        // Mine'.
        text.Add("buildMenu", "Build menu");
        text.Add("buildMenuInstructions", "Ctrl+↑ / Ctrl+↓");
        text.Add("build", "Build {0}");
        text.Add("place", "Place {0}");
        text.Add("buildInstructions", "Space/Enter to build");

        // Each wraps one {0} after a label. For example, filled with Soil, onGround gives 'On
        // ground: Soil'.
        text.Add("aboveGround", "Above ground: {0}");
        text.Add("onGround", "On ground: {0}");

        text.Add("info", "Info");

        text.Add("placingSign", "New sign text:");

        // Headings for the bridge terminal modes. generalStats and actionStations have the same
        // values as sdarsStats and sdarsActions, while sdarsLocalShips adds a key hint to
        // localShips.
        text.Add("rating", "Rating");
        text.Add("generalStats", "General stats");
        text.Add("actionStations", "Action stations");
        text.Add("localShips", "Local ships");

        text.Add("crew", "Crew listing");

        // Labels for the bridge status readout. parkingOrbitOn and parkingOrbitOff, and shieldsUp
        // and shieldsDown, are the two states of a toggle each.
        text.Add("inSystem", "System");
        text.Add("targetEntity", "Heading");
        text.Add("parkingOrbitOn", "Parking orbit around");
        text.Add("parkingOrbitOff", "Standard orbit around");
        text.Add("overTile", "Local area");
        text.Add("chits", "Chits");
        text.Add("shieldsUp", "Shields up");
        text.Add("shieldsDown", "Shields down");
        // Self-destruct screen text is all capitals. destructProcedure2 quotes the word to type;
        // it is only text here, and matching the typed input is done elsewhere.
        text.Add("destructTitle", "DANGER");
        text.Add("destructDisclaimer", "EMERGENCY DESTRUCTION SYSTEM");
        text.Add("destructProcedure1", "SELF DESTRUCT PROCEDURE:");
        text.Add("destructProcedure2", "TYPE 'DEAD'");
        // Takes the countdown length as {0}. Filled with 10, it reads 'ON ACTIVATION SHIP WILL
        // DETONATE IN T MINUS 10 SECONDS'.
        text.Add("destructProcedure3", "ON ACTIVATION SHIP WILL DETONATE IN T MINUS {0} SECONDS");
        text.Add("destructAbort", "ABORT DESTRUCTION SEQUENCE");

        // Ship status lines take a ship name as {0}. shipFlyingInSystem, shipFlyingOnEntity and
        // shipLastSeenInSystem also take a place as {1}, for example 'Zipship MK2 in Cattus
        // system'.
        text.Add("availableShips", "Available ships");
        text.Add("selectShip", "Select ship with ↑↓");
        text.Add("noShips", "No ships");
        text.Add("shipAwaitingOrders", "{0} awaiting orders");
        text.Add("shipDoingNothing", "{0} doing nothing");
        text.Add("shipFlyingInCosmos", "{0} flying between systems");
        text.Add("shipFlyingInSystem", "{0} in {1} system");
        text.Add("shipFlyingOnEntity", "{0} on {1}");
        text.Add("shipLastSeenInCosmos", "{0} last seen flying between systems");
        text.Add("shipLastSeenInSystem", "{0} last seen in {1} system");

        // Labels and order types for fleet orders. actionDoNothing to actionFaff are the order
        // names, and their past-tense reports appear further down as actionLoaded and the like.
        text.Add("orders", "Orders");
        // Takes three values in order: an action, an entity and a system. For example: 'Unload
        // everything on Rock in the Cattus system'.
        text.Add("orderDescription", "{0} on {1} in the {2} system");
        text.Add("noOrders", "No orders");
        text.Add("selectOrder", "Select order with Ctrl+↑↓");
        text.Add("actionDoNothing", "Do nothing");
        text.Add("actionLoadAny", "Load anything found");
        text.Add("actionUnloadAll", "Unload everything");
        text.Add("actionJettison", "Jettison everything");
        text.Add("actionFaff", "Faff about");

        text.Add("actions", "Actions");
        // Takes a target name as {0}, for example 'Hail Zipship MK2'.
        text.Add("hail", "Hail {0}");
        // The price goes after the ¢ sign as {1}, so 500 reads '¢500'. The name comes first, as
        // {0}.
        text.Add("offerToBuy", "Offer to buy {0} ¢{1}");

        text.Add("nothing", "nothing");
        // zipship0 to zipship5 are descriptive lines about the player's ship. zipship0 takes a
        // mark number and zipship1 takes two values.
        text.Add("zipship0", "Zipship MK{0}");
        text.Add("zipship1", "{0} shipyards, {1}");
        text.Add("zipship2", "Second cosmo-ship to bear the name");
        text.Add("zipship3", "Launched some time after lunch");
        text.Add("zipship4", "{0} command");
        // The escaped double quotes are part of the stored text. Its {0} reads naturally with one
        // of zipshipAdjective0 to 6, for example 'Moving ever forwards...'.
        text.Add("zipship5", "\"Moving {0} forwards...\"");
        text.Add("zipshipAdjective0", "ever");
        text.Add("zipshipAdjective1", "nervously");
        text.Add("zipshipAdjective2", "patiently");
        text.Add("zipshipAdjective3", "timidly");
        text.Add("zipshipAdjective4", "cautiously");
        text.Add("zipshipAdjective5", "tentatively");
        text.Add("zipshipAdjective6", "excitedly");

        text.Add("noCollectible", "Nothing");
        text.Add("dust", "Dust");
        text.Add("cobweb", "Cobweb");

        text.Add("addons", "Addons");
        text.Add("noAddon", "No addon");
        text.Add("addon", "Addon");

        // Five component names. The damage notices further down name the same five in their own
        // sentences rather than reading these entries.
        text.Add("shipComponents", "Ship components");
        text.Add("cosmosDrive", "Cosmos drive");
        text.Add("systemDrive", "System drive");
        text.Add("communications", "Communications array");
        text.Add("telepopper", "Telepopper relay");
        text.Add("miningLaser", "Mining laser");

        // DAMAGED is capitalised as fixed text, and repairCost ends with a colon so a cost can
        // follow.
        text.Add("damaged", "DAMAGED");
        text.Add("repairCost", "Cost to repair:");

        // Petroop labels. convertFuelOn and convertFuelOff are a toggle pair, and upgradePetroop
        // has the same wording as sdarsUpgradePetroopStorage.
        text.Add("petroop", "Petroop");
        text.Add("convertFuelOn", "Converting fuel to petroop");
        text.Add("convertFuelOff", "Not converting fuel to petroop");
        text.Add("upgradePetroop", "Upgrade petroop storage");

        text.Add("noCargo", "No cargo");
        // fine1 takes the amount after ¢ and fine2 takes a place name. Each uses its own {0},
        // independently of the other.
        text.Add("fine1", "Your activities have incurred a fine of: ¢{0}");
        text.Add("fine2", "You're not flying away from {0} until it's paid");
        text.Add("pay", "Pay fine");

        text.Add("ships", "Ships");
        text.Add("leave", "Leave");
        text.Add("fine", "Fine");

        // Shop and venue names. bar0 to bar5 are six alternative bar names under numbered keys, so
        // choosing one requires a number from 0 to 5.
        text.Add("scrapShop", "Bob's Scrapyard");
        text.Add("bar0", "Lepton's Bar");
        text.Add("bar1", "Planck's Bar");
        text.Add("bar2", "BARyon");
        text.Add("bar3", "Kelvin's Bar");
        text.Add("bar4", "Gluon's Bar");
        text.Add("bar5", "Space Bar");
        text.Add("rockBlaster", "Rock Blaster");
        text.Add("mazeBase", "Maze Base");
        text.Add("talk", "Talk to patrons");
        text.Add("playSpacejack", "Play Spacejack");
        text.Add("work", "Work");
        text.Add("spacejack", "Spacejack");
        // randomPatron and randomAvatar each take a kind of being as {0}, for example 'A nearby
        // Catto at the bar'.
        text.Add("randomPatron", "A nearby {0} at the bar");
        text.Add("randomAvatar", "A {0} you bumped into");
        text.Add("partsShop", "Parts shop");
        text.Add("addonsShop", "Addons shop");
        text.Add("database", "Cosmic database");
        text.Add("pirateHideout", "Pirate hideout");
        text.Add("bank", "Banko Banks");
        text.Add("administration", "Administration");
        text.Add("bounties", "Bounties");
        // The same message in plural and singular wording. Filled with 500 and 1, allApology reads
        // 'You received ¢500 for handing in 1 apology'. Picking the form that fits the count is
        // left to the caller.
        text.Add("allApologies", "You received ¢{0} for handing in {1} apologies");
        text.Add("allApology", "You received ¢{0} for handing in {1} apology");

        text.Add("airlockDoor", "The airlock will open when your ship is docked at a space station");

        text.Add("you", "On you");
        // yourBank and inBank hold the same words under two keys.
        text.Add("yourBank", "In bank");
        text.Add("inBank", "In bank");
        // The % sign follows {0} directly, so 5 gives '5% int.'.
        text.Add("interestRate", "{0}% int.");
        text.Add("buy", "Buy");
        text.Add("sell", "Sell");
        text.Add("increase", "Increase");
        text.Add("decrease", "Decrease");
        text.Add("withdraw", "Withdraw");
        text.Add("deposit", "Deposit");
        // Help labels that carry their key in parentheses. The same values appear again as
        // sdarsBuy, sdarsSell and sdarsInstall, and as tutorialBuy and tutorialSell.
        text.Add("buyHelp", "Buy (space)");
        text.Add("installHelp", "Install (space)");
        text.Add("sellHelp", "Sell (backspace)");
        // Takes the current page and the total, for example 'Page 2 of 5'.
        text.Add("page", "Page {0} of {1}");
        text.Add("alreadyInstalled", "This addon has already been installed");

        text.Add("fastWalkHelp", "Double tap to skip walking");
        text.Add("walkHelp", "Walk with ↑←↓→");

        // One opening line for each of the three faction delegates. The matching requests are
        // workScience, workTourism and workProduction below.
        text.Add("scienceDelegate", "A scientist is requesting assistance");
        text.Add("tourismDelegate", "A casino owner needs a favour");
        text.Add("productionDelegate", "A business-friend wants help");
        text.Add("handIn", "Hand in");
        text.Add("gained", "You are rewarded: ¢{0}");

        text.Add("petroopPump", "Petroop station");
        text.Add("buyPetroop", "Refuel petroop");

        text.Add("zipship", "Your zipship");

        text.Add("shootHelp", "Space to shoot");
        text.Add("swordHelp", "Space to swing sword");

        // workScience, workTourism, workProduction and the other work* entries use named tokens
        // {amount}, {resource} and {reward} instead of numbered ones. Positional formatting with
        // string.Format throws a FormatException on such tokens, so they have to be replaced by
        // name. With amount 3, resource Ird bar and reward 120, workScience becomes 'The labs
        // aboard require 3x Ird bar<br/>and will be happy to pay ¢120 upon receipt'.
        text.Add("workScience", "The labs aboard require {amount}x {resource}<br/>and will be happy to pay ¢{reward} upon receipt");
        text.Add("workTourism", "We need {amount}x {resource}<br/>to satisfy the gambling demands of our customers.<br/>In exchange, your cut will be ¢{reward}");
        text.Add("workProduction", "A shipment of {amount}x {resource}<br/>has been requested nearby<br/>You will be reimbursed ¢{reward}<br/>for your assistance");

        // Further work* requests in the same three-token form. They differ only in who is asking
        // and how the request is worded.
        text.Add("workPhilosotropics", "A nearby philosotropics conference requires<br/>{amount}x {resource}<br/>They're willing to pay ¢{reward} upon receipt");

        text.Add("workBiotronics", "A biotronics conference requires<br/>{amount}x {resource}<br/>The organisers are willing to pay ¢{reward} upon receipt");

        text.Add("workNeutrihol", "We are trying to make neutrihol onboard and need<br/>{amount}x {resource}<br/>We're happy to pay ¢{reward} for this");

        text.Add("workHeurodynamics", "A nearby heurodynamics conference requires<br/>{amount}x {resource}<br/>They're willing to pay ¢{reward} upon receipt");

        text.Add("workSalads", "A chef aboard requires<br/>{amount}x {resource}<br/>They're willing to pay ¢{reward} upon receipt");

        // Flight-log lines. Each action* report takes a place name as {0}, for example 'Loaded
        // cargo on Rock'.
        text.Add("crashData", "Flight data retrieved from drive:");
        text.Add("actionLoaded", "Loaded cargo on {0}");
        text.Add("actionUnloaded", "Unloaded cargo on {0}");
        text.Add("actionJettisoned", "Jettisoned cargo on {0}");
        text.Add("actionFaffed", "Faffed about at {0}");
        text.Add("actionInvestigated", "Investigated {0}");
        text.Add("actionFired", "Fired on {0}");
        text.Add("actionRepaired", "Underwent repairs on {0}");
        // actionCrashed0 to 4 are five alternative wordings of a crash report under numbered keys,
        // so choosing one requires a number from 0 to 4.
        text.Add("actionCrashed0", "Losing altitude above {0}");
        text.Add("actionCrashed1", "Main power cut out near {0}");
        text.Add("actionCrashed2", "Fasten seatbelts sign turned on above {0}");
        text.Add("actionCrashed3", "Going down over {0}");
        text.Add("actionCrashed4", "Engine failure orbiting {0}");
        text.Add("sol", "CRTI: [{0}]");

        // orbClue0 to 4 are five hints stored as fixed text. orbClue4 is split into two parts by a
        // <br/>.
        text.Add("salvagedData", "Misc. data retrieved from drive:");
        text.Add("orbClue0", "The pirates have it...");
        text.Add("orbClue1", "A guttelus swallowed it.");
        text.Add("orbClue2", "Be nice to the drengeli.");
        text.Add("orbClue3", "It looked like they'd built 25 walls, but why?");
        text.Add("orbClue4", "Meteors have a unique structure<br/>further processing required.");

        text.Add("built", "{0} built");
        text.Add("received", "Received {0}");

        text.Add("collectedCollectible", "You found {0}");

        // One-line notices shown when an action is refused or has just completed. Most take no
        // placeholder.
        text.Add("nothingToGrab", "There is nothing grabbable");
        text.Add("notBeamable", "There is nothing small enough in range");
        text.Add("noFunds", "You do not have sufficient chits for that");
        text.Add("shopWontSell", "That is not available for purchase");
        text.Add("shopWontBuy", "You can't sell this here");
        text.Add("fullInventory", "Inventory full");
        text.Add("noBeamSite", "Beam down site is blocked");
        text.Add("noNeedForSeedTray", "There is already perfectly good soil here");
        text.Add("nothingToBeam", "Nothing to beam down");
        text.Add("nothingToJettison", "Nothing to jettison");
        // Takes the destination system as {0}. The nipper bar cost in its wording matches tileInfo
        // 146 and wormholedNoNipperBar.
        text.Add("wormholed", "Wormholed to the {0} system (used up a nipper bar)");
        text.Add("wormholedFail", "This wormhole does not appear to have an exit");
        text.Add("wormholedNoNipperBar", "No nipper bars available to catalyse reaction");
        text.Add("collectibleWarning", "Something seems to be blocking us");
        text.Add("oldVersion", "This cosmos has been loaded from a previous version");
        // These damage notices follow a naming pattern: 'damaged', then a cause (Use, Misuse or
        // Radiation), then one of five components (CosmosDrive, SystemDrive, Communications,
        // Telepopper or MiningLaser). That gives fifteen keys.
        text.Add("damagedUseCosmosDrive", "Your cosmos drive has worn out from use - head to engineering to repair it");
        text.Add("damagedUseSystemDrive", "Your system drive has worn out from use - head to engineering to repair it");
        text.Add("damagedUseCommunications", "Your communications array has worn out from use - head to engineering to repair it");
        text.Add("damagedUseTelepopper", "Your telepopper relay has worn out from use - head to engineering to repair it");
        text.Add("damagedUseMiningLaser", "Your mining laser has worn out from use - head to engineering to repair it");
        text.Add("damagedMisuseCosmosDrive", "Your cosmos drive has sustained heavy damaged - head to engineering to repair it");
        text.Add("damagedMisuseSystemDrive", "Your system drive has sustained heavy damaged - head to engineering to repair it");
        text.Add("damagedMisuseCommunications", "Your communications array has sustained heavy damaged - head to engineering to repair it");
        text.Add("damagedMisuseTelepopper", "Your telepopper relay has sustained heavy damaged - head to engineering to repair it");
        text.Add("damagedMisuseMiningLaser", "Your mining laser has sustained heavy damaged - head to engineering to repair it");
        text.Add("damagedRadiationCosmosDrive", "Radiation from cargo aboard has damaged your cosmos drive - head to engineering to repair it");
        text.Add("damagedRadiationSystemDrive", "Radiation from cargo aboard has damaged your system drive - head to engineering to repair it");
        text.Add("damagedRadiationCommunications", "Radiation from cargo aboard has damaged your communications array - head to engineering to repair it");
        text.Add("damagedRadiationTelepopper", "Radiation from cargo aboard has damaged your telepopper relay - head to engineering to repair it");
        text.Add("damagedRadiationMiningLaser", "Radiation from cargo aboard has damaged your mining laser - head to engineering to repair it");
        // These two keys put the component before Use, so they lie outside the
        // cause-then-component pattern of the fifteen keys above.
        text.Add("damagedTelepopperUse", "Your telepopper relay has been damaged - head to engineering to repair it");
        text.Add("damagedMiningLaserUse", "Your mining laser has been damaged - head to engineering to repair it");

        text.Add("hailedTransmission", "There is an incoming transmission for you Captain");
        text.Add("noResponse", "No response");

        // Scan results, one per kind of target. Long texts are broken with <br/> at fixed points,
        // so rewording one means choosing new break points to keep the line lengths similar.
        text.Add("nothingToScan", "Scanners show nothing in our vicinity.");
        text.Add("scanRocks", "Scanners are picking up a collection of medium to large<br/>asteroids in the vicinity.");
        text.Add("scanLargeRocks", "Scanners are picking up a collection of large<br/>asteroids in the vicinity.");
        text.Add("scanSmallRocks", "Scanners are picking up a collection of small<br/>asteroids in the vicinity.");
        text.Add("scanShardsRocks", "Scanners are picking up shards of rock<br/>in the vicinity.");
        text.Add("scanSanctuaryRocks", "Scanners are picking up an organised structure<br/>within these asteroids.");
        text.Add("scanMoon", "Scanners are picking up various minerals on the surface<br/>of the nearby moon sized world.");
        text.Add("scanPlanet", "Scanners are picking up various minerals and possible<br/>life signs on the surface of the nearby world.");
        text.Add("scanGasGiant", "Scanners are picking up a collection of medium to large<br/>land masses within the nearby gas giant.");
        text.Add("scanMaterial", "Scanners indicate this object to be of unknown origin but<br/>containing various precious materials.");
        text.Add("scanShip", "Scanners indicate another ship in the vicinity with<br/>unknown intent and allegiance.");
        text.Add("scanStation", "Scanners indicate there are numerous lifeforms and<br/>precious materials aboard the nearby space station.");
        text.Add("scanGuttelus", "Scanners show this lifeform to be some kind of giant worm.<br/>Its method of propulsion and nourishment cannot be determined.<br/>But given has a mouth, it's likely allergic to poison.");
        // Takes an age as {0} at the end. Filled with 40, the last part reads '...formed
        // approximately 40 cosmic cycles ago.'.
        text.Add("scanDrengelus", "Scanners are unable to determine if this is a lifeform but<br/>it appears to have what looks like a heart and possibly a<br/>circulatory system.<br/>Analysis of the materials show this collection of systems<br/>formed approximately {0} cosmic cycles ago.");
        text.Add("scanHeart", "Scanners indicate this is the heart of a large interstellar worker.");
        text.Add("scanHusk", "Scanners indicate this is the remains of a large interstellar worker.");
        text.Add("scanComet", "Scanners are picking up various minerals within the<br/>nearby ball of ice.");
        text.Add("scanSpores", "Scanners are picking up a mass of dormant juvenile tytopops.");

        // Outcomes of firing futons: one for firing and one for having none left.
        text.Add("futonsFired", "Firing futons! They were ineffective.");
        text.Add("noFutonsFired", "We have no more futons :(");

        // Responses to the evade, ram, jam, zap and back-away actions are grouped by action. Each
        // group has a case for no target and variants for kinds of target: materials, large
        // objects, ships, the worm, the whale and spores.
        text.Add("nothingToEvade", "What are we evading?");
        text.Add("evadeStatic", "It's not as though we're going to hit it");
        text.Add("evadeLargeObject", "I don't think it's going to jump out at us");
        text.Add("evadeObject", "Performing evasive manoeuvres");

        text.Add("nothingToRam", "What are we ramming?");
        text.Add("ramMaterials", "The sudden change in velocity has caused the object to disintegrate");
        text.Add("ramLargeObject", "Ramming that would not end well for us");
        text.Add("ramShip", "Ramming them has damaged both vessels considerably");
        text.Add("ramGuttelus", "Ramming the worm has damaged our vessel considerably");
        text.Add("ramGuttelusTail", "Ramming the worm has dislodged its tail");
        text.Add("ramDrengelus", "Ramming the whale has damaged our vessel considerably");
        text.Add("ramSpores", "Ramming the spores did nothing at all");

        text.Add("nothingToJam", "Jamming all communication in the area");
        text.Add("jamInanimate", "I don't believe this is transmitting anything<br/>But we're jamming it anyway");
        text.Add("jamLargeObject", "It's too large to jam all frequencies effectively");
        text.Add("jamShip", "Jamming their communications");
        text.Add("jamGuttelus", "Jamming all frequencies");
        text.Add("jamDrengelus", "Jamming all frequencies<br/>the lifeform has become visibly agitated");

        // Zap outcomes, with three variants of destruction that differ in what is left behind or
        // what is damaged.
        text.Add("zapNoEffect", "Our attack has no effect");
        text.Add("zapDestroy", "We've destroyed it");
        text.Add("zapHeart", "We've destroyed it<br/>but its heart has been left in tact");
        text.Add("zapAttacked", "We've destroyed it<br/>but in its frenzy it damaged our ship");

        text.Add("nothingToBackAway", "Not sure what we're backing away from");
        text.Add("backAwayMaterials", "Putting some distance between us and it");
        text.Add("backAwayLargeObject", "We are a safe distance away already");
        text.Add("backAwayShip", "Putting some distance between us and them");
        text.Add("backAwayGuttelus", "Putting some distance between us and the worm");
        text.Add("backAwayDrengelus", "Putting some distance between us and the whale");

        text.Add("drengSeedGrab", "Our grabber's picked up a strange object");

        text.Add("interference", "Communications interference from the centre of this system");
        text.Add("interferenceNeutralised", "Communications interference neutralised");

        // These take a count as {0} and a material name as {1}, written as '{0}x {1}', so 2 and
        // Fuel give '2x Fuel'.
        text.Add("fuelConvertSuccess", "Converted {0}x {1} from the cargo bay to petroop");
        text.Add("petroopUpgradeWarning", "This action requires {0}x {1} from the cargo bay");
        text.Add("petroopUpgradeSuccess", "Increased petroop storage using {0}x {1} from the cargo bay");

        text.Add("petroopEmpty", "Your ship cannot travel through interstellar space without petroop");
        // lowPetroop states '1 more system hop' as fixed wording; no count is filled in.
        text.Add("lowPetroop", "Your ship only has enough petroop for 1 more system hop");
        text.Add("noPetroop", "Your ship has no more petroop for system hops");

        // fuelPumpSuccess fixes the quantity at 1 in its text and takes only the price as {0}.
        text.Add("fuelPumpWarning", "This action requires ¢{0}");
        text.Add("fuelPumpSuccess", "Purchased 1x petroop for ¢{0}");

        text.Add("cannotLeaveDestructOn", "You cannot fly the ship with the self destruct system on");

        text.Add("selfDestructed", "You have been given a new ship - don't blow it up this time");
        text.Add("meteorLanded", "A meteor just landed");
        text.Add("cannotHandIn", "You do not have what they're asking for");

        // Status messages for configuration and startup. playing and generateStart are whole lines
        // with no placeholder.
        text.Add("musicPlayerNotReady", "Music player was not ready");
        // Ends with a colon and a space, so whatever is appended follows directly, for example
        // 'Invalid delimiter: ;'.
        text.Add("invalidDelimiter", "Invalid delimiter: ");
        text.Add("configFileLoaded", "Config file loaded");
        text.Add("noConfigFileLoaded", "No config file loaded");
        text.Add("playing", "Entering cosmos...");
        text.Add("generateStart", "Generating cosmos...");

        // Cargo movement messages take a name and a count, for example 'Beamed up: Ird bar (x3)'.
        text.Add("pickedUp", "Beamed up: {0} (x{1})");
        text.Add("beamedDown", "Beamed down: {0} (x{1})");
        text.Add("jettisoned", "Jettisoned: {0} (x{1})");

        text.Add("jettisonLifeForms", "It would be immoral to do that");

        // Outcomes specific to the worm: losing a tooth, having no teeth left, and eating the
        // ship.
        text.Add("guttelusToothLoss", "We've dislodged one of its teeth");
        text.Add("guttelusNoTeeth", "This guttelus has no more teeth, we'll need to try something else");
        text.Add("guttelusEat", "The worm ate your ship");

        // Messages about fleet ships. Each takes the ship name as {0}, and those about a place
        // also take an entity name as {1}.
        text.Add("shipEnteredSystem", "{0} just entered the system");
        text.Add("shipCargoPresent", "{0} already has different cargo in its hold");
        text.Add("shipNothingToBeam", "{0} tried to beam nothing up from {1}");
        text.Add("shipNoCargo", "{0} tried to beam down nothing to {1}");
        text.Add("shipBlockedBeam", "{0} tried to beam but something was in the way on {1}");
        text.Add("shipNoYard", "{0} tried to unload more than one thing to a tile on {1}");
        text.Add("shipBought", "{0} is now under your command");

        text.Add("pirateSteal", "A pirate just stole something from your cargo bay");

        text.Add("cooked", "A crew member just cooked something tasty");

        // Takes a crew kind and an oracot count, for example 'You recruited a Catto for 3
        // oracots'.
        text.Add("recruited", "You recruited a {0} for {1} oracots");

        // longRangeScanResource takes a resource, an entity and a system in that order.
        // pilotTransmissionResource further down takes the same three values as {1} to {3}, after
        // a ship name at {0}.
        text.Add("longRangeScanResource", "Long range scanners detect {0} on<br/>{1} in the<br/>{2} system.");
        text.Add("longRangeScanNoResource", "Long range scanners don't detect anything useful<br/>nearby.");
        text.Add("longRangeScanStation", "Long range scanners detect a space station in the<br/>{0} system.");
        text.Add("longRangeScanPirateStation", "Long range scanners detect a space station under<br/>pirate control in the<br/>{0} system.");
        text.Add("longRangeScanGuttelus", "Long range scanners are picking up a nearby lifeform<br/>large enough to swallow a ship whole.<br/>Be careful!");
        text.Add("longRangeScanDrengelus", "Long range scanners are picking up up the distinctive<br/>lifesigns of a drengelus somewhere out there but<br/>we're having trouble pinpointing it.");
        text.Add("longRangeScanSpores", "Long range scanners detect tytopop spores in the<br/>{0} system.");
        text.Add("longRangeScanNoEntity", "Nothing to report on long range scanners.");

        // warn* entries are notices for refused or risky actions. warnSaving's wording asks the
        // player not to interrupt a save in progress.
        text.Add("warnHarvest", "There is nothing to beam up from a yard here");
        text.Add("warnSaving", "Hold on - interrupting saving will corrupt data");
        text.Add("warnFailedCosmosGeneration", "Cosmos generation went drastically wrong - trying again");
        text.Add("warnNoQualification", "Nobody onboard is sufficiently qualified to perform that task");
        text.Add("warnCosmosClash", "Too many cosmoses have been made, you'd be overwriting one");
        text.Add("warnTooManyEntities", "Don't you think that's enough entities in this system?");
        text.Add("warnTooManySigns", "Don't you think that's enough signs?");
        text.Add("warnSaveFail", "Saving went wrong - not everything may have been saved");
        text.Add("warnBuildInvalid", "Cannot build this here");
        text.Add("warnBuildInsufficient", "Not enough resources to build this");
        text.Add("warnBuildNotClear", "Unstable building conditions");
        text.Add("warnRepairInsufficient", "Not enough resources to repair this");
        text.Add("warnCrewFull", "Cannot add any more crew");
        text.Add("warnOracots", "You don't have enough oracots for that");

        // error* entries. Most are fixed text; the ones that take values follow below.
        text.Add("errorRender", "Invalid render data");
        text.Add("errorLoadingCosmos", "Error loading cosmos");
        // errorLoadingImage, errorLoadingScene and errorInvalidZoom wrap {0} in square brackets.
        // errorNodeOverflow takes two values separated by a comma.
        text.Add("errorLoadingImage", "Error loading image: [{0}]");
        text.Add("errorLoadingScene", "Error loading scene: [{0}]");
        text.Add("errorGenerating", "Error generating cosmos");
        text.Add("errorNodeOverflow", "Too many 3D nodes @ T: {0},{1}");
        text.Add("errorMusicPlayer", "Error playing music");
        text.Add("errorInvalidCommand", "Error parsing command");
        text.Add("errorInvalidParameters", "Error parsing parameters");
        text.Add("errorInvalidZoom", "Invalid zoom level: [{0}]");
        text.Add("errorRecursion", "Error recursion soft-cap met");
        text.Add("errorTooManySigns", "Error too many signs");
        text.Add("errorTooManyShips", "Error too many ships");

        text.Add("errorShipOrder", "Error processing order for {0}");

        text.Add("errorCrashLog", "Corrupt crash log entry");


        // Species display names. grogA and grogB end in non-ASCII letters that the source encoding
        // must preserve.
        text.Add("catto", "Catto");
        text.Add("beeboop", "Beeboop");
        text.Add("vectron", "Vectron");
        text.Add("lintorian", "Lintorian");
        text.Add("grogA", "Grog α");
        text.Add("grogB", "Grog ß");
        text.Add("doggo", "Doggo");

        // Rank and pirate prefixes end in a space, so a name can be joined directly, giving 'Lt. '
        // followed by the name. passenger, engineer, doctor, waster and cook have no trailing
        // space; unknown does.
        text.Add("commander", "Cmdr. ");
        text.Add("lieutenantCommander", "Lt. Cmdr. ");
        text.Add("lieutenant", "Lt. ");
        text.Add("crewman", "Crewman ");
        text.Add("ensign", "Ensign ");
        text.Add("passenger", "Passenger");
        text.Add("engineer", "Engineer");
        text.Add("doctor", "Doctor");
        text.Add("waster", "Waster");
        text.Add("pirateLord", "Pirate Lord ");
        text.Add("pirate", "Pirate ");
        text.Add("unknown", "Unknown ");
        text.Add("cook", "Cook");
        // Puts the oracot cost after 'x' as {0}, for example 'Recruit crew member (oracot x3)'.
        text.Add("recruit", "Recruit crew member (oracot x{0})");
        text.Add("dismiss", "Dismiss crew member");

        text.Add("dismissed", "Dismissed {0} from the ship");
        text.Add("crewActions", "Can peform the following actions:");
        text.Add("noActions", "Can't perform any ship actions");



        // News event lines. Those that end with a space take a name appended after them. Lines
        // such as eventTamper, eventSpaceCatto, eventGamble and eventGrogReveal have no trailing
        // space and read as complete on their own.
        text.Add("eventTamper", "Suspected sabotage attempt at Startron News Network");
        text.Add("eventSpaceCatto", "Cattos make it to space!");
        text.Add("eventSpaceDoggo", "Doggos make it to space!");
        text.Add("eventHiveDestroyCatto", "Cattos destroy indigenous population on ");
        text.Add("eventHiveDestroyDoggo", "Doggos destroy indigenous population on ");
        text.Add("eventColonyCatto", "Cattos start off-world colony on ");
        text.Add("eventColonyDoggo", "Doggos start off-world colony on ");
        text.Add("eventGamble", "Gambler wins big at spacejack!");
        text.Add("eventPirate", "Pirate tax-evasion suspected aboard ");
        text.Add("eventCollectible", "Rare artefact discovered on ");
        text.Add("eventTourism", "Tourism booms on ");
        text.Add("eventScience", "Scientific discoveries made on ");
        text.Add("eventPollution", "Pollution concerns over colony on ");
        text.Add("eventGrogReveal", "Mysterious force awakens and begins transmitting in the cosmos");
        text.Add("eventMeteor", "Meteor landing spotted on ");
        text.Add("eventSpaceStationAttack", "Unprovoked attack on ");
        text.Add("eventDestructEntity", "Vessel explosion takes out ");
        text.Add("eventBounty", "Pirate apologises when law enforcement catches up with them in the ");
        // eventIn has spaces on both sides and eventSystem a leading one, so a full line can be
        // joined from pieces. eventTourism, an entity, eventIn, a system and eventSystem give
        // 'Tourism booms on X in the Y system'.
        text.Add("eventIn", " in the ");
        text.Add("eventSystem", " system");

        // Arcade screen text. score and highScore each take a number as {0}.
        text.Add("gameOver", "Game Over");
        text.Add("score", "Score: {0}");
        text.Add("highScore", "High score: {0}");
        text.Add("pressSpace", "Press space to play");
        // Spacejack table text. betChits and winnings put their amount after ¢.
        text.Add("deal", "Deal");
        text.Add("drawCard", "Draw another card");
        text.Add("bet", "Bet");
        text.Add("otherPlayersDrawing", "Other players are drawing cards");
        text.Add("fold", "Fold");
        text.Add("betChits", "Bet ¢{0}");
        text.Add("placeBet", "Place bet");
        text.Add("otherPlayersBetting", "Other players are betting");
        text.Add("playAgain", "Play again");
        text.Add("noWin", "The house wins");
        text.Add("youWin", "You won!");
        // leftWin takes the kind of player on the left as {0}. topWin and rightWin name a fixed
        // kind in their own text.
        text.Add("leftWin", "The {0} on your left won!");
        text.Add("topWin", "The Lintorian opposite you won!");
        text.Add("rightWin", "The Beeboop on your right won!");
        text.Add("winnings", "Winnings: ¢{0}");

        // Ends with a space so a number can be appended, giving 'Level: 3'.
        text.Add("level", "Level: ");
        // The maze intro is split across three numbered lines, 0 to 2. The losing blurb has two
        // lines.
        text.Add("mazeBaseBlurb0", "Rescue the green aliens");
        text.Add("mazeBaseBlurb1", "Fight off the red aliens");
        text.Add("mazeBaseBlurb2", "with your space sword");
        text.Add("mazeBaseLoseBlurb0", "Game over");
        text.Add("mazeBaseLoseBlurb1", "You were absorbed by fuzzy red aliens");
        text.Add("mazeBaseWinBlurb", "You won!");
        text.Add("mazeBaseAliensSaved", "Aliens saved: {0}");
        text.Add("mazeBaseWinCookie0", "You saved all the baby aliens!");
        text.Add("mazeBaseWinCookie1", "Please consume 1x cookie.");
        // Seven numbered lines, 0 to 6, of capitalised fixed text, stored exactly as written.
        text.Add("mazeBaseWinLolBlurb0", "CONGLATURATION !!!");
        text.Add("mazeBaseWinLolBlurb1", "YOU HAVE COMPLETED");
        text.Add("mazeBaseWinLolBlurb2", "A GREAT GAME.");
        text.Add("mazeBaseWinLolBlurb3", "AND PROOVED THE JUSTICE");
        text.Add("mazeBaseWinLolBlurb4", "OF OUR CULTURE.");
        text.Add("mazeBaseWinLolBlurb5", "NOW GO AND REST OUR");
        text.Add("mazeBaseWinLolBlurb6", "HERO !");
        text.Add("back", "Back");
        text.Add("mazeBaseKey", "I need a key to get through here");

        // Names for the three 3D render modes. They are the values for the renderMode option
        // labelled above.
        text.Add("renderMode3dNormal", "Normal");
        text.Add("renderMode3dAntiAliased", "Anti-aliased");
        text.Add("renderMode3dChunky", "Chunky");

        // Eight compass directions, plus noDir for having no direction.
        text.Add("north", "North");
        text.Add("northEast", "North east");
        text.Add("east", "East");
        text.Add("southEast", "South east");
        text.Add("south", "South");
        text.Add("southWest", "South west");
        text.Add("west", "West");
        text.Add("northWest", "North west");
        text.Add("noDir", "No direction");

        text.Add("interface", "Interface");
        text.Add("terraformer", "Terraformer");
        text.Add("soilColour", "Soil colour");
        // Takes a percentage as {0}, for example 45 gives '(45% complete)'.
        text.Add("oxorinating", "Currently creating an oxorine atmosphere ({0}% complete)");
        text.Add("organicating", "Currently seeding organics");
        // Energy funnel screen text. States come in pairs: energyFunnelOffline and
        // energyFunnelOnline, energyFunnelCharged and energyFunnelNotCharged.
        text.Add("energyFunnel", "Energy funnel");
        text.Add("energyFunnelLowScience", "The science rating here is too low to operate this");
        text.Add("energyFunnelOffline", "Funnel offline");
        text.Add("energyFunnelOnline", "Funnel online");
        text.Add("energyFunnelCharged", "Funnel charged");
        text.Add("energyFunnelNotCharged", "Funnel not charged");
        text.Add("energyFunnelAimedAt", "Exhaust aimed at:");
        text.Add("energyFunnelAimCosmos", "Aim funnel exhaust with ↑←↓→");
        text.Add("energyFunnelAimSystem", "Aim funnel exhaust with ↑↓");
        text.Add("energyFunnelZoomIn", "Zoom in");
        text.Add("energyFunnelZoomOut", "Zoom out");
        text.Add("energyFunnelNoEntity", "No entities");
        text.Add("energyFunnelEntityDestroyed", "Entity missing");
        // The trailing asterisk points to energyFunnelDisclaimer, which begins with an asterisk.
        // sdarsPurge further down has the same value, asterisk included.
        text.Add("energyFunnelFire", "Purge energy funnel*");
        text.Add("energyFunnelDisclaimer", "*Do not aim at eyes or face");
        text.Add("energyFunnelSelf", "Destroying current entity not recommended");

        // Ship factory text. shipFactoryLowProduction refers to the production rating that the
        // database Petroop pump and Ship factory pages also mention.
        text.Add("shipFactory", "Ship factory");
        text.Add("shipFactoryLowProduction", "The production rating here is too low to facilitate this");
        text.Add("shipFactoryNoCrew", "No available crew members can fill the role");
        text.Add("installed", "Already installed");
        text.Add("install", "Install addon");
        text.Add("purchaseAddon", "You need to purchase or create this addon from somewhere - we don't make them here");
        text.Add("petroopPumpLowRating", "No faction rating is high enough to use this");

        // Tutorial

        text.Add("tutorialPlanet", "Planet");
        // Short tutorial labels. tutorialMinorPlanet1 ends with a space and tutorialMinorPlanet2
        // holds the rest, so joined they read 'Minor planet'.
        text.Add("tutorialMinorPlanet1", "Minor ");
        text.Add("tutorialMinorPlanet2", "planet");
        text.Add("tutorialSun", "Sun");
        text.Add("tutorialStation", "Station");
        text.Add("tutorialYard", "Yard");
        text.Add("tutorialRoad", "Road");
        text.Add("tutorialConduit", "Conduit");
        text.Add("tutorialMine", "Mine");
        text.Add("tutorialWorkers", "Workers");
        text.Add("tutorialOtherCargo", "Other cargo");
        text.Add("tutorialScrapyard", "Bob's Scrapyard");
        text.Add("tutorialOre", "Chronc ore");
        text.Add("tutorialBuy", "Buy (space)");
        text.Add("tutorialSell", "Sell (backspace)");

        // Tutorial prompts are numbered 0 to 26, 27 entries under keys tutorialPromptN. Key
        // letters, arrow characters and 'WASD' inside them are fixed text and are not taken from
        // any key binding.
        text.Add("tutorialPrompt0", "Welcome to the Startron tutorial. This virtual training exercise will guide you through the basics of space colonisation. Press any key to continue.");
        text.Add("tutorialPrompt1", "Context specific actions that you can perform will be shown in the bottom left corner of your screen with the action key highlighted in red. Similarly, general actions will be shown in the bottom right of your screen. Press 'C' to continue.");
        text.Add("tutorialPrompt2", "In the centre of your screen you can see your Zipship (▲). From this exterior perspective, this will be your primary point of interaction with the cosmos at any scale. Use '↑↓←→' or 'WASD' to move it around a bit.");
        text.Add("tutorialPrompt3", "We're currently looking at a barren minor planet, but we need to go to a larger planet nearby. Zoom out from here by pressing 'O' to view the system as a whole.");
        text.Add("tutorialPrompt4", "Select the planet from the entity list in the top right of your screen using '↑↓'. Once you've selected the planet, press 'G' to go to it.");
        text.Add("tutorialPrompt5", "Now you're at the planet, zoom into its surface with 'I'.");
        text.Add("tutorialPrompt6", "The patterns you see on the surface of this planet are mineral deposits. Fly your Zipship over to the highlighted deposit to continue.");
        // Prompts 7 to 12 walk through building a mine and connecting power and a road. Each names
        // the key to press in single quotes.
        text.Add("tutorialPrompt7", "This is chronc ore. We're going to build a mine on top of it so we can sell the ore at a nearby space station. Press 'U' to open the build menu.");
        text.Add("tutorialPrompt8", "Select the mine from the build menu in the top right of your screen using 'Ctrl+↑↓'.");
        text.Add("tutorialPrompt9", "Press the 'space' key to build the mine over the chronc ore beneath your Zipship. (Note: The mine will harvest ore from its surroundings as well as directly beneath it)");
        text.Add("tutorialPrompt10", "The mine needs to be connected to a power source. For this, we've added a sunlight absorber nearby. Using the build menu and the 'space' key, build a line of conduits from the sunlight absorber to the mine on the spaces indicated.");
        text.Add("tutorialPrompt11", "The mine also needs workers from an occupied dwelling. We've added a dwelling, which will need to be connected to the mine via a road. Unfortunately, there is a mineral deposit in the way - destroy this first using 'T'");
        text.Add("tutorialPrompt12", "Using the build menu and the 'space' key, build a line of roads from the dwelling to the mine on the spaces indicated.");
        text.Add("tutorialPrompt13", "The dwelling is currently empty, so we'll need to beam down some workers to get the mine working. Before beaming anything to the planet surface, you'll need to position your Zipship over the beamdown site first. Fly over the dwelling to continue.");
        text.Add("tutorialPrompt14", "Now you're above the dwelling, you'll need to change perspective to the interior of your Zipship and access the cargo bay. Press 'C' to go to the cargo bay.");
        text.Add("tutorialPrompt15", "Use '↑↓←→' or 'WASD' to select the workers then beam one down with the 'space' key.");
        text.Add("tutorialPrompt16", "The mine now has everything it needs to operate! We just need some yards adjacent to it to hold the ore it extracts. Using the build menu and the 'space' key, build a patch of yards north of the mine on the spaces indicated.");
        text.Add("tutorialPrompt17", "After a while, the yards will fill up with chronc ore. Press any key to speed up time.");
        text.Add("tutorialPrompt18", "Now that the yard is full of ore, you could beam each piece up individually, but that's silly. Press 'L' to beam them all up at once.");
        text.Add("tutorialPrompt19", "With a cargo bay full of delicious ore to sell, it's time to go to a space station to find a buyer. Press 'O' to zoom back out.");
        text.Add("tutorialPrompt20", "As before, select the space station from the entity list in the top right of your screen using '↑↓'. Once you've selected the station, press 'G' to go to it.");
        text.Add("tutorialPrompt21", "Now you're at the station, zoom into it with 'I'.");
        text.Add("tutorialPrompt22", "Fly to the flashing docking port on the side of the station using '↑↓←→' or 'WASD'. Once you're hovering over it, press 'I' to interface with the station.");
        text.Add("tutorialPrompt23", "Space stations usually have a variety of facilities, but this one just has a scrap dealer. Go to the scrapyard by pressing 'Y'.");
        // Prompts 24 and 25 state 6 ore and ¢18 profit, which is ¢3 per ore. Both numbers are
        // literal text, so they do not follow any price or quantity elsewhere.
        text.Add("tutorialPrompt24", "You collected 6 chronc ore in total from the yards on the planet surface, so hold down the 'backspace' key to sell all 6 pieces of ore.");
        text.Add("tutorialPrompt25", "That's it, you're all done! You have made ¢18 profit from selling ore to a scrap dealer. Please politely leave the scrapyard by pressing 'L'. ☺");
        text.Add("tutorialPrompt26", "This has been a brief overview of how to colonise space from the comfort of a Zipship. Additional information can be found in your ship's cosmic database. Once you launch, be ready to receive orders from the homeworld. Press any key to finish the tutorial.");

        // sdars* entries are action and menu labels. Several carry a key or a direction in
        // parentheses or as an arrow, as fixed text.
        text.Add("sdarsPlay", "Play");
        text.Add("sdarsGenerate", "Generate");
        text.Add("sdarsTutorial", "Tutorial");
        text.Add("sdarsOptions", "Options");
        text.Add("sdarsCredits", "Credits");
        text.Add("sdarsQuit", "Quit");
        text.Add("sdarsDiscord", "Discord");
        text.Add("sdarsWebsite", "Website");
        text.Add("sdarsBack", "Back");
        text.Add("sdarsLeave", "Leave");
        text.Add("sdarsDelete", "Delete");
        text.Add("sdarsRandomise", "Randomise");
        text.Add("sdarsCattos", "Cattos");
        text.Add("sdarsDoggos", "Doggos");

        text.Add("sdarsZoomOut", "Zoom out");
        text.Add("sdarsZoomIn", "Zoom in");
        text.Add("sdarsLog", "Log (`)");
        text.Add("sdarsTransmissions", "Transmissions");
        text.Add("sdarsFlagSystem", "Flag system");
        text.Add("sdarsFlagEntity", "Flag entity");
        text.Add("sdarsWormhole", "Use wormhole");
        text.Add("sdarsInfo", "Info");
        text.Add("sdarsTileInfo", "Tile info");

        // Ship room labels. sdarsDatabase holds the same value as database above.
        text.Add("sdarsBridge", "Bridge");
        text.Add("sdarsCargoBay", "Cargo bay");
        text.Add("sdarsEngineering", "Engineering");
        text.Add("sdarsReadyroom", "Readyroom");
        text.Add("sdarsQuarters", "Quarters");
        // The labels in this run have no key hints, unlike the beam and shop labels below.
        text.Add("sdarsDatabase", "Cosmic database");
        text.Add("sdarsJohn", "John");

        text.Add("sdarsOverview", "Overview");
        text.Add("sdarsSearchShips", "Search ships");

        text.Add("sdarsStats", "General stats");
        text.Add("sdarsActions", "Action stations");
        text.Add("sdarsLocalShips", "Local ships (t)");

        text.Add("sdarsJam", "Jam all frequencies");

        text.Add("sdarsScan", "Scan");
        text.Add("sdarsLongRangeScan", "Long range scan");

        // Beam labels show two different key hints for beaming down: space for sdarsBeamDown and v
        // for sdarsBeamTracked.
        text.Add("sdarsBeamIn", "Beam in from");
        text.Add("sdarsBeamUp", "Beam up (space)");
        text.Add("sdarsBeamDown", "Beam down (space)");
        text.Add("sdarsBeamTracked", "Beam down (v)");
        text.Add("sdarsBeamOut", "Beam out");
        text.Add("sdarsGrab", "Grab");
        text.Add("sdarsRam", "Prepare for ramming speed");
        text.Add("sdarsBackAway", "Back away");
        text.Add("sdarsEvade", "Evasive manoeuvres");
        text.Add("sdarsFire", "Fire futons");
        text.Add("sdarsZap", "Zap");
        text.Add("sdarsShieldsToggle", "Toggle shields");

        text.Add("sdarsParkingOrbitToggle", "Toggle parking orbit");
        text.Add("sdarsInertialDampenersToggle", "Inertial dampening");

        // Labels for editing fleet orders. They match the orders screen text above.
        text.Add("sdarsNewOrder", "Add new order");
        text.Add("sdarsOrderHere", "Set order to here");
        text.Add("sdarsOrderDelete", "Delete order");
        text.Add("sdarsOrderType", "Change order type");
        text.Add("sdarsWarnOrders", "Warn me if anything goes wrong");
        text.Add("sdarsOrdersActive", "Toggle active");

        text.Add("sdarsHail", "Hail");
        text.Add("sdarsBuyShip", "Offer to buy ship");
        text.Add("sdarsTrackCargo", "Track cargo");
        text.Add("sdarsFillYard", "Fill yard");
        text.Add("sdarsFitAddon", "Fit addon");
        text.Add("sdarsMoveCargo", "Move cargo");
        text.Add("sdarsPlaceCargo", "Place cargo");
        text.Add("sdarsJettison", "Jettison");
        text.Add("sdarsUpgradePetroopStorage", "Upgrade petroop storage");
        text.Add("sdarsConvertFuelToggle", "Toggle fuel to petroop conversion");
        text.Add("sdarsRepairComponent", "Repair component");
        text.Add("sdarsRemoveAddon", "Remove addon");
        text.Add("sdarsDismissCrew", "Dismiss crew member");

        text.Add("sdarsBarShop", "Bar (space)");
        text.Add("sdarsPartsShop", "Parts shop");
        text.Add("sdarsAddonsShop", "Addons shop");
        text.Add("sdarsScrapShop", "Scrapyard");

        text.Add("sdarsBank", "Bank");

        text.Add("sdarsSearchPage", "Search pages");
        text.Add("sdarsAdministration", "Administration");

        text.Add("sdarsBuy", "Buy (space)");
        text.Add("sdarsSell", "Sell (backspace)");
        text.Add("sdarsInstall", "Install (space)");

        text.Add("sdarsArcade", "Play arcade");
        text.Add("sdarsTalk", "Talk to patrons");
        text.Add("sdarsSpacejack", "Play Spacejack");
        text.Add("sdarsWork", "Work");
        text.Add("sdarsMazeBase", "Maze Base");
        text.Add("sdarsRockBlaster", "Rock Blaster");

        text.Add("sdarsHandIn", "Hand in");

        text.Add("sdarsRecruit", "Recruit crew member");

        // Bank controls pair each action with an arrow: increase and decrease with ↑ and ↓,
        // withdraw and deposit with ← and →.
        text.Add("sdarsIncrease", "Increase ↑");
        text.Add("sdarsDecrease", "Decrease ↓");
        text.Add("sdarsWithdraw", "Withdraw ←");
        text.Add("sdarsDeposit", "Deposit →");

        text.Add("sdarsPayFine", "Pay fine");

        text.Add("sdarsTrackRecipe", "Track recipe");

        text.Add("sdarsPlaceSign", "Sign");
        text.Add("sdarsPlacePlan", "Plan");
        text.Add("sdarsToggle", "Toggle");
        text.Add("sdarsFlip", "Flip sides");
        text.Add("sdarsDeconstruct", "Deconstruct");
        text.Add("sdarsCollect", "Collect all");
        text.Add("sdarsMine", "Mine");
        text.Add("sdarsBuild", "Build (space)");
        text.Add("sdarsBuildMenuToggle", "Build menu");
        text.Add("sdarsInterface", "Interface");

        text.Add("sdarsGo", "Go to entity");
        text.Add("sdarsSearchSystems", "Search systems");
        text.Add("sdarsPan", "Pan freely");
        text.Add("sdarsDontPan", "Don't pan freely");

        // sdarsPurge holds the same value as energyFunnelFire, including the asterisk tied to the
        // disclaimer.
        text.Add("sdarsCharge", "Funnel energy from local star");
        text.Add("sdarsPurge", "Purge energy funnel*");

        text.Add("sdarsDestruct", "Emergency destruction system");
        text.Add("sdarsHandInAll", "Hand in all apologies");

        text.Add("sdarsMark", "Mark bounty");

        text.Add("sdarsContinue", "Continue");

        // Takes the recruit's kind as {0}, for example 'I am a Catto looking to board
        // a<br/>starship...'.
        text.Add("recruitConversation", "I am a {0} looking to board a<br/>starship.<br/>Permission to join your crew.");

        // patronConversation entries are numbered 0 to 32, 33 in all, each a fixed block of text
        // stored verbatim, with <br/> where it breaks.
        text.Add("patronConversation0", "1010100 1101000 1101001 1110011 0100000 1101001<br/>1110011 0100000 1100001 1101110 0100000 1101001<br/>1101110 1110110 1100001 1110011 1101001 1101111<br/>1101110 0100000 1101111 1100110 0100000 1110000<br/>1110010 1101001 1110110 1100001 1100011 1111001<br/>0100001");
        text.Add("patronConversation1", "Praise Vectron!<br/><br/>You know, from the scrolls?<br/>I'm sure someone said something about scrolls...<br/>The ancient scrolls of Vectron?<br/>But then nobody I know has actually seen them...<br/>By Vectron's face, I sure hope someone finds the<br/>scrolls one day!");
        text.Add("patronConversation2", "Strange what turns up in the lithrogen seas and<br/>rivers on a planet's surface...");
        text.Add("patronConversation3", "I hear the first footprints on the moon were an<br/>awfully long time ago - I should like to have seen<br/>them in their prime.");
        text.Add("patronConversation4", "You can find some amazing things out there if you<br/>look hard enough ;)");
        text.Add("patronConversation5", "Have you ever gone through a wormhole?");
        text.Add("patronConversation6", "I wonder why there are no green stars...");
        text.Add("patronConversation7", "Watch out for pirates!");
        text.Add("patronConversation8", "Some say the Grog α and Grog ß have been fighting<br/>for millenia now.<br/><br/>Don't get caught up in one of their conflicts!");
        text.Add("patronConversation9", "Do you ever feel like you're being controlled?<br/>Did I say that of my own free will or is there<br/>someone pulling the strings?");
        text.Add("patronConversation10", "Check out them bits of floating space junk for<br/>shiny things you should");
        text.Add("patronConversation11", "Were you lucky enough to catch the conference on<br/>philosotropics?<br/>They were really touching on some ground breaking<br/>stuff.");
        text.Add("patronConversation12", "Do you think if you are small enough, there's no way<br/>to see white light?");
        text.Add("patronConversation13", "Bet you can't beat my high score on Rock Blaster");
        text.Add("patronConversation14", "Do you believe in space bugs?");
        text.Add("patronConversation15", "I just enjoy staring out the window and watching the<br/>cosmos go by");
        text.Add("patronConversation16", "You mean your species has a central set of guiding<br/>principles that you all have to follow for the good<br/>of the cosmos?<br/><br/>Sounds like a good idea to me - maybe we should get<br/>the pirates on board too.");
        text.Add("patronConversation17", "I used to be an explorer like you, but then I took<br/>a hypo-dart to the knee");
        text.Add("patronConversation18", "Do you ever wonder how machines can move and talk?<br/><br/>I see no tiny lifeforms running the gears and<br/>moving their limbs...<br/>But then I see no such thing in you either; you run<br/>on food and juice.<br/><br/>I guess we must have figured out what robots eat...");
        text.Add("patronConversation19", "Do you think maybe this cosmos is a test to see if<br/>the life within can figure out enough things to<br/>create a new cosmos?<br/><br/>Maybe some day we'll create a new cosmos and life<br/>will do its thing all over again in a better,<br/>custom-made cosmos.<br/><br/>Maybe that's how cosmoses reproduce...");
        text.Add("patronConversation20", "Have you seen the new IG-88?");
        text.Add("patronConversation21", "Don't let on that you don't know how to play<br/>Spacejack - the sharks will see you coming");
        text.Add("patronConversation22", "When you play, play for 21, but no higher...");
        text.Add("patronConversation23", "Lovely weather we're having :)");
        text.Add("patronConversation24", "Have you ever tried to extract essence of tytopop?");
        text.Add("patronConversation25", "Don't come too close, I don't want to catch cooties");
        text.Add("patronConversation26", "If your ships lasers can't get under the enemy's<br/>skin, try a more roundabout approach.");
        text.Add("patronConversation27", "Susnic poison is great against pests");
        text.Add("patronConversation28", "Remember to clean out the lint that gathers around<br/>extractors");
        text.Add("patronConversation29", "Have you ever found a gemstone?");
        text.Add("patronConversation30", "Some say there are other cosmoi out there. Perhaps<br/>with even more fantastical creatures and colours!");
        text.Add("patronConversation31", "Be sure to salvage crashed ships before pirates get<br/>to them - they might contain valuable clues to<br/>what went wrong!");
        text.Add("patronConversation32", "Avoid carbon scoring!");

        // Templates 0 to 6 for random patron talk. The numbered placeholders fit the word entries
        // below, an adjective phrase followed by a noun. For example, patronNonsense0 with 'an
        // elegant' and 'whale' gives 'Have you ever seen<br/>an elegant whale?'.
        text.Add("patronNonsense0", "Have you ever seen<br/>{0} {1}?");
        text.Add("patronNonsense1", "I know a {0} who saw<br/>{1} {2} once.");
        text.Add("patronNonsense2", "Hey, catch me later, I'll buy you a<br/>{0}.");
        text.Add("patronNonsense3", "I once heard about a {0} who saw<br/>{1} {2}.");
        text.Add("patronNonsense4", "Do you know what<br/>{0} {1} is?");
        text.Add("patronNonsense5", "Look out behind you, it's<br/>{0} {1}!");
        text.Add("patronNonsense6", "Do you know what<br/>{0} {1} looks like?");

        // Nouns with no article, so a preceding adjective phrase can supply it.
        text.Add("minorPlanet", "minor planet");
        text.Add("planet", "planet");
        text.Add("ship", "ship");
        text.Add("worm", "worm");
        text.Add("whale", "whale");
        text.Add("bug", "bug");
        text.Add("star", "star");
        // Adjective phrases carry their own indefinite article, 'a' or 'an' to match the
        // adjective. A template therefore adds none of its own.
        text.Add("wibbly", "a wibbly");
        text.Add("strong", "a strong");
        text.Add("small", "a small");
        text.Add("large", "a large");
        text.Add("elegant", "an elegant");
        text.Add("majestic", "a majestic");
        text.Add("ancient", "an ancient");
        text.Add("new", "a new");
        text.Add("cool", "a cool");
        text.Add("old", "an old");
        text.Add("nearby", "a nearby");
        text.Add("graceful", "a graceful");
        text.Add("colourful", "a colourful");
        text.Add("captivating", "a captivating");
        text.Add("dying", "a dying");
        text.Add("shiny", "a shiny");

        // The opening story message has four variants: one per species, each in a plain and a Lol
        // form. The two plain texts differ only in the system name they point to, and the same
        // holds for the two Lol texts.
        text.Add("story0ACatto", "We made it to space!<br/><br/>Now that you're finally up in orbit, we need you to<br/>start our space-faring civilisation with an<br/>automated mining operation.<br/><br/>We've supplied you with most of what you'll need for<br/>this but you'll have to collect a few things from<br/>our heliocentric space station first.<br/><br/>Go to 'Space Dock 1' in the 'Cattus' system.");
        text.Add("story0ACattoLol", "We finally made it to space!<br/><br/>Now that you're finally up in orbit, we need you to<br/>finally start our space-faring civilisation with an<br/>automated mining operation.<br/><br/>We've finally supplied you with most of what you'll<br/>need for this but you'll have to finally collect a<br/>few final things from our heliocentric space station<br/>first.<br/><br/>Finally, go to 'Space Dock 1' in the 'Cattus' system.");
        text.Add("story0ADoggo", "We made it to space!<br/><br/>Now that you're finally up in orbit, we need you to<br/>start our space-faring civilisation with an<br/>automated mining operation.<br/><br/>We've supplied you with most of what you'll need for<br/>this but you'll have to collect a few things from<br/>our heliocentric space station first.<br/><br/>Go to 'Space Dock 1' in the 'Doggus' system.");
        text.Add("story0ADoggoLol", "We finally made it to space!<br/><br/>Now that you're finally up in orbit, we need you to<br/>finally start our space-faring civilisation with an<br/>automated mining operation.<br/><br/>We've finally supplied you with most of what you'll<br/>need for this but you'll have to finally collect a<br/>few final things from our heliocentric space station<br/>first.<br/><br/>Finally, go to 'Space Dock 1' in the 'Doggus' system.");
        // story0B lists one item per part, each with a leading space before the count. The
        // quantities are fixed text.
        text.Add("story0B", "Right, now you're here, you'll need to pick up the<br/>following:<br/> 6x glass<br/> 4x crayons (any colour)<br/> 3x ird bars<br/> 1x stiff fibre bundle<br/> 1x juice<br/><br/>Check out the different shops for these items.");
        // story1 to story5 follow story0B as numbered steps. Each is fixed text with no
        // placeholder.
        text.Add("story1", "Excellent! You'll want to find a suitable place to<br/>build a mine and start our mining colony so have a<br/>hunt for somewhere you can mine something valuable.<br/>(Check the shops for what sells)<br/><br/>Remember to build in a system with sufficient solar<br/>energy unless you're planning to build an explosion<br/>chamber or heat pump to power this thing.");
        text.Add("story2", "So we've got a mine near something valuable right?<br/><br/>Now, the mine is going to need access to workers<br/>to operate it & energy to run the mechanism.<br/><br/>Build a dwelling & a sunlight absorber nearby, but<br/>not too close - a road & energy conduit need to<br/>connect the 2 buildings to the mine respectively.<br/><br/>Once you've built the dwelling, you'll need to beam<br/>down some workers into it from your cargo bay.<br/>To do this, position your ship above the dwelling<br/>then go to the cargo bay, select the workers<br/>and beam them down.");
        text.Add("story3", "Great! Now the mine will begin pumping out raw<br/>resources into any adjacent yards, so build a yard<br/>right next to it.<br/><br/>You're going to want to get these resources<br/>processed, so you'll need to build a refinery in<br/>range of the yard but not adjacent to it or it'll<br/>clog up the mine's output.<br/><br/>Refineries produce pollution in oxorine atmospheres<br/>so be careful not to build too close to a dwelling.");
        text.Add("story4", "Same deal as before, this refinery needs access to<br/>workers from a dwelling & energy from a powered<br/>conduit.<br/><br/>Remember, you'll need some yards adjacent to the<br/>refinery for it to feed into; the more yards you<br/>have connected to eachother, the more you can<br/>stockpile valuable resources.");
        text.Add("story5", "Excellent! Now we have a permanent off-world colony<br/>and can truly spread out into the stars.<br/><br/>Remember to come back & collect the contents of the<br/>yards from time to time; you'll need the chits to<br/>expand our operations further.");

        text.Add("spaceStationDamage", "Property damage is strictly frowned upon by<br/>management!<br/><br/>Cease your operations or face a fine!");

        text.Add("pirateClue", "Yarr!<br/>If it be fortune yee be lookin' for, seek out a<br/>space station around a dead star or wormhole in<br/>the outer rim.<br/><br/>Once yer onboard, ask for Captain T! ;)");

        // pilotTransmission* entries open with the same sentence and take the ship name as {0}.
        // Any later placeholders hold place names.
        text.Add("pilotTransmissionResource", "This is the Captain of the {0}.<br/>Our scanners detect {1} on<br/>{2} in the<br/>{3} system.");
        text.Add("pilotTransmissionNoResource", "This is the Captain of the {0}.<br/>Our scanners don't detect anything useful nearby.");
        text.Add("pilotTransmissionStation", "This is the Captain of the {0}.<br/>We've just visited the space station in the<br/>{1} system.");
        text.Add("pilotTransmissionPirateStation", "This is the Captain of the {0}.<br/>We've just spotted a space station under pirate<br/>control in the<br/>{1} system.");
        text.Add("pilotTransmissionGuttelus", "This is the Captain of the {0}.<br/>We've just had a run-in with a guttelus: a huge worm<br/>-like creature that can swallow a ship whole<br/>Be careful!");
        text.Add("pilotTransmissionDrengelus", "This is the Captain of the {0}.<br/>We've picked up the distinctive lifesigns of a<br/>drengelus somewhere out there but we're having<br/>trouble locating it.");
        text.Add("pilotTransmissionSpores", "This is the Captain of the {0}.<br/>Our scanners detect tytopop spores in the<br/>{1} system.<br/>Be careful they don't spread.");
        text.Add("pilotTransmissionNoEntity", "This is the Captain of the {0}.<br/>Nothing to report on our travels so far.");

        // Three fixed strings of noise, each split into three parts.
        text.Add("static0", "kzzt<br/>fppbrrst<br/>nnnnnuiop");
        text.Add("static1", "yyrrp<br/>rsstnvww<br/>krrrrlct");
        text.Add("static2", "qrsssnn<br/>wwzzzrrl<br/>ffffllp");

        // Both messages state ¢5000 in their text. The figure is fixed wording, not a filled
        // value.
        text.Add("primeDirective1", "These lifeforms were here first!<br/><br/>You have been fined ¢5000 for your actions and your<br/>colony's science rating has been severely reduced<br/>as a result.");
        text.Add("primeDirective2", "That lifeform was no threat to you!<br/><br/>You have been fined ¢5000 for your actions");

        text.Add("lintorianWelcome", "Welcome to the Lintorian home system!<br/><br/>Please keep off the grass. (Also if you could trade<br/>with us, that would be grand.)");

        // The two Beeboop welcomes are identical apart from the species name in the greeting, so
        // an edit to one has to be repeated in the other.
        text.Add("beeboopWelcomeCatto", "Good time unit Catto, welcome to the Beeboop home<br/>system<br/><br/>Head to Beep bop for uplink...<br/>1100001 1101100 1110011 1101111 0100000 1100100<br/>1101111 1101110 0100111 1110100 0100000 1110010<br/>1100101 1100001 1100100 0100000 1110100 1101000<br/>1101001 1110011");
        text.Add("beeboopWelcomeDoggo", "Good time unit Doggo, welcome to the Beeboop home<br/>system<br/><br/>Head to Beep bop for uplink...<br/>1100001 1101100 1110011 1101111 0100000 1100100<br/>1101111 1101110 0100111 1110100 0100000 1110010<br/>1100101 1100001 1100100 0100000 1110100 1101000<br/>1101001 1110011");

        text.Add("grogWelcome", "kzzt fnnnrb azztln<br/><br/>Go<br/>fppbrrst back<br/>nnnnnuiop");

        // The longest help text outside the database pages. It covers buying, converting and
        // storing petroop.
        text.Add("petroopUsage", "If you're planning to travel through interstellar<br/>space, your ship must be charged with petroop.<br/><br/>Petroop can be purchased from petroop stations<br/>orbitting planets and moons or it can be converted<br/>from fuel in engineering.<br/><br/>If you run out of petroop and have no way to refuel<br/>you WILL become stranded so plan your journeys<br/>carefully.<br/><br/>Upgrade your petroop storage or bring extra fuel for<br/>conversion to avoid this problem.");

        text.Add("fineNotPaid", "Don't come back until you've got the rest of what<br/>you owe us");

        text.Add("grogEnergySignature", "Energy signature match: EF370299<br/>'Energy funnel' detected - coordinates plotted");
        text.Add("grogEnergyFunnels", "It looks like the Grog are building energy funnels!<br/><br/>They must either intend to use them on eachother or<br/>point them at whoever gets in their way!<br/><br/>Treat this situation with care!");
        text.Add("grogEnergyFunnels2", "The Grog appear to be trying to charge their energy<br/>funnels from a black hole.<br/><br/>Such a power source would provide enough energy<br/>for unlimited destructive uses if they figure it out.<br/><br/>We must find a way to neutralise this situation or<br/>everyone in the cosmos will be at risk.");

        text.Add("homeworldDestroyed", "You have destroyed our homeworld!<br/>How could you do this to our own kind, you monster");
        text.Add("beeboopsDestroyed", "What did the poor Beeboops do to diserve this?");
        text.Add("lintoriansDestroyed", "What did the Lintorians ever do to you?");

        text.Add("grogADestroyed", "You have eliminted one half of the problem, but was<br/>it the correct half?<br/><br/>Please return to the homeworld, we have something<br/>for you.");
        text.Add("grogBDestroyed", "You have destroyed one of the two Grog homeworlds,<br/>but was it the correct choice?<br/><br/>Please return to the homeworld, we have something<br/>for you.");

        text.Add("homeworldReward", "For your valour in making safe the cosmos, we grant<br/>you the privilege of choosing a location for our<br/>deep space station.<br/><br/>Use it wisely; we only made one station kit ;)");

        text.Add("rocksPattern", "There's a strange formation buried into the surface<br/>of these rocks.<br/>We've never detected anything like this before.<br/><br/>We can only speculate as to its origin and purpose.");

        text.Add("sanctuaryRevealed", "Energy readings in the middle of these rocks<br/>indicate a highly ordered structure made up of some<br/>sort of plasnon.<br/><br/>The cloud appears to be exerting a pull on our ship<br/>but inertial dampeners are able to counter the<br/>effects for the moment.");

        text.Add("planetCreated", "The planet seed has somehow created a new planet at<br/>the outer edge of this system.");

        text.Add("stationCreated", "The station kit has unpacked itself into a brand new<br/>space station at the outer edge of this system.");

        // bounty0 to 4 each take a pirate name as {0} and a system as {1}. Each is a different
        // crime under a numbered key.
        text.Add("bounty0", "{0} has been convicted of parking<br/>fines exceeding several thousand chits<br/>in the {1} system<br/><br/>They must be told off immediately!");
        text.Add("bounty1", "{0} was last known to be terrorising<br/>the locals with fireworks<br/>in the {1} system<br/><br/>See that they answer for their crimes!");
        text.Add("bounty2", "{0} has stolen several shipments of<br/>crayons from passing traders<br/>in the {1} system<br/><br/>We seek atonement!");
        text.Add("bounty3", "{0} has been reported dumping cargo into<br/>the sun and causing a nuisance<br/>in the {1} system<br/><br/>This cannot be allowed to happen!");
        text.Add("bounty4", "{0} left a SpaceJack table in a huff and<br/>upset the other players<br/>in the {1} system<br/><br/>Please deliver justice upon this pirate");

        text.Add("bountyApology", "I'm very sorry :(<br/>Please accept my sincerest apology<br/>I promise to be good now");

        // allCollectibles and firstWormhole each take a reward amount as {0}, placed after ¢.
        text.Add("allCollectibles", "You found all the collectibles!<br/>Please accept ¢{0} in payment for your efforts.");

        text.Add("firstWormhole", "Congratulations Captain!<br/><br/>You and your Zipship are the first entities to have<br/>ever successfully travelled through a wormhole!<br/><br/>Please accept ¢{0} as a reward for your scientific<br/>contribution.");

        // database

        text.Add("database page Cosmic Database", "▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄<br/>▌Welcome to the Startron database▐<br/>▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀<br/>We hope you find what you're looking for.");
        // databasePirate is keyed without the 'database page ' prefix that the pages around it
        // use. A lookup that builds a key from that prefix and a title will not reach it.
        text.Add("databasePirate", "▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄▄<br/>▌Welcome to the Startr yarrrrr<br/>▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀▀<br/>We took▀over their database ;D<br/>Find w  hat ye be lookin for<br/>                or ask for Cpt. T<br/><br/>ddddddddd<br/>                            - Yours,▄the pirates");

        // Database pages are keyed as 'database page ' followed by the page title. The title part
        // is what a page lookup has to match exactly, including spaces, case and any non-ASCII
        // characters.
        text.Add("database page Cosmos", "The cosmos, as far as we know, is a spiraling disk of matter surrounded by darkness.<br/><br/>We can observe funny swirly splotches in the darkness, but we're pretty sure those are just bugs so we ignore them.");
        text.Add("database page Pirates", "Pirates roam the cosmos seeking fortune by taking advantage of the unsuspecting.<br/><br/>If you're caught out by a pirate, you may lose some crayons.");
        text.Add("database page Life", "The cosmos appears to be teeming with life.");
        text.Add("database page Beeboops", "The Beeboops are friendly and augmented with some kind of polymer but largely function just like us.");
        text.Add("database page Vectrons", "The Vectrons are neutral and mechanical although rumour has it they also enjoy salad.");
        text.Add("database page Lintorians", "The Lintorians are happy and enjoy exchanging things.");
        text.Add("database page Grog", "Classified under power restriction act (cite: CAT05)<br/><br/>The Grog α and Grog ß are genetic cousins inhabiting 2 worlds locked in a war that has lasted forever.<br/><br/>The Grog are solitary and largely hostile, although every now and then more friendly Grog are seen outside their home system.");
        text.Add("database page Tytopops", "Tytopops are bugs.<br/><br/>They mostly live below the surface of planets, but can spread via spores once a hive is abandoned.<br/><br/>They will try to eat almost anything, so we recommend putting up walls to keep them out.");
        text.Add("database page Gutteli", "An encounter with a guttelus is rare and, as such, insufficient data has been collected.");
        text.Add("database page Drengeli", "An encounter with a drengelus is rare and, as such, insufficient data has been collected.");
        text.Add("database page Pigeli", "Pigeli are bugs.<br/><br/>A pigelus will behave similarly to a tytopop in the wild, but will sometimes secrete biproducts as it chomps.<br/><br/>Pigelus hives have not been observed yet, so they are considerably rarer than most other lifeforms.");
        text.Add("database page Sky whales", "Sky whales blur the line between sentient and insentient life.<br/><br/>This is due to their ability to rejuvinate upon death as a bubble plant, before maturing into another sky whale.<br/><br/>Sky whales under observation have largely been found to drift along on the wind, seemingly without interaction and only occasional alterations in course.<br/><br/>We suspect they are fairly unintelligent due to their short lifecycle but further study is required.");
        text.Add("database page Birds", "Birds live in trees and are harmless so we mostly leave them alone.");
        text.Add("database page Plants", "Plants can be found all around the cosmos mainly on planets.<br/><br/>Most plants are simple and like oxorine, but some are more complicated and like to give us things.");
        // The Systems page uses <tab/> tokens for indented list items and symbol characters as
        // bullets. The star types it lists correspond to names in the centre table.
        text.Add("database page Systems", "Within the cosmic disk are smaller spinning systems with entities that mostly appear to orbit some large energy source, usually a star.<br/><br/>Entities within a system typically include, but are not limited to, the following:<br/><tab/>Gas giants<br/><tab/>Planets<br/><tab/>Minor planets<br/><tab/>Rocks & asteroids<br/><tab/>Junk & debris<br/><tab/>Space stations<br/><br/>For the centres of these systems, we have observed stars of the following sizes and colours:<br/><tab/>☼ Red giants<br/><tab/>☼ Blue giants<br/><tab/>☼ Red main sequence stars<br/><tab/>☼ Blue main sequence stars<br/><tab/>☼ Yellow main sequence stars<br/><tab/>☼ White dwarves<br/><tab/>☼ Red dwarves<br/><tab/>☼ Brown dwarves<br/><br/>Our cleverest star scientists figured out there are some really dark stars as well:<br/><tab/>• Black holes<br/><tab/>• Black dwarves<br/><br/>Sometimes pairs of the above types of stars will orbit eachother:<br/><tab/>∞ Binary systems<br/><br/>Alongside these we have also detected strange signals from the following:<br/><tab/>Φ Pulsars<br/><tab/>Φ Magnetars<br/><tab/>Φ Neutron stars<br/><br/>If we don't see a star soon enough, they explode and leave behind a big cloud of colourful gas:<br/><tab/>§ Nebulæ<br/><br/>There are also some anomalous pockets in the cosmos where we can look straight through and see out somewhere else:<br/><tab/>Θ Worm holes (Note: Nobody has tried going through one yet)");
        text.Add("database page Law", "Unfriendly acts towards non-threatening or indigenous lifeforms is largely frowned upon and will incur a fine as penalty. (cite: CAT04)<br/><br/>Also damage to space infrastructure will similarly incur a fine. (cite: CAT02)<br/><br/>Some information we figured out about the cosmos is classified so don't go looking for it. (cite: CAT05)");
        text.Add("database page Guide", "Your space faring civilisation should have provided you with enough materials and funds to start up a basic mining colony.<br/><br/>You'll want to build this on a mineral you can sell to a nearby space station.<br/><br/>If you run out of chits you may need to use the mining laser on your ship to harvest minerals that you can sell for more funds.<br/><br/>Your mining colony will allow you to more easily extract a useful mineral that can be sold for a high price.<br/><br/>Once you have enough chits you should upgrade your colony with more infrastructure to support a refinery and eventually a factory.<br/><br/>These will allow you to sell a processed material for more chits than the raw resource.");
        // The Ship page lists three propulsion methods and the ship's systems as <tab/> bullets.
        // The drive names match the cosmosDrive and systemDrive entries.
        text.Add("database page Ship", "You are piloting the new Mark II Zipship launched from the surface of your homeworld.<br/><br/>The Zipship has 3 methods of propulsion:<br/><tab/>• The cosmos drive - for traveling between the stars<br/><tab/>• The system drive - for traveling between entities within a star system<br/><tab/>• Thrusters - for manoeuvring around above the surface of entities while in orbit<br/><br/>The Zipship also comes with the following systems:<br/><tab/>• A communications array for interfacing with other ships and receiving emails<br/><tab/>• A telepopper for beaming cargo in and out of the cargo bay<br/><tab/>• A shield for protection against stellar dangers<br/><tab/>• A fuel-to-petroop conversion system<br/><tab/>• A mining laser and extraction system");

        text.Add("database page Addons", "Addons can either provide your ship additional capabilities or upgrade existing installed hardware.");
        text.Add("database page Exterior manipulator", "This handy grabby arm attaches to the front of your ship and allows large materials from outside the ship to be brought into the cargo bay manually.");
        text.Add("database page Integrity field emitter", "This upgrade for the shields allows a ship to withstand external stresses produced by wormhole travel.<br/><br/>The excess energy absorbed in wormhole traversal requires dispersion into a high grade medium such as a nipper bar.<br/><br/>Warning: This addon will destroy one nipper bar for each jump through a wormhole, so make sure you store some aboard or risk becoming stranded.");
        text.Add("database page Zoom drive", "This upgrade to the cosmos drive speeds up travel between systems.");
        text.Add("database page Interference compensator", "This upgrade to the communications array compensates for interference from excessive radiation around energetic stellar bodies such as black holes.");
        text.Add("database page Fuel injector", "This upgrade to the fuel conversion system speeds up petroop conversion time.");
        text.Add("database page Zipp engine", "This upgrade to the system drive speeds up travel between entities within a system.");
        text.Add("database page Engineering hardening", "This upgrade to the engineering section neutralises damage to ship components from radioactive cargo and also improves the lifespan of ship components generally.<br/><br/>This addon can be created at a factory using lemium gel and hard plating.");
        text.Add("database page Long range scanner", "This upgrade to the scanners allows detection of resources and entities in nearby systems.<br/><br/>This addon can be created at a factory using a sunlight cup and a rantin mesh.");
        text.Add("database page Thrusters", "Thrusters can be recoloured for maximum cosmic expression.");

        text.Add("database page Rooms", "Your Zipship contains various different rooms which provide a unique function.");
        // The Bridge page describes three terminal modes whose names match generalStats,
        // actionStations and localShips.
        text.Add("database page Bridge", "The bridge is where technical interactions with stellar entities are performed.<br/><br/>The bridge terminal has 3 modes:<br/><br/>• General stats<br/><tab/>This mode displays information on where your Zipship is, how many petroop charges the cosmos drive has, and how many chits are in your account<br/><br/>• Action stations<br/><tab/>This mode allows performing more specific actions beyond navigating the cosmos, usually, but not exclusively, against a nearby stellar entity<br/><br/>• Local ships<br/><tab/>This mode facilitates communication with other vessels as well as ordering of vessels in your fleet<br/><br/>Warning: Self destruct systems can only be activated and deactivated on the bridge terminal");
        text.Add("database page Readyroom", "This room serves as a quiet place to hide and wait out a self-destruct sequence.<br/><br/>Also trophies from your journies can be displayed on the many shelves lining the walls.");
        // Capacity is stated as 30 racks in 6 rows of 5, and 6 × 5 = 30. This is a fixed statement
        // in text, not read from any setting.
        text.Add("database page Cargo bay", "The cargo bay has 30 racks arranged in 6 rows of 5, to store large quantities of materials.<br/><br/>A handy inventory system near the entrance allows organisation of the contents of the racks.");
        // The sleeping capacity of 6 is likewise fixed wording.
        text.Add("database page Quarters", "The living quarters aboard can sleep up to 6 crew members.<br/><br/>They also have a window, so that's nice.");
        text.Add("database page Restroom facilities", "Critical to any functioning bridge officer is the freedom to ablute near to one's place of work.<br/><br/>Some say the facilities are haunted though.");
        text.Add("database page Engineering", "The engineering bay allows for upgrades and repairs to key ship systems.<br/><br/>It also provides a readout of petroop storage and conversion.");
        text.Add("database page Docking port", "The docking port at the back of engineering will open when docked at a space station and serves as a passageway for seamless transfer of personnel and materials.");

        text.Add("database page Crew", "Various crew members can perform different actions aboard.<br/><br/>If an action is not available, you will need to hire an appropriate crew member who can perform it first.");
        text.Add("database page Commander", "A Commander is assigned to a ship upon launch, and as such, cannot be dismissed - they are crucial for all basic ship functions.");
        text.Add("database page Lt. Commander", "A Lt. Commander can perform more low-level functions on the ship that are not deemed mission-critical.");
        text.Add("database page Lieutenant", "A Lieutenant can perform most low-level ship functions but not as many as a Lt. Commander.");
        text.Add("database page Crewman", "A Crewman can perform some basic ship functions.");
        text.Add("database page Ensign", "An Ensign can perform some basic ship functions.");
        text.Add("database page Engineer", "An engineer is required for ship upgrades and maintenance.");
        text.Add("database page Pirate Lord", "Pirate Lords are corrupt Commanders who went rogue.");
        text.Add("database page Pirate", "Pirates don't distinguish ranks beyond their leaders so can perform most other roles aboard a ship.");
        text.Add("database page Cook", "Cooks will try to create tasty treats out of materials available in the cargo bay.");

        text.Add("database page Fleet", "Other ships can join you out in the cosmos to help move materials around.<br/><br/>Ships can either be built at a ship factory or purchased over communications channels.<br/><br/>Orders can be issued to ships in your fleet to pick up and drop off cargo from specific locations on entities within a system or in different systems.<br/><br/>Ships in your fleet will repeat their orders until told to do something else.");
        text.Add("database page Petroop", "Petroop is a unit measurement of charge held in the cosmos drive aboard Zipships.<br/><br/>One petroop charge is enough to propel a Zipship to a neighbouring star system.<br/><br/>Larger vessels presumably require more petroop to make them go, but we haven't built any so we're not sure.");

        // The Materials page describes four groups by background colour and notch count, all as
        // text.
        text.Add("database page Materials", "Materials are loosely grouped into 4 main types, indicated by the colour and number of notches on the left of their icon when viewed in the cargo bay.<br/><tab/>• Raw materials or elements typically have a gold background with 1 notch on the left<br/><tab/>• Processed materials typically have a red background with 2 notches on the left<br/><tab/>• Products typically have a blue background with 3 notches on the left<br/><tab/>• Rare or unusual materials typically have a green background with no notches.");

        // The element table is fixed-width box drawing with 11 columns and 7 rows. Each cell is
        // exactly four characters between separators, such as 'Li ≈' or four spaces. Changing a
        // cell's text must keep it four characters wide, or the borders stop lining up.
        text.Add("database page Elements", "The cosmos is made up of all kinds of weird and wonderful elements that make the worlds go round.<br/><br/>╔════╤════╤════╤════╤════╤════╤════╤════╤════╤════╤════╗<br/>║Li ≈│    │    │    │    │    │    │    │Ni ▒│    │Ox X║<br/>╟────┼────┼────┼────┼────┼────┼────┼────┼────┼────┼────╢<br/>║    │    │    │    │    │    │    │    │Si ♦│    │    ║<br/>╟────┼────┼────┼────┼────┼────┼────┼────┼────┼────┼────╢<br/>║Ca α│Po »│    │Ch #│    │Co ≡│Np •│    │Ss #│    │    ║<br/>╟────┼────┼────┼────┼────┼────┼────┼────┼────┼────┼────╢<br/>║    │    │    │    │    │Ir ■│Sb ■│    │Le •│    │Pl █║<br/>╟────┼────┼────┼────┼────┼────┼────┼────┼────┼────┼────╢<br/>║    │Rn #│    │    │    │    │Go •│    │    │    │    ║<br/>╟────┼────┼────┼────┼────┼────┼────┼────┼────┼────┼────╢<br/>║    │    │    │    │    │    │    │    │    │    │    ║<br/>╟────┼────┼────┼────┼────┼────┼────┼────┼────┼────┼────╢<br/>║    │Pu ▒│    │    │    │    │    │    │    │    │    ║<br/>╚════╧════╧════╧════╧════╧════╧════╧════╧════╧════╧════╝");
        // Single-element pages start with a three-part box. Its top and bottom borders have as
        // many ─ as the cell has characters: four here, for 'Ox X'.
        text.Add("database page Oxorine", "┌────┐<br/>│Ox X│<br/>└────┘<br/><br/>Oxorine is a nearly colourless gas required for most lifeforms to survive.<br/><br/>Oxorine can be collected into canisters with an extractor.");
        text.Add("database page Lithrogen", "┌────┐<br/>│Li ≈│<br/>└────┘<br/><br/>Lithrogen is a liquid that acts as a life sustaining medium wherever we look in the cosmos, its slight metallic sheen indicates it may have special properties probably allowing it to run the tiny machines inside us.<br/><br/>Lithrogen can be collected into canisters with an extractor.<br/><br/>It is necessary to have lithrogen present when growing most plants.<br/><br/>Lithrogen can also be used to cool explosion chambers.");
        text.Add("database page Nitygen", "┌────┐<br/>│Ni ▒│<br/>└────┘<br/><br/>Nitygen is a highly combustible gas but also unreliable as a fuel source on its own and must be refined first.<br/><br/>Nitygen can be collected into canisters with an extractor.");
        text.Add("database page Plasnon", "┌────┐<br/>│Pl █│<br/>└────┘<br/><br/>Plasnon is largely found in stars, so we suspect it's just really hot nitygen, but we can't be sure.<br/><br/>Due to its unusual properties, plasnon can fetch a high price with the right buyer.<br/><br/>Plasnon can be collected into canisters with an extractor.");
        text.Add("database page Pollution", "┌────┐<br/>│Pu ▒│<br/>└────┘<br/><br/>Pollution is a gas nobody likes to be around.<br/><br/>Pollution can be collected into canisters with an extractor but we're not sure why anyone would want to do this because it smells funny.");
        text.Add("database page Calcygen", "┌────┐<br/>│Ca α│<br/>└────┘<br/><br/>Calcygen is a soft, ablative, white mineral found in rock layers.<br/><br/>Calcygen can be condensed into a harder substance for processing.");
        text.Add("database page Potanium", "┌────┐<br/>│Po »│<br/>└────┘<br/><br/>Potanium is a hard, ductile, purple mineral found in a pure form in rock layers.<br/><br/>Potanium can be arranged into a loose mesh for use in various applications.");
        text.Add("database page Ranium", "┌────┐<br/>│Ra #│<br/>└────┘<br/><br/>Ranium is sparkly and green and doesn't taste very nice - it is found in rock layers.<br/><br/>Ranium ore can be powdered for further processing.");
        text.Add("database page Chronc", "┌────┐<br/>│Ch #│<br/>└────┘<br/><br/>Chronc is a shiny, resilient metal found in rock layers.<br/><br/>Chronc ore can be refined into bars for further processing.");
        text.Add("database page Cobron", "┌────┐<br/>│Co ≡│<br/>└────┘<br/><br/>Cobron is a soft, dark deposit found in rock layers.<br/><br/>Cobron can be refined for further processing.");
        text.Add("database page Ird", "┌────┐<br/>│Ir ■│<br/>└────┘<br/><br/>Ird is a dull red metal found in rock layers.<br/><br/>Ird can be refined into bars for various applications.");
        text.Add("database page Nipper", "┌────┐<br/>│Np •│<br/>└────┘<br/><br/>Nipper is a zappy metal that tastes funny and is found in rock layers.<br/><br/>Nipper has various applications.<br/><br/>Nipper can be refined into bars for further processing.");
        text.Add("database page Subalt", "┌────┐<br/>│Su ■│<br/>└────┘<br/><br/>Subalt is a blue metal found in rock layers.<br/><br/>Subalt gets warm when illuminated and can be refiend into bars for various applications.");
        text.Add("database page Gomium", "┌────┐<br/>│Go •│<br/>└────┘<br/><br/>Gomium is an inert, shiny, gold coloured metal found in rock layers.<br/><br/>Due to its lack of hidden properties, it was historically used as currency before chits became the cosmic standard.<br/><br/>As such, gomium is still considered valuable and can be refined into bars to fetch a higher price.");
        text.Add("database page Silitz", "┌────┐<br/>│Si ♦│<br/>└────┘<br/><br/>Silitz is a glossy, white crystal found in rock layers.<br/><br/>Silitz can be refined into pellets for further processing.");
        text.Add("database page Susnic", "┌────┐<br/>│Ss #│<br/>└────┘<br/><br/>Susnic is a stinky, green powder made up of tiny crystals found in rock layers.<br/><br/>Susnic is largely used as fertiliser but can be refined for further processing.");
        text.Add("database page Letin", "┌────┐<br/>│Le •│<br/>└────┘<br/><br/>Letin is a soft, rough, ductile metal found in rock layers.<br/><br/>Letin can be refined into rods for further processing.");
        text.Add("database page Compounds & substances", "The cosmos also contains other substances made up of various mixtures of elements and compounds.");
        // Compound pages widen the box to fit their formula. 'Si²Ir ▒' is seven characters, so its
        // borders have seven ─; Chrosnic's 'Ch²Ss² ░' has eight.
        text.Add("database page Silird", "┌───────┐<br/>│Si²Ir ▒│<br/>└───────┘<br/><br/>Silird can be refined from ird and silitz.<br/><br/>Silird can be processed further into stiff fibres.");
        text.Add("database page Calron", "┌───────┐<br/>│CaCo² ▓│<br/>└───────┘<br/><br/>Calron can be refined from cobron and calcygen.<br/><br/>Calron can be processed further into hard plating as an alternative to using potanium lattices.");
        text.Add("database page Chrosnic", "┌────────┐<br/>│Ch²Ss² ░│<br/>└────────┘<br/><br/>Chrosnic can be refined from chronc and susnic.<br/><br/>Chrosnic can be processed further into seed trays.");
        text.Add("database page Potron", "┌───────┐<br/>│PoCo² ░│<br/>└───────┘<br/><br/>Potron can be refined from potanium and cobron.<br/><br/>Potron can be processed further into seed trays.");
        text.Add("database page Rantin", "┌──────┐<br/>│RaLe ░│<br/>└──────┘<br/><br/>Rantin can be refined from ranium and letin.<br/><br/>Rantin is mainly used in experimental materials science as a radiation source.");
        text.Add("database page Lemium", "┌───────┐<br/>│Le²Go ░│<br/>└───────┘<br/><br/>Lemium can be refined from letin and gomium.<br/><br/>Due to its density and ease of application, lemium is mainly used as a radiation shield.");
        text.Add("database page Rock", "Rock is a mixture of compressed ird, chronc, silitz and trace amounts of other elements.<br/><br/>Rock forms the base layer of most natural stellar entities.");
        text.Add("database page Soil", "Soil is a cobron-rich, susnic and silitz substrate with trace amounts of lithrogen and nitygen.<br/><br/>Soil forms an organic layer around natural stellar entities where conditions permit.<br/><br/>Soil is often acompanied by oxorine atmosphere.");
        text.Add("database page Ice", "Ice is mostly frozen lithrogen and elemental dust.<br/><br/>Ice is found at the poles of rocky planets in greater amounts the further that planet is from an energy source.<br/><br/>Ice is also found in large quantities on ice planets, space rocks and inside gas giants.<br/><br/>Ice can also be used to cool explosion chambers.");
        text.Add("database page Lava", "Lava is just really hot rock.<br/><br/>Warning: Do not touch.");
        text.Add("database page Organics", "Organics are cobron-rich lifeforms of simple yet varying complexity.<br/><br/>Organics typically thrive in oxorine-rich environments but are known to survive in space as well.");
        text.Add("database page Fireworks", "┌───────┐<br/>│Pl²Go ↑│<br/>└───────┘<br/><br/>Fireworks are a volatile & spectacular mixture of plasnon and gomium.<br/><br/>Fireworks can be safely jettisoned into space for fun.<br/><br/>Fireworks are produced at factories by combining plasnon canisters with gomium ore.");
        text.Add("database page Gemstones", "Gemstones are made of condensed silitz and subalt crystals.<br/><br/>There are many scientific applications for gemstones, so they are largely valuable.");
        text.Add("database page Clouds", "Clouds seem to always move in one direction.<br/><br/>We think this is caused by the slowly moving sunlight that continuously changes position relative to the surface of entities, but we can't be sure: clouds may just be magic.");

        // Processed-material pages are plain prose and mostly end with what the material can be
        // processed into.
        text.Add("database page Processed materials", "Through refinement, elements can have their form and chemical composition altered to produce more useful and valuable materials (though sometimes all we're doing is trapping them).");
        text.Add("database page Oxorine canister", "Oxorine canisters largely serve as life support aboard simpler vessels, and, as such, fetch a reasonably high price.");
        text.Add("database page Plasnon canister", "Plasnon canisters serve as a means to transport plasnon safely, and, given plasnon's properties, fetch a high price with the right buyer.");
        text.Add("database page Pollution canister", "Pollution canisters serve as a means to transport pollution safely for disposal.");
        text.Add("database page Lithrogen canister", "Lithrogen canisters largely serve as life support aboard simpler vessels, and, as such, fetch a reasonably high price.<br/><br/>Lithrogen canisters can be processed further into plain flavoured juice.");
        text.Add("database page Nitygen canister", "Nitygen canisters allow safe transport of the volatile nitygen gas.<br/><br/>Nitygen canisters can be processed further into fuel.");
        text.Add("database page Condensed calcygen", "Condensed calcygen generally doesn't have the ablative properties of calcygen, instead having a more pliable but stringy texture.<br/><br/>Condensed calcygen can be processed further into fluff.");
        text.Add("database page Potanium lattice", "Potanium lattices are a tough, yet ductile, material used for reinforcement in some applications.<br/><br/>Potanium lattices can be processed further into hard plating.");
        text.Add("database page Powdered ranium", "Powdered ranium is soft, sparkly and green and still doesn't taste very nice.<br/><br/>Powdered ranium can be processed further into enriched ranium.<br/><br/>Warning: This product may cause itching and mutations if looked at.");
        text.Add("database page Chronc bar", "Chronc bars are shiny bars of relatively hard metal, perfect for construction applications.<br/><br/>Chronc bars can be processed further into supports.");
        text.Add("database page Refined cobron", "Refined cobron is just cobron pressed into a shape.<br/><br/>Despite its dark appearance, microscopic analysis at this stage indicates refined cobron may actually be multicoloured.<br/><br/>Refined cobron can be processed further into crayons.");
        text.Add("database page Ird bar", "Ird bars are refined bars of hard metal.<br/><br/>Due to the refinement process, the oxorination which usually gives ird ore a faint red tint gives the exterior of these bars a vibrant red sheen.<br/><br/>Ird bars can be processed further into plating.");
        text.Add("database page Nipper bar", "Nipper bars are reasonably pliant metal bars & are also excellent power conductors.<br/><br/>Nipper bars can be processed further into conductors.<br/><br/>Nipper bars are used by integrity field emitters during wormhole traversal.<br/><br/>Warning: Do not lick.");
        text.Add("database page Subalt bar", "Subalt bars are lustrious, blue bars of highly refined subalt that give off a warm glow in sunlight.<br/><br/>Subalt bars are used by labs to boost the science rating of an entity.<br/><br/>Subalt bars can be processed further into sunlight cups.");
        text.Add("database page Gomium bar", "Gomium bars are inert, shiny gold coloured metal bars.<br/><br/>Gomium bars were historically the base form of currency among many cultures in the cosmos.<br/><br/>As with gomium, gomium bars are still considered valuable and can be processed into valuables to fetch a higher price.");
        text.Add("database page Silitz pellets", "Silitz pellets are generally spherical beads of refined silitz often used as a mechanical lubricant.<br/><br/>Generally alongside advancements in metallurgy, most cultures in the cosmos simultaneously discovered that silitz pellets can be melted into a transparent material and then formed into various shapes like triangles, arches or circles.<br/><br/>Silitz pellets can be processed further into glass.");
        text.Add("database page Refined susnic", "Refined susnic is just a gooey, stinky substance we don't have much use for.<br/><br/>Refined susnic can be processed further into poison.");
        text.Add("database page Letin rod", "Letin rods are soft, rough, ductile & food safe but mostly serve as means to transport letin more easily in large quantities for construction projects.<br/><br/>Letin can be processed further into soft plating.");
        text.Add("database page Salad", "Salads are a medley of edible foods.<br/><br/>Cooks will prepare salads using spare resources they find aboard Zipships.<br/><br/>Salads require organics and an edible fruit.");
        text.Add("database page Old parts", "Old parts are a collection of valuable components from various machines.<br/><br/>Old parts can be processed into other useful products at a factory.");

        text.Add("database page Products", "With enough encouragement, processed materials can be assembled or refined further into products that can be used for things.");

        // Product pages mostly end with a 'Made from ... in a factory.' line. It is text only; no
        // recipe is read from here.
        text.Add("database page Juice", "Juice is a relatively desirable tasty drink all lifeforms enjoy.<br/><br/>Made from lithrogen canisters in a factory.");
        text.Add("database page Fuel", "Fuel is used to make things go.<br/><br/>Fuel can be absorbed as petroop charges aboard Zipships.<br/><br/>Made from nitygen canisters in a factory.");
        text.Add("database page Fluff", "Fluff is used as a condensing or dispersing medium in many mechanisms.<br/><br/>Fluff can be harvested from puff plants, produced in a factory with condensed calcygen, and sometimes collects around the intakes on extractors.");
        text.Add("database page Hard plating", "Hard plating is sturdy enough for volatile storage, so is commonly used for petroop capacitors, but also has other applications.<br/><br/>Made from potanium lattices or calron in a factory.");
        text.Add("database page Enriched ranium", "Enriched ranium is stored in warm capsules for use in explosion chambers.<br/><br/>The enriched ranium used to construct an explosion chamber will provide enough energy for the full lifetime of the chamber.<br/><br/>Enriched ranium can fetch a high price with the right buyer.<br/><br/>Made from powdered ranium in a factory.<br/><br/>Warning: May cause malfunctions in non-hardened systems.<br/><br/>Warning: Definitely not good for your eyes.");
        text.Add("database page Support", "Supports act as framework for various structures.<br/><br/>Made from chronc bars in a factory.");
        text.Add("database page Crayons", "Crayons are coloured waxy drawing implements that most lifeforms use for written communication and recreation.<br/><br/>Made from refined cobron in a factory.<br/><br/>Note: Crayons are highly coveted by pirates.");
        text.Add("database page Plating", "Plating is a general purpose solid paneling used in various pressurised and unpressurised applications.<br/><br/>Made from ird bars in a factory.");
        text.Add("database page Conductor", "Conductors provide convenient system power management at all scales.<br/><br/>Made from nipper bars in a factory.");
        text.Add("database page Sunlight cup", "Sunlight cups are photovoltaic modules that can be used for powering systems or as sensors.<br/><br/>Made from subalt bars in a factory.");
        text.Add("database page Valuables", "Valuables are collections of inert, intricate, shiny gold coloured metals.<br/><br/>Traditionally, gomium and gomium bars were used as currency among many cultures in the cosmos but thanks to modern engineering, valuables fetch a much higher price nowadays.<br/><br/>Made from gomium bars in a factory.");
        text.Add("database page Glass", "Glass is a hard, transparent alternative to standard plating used in various applications.<br/><br/>Made from silitz pellets in a factory.");
        text.Add("database page Poison", "Poison can be legally (cite: CAT04) used for pest control anywhere in the cosmos.<br/><br/>Made from refined susnic in a factory.<br/><br/>Warning: Don't drink this.");
        text.Add("database page Soft plating", "Soft plating is a maleable food-grade alternative to standard plating, usually used for construction projects where lifeform well-being is a primary concern.<br/><br/>Made from letin rods in a factory.");
        text.Add("database page Stiff fibres", "Stiff fibres are a woven mesh of silitz-toughened ird strands.<br/><br/>Stiff fibres can be used as-is as an industry-grade seive or stretched out to form tough but flexible cabling.<br/><br/>Made from silird in a factory.");
        text.Add("database page Seed tray", "Seed trays are a molded basin of semi-organic compounds.<br/><br/>Seed trays can be used as a substitute for soil to plant seeds.<br/><br/>Made from chrosnic or potron in a factory.");

        text.Add("database page Technology", "Since we figured out that circles go downhill all by themselves, we know all kinds of things now.");

        text.Add("database page Farming", "Farming can serve as a moderate source of income where resources are stretched.");

        // Crop pages share the same layout: harvesting by hand or by picker, the lithrogen rule,
        // and where the plant grows.
        text.Add("database page Oracot plants", "Oracots are eaten by most lifeforms as a steady source of vitamins among less interesting foodstuff.<br/><br/>Oracots can be harvested manually or automatically using a picker from fruiting oracot plants.<br/><br/>Oracot plants will grow from seeds adjacent to lithrogen.<br/><br/>Oracot plants will only grow on soil or in seed trays.");
        text.Add("database page Puff plants", "Puff plant fruit is almost useless except for the fluff that always grows around it.<br/><br/>Fluff can be harvested manually or automatically using a picker from fruiting puff plants.<br/><br/>Puff plants will grow from seeds adjacent to lithrogen.<br/><br/>Puff plants will only grow on soil or in seed trays.");
        // The bubble plant page words the lithrogen rule differently from the other crops,
        // matching the tileInfo texts for 158 to 160.
        text.Add("database page Bubble plants", "Bubble plant fruit is valuable mostly as scientific curiosity due to its strange relation with sky whales.<br/><br/>Bubbles can be harvested manually or automatically using a picker from fruiting bubble plants.<br/><br/>Bubble plants will grow from seeds regardless of lithrogen but will germinate into sky whales in the absence of lithrogen so farming adjacent to it is advised.<br/><br/>Bubble plants will grow on soil, in seed trays or on rock.");
        text.Add("database page Dreng plants", "Dreng are highly prized, crunchy fruit.<br/><br/>The origins of the dreng plant are somewhat unknown as nobody seems willing to divulge where they got their drengs from.<br/><br/>Drengs can be harvested manually or automatically using a picker from fruiting dreng plants.<br/><br/>Dreng plants will grow from seeds adjacent to lithrogen.<br/><br/>Dreng plants will only grow on soil or in seed trays.");
        text.Add("database page Bugs", "Tytopops and pigeli can be harvested with extractors for juice.");

        // Road and Conduit end with the same note.
        text.Add("database page Road", "Roads provide a safe & comfortable way for workers to get from dwellings to various industries and back.<br/><br/>Note: Transfer is not instant.");
        text.Add("database page Conduit", "Conduits provide a means for power to get from power sources to various industries.<br/><br/>Note: Transfer is not instant.");

        // The Automation page uses <tab/> for two sub-points under the catchment sentence.
        text.Add("database page Automation", "Industries that produce materials will always deposit into any available adjacent yard.<br/><br/>Yards can be built adjacent to eachother to effectively expand them as a single larger yard.<br/><br/>Industries will pull materials from yards within their catchment area.<br/><br/>Input catchment area and output direction can be seen by hovering over a production tile.<br/><tab/>The catchment area will usually flash a couple of tiles in each direction around the industry.<br/><tab/>The output direction will show as arrows over any yards adjacent to an industry.<br/><br/>Materials output into yards will always be shunted to the furthest accessible slot from the providing industry.<br/><br/>Pickers can be used to effectively sort items in production chains automatically.");

        text.Add("database page Buildings", "Buildings can be built or found on the surfaces of entities like planets and rocks.<br/><br/>They can perform various active and passive functions and sometimes have additional requirements as well.");

        text.Add("database page Active buildings", "Active buildings produce or consume things around them.");
        // Building pages list requirements as <tab/>-indented bullets, one bullet per requirement.
        text.Add("database page Mine", "Mines allow the extraction of raw materials from within the surface of an entity.<br/><br/>For a mine to operate, it must:<br/><tab/>• Be provided with power along a conduit.<br/><tab/>• Be provided with workers along a road.<br/><tab/>• Be directly adjacent to a series of yards with room available to output materials into.");
        text.Add("database page Extractor", "Extractors allow the extraction of raw liquids & gases from the surface of an entity.<br/><br/>For an extractor to operate, it must:<br/><tab/>• Be provided with power along a conduit.<br/><tab/>• Be provided with workers along a road.<br/><tab/>• Be directly adjacent to a series of yards with room available to output materials into.");
        text.Add("database page Refinery", "Refineries refine raw materials into processed materials.<br/><br/>For a refinery to operate, it must:<br/><tab/>• Be provided with power along a conduit.<br/><tab/>• Be provided with workers along a road.<br/><tab/>• Have raw resources available within its catchment area.<br/><tab/>• Be directly adjacent to a series of yards with room available to output materials into.<br/><br/>Warning: Refineries will produce pollution in oxorine atmospheres.");
        text.Add("database page Factory", "Factories assemble processed materials into products.<br/><br/>For a factory to operate, it must:<br/><tab/>• Be provided with power along a conduit.<br/><tab/>• Be provided with workers along a road.<br/><tab/>• Have refined materials available within its catchment area.<br/><tab/>• Be directly adjacent to a series of yards with room available to output materials into.");
        text.Add("database page Incinerator", "Incinerators are large furnaces that automatically destroy nearby materials.<br/><br/>For an incinerator to operate, it must:<br/><tab/>• Be provided with power along a conduit.<br/><tab/>• Have materials available within its catchment area.<br/><br/>Warning: Incinerators will destroy any loose material in range, so don't drop anything valuable nearby.");
        text.Add("database page Picker", "Pickers are automatic grabby cranes that can harvest fruit or move materials around.<br/><br/>A picker with a material beamed into it will specifically grab any of that material it finds.<br/><br/>Pickers with no specified material registered will try to harvest any available fruiting plant.<br/><br/>For a picker to operate, it must:<br/><tab/>• Be provided with power along a conduit.<br/><tab/>• Either have fruiting plants available within its catchment area or have materials matching its registered material within its catchment area.<br/><tab/>• Be directly adjacent to a series of yards with room available to output materials into.");
        text.Add("database page Nursery", "Nurseries are worker hatching facilities.<br/><br/>For a nursery to operate, it must:<br/><tab/>• Be provided with power along a conduit.<br/><tab/>• Have an oracot, a dreng or a salad available within its catchment area.<br/><tab/>• Have crayons available within its catchment area.<br/><tab/>• Be directly adjacent to a series of yards with room available to output workers into.");
        text.Add("database page Lab", "Labs boost an entity's science rating.<br/><br/>For a lab to operate, it must:<br/><tab/>• Be provided with power along a conduit.<br/><tab/>• Have subalt bars available within its catchment area.");
        text.Add("database page Tytopop hive", "Tytopop hives are access points for tytopops to reach the surface of an entity.<br/><br/>Destroying a tytopop hive is frowned upon by civilised societies. (cite: CAT04)");

        // Passive building pages mostly close with a sentence saying the building has no
        // requirements to function.
        text.Add("database page Passive buildings", "Passive buildings either provide an effect for active buildings around them or serve as general utilities.");
        text.Add("database page Yard", "Yards act as extendable storage for materials.<br/><br/>Adjacent yard tiles will act together as one yard.<br/><br/>A series of connected yards can have all available spaces filled up with a material from the cargo bay in one action.<br/><br/>A series of connected yards can be have all of one type of material collected from them in one action if the desired material is hovered over.<br/><br/>Yards do not have any requirements to function.");
        text.Add("database page Biosphere", "A biosphere acts as an experimental greenhouse for colonies.<br/><br/>Biospheres placed adjacent to occupied dwellings will provide a boost to worker propagation from that dwelling.<br/><br/>Biospheres placed anywhere will give a slight boost to an entity's science rating.<br/><br/>Biospheres do not have any requirements to function.");
        text.Add("database page Garden", "A garden acts as a decorative collection of organics for colonies.<br/><br/>Gardens placed adjacent to occupied dwellings will provide a boost to worker propagation from that dwelling.<br/><br/>Gardens do not have any requirements to function.");
        text.Add("database page Wall", "A wall is a big, mostly impenetrable barrier against land based threats such as tytopops.<br/><br/>Walls do not have any requirements to function.");
        text.Add("database page Hotel", "A hotel is a place for tourists to chill out and look out the window.<br/><br/>Hotels placed anywhere will give a slight boost to an entity's tourism rating.<br/><br/>Hotels do not have any requirements to function.");
        text.Add("database page Crystal", "A crystal device is an experimental structure.<br/><br/>Crystal devices have been found to resonate and thereby deter tytopop incursions.<br/><br/>There may be other undocumented uses for these crystals.<br/><br/>Crystal devices do not have any requirements to function.");
        text.Add("database page Petroop pump", "Petroop can be purchased for a small fee at petroop pumps.<br/><br/>They are usually found at petroop stations which sometimes orbit planets, but occasionally space stations are equiped with them as well.<br/><br/>Petroop pumps require placement on an entity with a sufficiently high science, tourism or production rating or placement on a space station to operate.");
        text.Add("database page Dock", "Docks provide access to space stations for Zipships.<br/><br/>If all docks on a space station are destroyed, there is no way to gain entry anymore.<br/><br/>Docks do not have any requirements to function.");
        text.Add("database page Dwelling", "Dwellings provide workers a safe place to eat, sleep and use crayons.<br/><br/>Unoccupied dwellings can be built on entities and are sometimes found around the cosmos where lifeforms have been.<br/><br/>Beaming workers into an unoccupied dwelling changes it to an occupied dwelling.<br/><br/>Occupied dwellings will propagate worker availability along any adjacent road network.<br/><br/>Occupied dwellings will propagate faster if the workers inside are happy.<br/><br/>Workers living in range of pollution will die and the occupied dwelling will revert to an unoccupied dwelling.<br/><br/>Beyond this, dwellings have no additional requirements to function.");

        // The three power source pages repeat the low or high rate and the conditions from
        // tileInfo 110, 157 and 111.
        text.Add("database page Power sources", "Power freely energises nipper conduits and can be used to power machinery.");
        text.Add("database page Sunlight absorber", "Sunlight absorbers will collect energy from bright stars (anything brighter than a black dwarf) and convert it into power.<br/><br/>Sunlight absorbers will distribute power along any adjacent conduit network at a low rate.<br/><br/>For a sunlight absorber to operate, it must:<br/><tab/>• Be built in a system with sunlight.<br/><tab/>• Be connected to a network of conduits.");
        text.Add("database page Heat pump", "Heat pumps will collect energy from heat sources on entities (geysers or volcanoes) and convert it into power.<br/><br/>Heat pumps will distribute power along any adjacent conduit network at a high rate.<br/><br/>For a heat pump to operate, it must:<br/><tab/>• Be built directly adjacent to a heat source.<br/><tab/>• Be connected to a network of conduits.");
        text.Add("database page Explosion chamber", "Explosion chambers will convert the energy from continuous explosions contained within it into power.<br/><br/>Explosion chambers will distribute power along any adjacent conduit network at a high rate.<br/><br/>For an explosion chamber to operate, it must:<br/><tab/>• Be built directly adjacent to coolant such as ice or lithrogen.<br/><tab/>• Be connected to a network of conduits.");

        text.Add("database page Superstructures", "Superstructures are larger collections of buildings and structures which make up a new facility, sometimes with a different function than its constituent parts.");
        // Superstructure pages put a code after the title, and some titles contain █ block
        // characters. A key must be matched character for character, block characters included, to
        // find its page.
        text.Add("database page Petroop station PS010203", "Petroop stations are a civilian facility that sells petroop for Zipships via petroop pumps.");
        // The redacted words are runs of █ in the value as well as the key. They are plain
        // characters; nothing is filled in.
        text.Add("database page ███ticle accelerator PA404218", "Classified under power restriction act (cite: CAT05)<br/><br/>Particle accelerators are an ████████████ facility that provides a reliable source of ███████ at north exhaust port.<br/><br/>Required parts:<br/><tab/>• 14 walls<br/><tab/>• 1 extractor<br/><tab/>• 1 resonant injector<br/><br/>See blueprint attached.");
        text.Add("database page Terraformer TF231760", "Classified under power restriction act (cite: CAT05)<br/><br/>Terraformers are an ████████████ facility that attempts to create an █████████ on any stellar entity.<br/><br/>Required parts:<br/><tab/>• 4 bios████es<br/><tab/>• 8 yards<br/><tab/>• 1 garden<br/><br/>See blueprint attached.<br/><br/>Note: Mileage may vary greatly on non-planetary bodies (highly likelihood of failure).");
        // Each superstructure page lists its required parts as counts under <tab/> bullets. The
        // numbers are text only.
        text.Add("database page Ship factory SF116240", "De-classified under power restriction amendment (cite: CAT06)<br/><br/>Ship factories provide the means to install addons to Zipships, or purchase new Zipships.<br/><br/>Required parts:<br/><tab/>• 4 walls<br/><tab/>• 4 factories<br/><tab/>• 1 yard<br/><br/>See blueprint attached.");
        text.Add("database page Verse port█l VP299046", "Classified under power restriction act (cite: CAT05)<br/><br/>Verse portals are an ████████████ facility that may lead to other ██████.<br/><br/>Required parts:<br/><tab/>• 12 conduits<br/><tab/>• 4 resonant injectors<br/><tab/>• 1 lab<br/><br/>See blueprint attached.<br/><br/>Warning: Drastic system-wide effects may occur if constructed successfully.");
        text.Add("database page Energy funnel EF3702█9", "Classified under power restriction act (cite: CAT05)<br/><br/>Energy funnels are a ███████████ facility capable of partially or completely █████████ stars.<br/><br/>Required parts:<br/><tab/>• 16 sunlight absorbers<br/><tab/>• 9 conduits<br/><tab/>• 1 explosion chamber<br/><br/>See blueprint attached.<br/><br/>Warning: This technology is ███████████ and, as such, the applications/effects of such a large amount of stored power are undetermined.<br/><br/><br/>CORE███ION: One resonant injector must███ inserted into north east cor█er of conduit square");
      }
      catch (ArgumentException)
      {
        // Reached when any Add in the try throws ArgumentException. The warning is the only
        // report, since the exception is not rethrown. The tables keep whatever was added before
        // the failing call, and construction goes on to the blank below.
        ProgramUtil.Warn("Duplicate key in default language file");
      }

      // Starts the accumulation; each pass of the loop below appends one space.
      incomingTransmissionBlank = "";

      // Read back through GetText once the tables are filled. If GetText returns the text entry
      // added above, the value is 'Incoming transmission'.
      string incomingTransmission = GetText("incomingTransmission");

      // Appends one space per character of the text. 'Incoming transmission' has 21 characters (8
      // + 1 + 12), so the blank ends up as 21 spaces, the same length as the message.
      for (int i = 0; i < incomingTransmission.Length; i++) {
        incomingTransmissionBlank += " ";
      }
    }
  }
}
