namespace Startron;

/// <summary>
/// Drawing of images, scenes and portraits. Everything else comes from GeneralDrawUtil.
/// </summary>
class ImageDrawUtil : GeneralDrawUtil {
}
