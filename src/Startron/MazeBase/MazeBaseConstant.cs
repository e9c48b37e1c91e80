namespace Startron.MazeBase;

class MazeBaseConstant {
  /// <summary>
  /// Aliens placed on each of the five levels; saving them all shows the cookie lines.
  /// </summary>
  public static readonly int[] POINTS_PER_LEVEL={ 1,2,3,4,5 };
  /// <summary>
  /// Doors on the way to the exit, each with its key before it, and baddies, per level.
  /// </summary>
  public static readonly int[] DOORS_PER_LEVEL={ 1,1,2,2,3 };
  public static readonly int[] BADDIES_PER_LEVEL={ 1,2,3,4,5 };
}
