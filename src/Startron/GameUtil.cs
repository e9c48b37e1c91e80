using System;
using System.Collections.Generic;

namespace Startron {
  /// <summary>
  /// Rules shared by the processing classes: messages, the current system and body, moving between
  /// locations, transmissions, ratings and damage.
  /// </summary>
  class GameUtil {
    static readonly Random random=new Random();

    /// <summary>
    /// A messageTick of 30 shows the text for about 3 seconds (Game counts it down); null clears it.
    /// </summary>
    public static void SetMessage(string message) {
      GameState.message=message;
      GameState.messageTick=30;
    }

    public static void SetWarning(string warning) {
      GameState.warning=warning;
      GameState.messageTick=30;
    }

    public static System GetCurrentSystem() {
      return GameState.systems[GameState.inSystem];
    }

    public static Entity GetCurrentEntity() {
      return GetCurrentEntity(GetCurrentSystem());
    }

    /// <summary>
    /// Null when no body is chosen (inEntity -1) or the index is past the system's bodies.
    /// </summary>
    public static Entity GetCurrentEntity(System system) {
      if (GameState.inEntity < 0 || GameState.inEntity >= system.entities.Length) {
        return null;
      }
      return system.entities[GameState.inEntity];
    }

    /// <summary>
    /// With transition cinematics on, the doors close first and Game switches behind them;
    /// otherwise the switch happens at once.
    /// </summary>
    public static void Transition(byte location,byte perspective) {
      if (GameState.transitionCinematics) {
        GameState.seekingLocation=location;
        GameState.seekingPerspective=perspective;
        GameState.transitionStage=1;
      }
      else {
        SetLocation(location);
        GameState.perspective=perspective;
      }
    }

    /// <summary>
    /// The cloud limits belong to the planet they were worked out for, so a new place works them
    /// out again.
    /// </summary>
    public static void SetLocation(byte location) {
      GameState.location=location;
      GameState.cloudLimits=null;
    }

    public static void SendTransmission(byte frame,string text) {
      SendTransmission(frame,-1,-1,text);
    }

    public static void SendTransmission(byte frame,int systemIndex,string text) {
      SendTransmission(frame,systemIndex,-1,text);
    }

    /// <summary>
    /// Appends an unseen transmission and starts half a second of static on the panel.
    /// </summary>
    public static void SendTransmission(byte frame,int systemIndex,int entityIndex,string text) {
      if (GameState.transmissions==null) {
        GameState.transmissions=new List<Transmission>();
      }
      GameState.transmissions.Add(new Transmission(frame,systemIndex,entityIndex,text));
      GameState.transmissionStaticUpdate=ProgramUtil.GetMillis() + 500;
    }

    /// <summary>
    /// rating: 0 science, 1 tourism, 2 production. Ratings stay within 0 to 255.
    /// </summary>
    public static void ModifyEntityRating(Entity entity,int rating,int delta) {
      entity.ratings[rating]=Math.Clamp(entity.ratings[rating] + delta,0,255);
    }

    public static bool SystemHasSun(System system) {
      return system.type!=SystemConstants.systemPlanet && system.type!=SystemConstants.systemWormHole && system.type!=SystemConstants.systemBlackHole;
    }

    public static bool SystemHasBlackHole(System system) {
      return system.type==SystemConstants.systemBlackHole;
    }

    /// <summary>
    /// Called once per cosmos clock step. Inside a black hole system, without the radiation
    /// neutraliser, the radiation has a 1 in 100 chance each step to damage one part at random.
    /// </summary>
    public static void CheckForDamage() {
      if (GameState.location!=Core.locationCosmos && SystemHasBlackHole(GetCurrentSystem()) && !AttributeUtil.Contains(GameState.addons,Module.radiationNeutraliser) && random.Next(100)==0) {
        byte damage=(byte)(1 + random.Next(4));
        if (!AttributeUtil.Contains(GameState.damages,damage)) {
          AttributeUtil.Add(GameState.damages,damage);
          SetWarning(GameState.text.GetText("radiationDamage"));
        }
      }
    }

    /// <summary>
    /// Each species has a block of four portrait frames: 0 cat, 1 slime, 2 robot, 3 fly.
    /// </summary>
    public static byte GetRandomFrame(byte species) {
      return (byte)(species * 4 + random.Next(4));
    }
  }
}
