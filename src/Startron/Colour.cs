namespace Startron;

/// <summary>
/// The arcade games' names for the same palette as ConsoleColors.
/// </summary>
enum Colour : short {
  BLACK=0,
  RED=4,
  GREY=8,
  YELLOW=14,
  WHITE=15
}
