/*
 * An immutable pair of a system index and an entity index, with a readable text form for printing.
 */
namespace Game
{
    public readonly struct SystemEntityPair
    {
        public SystemEntityPair (int systemIndex, int entityIndex)
        {
            SystemIndex = systemIndex;
            EntityIndex = entityIndex;
        }

        public int SystemIndex { get; }
        public int EntityIndex { get; }

        public override string ToString()
        {
            return "SystemEntityPair(" + SystemIndex + "," + EntityIndex + ")";
        }
    }
}
