/*
 * Tracks up to four damage ids in GameState.damages; Apply fills a zero slot, Applicable tests,
 * Repair zeroes.
 */
namespace Startron
{
	internal class DamageUtil
	{
		public static void Apply(byte damageId)
		{
			for(int a=0;a<4;a++)
			{
				if(GameState.damages[a]==0)
				{
					GameState.damages[a] = damageId;
					return;
				}
			}
		}

		public static bool Applicable(byte damageId)
		{
			for(int a=0;a<4;a++)
			{
				if(GameState.damages[a]==damageId)
				{
					return true;
				}
			}
			return false;
		}

		public static void Repair(byte damageId)
		{
			for(int a=0;a<4;a++)
			{
				if(GameState.damages[a]==damageId)
				{
					// The loop continues, so every matching slot is cleared.
					GameState.damages[a] = 0;
				}
			}
		}
	}
}
