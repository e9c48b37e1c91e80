using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Startron {
  /// <summary>
  /// Reads the art under res/ and the save and settings that WriteUtil writes.
  /// </summary>
  static class ReadUtil {
    static string GetResourcePath(string path) {
      return Path.Combine(AppContext.BaseDirectory,"res",path + ".txt");
    }

    /// <summary>
    /// An image is one line per pixel row of comma-separated palette indexes, read into [x,y].
    /// Returns null when the file is missing.
    /// </summary>
    public static short[,] LoadImage(string path) {
      if (!File.Exists(GetResourcePath(path))) {
        return null;
      }
      string[] lines=File.ReadAllLines(GetResourcePath(path));
      short[,] image=null;
      for (int y=0; y < lines.Length; y++) {
        string[] values=lines[y].Split(',',StringSplitOptions.RemoveEmptyEntries);
        image??=new short[values.Length,lines.Length];
        for (int x=0; x < values.Length; x++) {
          image[x,y]=short.Parse(values[x]);
        }
      }
      return image;
    }

    /// <summary>
    /// A scene is its lines of text; a missing one is empty.
    /// </summary>
    public static string[] LoadScene(string path) {
      return File.Exists(GetResourcePath(path)) ? File.ReadAllLines(GetResourcePath(path)) : new string[0];
    }

    public static void CheckForCosmos(string name) {
      GameState.cosmosExists=File.Exists(WriteUtil.GetSavePath(name));
    }

    /// <summary>
    /// Puts a saved cosmos back into GameState. A missing or unreadable save returns false and
    /// changes nothing.
    /// </summary>
    public static bool LoadCosmos(string name) {
      bool obfuscated;
      object[] values=new object[WriteUtil.SAVED_FIELDS.Length];
      try {
        string[] parts=File.ReadAllText(WriteUtil.GetSavePath(name)).Split('\n',2);
        obfuscated=parts[0]=="obfuscated=1";
        JObject save=JObject.Parse(obfuscated ? Encoding.UTF8.GetString(Convert.FromBase64String(parts[1])) : parts[1]);
        JsonSerializer serializer=JsonSerializer.Create(WriteUtil.SETTINGS);
        for (int i=0; i < values.Length; i++) {
          values[i]=save[WriteUtil.SAVED_FIELDS[i]].ToObject(typeof(GameState).GetField(WriteUtil.SAVED_FIELDS[i]).FieldType,serializer);
        }
      }
      catch (Exception) {
        return false;
      }
      for (int i=0; i < values.Length; i++) {
        typeof(GameState).GetField(WriteUtil.SAVED_FIELDS[i]).SetValue(null,values[i]);
      }
      GameState.playerDataObfuscated=obfuscated;
      GameState.transmissions??=new List<Transmission>();
      for (int i=0; i < GameState.captainsLog.Length; i++) {
        GameState.captainsLog[i]??="";
      }
      foreach (System system in GameState.systems) {
        foreach (Entity entity in system.entities) {
          if (entity != null) {
            entity.tempMap=new byte[entity.map.GetLength(0),entity.map.GetLength(1)];
          }
        }
      }
      return true;
    }

    /// <summary>
    /// Reads the settings file's name=value lines into GameState, then switches to the chosen
    /// language. Without a file, the language is english and the interface colours are visible.
    /// </summary>
    public static void LoadConfig() {
      Dictionary<string,string> config=new Dictionary<string,string> {
        { "language","english" }, { "neutralInterfaceColour","11" }, { "actionInterfaceColour","13" }
      };
      if (File.Exists(WriteUtil.GetConfigPath())) {
        foreach (string line in File.ReadAllLines(WriteUtil.GetConfigPath())) {
          int split=line.IndexOf('=');
          if (split > 0) {
            config[line.Substring(0,split)]=line.Substring(split + 1);
          }
        }
      }
      foreach (string name in WriteUtil.CONFIG_FIELDS) {
        if (config.TryGetValue(name,out string value)) {
          FieldInfo field=typeof(GameState).GetField(name);
          field.SetValue(null,Convert.ChangeType(value,field.FieldType));
        }
      }
      InitialisationUtil.SwitchLanguage(GameState.language);
    }
  }
}
