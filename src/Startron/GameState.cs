/*
 * Holds the whole mutable state of the game as static fields, which the frame loop and every
 * processing and rendering class read and write directly instead of passing values around. Field
 * initialisers give the start-up values, so mode begins at the splash screen, and the screen size
 * fields stay 0 until a Game is constructed. Arrays get fixed sizes here, except transmissions,
 * systems, cloudLimits and currentMenu, which start null. The one method returns the newest
 * transmission.
 */
using System.Collections.Generic;

namespace Startron;

class GameState {
  public static bool devMode=false;
  public static bool itemMode=false;
  public static bool buildUnlimited=false;
  public static bool squished=false;
  public static bool refreshLinuxTerminalOnDraw=false;
  public static bool cosmosExists=false;
  /// <summary>
  /// Set from the input at the end of each Game.Process call; key handlers act only when it is
  /// false, so they see the value left by the previous frame.
  /// </summary>
  public static bool keyLock=false;
  public static bool buildMenuOpen=false;
  public static bool captainsLogOpen=false;
  public static bool transmissionsOpen=false;
  public static bool flashTransmission=false;
  public static bool poweredMineFlag=false;
  public static bool poweredRefineryFlag=false;
  public static bool poweredYardFlag=false;
  public static bool flipSide=false;
  public static bool actionStations=false;
  public static bool destructionSystemOn=false;
  public static bool shields=false;
  /// <summary>
  /// lastPlayMusic records the setting last sent to the player; Game.ProcessMusic acts only when
  /// playMusic differs from it.
  /// </summary>
  public static bool lastPlayMusic=false;
  public static bool playMusic=false;
  public static bool systemAvailable=false;
  public static bool bodyAvailable=false;
  public static bool drawRamLines=false;
  public static bool drawEvasion=false;
  /// <summary>
  /// Flipped every 200 ms or more by Game.ProcessGeneral in all modes, and used for blinking such
  /// as the unseen-transmission indicator.
  /// </summary>
  public static bool flash=false;
  public static bool obfuscatePlayerData=false;
  public static bool energyFunnelZoomedIn=false;
  public static bool bodyHasTerraformer=false;
  public static bool bodyHasEnergyFunnel=false;
  public static bool optionsModified=false;

  public static byte buildChoice=0;
  public static byte languageSelector=0;
  public static byte room=5;
  public static byte page=0;
  /// <summary>
  /// Index into captainsLog, so it must stay below 16; while the log is open, that one line is
  /// edited through typedString.
  /// </summary>
  public static byte captainsLogLine=0;
  public static byte supplyTicks=0;
  public static byte mode=Core.modeSplash;
  public static byte introSlide=0;
  public static byte messageQuantity=0;
  public static byte menuChoice=0;
  public static byte lastMessageResource=0;
  /// <summary>
  /// Cycles through 0, 1 and 2 on the flash timer.
  /// </summary>
  public static byte tileFrame=0;
  public static byte cargoChoice=0;
  public static byte damageChoice=0;
  public static byte shipDirection=0;
  public static byte levelGround=0;
  public static byte levelAir=0;
  public static byte deltaTicks=0;
  public static byte lookingAtCollectible=0;
  /// <summary>
  /// 0 when idle, 1 while transitionDoor counts up to midScreenY, and 2 while it counts back down
  /// to 0.
  /// </summary>
  public static byte transitionStage=0;
  /// <summary>
  /// The seeking location and perspective are applied once the doors are fully closed, before they
  /// reopen.
  /// </summary>
  public static byte seekingLocation=0;
  public static byte seekingPerspective=0;
  public static byte lastLeftBridgeChatIndex=0;
  public static byte lastRightBridgeChatIndex=0;
  public static byte encounterCountdown=0;
  public static byte energyFunnelFired=0;
  public static byte menuMode=0;
  public static byte cutscene=0;
  public static byte cutsceneSlide=0;
  public static byte userInterface=0;
  public static byte destructionCode=0;
  public static byte destructionCountdown=0x00;

  public static short screenWidth=0;
  public static short screenHeight=0;
  /// <summary>
  /// Filled from the screen size in the Game constructor, using integer division.
  /// </summary>
  public static short midScreenX=0;
  public static short midScreenY=0;
  public static short halfMidScreenX=0;
  public static short halfMidScreenY=0;
  public static short mineTick=0;
  public static short neutralInterfaceColour=0;
  public static short actionInterfaceColour=0;
  public static short cosmosTick=0;
  /// <summary>
  /// Counts down once per 100 ms or more during gameplay; at 0 the message and warning are cleared.
  /// </summary>
  public static short messageTick=0;
  public static short creditsSplashPosition1=150;
  public static short creditsSplashPosition2=0;
  public static short engineColour=0;
  public static short drawColour=0;
  public static short introFrame=0;
  /// <summary>
  /// Advanced on the flash timer and wrapped to 0 after 1023.
  /// </summary>
  public static short marqueeIndex=0;
  public static short cutsceneFrame=0;
  /// <summary>
  /// Set to 15 on Windows and 40 elsewhere when the player quits to the menu.
  /// </summary>
  public static short savingTick=0;
  public static short drawOffsetX=0;
  public static short drawOffsetY=0;
  public static short litGroundColour=12;
  public static short darkGroundColour=4;
  /// <summary>
  /// Reset to 0 at the start of each Draw.
  /// </summary>
  public static short wipeColour=0;
  public static short[,] picture=new short[32,32];

  public static int windowX=0;
  public static int windowY=0;
  public static int systemCount=0;
  public static int cosmosPosX=0;
  public static int cosmosPosY=0;
  public static int systemPosX=0;
  public static int systemPosY=0;
  public static int bodyPosX=0;
  public static int bodyPosY=0;
  public static int inSystem=-1;
  public static int inEntity=-1;
  public static int cursorX=0;
  public static int cursorY=0;
  public static int checkForSuperStructureX=-1;
  public static int checkForSuperStructureY=-1;
  public static int bankTransactionSize=1;
  public static int lastParticle=0;
  public static int lastDustParticle=0;
  public static int lastCoronaParticle=0;
  public static int lastSystem=0;
  public static int lastEntity=0;
  public static int jobIndex=-1;
  public static int chits=0;
  public static int bankChits=0;
  public static int menuStarsX=0;
  public static int targetEntity=0;
  public static int lastSystemPosX=0;
  public static int lastSystemPosY=0;
  public static int lastBodyPosX=0;
  public static int lastBodyPosY=0;
  public static int visitedSystems=0;
  public static int gasGiantAngle=0;
  /// <summary>
  /// Milliseconds between autosaves; 10000 or less turns autosave off.
  /// </summary>
  public static int autosaveInterval=0;
  public static int transitionDoor=0;
  public static int viewingTransmission=0;
  public static int evasionAngle=0;
  public static int wormHoleTargetSystem=-1;
  public static int target3DAngleFrom=-1;
  public static int target3DAngleTo=-1;
  public static int rockBlasterHighScore=0;
  public static int lintorianSystem=0;
  public static int beeboopSystem=0;
  public static int grogSystem=0;
  public static int petroop=0;
  public static int maxPetroop=0;
  public static int fine=0;
  public static int energyFunnelFiredPosX=0;
  public static int energyFunnelFiredPosY=0;
  public static int energyFunnelDrawToX=0;
  public static int energyFunnelAimSystem=-1;
  public static int energyFunnelAimEntity=-1;
  public static int camPosX=0;
  public static int camPosY=0;
  public static int optionsChoice=0;

  public static long lastBridgeMessageTime=-1;
  public static long transmissionStaticUpdate=0;
  public static long lastCountdownTime=0;
  public static long cosmosClock=0;
  public static long lastFutonJoke=0;

  public static float galaxyAngle=0;
  public static float wormAngle=0;
  public static float wormHoleAngle=0;
  public static float pulsarAngle=0;
  public static float menuTitlePosition=-12;
  public static float menuZoom=0;
  public static float menuButtonPosition=64;
  public static float centreScale=1.0f;
  public static double cam3DX=0;
  public static double cam3DY=5;
  public static double cam3DZ=0;
  public static double cam3DAX=0;
  public static double cam3DAY=0;

  public static string cosmosName=null;
  public static string language=null;
  public static string headline=null;
  public static string typedString=null;
  public static string message=null;
  public static string warning=null;
  public static string cosmosReadout=null;
  /// <summary>
  /// Sixteen lines of log text; each entry is null until written back from typedString.
  /// </summary>
  public static string[] captainsLog=new string[16];
  public static string[] leftBridgeChat=new string[6];
  public static string[] rightBridgeChat=new string[6];

  public static Text text=null;
  /// <summary>
  /// The menu scene's system and planet, built in the Game constructor.
  /// </summary>
  public static System menuSystem=null;
  public static Entity menuPlanet=null;
  public static Particle[] particles=new Particle[64];
  public static DustParticle[] dustParticles=new DustParticle[64];
  public static CoronaParticle[] coronaParticles=new CoronaParticle[64];
  public static Cloud[] clouds=new Cloud[512];
  /// <summary>
  /// Starts null; GetLastTransmission allows for that.
  /// </summary>
  public static List<Transmission> transmissions;
  public static System[] systems;
  public static Map3D currentMap=null;
  /// <summary>
  /// Built once by Game.SetUp3DMaps during Game construction.
  /// </summary>
  public static Map3D spaceStationMap=null;

  public static byte perspective=0;
  public static byte location=0;
  public static byte storyPoint=0x00;
  public static byte[] addons=new byte[4];
  public static byte[] damages=new byte[4];
  public static byte[] collectibles=new byte[16];
  public static byte[,] crew=new byte[12,2];
  public static short[,] inventory=new short[30,4];

  public static bool playerDataObfuscated=false;
  public static bool transitionCinematics=false;
  /// <summary>
  /// Copied to the beeper at the start of every Game.Process call.
  /// </summary>
  public static bool beeperOn=false;

  public static int[] cloudLimits=null;
  public static int[,] currentMenu=null;

  public static double stationTorusAngle=0;

  public static Transmission conversation=null;
  /// <summary>
  /// Returns the last entry in transmissions, treated as the newest, or null when the list is null
  /// or empty. Callers such as Game check for null before reading it.
  /// </summary>
  public static Transmission GetLastTransmission() {
    if (transmissions==null || transmissions.Count < 1) {
      return null;
    }
    return transmissions[transmissions.Count - 1];
  }
}
