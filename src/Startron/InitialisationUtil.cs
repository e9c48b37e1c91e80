using System;

namespace Startron {
  class InitialisationUtil {
    static readonly Random random=new Random();

    /// <summary>
    /// Loads the texts of a language from Constant.LANGUAGES and points the options selector at it.
    /// </summary>
    public static void SwitchLanguage(string language) {
      GameState.language=language;
      GameState.text=new Text(language);
      GameState.languageSelector=(byte)Math.Max(0,Array.IndexOf(Constant.LANGUAGES,language));
    }

    /// <summary>
    /// Scatters clouds over a planet face of 128 by 64 cells, about one slot in four, one cloud in
    /// four big. Row 0 is left clear because clouds there are dropped.
    /// </summary>
    public static void GenerateClouds(short screenWidth,short screenHeight) {
      for (int i=0; i < GameState.clouds.Length; i++) {
        GameState.clouds[i]=random.Next(4)==0 ? new Cloud(random.Next(128),1 + random.Next(63),random.Next(4)==0) : null;
      }
    }

    /// <summary>
    /// One entry per face row: the half-width of the planet disc on that row around column 64. The
    /// disc is twice as wide as it is high, 128 by 64 cells on a type 3 planet.
    /// </summary>
    public static void CalculateCloudLimits(Entity entity) {
      int rows=entity.height / 2;
      GameState.cloudLimits=new int[rows];
      for (int y=0; y < rows; y++) {
        double dy=(y - rows / 2D) / (rows / 2D);
        GameState.cloudLimits[y]=(int)(rows * Math.Sqrt(1 - dy * dy));
      }
    }
  }
}
