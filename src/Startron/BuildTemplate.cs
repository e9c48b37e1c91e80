namespace Startron;

/// <summary>
/// A tile with its cost: resources holds rows of [resource id, amount].
/// </summary>
class BuildTemplate {
  public byte tile;
  public byte[,] resources;

  public BuildTemplate(byte tile,byte[,] resources) {
    this.tile=tile;
    this.resources=resources;
  }
}
