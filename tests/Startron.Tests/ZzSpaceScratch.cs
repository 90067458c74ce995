using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace Game.Tests
{
    [Collection("Global state")]
    public class ZzSpaceScratch
    {
        static StringBuilder log = new StringBuilder();
        static void L(string s) { log.AppendLine(s); File.WriteAllText("/tmp/space/log.txt", log.ToString()); }
        Input input; Processor processor;

        void Tick() { processor.ProcessFromUnity(); }
        void Press(int code, char c) { input.Feed(code, c); Tick(); }
        void Key(char k) { Press(char.ToUpper(k), char.ToLower(k)); }
        void Run(int ms) { long end = ProgramUtil.GetMillis() + ms; while (ProgramUtil.GetMillis() < end) { Tick(); Thread.Sleep(5); } }
        void S(string label) {
            Entity e = PlayerUtil.GetCurrentEntity();
            L($"{label}: mode={ProgramState.mode} zoom={GameState.zoom} tz={GameState.targetZoom} persp={GameState.perspective} room={GameState.room} sys={GameState.inSystem} ent={GameState.inEntity} tgt={GameState.targetEntity} etype={(e==null?-1:e.type)} body=({GameState.bodyPosX},{GameState.bodyPosZ}) tile=({GameState.transientPlayerTileX},{GameState.transientPlayerTileZ}) g={GameState.transientGroundTile} a={GameState.transientAirTile} cosmos=({GameState.cosmosPosX},{GameState.cosmosPosZ}) sp=({GameState.systemPosX},{GameState.systemPosZ}) ep=({e?.x},{e?.z}) dist={e?.distance} ang={e?.angle} avail={GameState.systemAvailable}/{GameState.bodyAvailable} petroop={GameState.petroop} ui={GameState.userInterface} msg={ProgramState.message} warn={ProgramState.warning} story={GameState.storyPoint} clock={GameState.cosmosClock} trans={GameState.transmissions.Count}");
        }


        void Setup(string directory) {
            GameState.systems = null;
            if (Directory.Exists(directory)) Directory.Delete(directory, true);
            Directory.CreateDirectory(directory + "sav/");
            ProgramState.resourcePath = directory;
            ProgramState.isUnity = false; ProgramState.isWindows = false;
            InitialisationUtil.ResetSettings();
            ReadUtil.LoadLanguages();
            if (Resource.database == null) Resource.Load();
            WriteUtil.generationThread = new Task(CosmosGenerator.Start);
            WriteUtil.saveThread = new Task(() => { });
            input = new Input();
            processor = new Processor(input, new Beeper());
            ProgramState.mode = ProgramMode.MENU; ProgramState.menuMode = 0;
            Key('g'); Task gen = WriteUtil.generationThread; Key('g'); gen.Wait(); WriteUtil.saveThread.Wait();
            Key('p'); Key('p');
        }
        bool Until(Func<bool> c, int ms) { long end=ProgramUtil.GetMillis()+ms; while(!c() && ProgramUtil.GetMillis()<end){Tick();Thread.Sleep(5);} return c(); }
        Entity ToBody(Func<Entity,bool> pick) {
            Key('o'); Until(()=>GameState.zoom==100, 2000);
            System sys0 = PlayerUtil.GetCurrentSystem();
            int want=-1; for (int i=1;i<sys0.entities.Length;i++){ if (sys0.entities[i]!=null && pick(sys0.entities[i])) {want=i;break;} }
            L("want "+want); if (want<0) return null;
            while (GameState.targetEntity != want) Key('s');
            Key('g'); Until(()=>GameState.bodyAvailable, 10000); Key('i'); Until(()=>GameState.zoom==500, 2000); Tick(); S("body");
            return PlayerUtil.GetCurrentEntity();
        }
        void Place(Entity en, byte ground, byte air) { int tx=GameState.transientPlayerTileX, tz=GameState.transientPlayerTileZ; en.SetGroundRaw(tx,tz,ground); en.SetAirRaw(tx,tz,air); Tick(); }

        [Fact]
        public void Explore3()
        {
            if (Environment.GetEnvironmentVariable("SPACE_SCRATCH") == null) return;
            try {
                Setup("/tmp/space/run3/");
                string name = GameState.cosmosName;
                GameState.cosmosClock = 9; Until(()=>GameState.transmissions.Count>0, 3000); S("story0A");
                Key('o'); Until(()=>GameState.zoom==100, 2000); Key('o'); Until(()=>GameState.zoom==1, 3000); S("cosmos");
                Key('p'); L("panning="+GameState.panningView+" hover="+GameState.hoveringSystemIndex);
                Key('d'); Key('d'); L("pan="+GameState.viewPanOffsetX+","+GameState.viewPanOffsetZ+" hover="+GameState.hoveringSystemIndex);
                Key('h'); L("search typing="+ProgramState.typing+" str='"+ProgramState.typedString+"'");
                string target = GameState.systems[42].name; foreach (char c in target) input.Feed(char.ToUpper(c), c); Tick();
                L("typed '"+ProgramState.typedString+"'");
                Press((int)Game.Key.ENTER,'\r'); L("after search pan="+GameState.viewPanOffsetX+","+GameState.viewPanOffsetZ+" hover="+GameState.hoveringSystemIndex+" typing="+ProgramState.typing+" sys42=("+GameState.systems[42].x+","+GameState.systems[42].z+")");
                byte flag=GameState.systems[GameState.hoveringSystemIndex].flag; Key('f'); L("flag "+flag+"->"+GameState.systems[GameState.hoveringSystemIndex].flag);
                Key('p'); L("panning="+GameState.panningView); Run(300); L("pan after centre="+GameState.viewPanOffsetX+","+GameState.viewPanOffsetZ);
                Key('f'); L("own flag="+PlayerUtil.GetCurrentSystem().flag);
                int w=-1; for (int i=1;i<GameState.systemCount;i++) if (GameState.systems[i].type==3) {w=i;break;}
                L("wormhole sys "+w);
                GameState.inSystem=w; GameState.cosmosPosX=GameState.systems[w].x; GameState.cosmosPosZ=GameState.systems[w].z; GameState.addons[1]=146; InventoryUtil.Give(39, 2); long chits=GameState.chits; Run(200); S("at wormhole");
                Key('h'); S("wormholed"); L("nipper="+InventoryUtil.GetAmount(39)+" chits "+chits+"->"+GameState.chits+" has="+GameState.hasWormholed);
                Run(300);
                Key('i'); Until(()=>GameState.zoom==100, 3000); S("zoomed in");
                                Press((int)Game.Key.MINUS,'-'); Until(()=>GameState.zoom==1, 3000); S("minus out");
                Press((int)Game.Key.PLUS,'+'); Until(()=>GameState.zoom==100, 3000); S("plus in");
                Key('s'); Key('g'); Until(()=>GameState.bodyAvailable, 10000); Key('i'); Until(()=>GameState.zoom==500, 2000); Key('d'); Key('d'); Tick(); S("on body");
                int sy=GameState.inSystem, en=GameState.inEntity, bx=GameState.bodyPosX;
                input.Feed((int)Game.Key.F5,'☺'); Tick(); S("F5"); Until(()=>ProgramState.mode==ProgramMode.GAME, 5000); S("after save");
                L("file="+File.Exists(ProgramState.resourcePath+"sav/"+name+".cms"));
                ProgramState.lastAutosaveUpdate = ProgramUtil.GetMillis() - 700000; File.Delete(ProgramState.resourcePath+"sav/"+name+".cms"); Tick(); S("autosave"); WriteUtil.saveThread.Wait(); L("file="+File.Exists(ProgramState.resourcePath+"sav/"+name+".cms"));
                Key('q'); S("q"); Until(()=>ProgramState.mode==ProgramMode.MENU, 5000); S("menu");
                GameState.inSystem=0; GameState.inEntity=0; GameState.bodyPosX=0; GameState.zoom=1;
                Key('p'); Key('p'); Tick(); S("reloaded"); L($"expected sys={sy} ent={en} bx={bx}");
            } catch (Exception ex) { L("EXC " + ex); throw; }
        }

        string Snap() {
            var sb=new StringBuilder(); foreach (var sy in GameState.systems) sy?.CheckForEntityRemovals();
            foreach (var sy in GameState.systems) if (sy!=null) sb.Append(sy.Serialise());
            for (int i=0;i<GameState.signCount;i++) sb.AppendLine(GameState.signs[i].Serialise());
            for (int i=0;i<GameState.shipCount;i++) sb.AppendLine(GameState.ships[i].Serialise());
            foreach (var t in GameState.transmissions) sb.AppendLine(t.Serialise());
            for (int i=0;i<30;i++) sb.Append(GameState.inventory[i,0]+","+GameState.inventory[i,1]+";"); sb.AppendLine();
            for (int i=0;i<6;i++) sb.Append(GameState.crew[i,0]+","+GameState.crew[i,1]+";"); sb.AppendLine();
            sb.AppendLine(string.Join(",",GameState.addons)+"|"+string.Join(",",GameState.shipComponents)+"|"+string.Join(",",GameState.collectibles)+"|"+string.Join(",",GameState.bounties)+"|"+string.Join("/",GameState.captainsLog));
            sb.AppendLine($"{GameState.targetZoom} {GameState.perspective} {GameState.room} {GameState.flipSide} {GameState.cosmosPosX} {GameState.cosmosPosZ} {GameState.systemPosX} {GameState.systemPosZ} {GameState.bodyPosX} {GameState.bodyPosZ} {GameState.inSystem} {GameState.inEntity} {GameState.chits} {GameState.bankChits} {GameState.visitedSystems} {GameState.petroop} {GameState.maxPetroop} {GameState.cosmosClock} {GameState.headline} {GameState.storyPoint} {GameState.fine} {GameState.doggos} {GameState.player3dX} {GameState.player3dZ} {GameState.player3dDirection} {GameState.hasWormholed} {GameState.shields} {GameState.dampeners} {GameState.parkingOrbit} {GameState.convertFuelToPetroop} {GameState.fuelConversionTicks} {GameState.engineColour} {GameState.lintorSystemIndex} {GameState.beebopSystemIndex} {GameState.grogothSystemIndex} {GameState.rockBlasterHighScore} {(int)GameState.galaxyAngle}");
            return sb.ToString();
        }

        [Fact]
        public void Explore4()
        {
            if (Environment.GetEnvironmentVariable("SPACE_SCRATCH") == null) return;
            try {
                foreach (bool ob in new bool[]{false,true}) {
                L("setup "+ob); Setup("/tmp/space/run4/"); L("setup done");
                ProgramState.obfuscatePlayerData = ob;
                InventoryUtil.Give(98, 1); InventoryUtil.Give(99,1);
                CosmosUtil.AddSign("Rock and Scrap, 0,0,0,0", 0, 2, 10, 5);
                GameState.captainsLog[3] = "Dear log, Junk";
                TransmissionUtil.Send(5, "hello; test");
                GameState.bounties.Add(3);
                Run(100);
                string before = Snap();
                Task t = WriteUtil.GetNewSaveThread(); t.RunSynchronously();
                File.WriteAllText("/tmp/space/save"+ob+".cms", File.ReadAllText(ProgramState.resourcePath+"sav/"+GameState.cosmosName+".cms"));
                L("saved"); bool ok = ReadUtil.LoadCosmos(GameState.cosmosName);
                string after = Snap();
                L("ob="+ob+" load="+ok+" warn="+ProgramState.warning+" same="+(before==after));
                if (before!=after) { File.WriteAllText("/tmp/space/before"+ob+".txt", before); File.WriteAllText("/tmp/space/after"+ob+".txt", after); }
                }
            } catch (Exception ex) { L("EXC " + ex); throw; }
        }

        [Fact]
        public void Explore5()
        {
            if (Environment.GetEnvironmentVariable("SPACE_SCRATCH") == null) return;
            for (int k=0;k<6;k++) { L("gen "+k); Setup("/tmp/space/run5/"); L("ok "+k+" warn="+ProgramState.warning+" mode="+ProgramState.mode); ProgramState.warning=null; }
        }

        [Fact]
        public void Explore2()
        {
            if (Environment.GetEnvironmentVariable("SPACE_SCRATCH") == null) return;
            try {
                Setup("/tmp/space/run2/");
                Entity en = ToBody(e => e.type==3 || e.type==2);
                Place(en, TileType.ROCK, TileType.TERRAFORMER); S("terraformer tile");
                Key('i'); S("interface"); L("sub="+en.subType);
                Press((int)Game.Key.RIGHT_ARROW,'☺'); L("sub="+en.subType);
                Key('d'); L("sub="+en.subType);
                Key('a'); L("sub="+en.subType);
                Key('l'); S("left");
                Place(en, TileType.ROCK, TileType.ENERGY_FUNNEL); en.ratingScience = 255;
                Key('i'); S("funnel ui");
                Key('f'); S("charged"); L("cutscene="+GameState.cutsceneIndex+" air="+en.GetAirRaw(GameState.transientPlayerTileX,GameState.transientPlayerTileZ));
                Run(200); Key('a'); Run(100); S("after cutscene");
                Key('i'); S("aim"); L("aimSys="+GameState.energyFunnelAimSystem+" aimEnt="+GameState.energyFunnelAimEntity+" zoomedIn="+GameState.energyFunnelZoomedIn);
                Key('d'); L("aimSys="+GameState.energyFunnelAimSystem);
                Key('i'); L("zoomedIn="+GameState.energyFunnelZoomedIn);
                Key('s'); L("aimEnt="+GameState.energyFunnelAimEntity);
                int aimSys=GameState.energyFunnelAimSystem, aimEnt=GameState.energyFunnelAimEntity; Entity target=GameState.systems[aimSys].entities[aimEnt]; L("target "+target?.name+" type="+target?.type);
                Key('p'); S("fired"); L("target now "+GameState.systems[aimSys].entities[aimEnt]?.name+" fired="+GameState.energyFunnelFired);
                Place(en, TileType.ROCK, TileType.SHIP_FACTORY); en.ratingProduction = 255;
                Key('i'); S("factory"); L("menu="+(GameState.currentMenu!=null)+" choice="+GameState.menuChoice);
                Key('s'); L("choice="+GameState.menuChoice); Key('w'); L("choice="+GameState.menuChoice);
                Key('i'); L("info="+GameState.showInfoForTile);
                int ships=GameState.shipCount; long chits=GameState.chits; GameState.chits=30000;
                L("crew: "+GameState.crew[0,0]+","+GameState.crew[0,1]+" "+GameState.crew[1,0]+","+GameState.crew[1,1]+" "+GameState.crew[2,0]+","+GameState.crew[2,1]);
                Press(' ',' '); S("buy"); L("ships "+ships+"->"+GameState.shipCount+" chits="+GameState.chits);
                Key('s'); InventoryUtil.Give(145); Press(' ',' '); S("install"); L("addons="+string.Join(",",GameState.addons));
                Key('l'); S("left factory");
                Place(en, TileType.ROCK, TileType.PETROOP_PUMP); en.ratingScience=200; GameState.petroop=2;
                Key('i'); S("pump"); Press(' ',' '); S("bought"); Key('l'); S("left pump");
                Place(en, TileType.ROCK, TileType.SANCTUARY); Key('i'); S("sanctuary"); L("cutscene="+GameState.cutsceneIndex+" seed="+InventoryUtil.GetAmount(TileType.PLANET_SEED));
            } catch (Exception ex) { L("EXC " + ex); throw; }
        }

        [Fact]
        public void Explore()
        {
            if (Environment.GetEnvironmentVariable("SPACE_SCRATCH") == null) return;
            GameState.systems = null;
            string directory = "/tmp/space/run/";
            if (Directory.Exists(directory)) Directory.Delete(directory, true);
            Directory.CreateDirectory(directory + "sav/");
            ProgramState.resourcePath = directory;
            ProgramState.isUnity = false; ProgramState.isWindows = false;
            InitialisationUtil.ResetSettings();
            ReadUtil.LoadLanguages();
            if (Resource.database == null) Resource.Load();
            WriteUtil.generationThread = new Task(CosmosGenerator.Start);
            WriteUtil.saveThread = new Task(() => { });
            input = new Input();
            processor = new Processor(input, new Beeper());
            ProgramState.mode = ProgramMode.MENU; ProgramState.menuMode = 0;
            try {
                Key('g'); string name = GameState.desiredCosmosName; L("name " + name);
                Task gen = WriteUtil.generationThread; Key('g'); gen.Wait(); WriteUtil.saveThread.Wait();
                Key('p'); Key('p');
                S("loaded");
                System sys0 = GameState.systems[0];
                L($"systems={GameState.systemCount} sys0 type={sys0.type} n={sys0.n} e={sys0.e} s={sys0.s} w={sys0.w} x={sys0.x} z={sys0.z}");
                for (int i = 0; i < sys0.entities.Length; i++) { var en0 = sys0.entities[i]; L($"  ent {i}: {en0?.name} type={en0?.type} sub={en0?.subType} w={en0?.GetWidth()} ew={en0?.GetEditableWidth()} d={en0?.GetEditableDepth()}"); }
                Key('o'); Run(800); S("sys view");
                int want=-1; for (int i=1;i<sys0.entities.Length;i++){ var t=sys0.entities[i].type; if (t==2||t==3||t==1) {want=i;break;} }
                L("want "+want);
                while (GameState.targetEntity != want) Key('s');
                Key('g'); long end2=ProgramUtil.GetMillis()+8000; while(!GameState.bodyAvailable && ProgramUtil.GetMillis()<end2){Tick();Thread.Sleep(5);} S("arrived");
                Key('i'); Run(800); S("body");
                Entity en = PlayerUtil.GetCurrentEntity();
                Press((int)Game.Key.RIGHT_ARROW,'☺'); Tick(); S("right");
                int tx=GameState.transientPlayerTileX, tz=GameState.transientPlayerTileZ;
                en.SetGroundRaw(tx,tz,TileType.ROCK); en.SetAirRaw(tx,tz,en.GetClearTile()); Tick(); S("rock");
                InventoryUtil.Give(132, 3);
                Key('u'); L("buildMenu="+GameState.buildMenuOpen+" choice="+GameState.buildChoice);
                input.ctrl=true; Press((int)Game.Key.DOWN_ARROW,'☺'); L("choice="+GameState.buildChoice);
                input.ctrl=true; Press((int)Game.Key.UP_ARROW,'☺'); L("choice="+GameState.buildChoice);
                Key('k'); L("track="+GameState.trackBuildTemplate);
                Press(' ',' '); S("built"); L("air="+en.GetAirRaw(tx,tz)+" ground="+en.GetGroundRaw(tx,tz)+" support="+InventoryUtil.GetAmount(132));
                Key('t'); S("deconstructed"); L("air="+en.GetAirRaw(tx,tz)+" ground="+en.GetGroundRaw(tx,tz)+" support="+InventoryUtil.GetAmount(132));
                Key('u'); L("menu="+GameState.buildMenuOpen); Key('p'); S("plan"); L("air="+en.GetAirRaw(tx,tz));
                Key('p'); S("unplan"); L("air="+en.GetAirRaw(tx,tz));
                Key('i'); S("info"); L("info="+GameState.showInfoForTile);
                Key('f'); S("flip"); L("flip="+GameState.flipSide);
                Key('f');
                Key('n'); L("typing="+ProgramState.typing+" placing="+GameState.placingSign);
                foreach (char c in "Hi there") Press(char.ToUpper(c), c);
                Press((int)Game.Key.ENTER,'\r'); L("signs="+GameState.signCount+" "+GameState.signs[0]?.text+" typing="+ProgramState.typing);
                en.SetGroundRaw(tx,tz,TileType.GRASS); Tick(); Press(' ',' '); S("beam up grass"); L("organics="+InventoryUtil.GetAmount(TileType.ORGANICS)+" ground="+en.GetGroundRaw(tx,tz));
                GameState.trackCargo = TileType.ORGANICS; Tick(); Key('v'); S("beam down"); L("organics="+InventoryUtil.GetAmount(TileType.ORGANICS)+" air="+en.GetAirRaw(tx,tz));
                en.SetGroundRaw(tx,tz,TileType.RANIUM_ORE); en.SetAirRaw(tx,tz,en.GetClearTile()); Tick(); Key('m'); L("mineTick="+GameState.mineTick); Run(2500); S("mined"); L("ore="+InventoryUtil.GetAmount(TileType.RANIUM_ORE));
                en.SetGroundRaw(tx,tz,TileType.YARD); en.SetAirRaw(tx,tz,TileType.IRD_BAR); en.SetGroundRaw(tx+1,tz,TileType.YARD); en.SetAirRaw(tx+1,tz,TileType.IRD_BAR); Tick(); Key('l'); S("collect"); L("ird="+InventoryUtil.GetAmount(TileType.IRD_BAR));
                en.SetGroundRaw(tx,tz,TileType.ROCK); en.SetAirRaw(tx,tz,TileType.MINE); Tick(); Key('g'); L("toggled air="+en.GetAirRaw(tx,tz));
            } catch (Exception ex) { L("EXC " + ex); throw; }
        }
    }
}
