/*
 * Records and looks up collectible ids in sixteen GameState.collectibles slots, zero meaning
 * empty.
 */
namespace Startron
{
	internal class CollectibleUtil
	{
		public static void Give(byte collectibleId)
		{
			for(int a=0;a<16;a++)
			{
				if(GameState.collectibles[a]==0)
				{
					GameState.collectibles[a] = collectibleId;
					// Duplicates take another slot.
					return;
				}
			}
		}
		
		public static bool Contains(byte collectibleId)
		{
			for(int a=0;a<16;a++)
			{
				if(GameState.collectibles[a]==collectibleId)
				{
					return true;
				}
			}
			return false;
		}
	}
}
