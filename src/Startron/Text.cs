using System;
using System.Collections.Generic;
using System.IO;

namespace Startron {
  /// <summary>
  /// The texts of one language, read from res/lang/&lt;language&gt;.txt as key=value lines. Values
  /// are kept exactly as written, spaces included, because callers join them to names and
  /// numbers.
  /// </summary>
  class Text {
    /// <summary>
    /// The station database pages, [page, line]. Pages hold up to 15 lines; shorter pages are
    /// padded with empty lines, so every cell can be drawn.
    /// </summary>
    public string[,] database;
    public string[,] pirateDatabase;

    readonly Dictionary<string,string> texts=new Dictionary<string,string>();

    public Text(string language) {
      string folder=Path.Combine(AppContext.BaseDirectory,"res","lang");
      foreach (string line in ReadLines(Path.Combine(folder,language + ".txt"))) {
        int split=line.IndexOf('=');
        if (split > 0 && !line.StartsWith("#")) {
          texts[line.Substring(0,split)]=line.Substring(split + 1);
        }
      }
      database=LoadPages(Path.Combine(folder,language + ".database.txt"));
      pirateDatabase=LoadPages(Path.Combine(folder,language + ".pirateDatabase.txt"));
    }

    /// <summary>
    /// A missing key returns the key itself, so a gap shows on screen instead of failing.
    /// </summary>
    public string GetText(string key) {
      return texts.TryGetValue(key,out string value) ? value : key;
    }

    public string GetResourceName(int id) {
      return GetText("resource" + id);
    }

    public string GetTileName(int id) {
      return GetText("tile" + id);
    }

    public string GetColourName(int colour) {
      return GetText("colour" + colour);
    }

    static string[] ReadLines(string path) {
      return File.Exists(path) ? File.ReadAllLines(path) : new string[0];
    }

    /// <summary>
    /// Pages are separated by lines of "---".
    /// </summary>
    static string[,] LoadPages(string path) {
      List<List<string>> pages=new List<List<string>> { new List<string>() };
      foreach (string line in ReadLines(path)) {
        if (line=="---") {
          pages.Add(new List<string>());
        }
        else if (pages[pages.Count - 1].Count < 15) {
          pages[pages.Count - 1].Add(line);
        }
      }
      string[,] result=new string[pages.Count,15];
      for (int page=0; page < pages.Count; page++) {
        for (int line=0; line < 15; line++) {
          result[page,line]=line < pages[page].Count ? pages[page][line] : "";
        }
      }
      return result;
    }
  }
}
