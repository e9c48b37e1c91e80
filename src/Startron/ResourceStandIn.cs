namespace Startron;

/// <summary>
/// Temporary: stands in for Resource.cs, which is not in the build yet, with the two dust colours
/// SystemProcessing reads. Delete this file when Resource.cs joins the build.
/// </summary>
class Resource {
  public static short greyPlanetside1=7, greyPlanetside2=8;
}
