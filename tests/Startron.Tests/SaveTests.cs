/*
 * Checks resource loading, the cosmos save round trip in both stored forms, refusal of missing or
 * broken saves, and config settings with their defaults. Each save test points WriteUtil.folder at
 * a new empty temporary folder first, so files from other tests are never read. Saving runs on
 * WriteUtil.saveThread, which tests await before they read the file. The file is read back with
 * ReadUtil, and loading must restore every field that was cleared in between.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using Xunit;

namespace Startron.Tests {
  public class SaveTests {
    /// <summary>
    /// Each call makes a new, uniquely named folder that this class never deletes.
    /// </summary>
    static void UseEmptyFolder() {
      WriteUtil.folder=Path.Combine(Path.GetTempPath(),"startron-tests-" + Guid.NewGuid());
      Directory.CreateDirectory(WriteUtil.folder);
    }

    [Fact]
    public void ResourcesLoadFromTheShippedFilesAtTheirSizes() {
      Constant.BUILDING_IMAGES.Clear();
      Resource.Load();

      // Every public short[,] field on Resource must be filled by Load.
      foreach (FieldInfo field in typeof(Resource).GetFields()) {
        if (field.FieldType==typeof(short[,])) {
          Assert.True(field.GetValue(null)!=null,field.Name);
        }
      }
      Assert.Equal(16,Resource.items[47].GetLength(0));
      Assert.Equal(12,Resource.items[47].GetLength(1));
      for (int i=0; i < 23; i++) {
        // Every texture is 32 wide and 32 high, but the display (8) and the maze's goal (16) are 48.
        Assert.Equal(32,Resource.textures[i].bitmap.GetLength(0));
        Assert.Equal(i==8 || i==16 ? 48 : 32,Resource.textures[i].bitmap.GetLength(1));
      }
      // The building image list holds exactly 26 entries after one load from empty.
      Assert.Equal(26,Constant.BUILDING_IMAGES.Count);
      Text text=new Text("english");
      foreach (string[,] pages in new[] { text.database,text.pirateDatabase }) {
        Assert.True(pages.GetLength(0) > 1);
        foreach (string line in pages) {
          // No database line may be longer than 58 characters.
          Assert.True(line.Length <= 58,line);
        }
      }
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public async Task ASavedCosmosLoadsBackInEitherForm(bool obfuscate) {
      UseEmptyFolder();
      Entity planet=new Entity("Rocky",2,0,10,90);
      // The far-corner map cell and the null second entity check that the whole map and null
      // entries survive the round trip.
      planet.map[127,63]=105;
      planet.lastPlayerX=12;
      System home=new System("Homeworld",1,0,3,4) { n=1, visited=true, entities=new Entity[] { planet,null } };
      GameState.systems=new System[] { home };
      GameState.systemCount=1;
      GameState.cosmosName=null;
      GameState.chits=1234;
      GameState.inventory[2,1]=7;
      GameState.crew[11,1]=3;
      GameState.location=Core.locationBody;
      GameState.flipSide=true;
      GameState.captainsLog=new string[16];
      GameState.captainsLog[0]="Day one";
      GameState.transmissions=new List<Transmission> { new Transmission(Transmission.colourRed,0,0,"Hello<br/>there") };
      GameState.obfuscatePlayerData=obfuscate;
      WriteUtil.saveThread=null;

      ProgramUtil.Save();
      await WriteUtil.saveThread;

      string file=File.ReadAllText(Path.Combine(WriteUtil.folder,"cosmos.sav"));
      // The system name appears in the file only in the plain form.
      Assert.Equal(!obfuscate,file.Contains("Homeworld"));
      // tempMap is not written to the file; loading rebuilds it, 128 wide.
      Assert.DoesNotContain("tempMap",file);
      GameState.systems=null;
      GameState.chits=0;
      GameState.inventory=new short[30,4];
      GameState.crew=new byte[12,2];
      GameState.location=0;
      GameState.flipSide=false;
      GameState.transmissions=null;
      // Both flags are set opposite to the saved form, so the load must take the form from the
      // file itself.
      GameState.playerDataObfuscated=!obfuscate;
      GameState.obfuscatePlayerData=!obfuscate;

      Assert.True(ReadUtil.LoadCosmos(null));

      Assert.Equal(obfuscate,GameState.playerDataObfuscated);
      Entity loaded=GameState.systems[0].entities[0];
      Assert.Equal("Homeworld",GameState.systems[0].name);
      Assert.Equal(1,GameState.systems[0].n);
      Assert.True(GameState.systems[0].visited);
      Assert.Null(GameState.systems[0].entities[1]);
      Assert.Equal(planet.map,loaded.map);
      Assert.Equal(12,loaded.lastPlayerX);
      Assert.Equal(128,loaded.tempMap.GetLength(0));
      Assert.Equal(1234,GameState.chits);
      Assert.Equal(7,GameState.inventory[2,1]);
      Assert.Equal(3,GameState.crew[11,1]);
      Assert.Equal(Core.locationBody,GameState.location);
      Assert.True(GameState.flipSide);
      Assert.Equal("Hello<br/>there",GameState.transmissions[0].text);
      // lineCount is rebuilt on load, giving 1 for a text with one <br/>.
      Assert.Equal(1,GameState.transmissions[0].lineCount);
      Assert.Equal("Day one",GameState.captainsLog[0]);
      // The log is padded to 16 entries, with unused ones as empty strings.
      Assert.Equal("",GameState.captainsLog[15]);
    }

    [Fact]
    public void AMissingOrBrokenSaveIsNoGameAndChangesNothing() {
      UseEmptyFolder();
      GameState.cosmosExists=true;
      GameState.chits=55;

      // With no save file, the check clears cosmosExists and loading reports false.
      ReadUtil.CheckForCosmos(null);
      Assert.False(GameState.cosmosExists);
      Assert.False(ReadUtil.LoadCosmos(null));

      // A file cut off after its header must fail to load and leave chits at 55, so a failed load
      // changes no state.
      File.WriteAllText(Path.Combine(WriteUtil.folder,"cosmos.sav"),"obfuscated=0\n{\"chits\":1,");
      Assert.False(ReadUtil.LoadCosmos(null));
      Assert.Equal(55,GameState.chits);
    }

    [Fact]
    public void SettingsReadBackAsSavedAndDefaultToVisibleColours() {
      UseEmptyFolder();
      GameState.neutralInterfaceColour=0;
      GameState.actionInterfaceColour=0;
      GameState.language=null;
      // With no config file, the colours default to 11 and 13 and the language defaults to
      // english.
      ReadUtil.LoadConfig();
      Assert.Equal(11,GameState.neutralInterfaceColour);
      Assert.Equal(13,GameState.actionInterfaceColour);
      Assert.Equal("english",GameState.language);

      GameState.autosaveInterval=600000;
      GameState.obfuscatePlayerData=true;
      GameState.beeperOn=true;
      GameState.actionInterfaceColour=2;
      WriteUtil.SaveConfig();
      // Every saved value is overwritten before reloading, so the assertions can only pass on
      // values read back from the file.
      GameState.autosaveInterval=0;
      GameState.obfuscatePlayerData=false;
      GameState.beeperOn=false;
      GameState.actionInterfaceColour=0;
      ReadUtil.LoadConfig();

      Assert.Equal(600000,GameState.autosaveInterval);
      Assert.True(GameState.obfuscatePlayerData);
      Assert.True(GameState.beeperOn);
      Assert.Equal(2,GameState.actionInterfaceColour);
    }
  }
}
