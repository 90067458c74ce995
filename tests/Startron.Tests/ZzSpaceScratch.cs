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

        [Fact]
        public void Explore()
        {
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
                for (int i = 0; i < sys0.entities.Length; i++) { var en = sys0.entities[i]; L($"  ent {i}: {en?.name} type={en?.type} sub={en?.subType} w={en?.GetWidth()} ew={en?.GetEditableWidth()} d={en?.GetEditableDepth()} x={en?.x} z={en?.z}"); }
                Key('o'); Run(800); S("sys view");
                int want=-1; for (int i=1;i<sys0.entities.Length;i++){ var t=sys0.entities[i].type; if (t==2||t==3||t==1) {want=i;break;} }
                L("want "+want);
                while (GameState.targetEntity != want) Key('s');
                Key('g'); long end2=ProgramUtil.GetMillis()+8000; while(!GameState.bodyAvailable && ProgramUtil.GetMillis()<end2){Tick();Thread.Sleep(5);} S("arrived");
                Key('i'); Run(800); S("body");
                Entity en = PlayerUtil.GetCurrentEntity();
                Press((int)Game.Key.RIGHT_ARROW,'☺'); S("right");
                int tx=GameState.transientPlayerTileX, tz=GameState.transientPlayerTileZ;
                en.SetGroundRaw(tx,tz,TileType.ROCK); en.SetAirRaw(tx,tz,en.GetClearTile()); Tick(); S("rock");
                InventoryUtil.Give(132, 3);
                Key('u'); L("buildMenu="+GameState.buildMenuOpen+" choice="+GameState.buildChoice);
                input.ctrl=true; Press((int)Game.Key.DOWN_ARROW,'☺'); L("choice="+GameState.buildChoice);
                input.ctrl=true; Press((int)Game.Key.UP_ARROW,'☺'); L("choice="+GameState.buildChoice);
                Key('k'); L("track="+GameState.trackBuildTemplate);
                Press(' ',' '); S("built"); L("air="+en.GetAirRaw(tx,tz)+" support="+InventoryUtil.GetAmount(132));
                Key('t'); S("deconstructed"); L("air="+en.GetAirRaw(tx,tz)+" support="+InventoryUtil.GetAmount(132));
                Key('u'); Key('p'); S("plan"); L("air="+en.GetAirRaw(tx,tz));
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
