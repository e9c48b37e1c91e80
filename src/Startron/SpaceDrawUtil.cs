namespace Startron;

/// <summary>
/// Drawing for space: the backdrop, stars and atmospheres. Everything else comes from
/// GeneralDrawUtil.
/// </summary>
class SpaceDrawUtil : GeneralDrawUtil {
}
