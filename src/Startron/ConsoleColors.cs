namespace Startron;

/// <summary>
/// The 16 palette indexes, in the order of the Windows console (and System.ConsoleColor). The
/// names follow the in-game colour test where they differ: 6 is gold and 12 pink.
/// </summary>
enum ConsoleColors : short {
  Black=0,
  Blue=1,
  Green=2,
  Cyan=3,
  Red=4,
  Magenta=5,
  Yellow=6,
  LightGrey=7,
  DarkGrey=8,
  LightBlue=9,
  MintGreen=10,
  DarkBlue=11,
  DarkRed=12,
  DarkMagenta=13,
  DarkYellow=14,
  White=15
}
