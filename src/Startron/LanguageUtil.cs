using System;

namespace Startron {
  /// <summary>
  /// Made-up names for bodies that appear during play. They are the same in every language.
  /// </summary>
  class LanguageUtil {
    static readonly Random random=new Random();
    static readonly string[] syllables={ "ka","lo","mi","ra","zu","te","vo","ne","sha","qui","dor","bex","ul","tra","ym","gor" };

    /// <summary>
    /// Two syllables and a hull number, such as "Kalo 12".
    /// </summary>
    public static string GenerateVesselName() {
      return GenerateWord(2) + " " + (1 + random.Next(99));
    }

    /// <summary>
    /// Three syllables behind a question mark, such as "?Zutevo".
    /// </summary>
    public static string GenerateUnknownName() {
      return "?" + GenerateWord(3);
    }

    static string GenerateWord(int length) {
      string word="";
      for (int i=0; i < length; i++) {
        word+=syllables[random.Next(syllables.Length)];
      }
      return char.ToUpper(word[0]) + word.Substring(1);
    }
  }
}
