/*
 * Drives each frame of the game. The constructor sets the screen size, builds the menu scene,
 * loads music and resources, and builds the space station model; after that, Process and Draw are
 * called for each frame. Process first runs timers shared by all modes. It then sends input to the
 * handlers for the current mode, perspective and location, and Draw picks the matching renderers
 * in the same way. All state lives in static GameState fields, so handlers share data only through
 * them, and the key lock stored at the end of Process is what the next call reads. In gameplay,
 * handling pauses while the background save task is running, and Draw shows an autosaving marker
 * instead.
 */
using System.Threading.Tasks;
using WMPLib;

namespace Startron;

class Game {
  /// <summary>
  /// Millisecond timestamps of the last step of each periodic timer. Each is set to the current
  /// time when its step runs, so at most one step happens per call however long a frame took. They
  /// are static, so every Game instance shares them.
  /// </summary>
  private static long lastFlashUpdate = 0;
  private static long lastMessageUpdate = 0;
  private static long lastAutosaveUpdate = 0;
  private static long lastTransitionUpdate = 0;

  /// <summary>
  /// These players are created only on Windows and left null otherwise, so every use below sits
  /// behind an isWindows check.
  /// </summary>
  private readonly WindowsMediaPlayer musicIntro;
  private readonly WindowsMediaPlayer musicGame;

  public Game(short screenWidth, short screenHeight) {
    // Starting the autosave clock here means the first autosave comes one full interval after the
    // game is built, not on the first gameplay frame.
    lastAutosaveUpdate=ProgramUtil.GetMillis();

    GameState.screenWidth=screenWidth;
    GameState.screenHeight=screenHeight;
    // Derived sizes use integer division: an 80 by 50 screen gives a middle of 40, 25 and halves
    // of 20, 12.
    GameState.midScreenX=(short)(GameState.screenWidth / 2);
    GameState.midScreenY=(short)(GameState.screenHeight / 2);
    GameState.halfMidScreenX=(short)(GameState.midScreenX / 2);
    GameState.halfMidScreenY=(short)(GameState.midScreenY / 2);

    // The screen fields are set first because the setup calls below are sized from them.
    Graphics3DUtil.SetUp(GameState.screenWidth,GameState.screenHeight);
    InitialisationUtil.GenerateClouds(GameState.screenWidth,GameState.screenHeight);
    // The menu gets its own system and planet, and its planet map is generated once here.
    GameState.menuSystem=new System("Menu Land",12,0,0,0);
    GameState.menuPlanet=new Entity("Menu Prime",3,0,50,135);
    CosmosGenerator.GeneratePlanetMap(GameState.menuPlanet,true,false);
    if (ProgramUtil.isWindows) {
      musicIntro=new WindowsMediaPlayer();
      musicIntro.URL="res/music/intro.mp3";
      // Setting URL can start playback, so stop is called straight after, leaving each track idle
      // until a mode asks for it.
      musicIntro.controls.stop();

      musicGame=new WindowsMediaPlayer();
      musicGame.URL="res/music/game.mp3";
      musicGame.controls.stop();
    }
    // Resources are loaded before the station model is built and before any frame is processed or
    // drawn.
    Resource.Load();
    SetUp3DMaps();
  }

  /// <summary>
  /// Handles one frame of input. Shared timers run first in every mode, then one mode handler runs;
  /// in gameplay several handlers run in turn, all reading the same input. Reset is called on the
  /// input only after every handler has had it.
  /// </summary>
  public void Process(Input input,Beeper beeper) {
    ProcessGeneral();
    // The beeper follows the beeperOn setting on every call, so changing that setting takes effect
    // on the next frame.
    beeper.on=GameState.beeperOn;

    switch (GameState.mode) {
      case Core.modeSplash:
        SplashProcessing.Process(input,beeper);
        break;

      case Core.modeIntro:
        if (ProgramUtil.isWindows) {
          try {
            // play is called on every intro frame; any exception from the player is ignored and
            // the intro carries on.
            musicIntro.controls.play();
          }
          catch (global::System.Exception) {

          }
        }
        IntroProcessing.Process(input,beeper);
        break;

      case Core.modeMenu:
        if (ProgramUtil.isWindows) {
          try {
            // Entering the menu stops the intro track, then the game track follows the music
            // toggle.
            musicIntro.controls.stop();
          }
          catch (global::System.Exception) {

          }
          ProcessMusic(input,musicGame);
        }
        MenuProcessing.Process(input,beeper);
        break;

      case Core.modeGameplay:
        if (ProgramUtil.isWindows) {
          ProcessMusic(input,musicGame);
        }

        // Gameplay input is not handled at all while the save task is running. Only the Running
        // status pauses it, so a finished or faulted task, or no task, lets the frame go on.
        if (WriteUtil.saveThread==null || WriteUtil.saveThread.Status!=TaskStatus.Running) {
          ProcessGeneralGameplay(input);

          // The perspective handler runs first, then the location handler, whatever the
          // perspective; an unmatched perspective or location falls to the overview or cosmos
          // default.
          switch (GameState.perspective) {
            default:
              OverviewProcessing.Process(input,beeper);
              break;

            case Core.perspectiveBridge:
              BridgeProcessing.Process(input,beeper);
              break;

            case Core.perspectiveCargo:
              CargoBayProcessing.Process(input,beeper);
              break;

            case Core.perspectiveEngineering:
              EngineeringProcessing.Process(input,beeper);
              break;

            case Core.perspectiveStation:
              StationProcessing.Process(input,beeper);
              break;

            case Core.perspectiveReadyRoom:
              ReadyroomProcessing.Process(input,beeper);
              break;
          }

          switch (GameState.location) {
            default:
              CosmosProcessing.Process(input,beeper);
              break;

            case Core.locationSystem:
              SystemProcessing.Process(input,beeper);
              break;

            case Core.locationBody:
              BodyProcessing.Process(input,beeper);
              break;
          }

          // Overlays are handled after the scene, so they see any state the scene handlers already
          // changed this frame.
          if (GameState.transmissionsOpen) {
            TransmissionsProcessing.Process(input,beeper);
          }

          if (GameState.captainsLogOpen) {
            CaptainsLogProcessing.Process(input,beeper);
          }
        }
        break;

      case Core.modeCutscene:
        CutsceneProcessing.Process(input,beeper);
        break;
    }

    // The lock is stored only after all handlers ran. Handlers test !keyLock, so on the next call
    // they read the value left by this frame.
    GameState.keyLock=input.GetKeyLock();
    input.Reset();
  }

  /// <summary>
  /// Draws one frame for the current mode, choosing renderers the same way Process chooses
  /// handlers. Later calls draw over earlier ones, so this order sets what ends up on top: scene,
  /// overview, captain's log, transmissions, transition doors, autosave marker, then the music
  /// note.
  /// </summary>
  public void Draw() {
    // wipeColour goes back to 0 before any renderer runs, so a renderer that changes it affects
    // only the current frame.
    GameState.wipeColour=0;
    switch (GameState.mode) {
      case Core.modeSplash:
        SplashRendering.Draw();
        break;

      case Core.modeIntro:
        IntroRendering.Draw();
        break;

      case Core.modeMenu:
        MenuRendering.Draw();
        break;

      case Core.modeGameplay:
        switch (GameState.perspective) {
          default:
            // In the default perspective, the scene for the current location is drawn first and
            // the overview over it; the other perspectives replace the scene entirely.
            switch (GameState.location) {
              default:
                CosmosRendering.Draw();
                break;

              case Core.locationSystem:
                SystemRendering.Draw();
                break;

              case Core.locationBody:
                BodyRendering.Draw();
                break;
            }

            OverviewRendering.Draw();
            break;

          case Core.perspectiveBridge:
            BridgeRendering.Draw();
            break;

          case Core.perspectiveCargo:
            CargoBayRendering.Draw();
            break;

          case Core.perspectiveEngineering:
            EngineeringRendering.Draw();
            break;

          case Core.perspectiveStation:
            StationRendering.Draw();
            break;

          case Core.perspectiveReadyRoom:
            ReadyroomRendering.Draw();
            break;
        }

        // The captain's log is drawn before transmissions, the reverse of the order Process
        // handles them in.
        if (GameState.captainsLogOpen) {
          CaptainsLogRendering.Draw();
        }

        if (GameState.transmissionsOpen) {
          TransmissionsRendering.Draw();
        }

        if (GameState.transitionStage!=0) {
          // The two door images slide with transitionDoor. With screenHeight 50 and midScreenY 25,
          // a door value of 10 puts the top image at y -15 and the bottom one at y 40; at 25 they
          // sit at 0 and 25.
          ImageDrawUtil.DrawImage(Resource.transitionDoorTop,0,GameState.transitionDoor - GameState.midScreenY);
          ImageDrawUtil.DrawImage(Resource.transitionDoorBottom,0,GameState.screenHeight - GameState.transitionDoor);
        }

        // This uses the same Running test that pauses gameplay input in Process.
        if (WriteUtil.saveThread!=null && WriteUtil.saveThread.Status==TaskStatus.Running) {
          GeneralDrawUtil.DrawButton(GameState.text.GetText("autosaving"),GameState.actionInterfaceColour,GameState.midScreenX - 5,1,2);
        }
        break;

      case Core.modeCutscene:
        CutsceneRendering.Draw();
        break;
    }

    // The music note is drawn in every mode, after everything else.
    if (GameState.playMusic) {
      GeneralDrawUtil.DrawCharacter(15,0,'♫',GameState.screenWidth - 1,0);
    }
  }

  /// <summary>
  /// Toggles music on the M key and drives the player only when the setting changes. Comparing
  /// playMusic with lastPlayMusic sends play or stop once per change rather than every frame.
  /// lastPlayMusic is updated even if the player throws, so a failed call is not retried.
  /// </summary>
  private void ProcessMusic(Input input,WindowsMediaPlayer music) {
    if (!GameState.keyLock && input.mKey) {
      GameState.playMusic=!GameState.playMusic;
    }

    if (GameState.playMusic!=GameState.lastPlayMusic) {
      try {
        if (GameState.playMusic) {
          // Loop mode is set before each play so the track repeats.
          music.settings.setMode("loop",true);
          music.controls.play();
        }
        else {
          music.controls.stop();
        }
      }
      catch (global::System.Exception) {

      }

      GameState.lastPlayMusic=GameState.playMusic;
    }
  }

  /// <summary>
  /// Handles gameplay duties outside any single view: leaving to the menu, toggling the captain's
  /// log, running story and events, and the timers for messages, autosave, the transmission flash
  /// and the door transition. Keys are acted on only when keyLock is clear.
  /// </summary>
  private void ProcessGeneralGameplay(Input input) {
    if (!GameState.keyLock) {
      // Escape or Q leaves to the menu unless the log is open. savingTick is set to 15 on Windows
      // and 40 elsewhere, the cosmos is flagged as gone and the message cleared before saving, and
      // the mode switches after Save returns.
      if ((input.escapeKey || input.qKey) && !GameState.captainsLogOpen) {
        GameState.savingTick=ProgramUtil.isWindows ? (short)15 : (short)40;
        GameState.cosmosExists=false;
        GameUtil.SetMessage(null);
        ProgramUtil.Save();
        GameState.mode=Core.modeMenu;
      }

      // The grave key opens and closes the captain's log. Closing copies typedString into the
      // current log line; opening closes transmissions and loads that line into typedString, so
      // one line is edited at a time.
      if (input.gravKey) {
        if (GameState.captainsLogOpen) {
          GameState.captainsLog[GameState.captainsLogLine]=GameState.typedString;
        }
        else {
          GameState.transmissionsOpen=false;
          GameState.typedString=GameState.captainsLog[GameState.captainsLogLine];
        }

        GameState.captainsLogOpen=!GameState.captainsLogOpen;
      }
    }

    StoryProcessing.Process();
    EventsProcessing.Process();

    long currentTime=ProgramUtil.GetMillis();

    // Message countdown, one step per 100 ms or more. A messageTick of 30 keeps a message for at
    // least 3 seconds; once it is 0, each step clears the message, the warning and their counters.
    if (currentTime >= lastMessageUpdate + 100) {
      if (GameState.messageTick > 0) {
        GameState.messageTick--;
      }
      else {
        GameState.lastMessageResource=0;
        GameState.messageQuantity=1;
        GameState.message=null;
        GameState.warning=null;
      }
      lastMessageUpdate=currentTime;
    }

    // Autosave runs only for intervals above 10000 ms, so 0 or any short value turns it off. With
    // 60000, a save happens once at least a minute has passed since the last one or since the game
    // was built.
    if (GameState.autosaveInterval > 10000 && currentTime >= lastAutosaveUpdate + GameState.autosaveInterval) {
      ProgramUtil.Save();
      lastAutosaveUpdate=currentTime;
    }

    // The transmission indicator blinks with the shared flash flag only while the newest
    // transmission is unseen.
    if (GameState.GetLastTransmission()!=null) {
      GameState.flashTransmission=!GameState.GetLastTransmission().seen && GameState.flash;
    }
    else {
      GameState.flashTransmission=false;
    }

    // Door transition, one step per 10 ms or more. Stage 1 raises transitionDoor by 1 per step;
    // when it reaches midScreenY, the seeking location and perspective are applied while the doors
    // are closed. Stage 2 then lowers it back to 0 and ends at stage 0. With midScreenY 25, each
    // half takes 25 steps, so at least 250 ms.
    if (currentTime >= lastTransitionUpdate + 10) {
      switch (GameState.transitionStage) {
        case 1:
          GameState.transitionDoor++;
          if (GameState.transitionDoor >= GameState.midScreenY) {
            GameState.transitionStage=2;
            GameUtil.SetLocation(GameState.seekingLocation);
            GameState.perspective=GameState.seekingPerspective;
          }
          break;

        case 2:
          GameState.transitionDoor--;
          if (GameState.transitionDoor <= 0) {
            GameState.transitionStage=0;
            GameState.transitionDoor=0;
          }
          break;
      }
      lastTransitionUpdate=currentTime;
    }
  }

  /// <summary>
  /// Runs in every mode. Every 200 ms or more it flips flash and moves two animation counters:
  /// tileFrame cycles 0, 1, 2, and marqueeIndex runs from 0 to 1023 and wraps to 0. Since
  /// lastFlashUpdate starts at 0, the first call steps at once.
  /// </summary>
  private void ProcessGeneral() {
    long currentTime=ProgramUtil.GetMillis();

    if (currentTime >= lastFlashUpdate + 200) {
      GameState.flash=!GameState.flash;
      GameState.tileFrame++;
      if (GameState.tileFrame > 2) {
        GameState.tileFrame=0;
      }
      GameState.marqueeIndex++;
      if (GameState.marqueeIndex > 1023) {
        GameState.marqueeIndex=0;
      }
      lastFlashUpdate=currentTime;
    }
  }

  /// <summary>
  /// Builds the space station model. Faces and lines name nodes by their position in the order they
  /// were added: a ring of 0 to 7, a ring of 8 to 23, a ring of 24 to 39, node 40, then nodes 41 to
  /// 47. Each face or line must come after the nodes it names, and adding or removing a node shifts
  /// every later index.
  /// </summary>
  private void SetUp3DMaps() {
    GameState.spaceStationMap=new Map3D(128,128,128,false,true);
    // The first ring has eight nodes around the origin at a radius of about 4: (2.9, 2.9) lies 4.1
    // from the centre.
    GameState.spaceStationMap.AddNode(0,4);
    GameState.spaceStationMap.AddNode(2.9,2.9);
    GameState.spaceStationMap.AddNode(4,0);
    GameState.spaceStationMap.AddNode(2.9,-2.9);
    GameState.spaceStationMap.AddNode(0,-4);
    GameState.spaceStationMap.AddNode(-2.9,-2.9);
    GameState.spaceStationMap.AddNode(-4,0);
    GameState.spaceStationMap.AddNode(-2.9,2.9);
    // Each face joins two neighbouring nodes of the first ring, going round back to node 0.
    GameState.spaceStationMap.AddFace(0,7,0);
    GameState.spaceStationMap.AddFace(7,6,0);
    GameState.spaceStationMap.AddFace(6,5,0);
    GameState.spaceStationMap.AddFace(5,4,0);
    GameState.spaceStationMap.AddFace(4,3,0);
    GameState.spaceStationMap.AddFace(3,2,0);
    GameState.spaceStationMap.AddFace(2,1,0);
    GameState.spaceStationMap.AddFace(1,0,0);
    // The second ring, nodes 8 to 23, lies at a radius of about 6; (1, 6) is 6.08 out.
    GameState.spaceStationMap.AddNode(1,6);
    GameState.spaceStationMap.AddNode(3,5);
    GameState.spaceStationMap.AddNode(5,3);
    GameState.spaceStationMap.AddNode(6,1);
    GameState.spaceStationMap.AddNode(6,-1);
    GameState.spaceStationMap.AddNode(5,-3);
    GameState.spaceStationMap.AddNode(3,-5);
    GameState.spaceStationMap.AddNode(1,-6);
    GameState.spaceStationMap.AddNode(-1,-6);
    GameState.spaceStationMap.AddNode(-3,-5);
    GameState.spaceStationMap.AddNode(-5,-3);
    GameState.spaceStationMap.AddNode(-6,-1);
    GameState.spaceStationMap.AddNode(-6,1);
    GameState.spaceStationMap.AddNode(-5,3);
    GameState.spaceStationMap.AddNode(-3,5);
    GameState.spaceStationMap.AddNode(-1,6);
    // These faces join neighbouring second-ring nodes, with 23 to 8 closing the ring.
    GameState.spaceStationMap.AddFace(8,9,6);
    GameState.spaceStationMap.AddFace(9,10,10);
    GameState.spaceStationMap.AddFace(10,11,6);
    GameState.spaceStationMap.AddFace(11,12,5);
    GameState.spaceStationMap.AddFace(12,13,6);
    GameState.spaceStationMap.AddFace(13,14,5);
    GameState.spaceStationMap.AddFace(14,15,6);
    GameState.spaceStationMap.AddFace(15,16,9);
    GameState.spaceStationMap.AddFace(16,17,6);
    GameState.spaceStationMap.AddFace(17,18,10);
    GameState.spaceStationMap.AddFace(18,19,6);
    GameState.spaceStationMap.AddFace(19,20,5);
    GameState.spaceStationMap.AddFace(20,21,6);
    GameState.spaceStationMap.AddFace(21,22,11);
    GameState.spaceStationMap.AddFace(22,23,6);
    GameState.spaceStationMap.AddFace(23,8,13);
    // The third ring, nodes 24 to 39, lies at a radius of about 8.
    GameState.spaceStationMap.AddNode(1,8);
    GameState.spaceStationMap.AddNode(5,7);
    GameState.spaceStationMap.AddNode(7,5);
    GameState.spaceStationMap.AddNode(8,1);
    GameState.spaceStationMap.AddNode(8,-1);
    GameState.spaceStationMap.AddNode(7,-5);
    GameState.spaceStationMap.AddNode(5,-7);
    GameState.spaceStationMap.AddNode(1,-8);
    GameState.spaceStationMap.AddNode(-1,-8);
    GameState.spaceStationMap.AddNode(-5,-7);
    GameState.spaceStationMap.AddNode(-7,-5);
    GameState.spaceStationMap.AddNode(-8,-1);
    GameState.spaceStationMap.AddNode(-8,1);
    GameState.spaceStationMap.AddNode(-7,5);
    GameState.spaceStationMap.AddNode(-5,7);
    GameState.spaceStationMap.AddNode(-1,8);
    // Each face pairs a second-ring node with the third-ring node added at the same place in its
    // ring, 8 with 24 up to 23 with 39.
    GameState.spaceStationMap.AddFace(8,24,7);
    GameState.spaceStationMap.AddFace(25,9,7);
    GameState.spaceStationMap.AddFace(10,26,7);
    GameState.spaceStationMap.AddFace(27,11,7);
    GameState.spaceStationMap.AddFace(12,28,7);
    GameState.spaceStationMap.AddFace(29,13,7);
    GameState.spaceStationMap.AddFace(14,30,7);
    GameState.spaceStationMap.AddFace(31,15,7);
    GameState.spaceStationMap.AddFace(16,32,7);
    GameState.spaceStationMap.AddFace(33,17,7);
    GameState.spaceStationMap.AddFace(18,34,7);
    GameState.spaceStationMap.AddFace(35,19,7);
    GameState.spaceStationMap.AddFace(20,36,7);
    GameState.spaceStationMap.AddFace(37,21,7);
    GameState.spaceStationMap.AddFace(22,38,7);
    GameState.spaceStationMap.AddFace(39,23,7);
    // Node 40 is the only node given three coordinates. The first sixteen lines run from every
    // second-ring node to it; the next sixteen tie each pair of second-ring nodes to one
    // first-ring node: 8 and 9 to 0, 10 and 11 to 1, up to 22 and 23 to 7.
    GameState.spaceStationMap.AddNode(0,10,0);
    GameState.spaceStationMap.AddLine(true,8,40,7,8);
    GameState.spaceStationMap.AddLine(true,9,40,7,8);
    GameState.spaceStationMap.AddLine(true,10,40,7,8);
    GameState.spaceStationMap.AddLine(true,11,40,7,8);
    GameState.spaceStationMap.AddLine(true,12,40,7,8);
    GameState.spaceStationMap.AddLine(true,13,40,7,8);
    GameState.spaceStationMap.AddLine(true,14,40,7,8);
    GameState.spaceStationMap.AddLine(true,15,40,7,8);
    GameState.spaceStationMap.AddLine(true,16,40,7,8);
    GameState.spaceStationMap.AddLine(true,17,40,7,8);
    GameState.spaceStationMap.AddLine(true,18,40,7,8);
    GameState.spaceStationMap.AddLine(true,19,40,7,8);
    GameState.spaceStationMap.AddLine(true,20,40,7,8);
    GameState.spaceStationMap.AddLine(true,21,40,7,8);
    GameState.spaceStationMap.AddLine(true,22,40,7,8);
    GameState.spaceStationMap.AddLine(true,23,40,7,8);
    GameState.spaceStationMap.AddLine(true,8,0,7,8);
    GameState.spaceStationMap.AddLine(true,9,0,7,8);
    GameState.spaceStationMap.AddLine(true,10,1,7,8);
    GameState.spaceStationMap.AddLine(true,11,1,7,8);
    GameState.spaceStationMap.AddLine(true,12,2,7,8);
    GameState.spaceStationMap.AddLine(true,13,2,7,8);
    GameState.spaceStationMap.AddLine(true,14,3,7,8);
    GameState.spaceStationMap.AddLine(true,15,3,7,8);
    GameState.spaceStationMap.AddLine(true,16,4,7,8);
    GameState.spaceStationMap.AddLine(true,17,4,7,8);
    GameState.spaceStationMap.AddLine(true,18,5,7,8);
    GameState.spaceStationMap.AddLine(true,19,5,7,8);
    GameState.spaceStationMap.AddLine(true,20,6,7,8);
    GameState.spaceStationMap.AddLine(true,21,6,7,8);
    GameState.spaceStationMap.AddLine(true,22,7,7,8);
    GameState.spaceStationMap.AddLine(true,23,7,7,8);
    // Four groups of three faces, each spanning two neighbouring second-ring nodes and their
    // third-ring partners, such as 21, 22, 37 and 38.
    GameState.spaceStationMap.AddFace(38,22,1);
    GameState.spaceStationMap.AddFace(21,37,1);
    GameState.spaceStationMap.AddFace(37,38,1);
    GameState.spaceStationMap.AddFace(26,10,2);
    GameState.spaceStationMap.AddFace(9,25,2);
    GameState.spaceStationMap.AddFace(25,26,2);
    GameState.spaceStationMap.AddFace(15,31,3);
    GameState.spaceStationMap.AddFace(32,16,3);
    GameState.spaceStationMap.AddFace(31,32,3);
    GameState.spaceStationMap.AddFace(17,33,4);
    GameState.spaceStationMap.AddFace(34,18,4);
    GameState.spaceStationMap.AddFace(33,34,4);
    // Nodes 41 to 47; each face below joins two of them, except the last, which joins node 47 to
    // third-ring node 31.
    GameState.spaceStationMap.AddNode(-5.5,1);
    GameState.spaceStationMap.AddNode(-5,1);
    GameState.spaceStationMap.AddNode(5.5,-1);
    GameState.spaceStationMap.AddNode(5,-1);
    GameState.spaceStationMap.AddNode(-4.2,-5.2);
    GameState.spaceStationMap.AddNode(-5,-4.5);
    GameState.spaceStationMap.AddNode(2,-10);
    GameState.spaceStationMap.AddFace(41,42,8);
    GameState.spaceStationMap.AddFace(43,44,8);
    GameState.spaceStationMap.AddFace(45,46,11);
    GameState.spaceStationMap.AddFace(47,31,12);
  }
}
