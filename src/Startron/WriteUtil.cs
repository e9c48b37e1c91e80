using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Startron {
  /// <summary>
  /// Writes the cosmos save and the settings file into the user's config folder.
  /// </summary>
  static class WriteUtil {
    /// <summary>
    /// Where the save and the settings go; only tests point it elsewhere.
    /// </summary>
    public static string folder=Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData,Environment.SpecialFolderOption.DoNotVerify),"Startron");

    /// <summary>
    /// The GameState fields a save holds, by name; everything else is rebuilt while playing.
    /// </summary>
    public static readonly string[] SAVED_FIELDS={
      "systems","systemCount","lintorianSystem","beeboopSystem","grogSystem","visitedSystems","cosmosClock","storyPoint",
      "headline","transmissions","captainsLog",
      "location","perspective","inSystem","inEntity","lastSystem","lastEntity","targetEntity","cosmosPosX","cosmosPosY",
      "systemPosX","systemPosY","bodyPosX","bodyPosY","shipDirection","chits","bankChits","fine","petroop","maxPetroop",
      "flipSide","engineColour","addons","damages","collectibles","crew","inventory","rockBlasterHighScore","destructionSystemOn",
      "destructionCode","destructionCountdown","poweredMineFlag","poweredRefineryFlag","poweredYardFlag",
      "wormHoleTargetSystem","jobIndex","encounterCountdown"
    };

    /// <summary>
    /// The GameState fields the options menu sets, saved as name=value lines.
    /// </summary>
    public static readonly string[] CONFIG_FIELDS={
      "language","autosaveInterval","obfuscatePlayerData","transitionCinematics","beeperOn","refreshLinuxTerminalOnDraw",
      "neutralInterfaceColour","actionInterfaceColour","playMusic"
    };

    public static readonly JsonSerializerSettings SETTINGS=new JsonSerializerSettings {
      ConstructorHandling=ConstructorHandling.AllowNonPublicDefaultConstructor,
      Converters={ new MapConverter() }
    };

    /// <summary>
    /// Never null: the menu reads its Status unchecked.
    /// </summary>
    public static Task saveThread=GetNewSaveThread();
    public static Task generationThread=new Task(() => CosmosGenerator.Generate());

    /// <summary>
    /// A null name is the default save.
    /// </summary>
    public static string GetSavePath(string name) {
      return Path.Combine(folder,(name ?? "cosmos") + ".sav");
    }

    public static string GetConfigPath() {
      return Path.Combine(folder,"config.txt");
    }

    /// <summary>
    /// An unstarted task that writes GameState's saved fields. The first line tells whether the
    /// rest is plain JSON or Base64 of it.
    /// </summary>
    public static Task GetNewSaveThread() {
      return new Task(() => {
        Dictionary<string,object> save=new Dictionary<string,object>();
        foreach (string name in SAVED_FIELDS) {
          save[name]=typeof(GameState).GetField(name).GetValue(null);
        }
        string json=JsonConvert.SerializeObject(save,SETTINGS);
        bool obfuscate=GameState.obfuscatePlayerData;
        Directory.CreateDirectory(folder);
        File.WriteAllText(GetSavePath(GameState.cosmosName),"obfuscated=" + (obfuscate ? 1 : 0) + "\n" + (obfuscate ? Convert.ToBase64String(Encoding.UTF8.GetBytes(json)) : json));
        GameState.playerDataObfuscated=obfuscate;
      });
    }

    public static void SaveConfig() {
      StringBuilder config=new StringBuilder();
      foreach (string name in CONFIG_FIELDS) {
        config.Append(name + "=" + typeof(GameState).GetField(name).GetValue(null) + "\n");
      }
      Directory.CreateDirectory(folder);
      File.WriteAllText(GetConfigPath(),config.ToString());
    }

    /// <summary>
    /// Writes a byte map as "width,height,Base64" instead of nested arrays.
    /// </summary>
    class MapConverter : JsonConverter<byte[,]> {
      public override void WriteJson(JsonWriter writer,byte[,] map,JsonSerializer serializer) {
        byte[] bytes=new byte[map.Length];
        Buffer.BlockCopy(map,0,bytes,0,bytes.Length);
        writer.WriteValue(map.GetLength(0) + "," + map.GetLength(1) + "," + Convert.ToBase64String(bytes));
      }

      public override byte[,] ReadJson(JsonReader reader,Type type,byte[,] existing,bool hasExisting,JsonSerializer serializer) {
        if (reader.TokenType==JsonToken.Null) {
          return null;
        }
        string[] parts=((string)reader.Value).Split(',');
        byte[,] map=new byte[int.Parse(parts[0]),int.Parse(parts[1])];
        Buffer.BlockCopy(Convert.FromBase64String(parts[2]),0,map,0,map.Length);
        return map;
      }
    }
  }
}
