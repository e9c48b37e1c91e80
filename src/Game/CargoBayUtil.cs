/*
 * Manages the ship's cargo bay, the shared GameState.cargoBay grid. Each row is a slot holding a
 * resource type in column 0 and its count in column 1. Give and Take find a resource's slot by
 * linear scan; Give claims an EMPTY slot for a new type, and Take releases a slot once its count
 * reaches zero. GetAmount, GetBay, Contains and CanAdd only read the grid. Jettison and BeamDown
 * update ProgramState's repeated-message counter and then remove one unit through Take. BeamDown
 * first decides from the target tiles and the cargo type whether the unit is placed, consumed or
 * refused.
 */
namespace Game
{
	internal class CargoBayUtil
	{

		//============//
		// CARGO BAY //
		//==========//

		public static void ResetCargoBay(byte[,] startingCargoBay)
		{
			// Each row of startingCargoBay is a (resource, count) pair passed to Give. The rows
			// are added on top of what the bay already holds, and duplicate resources merge into
			// one slot; nothing is cleared first.
			short rowCount = (short)startingCargoBay.GetLength(0);
			for (short i = 0; i < rowCount; i++)
			{
				Give(startingCargoBay[i, 0], startingCargoBay[i, 1]);
			}
		}

		public static void Give(byte resource)
		{
			Give(resource, 1);
		}

		public static void Give(byte resource, short amount)
		{
			          // Two passes: first add to the first slot already holding this resource, and
			          // only when none exists claim the first EMPTY slot.
			          bool added = false;
			          for (short i = 0; (i < GameState.CARGO_BAY_SIZE_MAXIMUM) && (!added); i++)
			          {
			              if (GameState.cargoBay[i, 0]== resource)
			              {
			                  // Saturating add: the count grows only while it stays below
			                  // short.MaxValue - amount, otherwise it is pinned at short.MaxValue
			                  // - 1, the same ceiling CanAdd tests. Example with amount 5: 32760
			                  // becomes 32765, but 32762 is not below 32762 and becomes 32766.
			                  if (GameState.cargoBay[i, 1]< (short.MaxValue - amount))
			                  {
			                      GameState.cargoBay[i, 1]+= amount;
			                  }
			                  else
			                  {
			                      GameState.cargoBay[i, 1]= short.MaxValue-1;
			                  }
			                  added = true;
			              }
			          }
			          // If there was no existing cell for the resource, create one.
			          if (!added)
			          {
			              bool saved = false;
			              for (short i = 0; (i < GameState.CARGO_BAY_SIZE_MAXIMUM) && (!saved); i++)
			              {
			                  // The claimed slot's leftover count is added to rather than
			                  // overwritten; Take frees a slot only once its count has dropped to
			                  // zero or below.
			                  if (GameState.cargoBay[i, 0]== ProgramState.EMPTY)
			                  {
			                      GameState.cargoBay[i, 0]= resource;
			                      if (GameState.cargoBay[i, 1]< (short.MaxValue - amount))
			                      {
			                          GameState.cargoBay[i, 1]+= amount;
			                      }
			                      else
			                      {
			                          GameState.cargoBay[i, 1]= short.MaxValue -1;
			                      }
			                      saved = true;
			                  }
			              }
			              // Display a message if no new resource cell was available.
			              if (!saved)
			              {
			                  ProgramUtil.Warn(ProgramState.language.GetText("fullInventory"));
			              }
			          }
		}

		public static bool CanAdd(byte resource)
		{
			// True as soon as any slot either holds this resource or is EMPTY and has a count
			// under short.MaxValue - 1.
			for (short i = 0; i < GameState.CARGO_BAY_SIZE_MAXIMUM; i++)
			{
				if (((GameState.cargoBay[i, 0] == resource) || (GameState.cargoBay[i, 0] == ProgramState.EMPTY)) && (GameState.cargoBay[i, 1] < short.MaxValue-1))
				{
					return true;
				}
			}
			return false;
		}

		public static bool Contains(byte resource)
		{
			// Only the first slot holding the resource is consulted, through GetAmount.
			return GetAmount(resource) > 0;
		}

		public static void Take(byte resource)
		{
			Take(resource, 1);
		}

		public static void Take(byte resource, short amount)
		{
			          // Removes from the first matching slot whose count is at least amount. A
			          // slot holding less is skipped, and when no slot qualifies nothing changes
			          // and no warning is shown. Example: taking 3 from a slot of 3 leaves 0 and
			          // marks the slot EMPTY.
			          for (short i = 0; i < GameState.CARGO_BAY_SIZE_MAXIMUM; i++)
			          {
			              if (GameState.cargoBay[i, 0]== resource)
			              {
			                  if (GameState.cargoBay[i, 1]>= amount)
			                  {
			                      GameState.cargoBay[i, 1]-= amount;
			                      // Freeing the slot lets Give reuse it for another resource; the
			                      // count itself is left in place.
			                      if (GameState.cargoBay[i, 1]<= 0)
			                      {
			                          GameState.cargoBay[i, 0]= ProgramState.EMPTY;
			                      }
			                      break;
			                  }
			              }
			          }
		}

		public static int GetAmount(short resource)
		{
			for (short i = 0; i < GameState.CARGO_BAY_SIZE_MAXIMUM; i++)
			{
				if (GameState.cargoBay[i, 0] == resource)
				{
					return GameState.cargoBay[i, 1];
				}
			}
			return 0;
		}

		public static int GetBay(short resource)
		{
			// Index of the first matching slot, or -1 when the resource is absent.
			for (short i = 0; i < GameState.CARGO_BAY_SIZE_MAXIMUM; i++)
			{
				if (GameState.cargoBay[i, 0] == resource)
				{
					return i;
				}
			}
			return -1;
		}

		public static void Swap(int indexA, int indexB)
		{
			// Both columns of slot A are held in locals before being overwritten, so each type and
			// count pair moves intact; indices are not range-checked.
			short type = GameState.cargoBay[indexA, 0];
			short amount = GameState.cargoBay[indexA, 1];
			GameState.cargoBay[indexA, 0] = GameState.cargoBay[indexB, 0];
			GameState.cargoBay[indexA, 1] = GameState.cargoBay[indexB, 1];
			GameState.cargoBay[indexB, 0] = type;
			GameState.cargoBay[indexB, 1] = amount;
		}

		public static void Jettison(byte resource)
		{
			// Consecutive jettisons of the same resource raise messageQuantity so the message
			// shows a running count, while a different resource restarts it at 1. Example: two
			// jettisons of one resource in a row show 1, then 2.
			if (ProgramState.lastMessageResource == resource)
			{
				ProgramState.messageQuantity++;
			}
			else
			{
				ProgramState.lastMessageResource = 0;
				ProgramState.messageQuantity = 1;
			}
			ProgramState.lastMessageResource = resource;
			ProgramUtil.Message(ProgramState.language.GetText("jettisoned", ProgramState.language.GetTileName(resource), ProgramState.messageQuantity));
			// The particle starts at the ship's system position; human manure passes 100 as this
			// argument and every other resource 500.
			ParticleUtil.EmitMovingParticle(GameState.systemPosX, GameState.systemPosZ, 0, 0, resource == GameState.CARGO_HUMAN_MANURE ? 100 : 500, resource);
			Take(resource);
		}

		public static void BeamDown(Beeper beeper, int slot, Entity entity, int x, int z)
		{
			// While the transporter entry of shipComponents is set, nothing is beamed and the
			// cargo stays, though the coordinates are still recorded at the end.
			if (GameState.shipComponents[GameState.COMPONENT_TRANSPORTER])
			{
				beeper.BeepError();
				ProgramUtil.Warn(ProgramState.language.GetText("damagedMisuseTelepopper"));
			}
			else
			{
				// Every success branch compares the current message with this text minus its last
				// 10 characters. A prefix match plus the same lastMessageResource increments
				// messageQuantity instead of restarting it at 1.
				string messageStart = ProgramState.language.GetText("beamedDown");
				byte airTile = entity.GetAir(x, z);

				// The else-if chain is ordered and the first match wins: crunch dish at a
				// restaurant, crunch dish at a dwelling, template site, order form, darkenstone,
				// crater or vent, drill core, then the general case. So darkenstone aimed at a
				// template site is placed as a template and does not cause damage.
				if (GameState.cargoBay[slot, 0] == GameState.CARGO_CRUNCH_DISH && entity.GetAir(x, z) == GameState.AIR_RESTAURANT)
				{
					beeper.BeepAcknowledge();
					byte resource = (byte)GameState.cargoBay[slot, 0];
					if ((ProgramState.message != null) && ProgramState.message.StartsWith(messageStart.Substring(0,messageStart.Length - 10)) && ProgramState.lastMessageResource == resource)
					{
						ProgramState.messageQuantity++;
					}
					else
					{
						ProgramState.lastMessageResource = 0;
						ProgramState.messageQuantity = 1;
					}
					ProgramState.lastMessageResource = resource;
					ProgramUtil.Message(ProgramState.language.GetText("beamedDown", ProgramState.language.GetTileName(resource), ProgramState.messageQuantity));
					// Serving raises the wealth rating by 5 and turns the restaurant into a
					// dwelling, so a second dish on the same tile hits the occupied-dwelling
					// branch.
					EntityUtil.ModifyRating(entity, GameState.RATING_WEALTH, 5);
					entity.SetAir(x, z, GameState.AIR_DWELLING);
					Take(resource);
					// While the science, tourism and production ratings are all zero, the headline
					// becomes the species' colony event text followed by the entity name; species
					// without a case keep the catto key.
					if ((entity.ratingScience == 0) && (entity.ratingTourism == 0) && (entity.ratingProduction == 0))
					{
						string keyColonyName = "eventColonyCatto";
						switch (GameState.species)
						{
							case GameState.CATTO_SETTLER:
								keyColonyName = "eventColonyCatto";
								break;
							case GameState.DOGGO_SETTLER:
								keyColonyName = "eventColonyDoggo";
								break;
							case GameState.MONKE_SETTLER:
								keyColonyName = "eventColonyMonke";
								break;
							case GameState.RATTO_SETTLER:
								keyColonyName = "eventColonyRatto";
								break;
							case GameState.BEEBOOP_SETTLER:
								keyColonyName = "eventColonyBeeboop";
								break;
							case GameState.VECTRON_SETTLER:
								keyColonyName = "eventColonyVectron";
								break;
							case GameState.LINTORIAN_SETTLER:
								keyColonyName = "eventColonyLintorian";
								break;
							case GameState.GROG_A_SETTLER:
								keyColonyName = "eventColonyGrogA";
								break;
							case GameState.GROG_B_SETTLER:
								keyColonyName = "eventColonyGrogB";
								break;
						}
						GameState.headline = ProgramState.language.GetText(keyColonyName) + entity.name;
					}
					GameState.activeTilesDirty = true;
				}
				else if (GameState.cargoBay[slot, 0] == GameState.CARGO_CRUNCH_DISH && entity.GetAir(x, z) == GameState.AIR_DWELLING)
				{
					beeper.BeepError();
					ProgramUtil.Warn(ProgramState.language.GetText("warnDwellingOccupied"));
				}
				else if (TileUtil.IsGroundSuitableForTemplate(entity.GetGround(x, z)) && 
					((airTile == GameState.AIR_PICKER_TEMPLATE) || (airTile == GameState.AIR_REFINERY_TEMPLATE) || (airTile == GameState.AIR_FACTORY_TEMPLATE) || (airTile == GameState.AIR_INCINERATOR_TEMPLATE) ||
					 (airTile == GameState.AIR_HYDROPONICS_TEMPLATE) ||	(airTile == GameState.AIR_TRANSPORTER_TEMPLATE) || (airTile == GameState.AIR_SOLAR_TEMPLATE) || (airTile == GameState.AIR_POWER_TEMPLATE)))
				{
					beeper.BeepAcknowledge();
					byte resource = (byte)GameState.cargoBay[slot, 0];
					if ((ProgramState.message != null) && ProgramState.message.StartsWith(messageStart.Substring(0,messageStart.Length - 10)) && ProgramState.lastMessageResource == resource)
					{
						ProgramState.messageQuantity++;
					}
					else
					{
						ProgramState.lastMessageResource = 0;
						ProgramState.messageQuantity = 1;
					}
					ProgramState.lastMessageResource = resource;
					// The air tile's numeric value selects the incinerator, refinery or factory
					// wording, and any other template gets the picker wording. The cargo is then
					// written into the ground tile under the template, while the air tile is left
					// unchanged.
					switch (airTile)
					{
						case 88:
						case 112:
							ProgramUtil.Message(ProgramState.language.GetText("beamedIncineratorTemplate", ProgramState.language.GetTileName(airTile), ProgramState.language.GetTileName(resource)));
							break;
						case 91:
						case 107:
							ProgramUtil.Message(ProgramState.language.GetText("beamedRefineryTemplate", ProgramState.language.GetTileName(airTile), ProgramState.language.GetTileName(resource)));
							break;
						case 92:
						case 108:
							ProgramUtil.Message(ProgramState.language.GetText("beamedFactoryTemplate", ProgramState.language.GetTileName(airTile), ProgramState.language.GetTileName(resource)));
							break;
						default:
							ProgramUtil.Message(ProgramState.language.GetText("beamedPickerTemplate", ProgramState.language.GetTileName(airTile), ProgramState.language.GetTileName(resource)));
							break;
					}
					entity.SetGround(x, z, resource);
					Take(resource);
				}
				else if (GameState.cargoBay[slot, 0] == GameState.CARGO_WELLFAIR_ORDER_FORM)
				{
					beeper.BeepAcknowledge();
					byte resource = (byte)GameState.cargoBay[slot, 0];
					if ((ProgramState.message != null) && ProgramState.message.StartsWith(messageStart.Substring(0, messageStart.Length - 10)) && ProgramState.lastMessageResource == resource)
					{
						ProgramState.messageQuantity++;
					}
					else
					{
						ProgramState.lastMessageResource = 0;
						ProgramState.messageQuantity = 1;
					}
					ProgramState.lastMessageResource = resource;
					ProgramUtil.Message(ProgramState.language.GetText("beamedDown", ProgramState.language.GetTileName(resource), ProgramState.messageQuantity));
					// The order form goes into the air tile; activeTilesDirty is raised unless the
					// ground tile is 109.
					entity.SetAir(x, z, resource);
					Take(resource);
					if (entity.GetGround(x, z) != 109)
					{
						GameState.activeTilesDirty = true;
					}
				}
				else if (GameState.cargoBay[slot, 0] == GameState.CARGO_DARKENSTONE_STORAGE)
				{
					beeper.BeepError();
					// Darkenstone is never taken from the bay; each attempt costs one point of
					// random ship damage instead.
					ShipUtil.AddRandomDamage(1);
					ProgramUtil.Warn(ProgramState.language.GetText("beamDarkenstone"));
				}
				else if ((entity.GetGround(x, z) == GameState.GROUND_CRATER) || (entity.GetGround(x, z) == GameState.GROUND_HABITABLE_VENT))
				{
					// On a crater or habitable vent the unit is consumed without any tile change.
					beeper.BeepAcknowledge();
					byte resource = (byte)GameState.cargoBay[slot, 0];
					if ((ProgramState.message != null) && ProgramState.message.StartsWith(messageStart.Substring(0, messageStart.Length - 10)) && ProgramState.lastMessageResource == resource)
					{
						ProgramState.messageQuantity++;
					}
					else
					{
						ProgramState.lastMessageResource = 0;
						ProgramState.messageQuantity = 1;
					}
					ProgramState.lastMessageResource = resource;
					ProgramUtil.Message(ProgramState.language.GetText("beamedDown", ProgramState.language.GetTileName(resource), ProgramState.messageQuantity));
					Take(resource);
				}
				else if (GameState.cargoBay[slot, 0] == GameState.CARGO_DRILL_CORE)
				{
					byte groundTile = entity.GetGround(x, z);
					// A drill core needs a passable air tile that is not protozoa. It then also
					// needs a seed tray, or undeveloped ground for the four listed entity types,
					// and is written into the ground tile.
					if (TileUtil.IsPassable(airTile) && (airTile != GameState.AIR_PROTOZOA))
					{
						if ((groundTile == GameState.GROUND_SEED_TRAY) || ((entity.type == GameState.ENTITY_APIS || entity.type == GameState.ENTITY_C57 || entity.type == GameState.ENTITY_C57_PETALITE || entity.type == GameState.ENTITY_C57_KYBER) && groundTile == GameState.GROUND_UNDEVELOPED))
						{
							beeper.BeepAcknowledge();
							byte resource = (byte)GameState.cargoBay[slot, 0];
							if ((ProgramState.message != null) && ProgramState.message.StartsWith(messageStart.Substring(0, messageStart.Length - 10)) && ProgramState.lastMessageResource == resource)
							{
								ProgramState.messageQuantity++;
							}
							else
							{
								ProgramState.lastMessageResource = 0;
								ProgramState.messageQuantity = 1;
							}
							ProgramState.lastMessageResource = resource;
							ProgramUtil.Message(ProgramState.language.GetText("beamedDown", ProgramState.language.GetTileName(resource), ProgramState.messageQuantity));
							entity.SetGround(x, z, resource);
							Take(resource);
						}
						else if (groundTile == GameState.GROUND_HABITABLE_SOIL)
						{
							beeper.BeepError();
							ProgramUtil.Warn(ProgramState.language.GetText("noNeedForSeedTray"));
						}
						else
						{
							beeper.BeepError();
							ProgramUtil.Warn(ProgramState.language.GetText("noBeamSite"));
						}
					}
					else
					{
						beeper.BeepError();
						ProgramUtil.Warn(ProgramState.language.GetText("noBeamSite"));
					}
				}
				else
				{
					beeper.BeepAcknowledge();
					// Terrain override.
					byte groundTile = entity.GetGround(x, z);
					byte groundRaw = entity.GetGroundRaw(x, z);
					// carrier marks the entity types that may also receive cargo on undeveloped
					// ground.
					bool carrier = entity.type == GameState.ENTITY_APIS || entity.type == GameState.ENTITY_C57 || entity.type == GameState.ENTITY_C57_PETALITE || entity.type == GameState.ENTITY_C57_KYBER;
					// The site test reads GetGround, while the pasture switch below reads
					// GetGroundRaw.
					if ((groundTile == GameState.GROUND_UNDEVELOPED && carrier) || TileUtil.CanBeBeamedOnto(groundTile))
					{
						if (TileUtil.IsPassable(airTile) && (airTile != GameState.AIR_PROTOZOA))
						{
							byte resource = (byte)GameState.cargoBay[slot, 0];
							// Pasture goes into the ground, and only onto the listed raw ground
							// values; any other cargo goes into the air tile.
							if (resource == GameState.CARGO_PASTURE)
							{
								switch (groundRaw)
								{
									case GameState.GROUND_SEED_TRAY:
									case GameState.GROUND_HABITABLE_SOIL:
									case GameState.GROUND_CONVEYOR_RESOURCE:
									case GameState.GROUND_MUD:
									case GameState.CARGO_DRILL_CORE:
										if ((ProgramState.message != null) && ProgramState.message.StartsWith(messageStart.Substring(0,messageStart.Length - 10)) && ProgramState.lastMessageResource == resource)
										{
											ProgramState.messageQuantity++;
										}
										else
										{
											ProgramState.lastMessageResource = 0;
											ProgramState.messageQuantity = 1;
										}
										ProgramState.lastMessageResource = resource;
										ProgramUtil.Message(ProgramState.language.GetText("beamedDown", ProgramState.language.GetTileName(resource), ProgramState.messageQuantity));
										entity.SetGround(x, z, resource);
										Take(resource);
										break;
									default:
										beeper.BeepError();
										ProgramUtil.Warn(ProgramState.language.GetText("noBeamSite"));
										break;
								}
							}
							else
							{
								if ((ProgramState.message != null) && ProgramState.message.StartsWith(messageStart.Substring(0,messageStart.Length - 10)) && ProgramState.lastMessageResource == resource)
								{
									ProgramState.messageQuantity++;
								}
								else
								{
									ProgramState.lastMessageResource = 0;
									ProgramState.messageQuantity = 1;
								}
								ProgramState.lastMessageResource = resource;
								ProgramUtil.Message(ProgramState.language.GetText("beamedDown", ProgramState.language.GetTileName(resource), ProgramState.messageQuantity));
								entity.SetAir(x, z, resource);
								Take(resource);
								// activeTilesDirty is raised only when ActiveTileUtil reports the
								// placed air type as active.
								if (ActiveTileUtil.AirTileTypeIsActive(resource))
								{
									GameState.activeTilesDirty = true;
								}
							}
							// For APIS entities this check follows every attempt on a passable
							// site, including a refused pasture. Once the sanctuary counts as
							// completed, it is cleared, a cloud is generated with arguments 32 and
							// 16, and a transmission is sent with the species' transmission
							// portrait.
							if (entity.type == GameState.ENTITY_APIS)
							{
								if (TileUtil.SanctuaryCompleted(entity))
								{
									TileUtil.ClearSanctuary(entity);
									TileUtil.GenerateSanctuaryCloud(entity, 32, 16);
									TransmissionUtil.Send(SpeciesUtil.GetTransmissionPortrait(GameState.species), ProgramState.language.GetText("sanctuaryRevealed"));
								}
							}
						}
						else
						{
							beeper.BeepError();
							ProgramUtil.Warn(ProgramState.language.GetText("noBeamSite"));
						}
					}
					else
					{
						beeper.BeepError();
						ProgramUtil.Warn(ProgramState.language.GetText("noBeamSite"));
					}
				}
			}

			// Recorded on every call, whether the beam succeeded, was refused or the transporter
			// entry was set.
			GameState.checkForSuperStructureX = x;
			GameState.checkForSuperStructureZ = z;
		}
	}
}
