/*
 * Maps a species byte to portrait indices, creature textures and name strings through fixed switch
 * tables, with one shared Random for the random picks. In the portrait tables each of the nine
 * main species owns a block whose start steps by 13 (1, 14, 27 up to 105). The transmission
 * portrait is the block start and the standard portrait is start + 1. Random portraits are start +
 * 0 to 3, and the dead, ill, addicted and angry portraits are start + 9 to start + 12. Unknown
 * species fall back to fixed defaults, mostly 118 or the catto values.
 */
namespace Game
{
	internal class SpeciesUtil
	{
		/// <summary>
		/// A single generator, created once in the static constructor and shared by every random
		/// pick in the class.
		/// </summary>
		private static readonly System.Random random;

		static SpeciesUtil()
		{
			random = new System.Random();
		}

		public static byte GetRandomPilotPortrait()
		{
			// Next(Length) yields 0 to Length - 1, so every element can be chosen; the array must
			// not be empty.
			return Constant.RANDOM_PILOT_PORTRAITS[random.Next(Constant.RANDOM_PILOT_PORTRAITS.Length)];
		}

		public static byte GetRandomBarPortrait()
		{
			return Constant.RANDOM_BAR_PORTRAITS[random.Next(Constant.RANDOM_BAR_PORTRAITS.Length)];
		}

		public static byte GetRandomPortrait(byte species)
		{
			switch (species)
			{
				case GameState.CATTO_SETTLER:
					// Next(4) yields 0 to 3, so catto returns 1 to 4, a range that includes the
					// species' transmission and standard portraits.
					return (byte)(1 + random.Next(4));
				case GameState.DOGGO_SETTLER:
					return (byte)(14 + random.Next(4));
				case GameState.MONKE_SETTLER:
					return (byte)(27 + random.Next(4));
				case GameState.RATTO_SETTLER:
					return (byte)(40 + random.Next(4));
				case GameState.BEEBOOP_SETTLER:
					return (byte)(53 + random.Next(4));
				case GameState.VECTRON_SETTLER:
					return (byte)(66 + random.Next(4));
				case GameState.LINTORIAN_SETTLER:
					return (byte)(79 + random.Next(4));
				case GameState.GROG_A_SETTLER:
					return (byte)(92 + random.Next(4));
				case GameState.GROG_B_SETTLER:
					return (byte)(105 + random.Next(4));
				// RG_SETTLER has a single fixed portrait here. It has no case in the other
				// portrait tables, so those return their defaults for it.
				case GameState.RG_SETTLER:
					return 120;
				default:
					return 118;
			}
		}

		public static byte GetDeadPortrait(byte species)
		{
			// Example: doggo's block starts at 14, so its dead portrait is 14 + 9 = 23.
			switch (species)
			{
				case GameState.CATTO_SETTLER:
					return 10;
				case GameState.DOGGO_SETTLER:
					return 23;
				case GameState.MONKE_SETTLER:
					return 36;
				case GameState.RATTO_SETTLER:
					return 49;
				case GameState.BEEBOOP_SETTLER:
					return 62;
				case GameState.VECTRON_SETTLER:
					return 75;
				case GameState.LINTORIAN_SETTLER:
					return 88;
				case GameState.GROG_A_SETTLER:
					return 101;
				case GameState.GROG_B_SETTLER:
					return 114;
				default:
					return 118;
			}
		}

		public static byte GetIllPortrait(byte species)
		{
			switch (species)
			{
				case GameState.CATTO_SETTLER:
					return 11;
				case GameState.DOGGO_SETTLER:
					return 24;
				case GameState.MONKE_SETTLER:
					return 37;
				case GameState.RATTO_SETTLER:
					return 50;
				case GameState.BEEBOOP_SETTLER:
					return 63;
				case GameState.VECTRON_SETTLER:
					return 76;
				case GameState.LINTORIAN_SETTLER:
					return 89;
				case GameState.GROG_A_SETTLER:
					return 102;
				case GameState.GROG_B_SETTLER:
					return 115;
				default:
					return 118;
			}
		}

		public static byte GetAddictedPortrait(byte species)
		{
			switch (species)
			{
				case GameState.CATTO_SETTLER:
					return 12;
				case GameState.DOGGO_SETTLER:
					return 25;
				case GameState.MONKE_SETTLER:
					return 38;
				case GameState.RATTO_SETTLER:
					return 51;
				case GameState.BEEBOOP_SETTLER:
					return 64;
				case GameState.VECTRON_SETTLER:
					return 77;
				case GameState.LINTORIAN_SETTLER:
					return 90;
				case GameState.GROG_A_SETTLER:
					return 103;
				case GameState.GROG_B_SETTLER:
					return 116;
				default:
					return 118;
			}
		}

		public static byte GetAngryPortrait(byte species)
		{
			switch (species)
			{
				case GameState.CATTO_SETTLER:
					return 13;
				case GameState.DOGGO_SETTLER:
					return 26;
				case GameState.MONKE_SETTLER:
					return 39;
				case GameState.RATTO_SETTLER:
					return 52;
				case GameState.BEEBOOP_SETTLER:
					return 65;
				case GameState.VECTRON_SETTLER:
					return 78;
				case GameState.LINTORIAN_SETTLER:
					return 91;
				case GameState.GROG_A_SETTLER:
					return 104;
				case GameState.GROG_B_SETTLER:
					return 117;
				default:
					return 118;
			}
		}

		public static byte GetPortrait(byte species)
		{
			// Unknown species reuse the catto standard portrait, not 118.
			switch (species)
			{
				case GameState.CATTO_SETTLER:
					return 2;
				case GameState.DOGGO_SETTLER:
					return 15;
				case GameState.MONKE_SETTLER:
					return 28;
				case GameState.RATTO_SETTLER:
					return 41;
				case GameState.BEEBOOP_SETTLER:
					return 54;
				case GameState.VECTRON_SETTLER:
					return 67;
				case GameState.LINTORIAN_SETTLER:
					return 80;
				case GameState.GROG_A_SETTLER:
					return 93;
				case GameState.GROG_B_SETTLER:
					return 106;
				default:
					return 2;
			}
		}

		public static byte GetTransmissionPortrait(byte species)
		{
			// Unknown species reuse the catto transmission portrait.
			switch (species)
			{
				case GameState.CATTO_SETTLER:
					return 1;
				case GameState.DOGGO_SETTLER:
					return 14;
				case GameState.MONKE_SETTLER:
					return 27;
				case GameState.RATTO_SETTLER:
					return 40;
				case GameState.BEEBOOP_SETTLER:
					return 53;
				case GameState.VECTRON_SETTLER:
					return 66;
				case GameState.LINTORIAN_SETTLER:
					return 79;
				case GameState.GROG_A_SETTLER:
					return 92;
				case GameState.GROG_B_SETTLER:
					return 105;
				default:
					return 1;
			}
		}

		public static int GetTexture(CrewMember lifeform)
		{
			// A dead crew member gets texture 101 whatever its species; the species switch applies
			// only to the living.
			if (lifeform.condition == GameState.SETTLER_DEAD)
			{
				return 101;
			}
			switch (lifeform.species)
			{
				case GameState.CATTO_SETTLER:
					return 62;
				case GameState.DOGGO_SETTLER:
					return 68;
				case GameState.MONKE_SETTLER:
					return 102;
				case GameState.RATTO_SETTLER:
					return 103;
				case GameState.BEEBOOP_SETTLER:
					return 63;
				case GameState.VECTRON_SETTLER:
					return 64;
				case GameState.LINTORIAN_SETTLER:
					return 65;
				case GameState.GROG_A_SETTLER:
					return 66;
				case GameState.GROG_B_SETTLER:
					return 67;
				case GameState.RG_SETTLER:
					return 104;
				default:
					return 73;
			}
		}

		public static string GetName(byte species)
		{
			switch (species)
			{
				case GameState.CATTO_SETTLER:
					return "catto";
				case GameState.DOGGO_SETTLER:
					return "doggo";
				case GameState.MONKE_SETTLER:
					return "monke";
				case GameState.RATTO_SETTLER:
					return "ratto";
				case GameState.BEEBOOP_SETTLER:
					return "beeboop";
				case GameState.VECTRON_SETTLER:
					return "vectron";
				case GameState.LINTORIAN_SETTLER:
					return "lintorian";
				case GameState.GROG_A_SETTLER:
					return "grogA";
				case GameState.GROG_B_SETTLER:
					return "grogB";
				case GameState.RG_SETTLER:
					return "rg";
				default:
					// Unknown species are named catto.
					return "catto";
			}
		}

		public static string GetNamePlural(byte species)
		{
			// Species without a case, including RG_SETTLER, get the catto plural, although GetName
			// has an entry for RG_SETTLER.
			switch (species)
			{
				case GameState.CATTO_SETTLER:
					return "cattos";
				case GameState.DOGGO_SETTLER:
					return "doggos";
				case GameState.MONKE_SETTLER:
					return "monkes";
				case GameState.RATTO_SETTLER:
					return "rattos";
				case GameState.BEEBOOP_SETTLER:
					return "beeboops";
				case GameState.VECTRON_SETTLER:
					return "vectrons";
				case GameState.LINTORIAN_SETTLER:
					return "lintorians";
				case GameState.GROG_A_SETTLER:
					return "grogAs";
				case GameState.GROG_B_SETTLER:
					return "grogBs";
				default:
					return "cattos";
			}
		}
	}
}
