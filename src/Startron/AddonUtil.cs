/*
 * Fills and searches the four GameState.addons slots; zero marks a free slot.
 */
namespace Startron
{
	internal class AddonUtil
	{
		public static void Give(byte addonId)
		{
			for(int a=0;a<4;a++)
			{
				if(GameState.addons[a]==0)
				{
					GameState.addons[a] = addonId;
					// With all four slots full, nothing is stored.
					return;
				}
			}
		}

		public static bool Contains(byte addonId)
		{
			for(int a=0;a<4;a++)
			{
				if(GameState.addons[a]==addonId)
				{
					return true;
				}
			}
			return false;
		}
	}
}
