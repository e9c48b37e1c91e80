namespace Startron;

/// <summary>
/// Drawing of images, scenes and portraits. Everything else comes from GeneralDrawUtil.
/// </summary>
class ImageDrawUtil : GeneralDrawUtil {
  /// <summary>
  /// The flag is not read; its one caller passes false, and the scene is drawn as usual.
  /// </summary>
  public static void DrawScene(string[] scene,bool flag) {
    DrawScene(scene);
  }
}
