using System;
using System.Collections.Generic;
using System.Linq;

namespace Startron;

/// <summary>
/// Builds a new cosmos into GameState: systems on a map joined by n/e/s/w links, the bodies of
/// each system with their maps, the home system (0) and the three named systems, the
/// collectibles and the player's start. Maps use the two stacked layers of Entity: ground rows
/// [0,h) and air rows [h,2h), h = height/2.
/// </summary>
static class CosmosGenerator {
  const int SYSTEM_COUNT=256;
  const double RADIANS=Math.PI / 180;

  static readonly string[] NAME_PREFIXES={ "Al","Bor","Cal","Dra","El","Fen","Gal","Hel","Ix","Jor","Kel","Lum","Mor","Nex","Or","Pra","Qua","Rin","Sol","Tor","Ul","Vex","Wyr","Xan","Yor","Zed" };
  static readonly string[] NAME_SUFFIXES={ "a","on","ia","ar","ex","is","um","or","ix","eon","ara","oth","ulon","iss","en","us","ee","ato" };

  static readonly Random random=new Random();
  static System[] systems;
  static int systemCount;
  static int recursion;
  static int entityCount;
  static byte placeExtraNextTime;
  static int[] entityCounts=new int[10];
  // Rocky planets whose cities survived; the named systems are chosen among them.
  static readonly List<Entity> civilised=new List<Entity>();
  // Centre of the last petroop station placed.
  static int stationX, stationY;

  /// <summary>
  /// Runs on WriteUtil.generationThread. savingTick is set first so the menu cannot start
  /// generation again, and the save starts only once every GameState field is written.
  /// </summary>
  public static void Generate() {
    GameState.savingTick=ProgramUtil.isWindows ? (short)15 : (short)40;
    // The whole cosmos is thrown away and rebuilt until the named systems find their planets.
    while (!GenerateCosmos()) {
    }
    WriteUtil.saveThread=WriteUtil.GetNewSaveThread();
    WriteUtil.saveThread.Start();
  }

  /// <summary>
  /// Fills a body's map for its type. Types 5, 6, 8 and 9 keep an empty map.
  /// </summary>
  public static void GeneratePlanetMap(Entity entity,bool hasCivilisation,bool first) {
    switch (entity.type) {
      case 1: GenerateRocksMap(entity,(byte)(1 + random.Next(3))); break;
      case 2: GenerateMoonMap(entity); break;
      case 3:
        if (GenerateBarrenPlanetMap(entity,hasCivilisation,first)) {
          civilised.Add(entity);
        }
        GeneratePlanetPetroopStation(entity,first);
        break;
      case 4: GenerateGasGiantMap(entity); break;
      case 7: GenerateStationMap(entity); break;
    }
  }

  static bool GenerateCosmos() {
    systems=new System[SYSTEM_COUNT];
    systemCount=0;
    recursion=0;
    placeExtraNextTime=0;
    entityCounts=new int[10];
    civilised.Clear();

    // Systems must all exist before FindConnection runs, because it searches the whole array.
    GenerateSystems();
    FindConnection(0,0);
    // Now and then the links stay in a small cluster round home: such a cosmos is thrown away.
    if (systems.Count(system => !IsLinked(system)) >= 25) {
      return false;
    }
    LinkLeftoverSystems();

    // Lintor is searched from the top, Beeboop from the middle down and Grog from the middle up.
    int lintor=-1, beeboop=-1, grog=-1;
    for (int i=systemCount - 1; i > 0 && lintor < 0; i--) {
      if (IsLinked(systems[i]) && CountPlanets(systems[i],true) > 0) {
        lintor=i;
      }
    }
    for (int i=systemCount / 2; i > 0 && beeboop < 0; i--) {
      if (i!=lintor && IsLinked(systems[i]) && CountPlanets(systems[i],true) > 0) {
        beeboop=i;
      }
    }
    for (int i=systemCount / 2; i < systemCount - 1 && grog < 0; i++) {
      if (i!=lintor && i!=beeboop && IsLinked(systems[i]) && CountPlanets(systems[i],false) >= 2) {
        grog=i;
      }
    }
    if (lintor < 0 || beeboop < 0 || grog < 0) {
      return false;
    }
    NameHomeworld(systems[lintor],"lintorSystem",new[] { "lintorPlanet" },false);
    NameHomeworld(systems[beeboop],"beeboopSystemName",new[] { "beeboopPlanet" },false);
    // Grog's two planets need no civilisation; the system has no sun.
    NameHomeworld(systems[grog],"grogSystemName",new[] { "grogPlanet1","grogPlanet2" },true);
    systems[grog].type=1;

    // After the homeworlds, so that no collectible lands where it cannot be collected.
    PlaceCollectibles(lintor,beeboop,grog);

    GameState.systems=systems;
    GameState.systemCount=systemCount;
    GameState.lintorianSystem=lintor;
    GameState.beeboopSystem=beeboop;
    GameState.grogSystem=grog;
    ResetPlayer();

    string readout=GameState.text.GetText("readoutTitle") + "<br/>" + GameState.text.GetText("readoutSystems") + systemCount + "<br/>" + GameState.text.GetText("readoutWormholes") + systems.Count(system => system.type==3);
    for (int type=1; type <= 7; type++) {
      readout+="<br/>" + GameState.text.GetText("readout" + type) + entityCounts[type];
    }
    GameState.cosmosReadout=readout;
    return true;
  }

  // The player starts on the home planet (system 0, entity 0), on the pump of its petroop
  // station, with the new game's ship, crew and logs.
  static void ResetPlayer() {
    Entity home=systems[0].entities[0];
    GameState.location=Core.locationBody;
    GameState.perspective=Core.perspectiveOverview;
    GameState.inSystem=GameState.lastSystem=0;
    GameState.inEntity=GameState.lastEntity=GameState.targetEntity=0;
    GameState.wormHoleTargetSystem=-1;
    GameState.flipSide=false;
    GameState.bodyPosX=home.lastPlayerX;
    GameState.bodyPosY=home.lastPlayerY;
    GameState.cosmosPosX=systems[0].x;
    GameState.cosmosPosY=systems[0].y;
    GameState.systemPosX=home.x;
    GameState.systemPosY=home.y;
    GameState.shipDirection=0;
    systems[0].visited=true;

    GameState.petroop=GameState.maxPetroop=10;
    GameState.chits=1000;
    GameState.bankChits=GameState.fine=0;
    GameState.crew=new byte[12,2];
    GameState.inventory=new short[30,4];
    GameState.addons=new byte[4];
    GameState.damages=new byte[4];
    GameState.collectibles=new byte[16];
    GameState.storyPoint=0;
    GameState.poweredMineFlag=GameState.poweredRefineryFlag=GameState.poweredYardFlag=false;
    GameState.destructionSystemOn=false;
    GameState.destructionCountdown=0;
    GameState.transmissions=new List<Transmission>();
    Array.Fill(GameState.captainsLog,"");
    GameState.captainsLogLine=0;
    GameState.headline=null;
    GameState.visitedSystems=0;
    GameState.cosmosClock=0;
  }

  // ------------------------------------------------------------------------------------------
  // Systems and links

  // Squared distance to the closest system placed so far; int.MaxValue when there is none.
  static int DistanceToNearestSystem(int x,int y) {
    int minimum=int.MaxValue;
    for (int i=0; i < systemCount; i++) {
      minimum=Math.Min(minimum,(x - systems[i].x) * (x - systems[i].x) + (y - systems[i].y) * (y - systems[i].y));
    }
    return minimum;
  }

  // System 0 is home at the origin; the others lie in -120..119 by -60..59, apart by a squared
  // distance of 5 or more.
  static void GenerateSystems() {
    for (int i=0; i < SYSTEM_COUNT; i++) {
      int x=0, y=0;
      if (i > 0) {
        do {
          x=random.Next(-120,120);
          y=random.Next(-60,60);
        } while (DistanceToNearestSystem(x,y) < 5);
      }
      systems[systemCount]=GenerateSystem(x,y);
      systemCount++;
    }
  }

  // System types (SystemConstants): 1 planet, 3 worm hole, 4–6 dwarfs and binary, 7 black hole,
  // 8–13 stars. The home system is a star of 9–13.
  static System GenerateSystem(int x,int y) {
    bool first=systemCount==0;
    int r=random.Next(100);
    byte type=(byte)(first ? random.Next(9,14) : r < 5 ? 3 : r < 15 ? 1 : r < 30 ? 7 : r < 40 ? random.Next(4,7) : random.Next(8,14));
    System generated=new System(first ? GameState.text.GetText("homeSystem") : GenerateName(),type,0,x,y);
    GenerateEntities(generated,first);
    return generated;
  }

  static bool IsLinked(System system) {
    return system.n!=-1 || system.e!=-1 || system.s!=-1 || system.w!=-1;
  }

  // Directions are 0 north, 1 east, 2 south, 3 west; (d + 2) % 4 is the opposite one.
  static int GetLink(System system,int direction) {
    return direction==0 ? system.n : direction==1 ? system.e : direction==2 ? system.s : system.w;
  }

  static void SetLink(System system,int direction,int target) {
    switch (direction) {
      case 0: system.n=target; break;
      case 1: system.e=target; break;
      case 2: system.s=target; break;
      default: system.w=target; break;
    }
  }

  // The side of system that other lies on: the axis with the larger offset decides, and equal
  // offsets count as east or west. A smaller y is north.
  static int GetSide(System system,System other) {
    if (Math.Abs(other.x - system.x) < Math.Abs(other.y - system.y)) {
      return other.y < system.y ? 0 : 2;
    }
    return other.x > system.x ? 1 : 3;
  }

  // Links a system to the nearest system whose facing slot is free, recursively. A link is
  // made only when both ends have the facing slots free; each end then searches its other
  // three directions.
  static void FindConnection(int systemIndex,int direction) {
    recursion++;
    if (recursion >= 5000) {
      recursion=0;
      return;
    }
    System system=systems[systemIndex];
    int find=FindNearestUnconnectedSystemInDirection(systemIndex,direction);
    if (find > -1) {
      System other=systems[find];
      int side=GetSide(system,other);
      if (GetLink(system,side)==-1 && GetLink(other,(side + 2) % 4)==-1) {
        SetLink(system,side,find);
        SetLink(other,(side + 2) % 4,systemIndex);
        for (int d=0; d < 4; d++) {
          if (d!=side) {
            FindConnection(systemIndex,d);
          }
        }
        for (int d=0; d < 4; d++) {
          if (d!=(side + 2) % 4) {
            FindConnection(find,d);
          }
        }
      }
    }
    recursion--;
  }

  // The direction only decides which slot of the candidate must be free (the one facing back);
  // FindConnection picks the actual side from the offsets.
  static int FindNearestUnconnectedSystemInDirection(int systemIndex,int direction) {
    System system=systems[systemIndex];
    long distance=long.MaxValue;
    int best=-1;
    for (int i=0; i < systemCount; i++) {
      if (i!=systemIndex && i!=system.n && i!=system.s && i!=system.e && i!=system.w && GetLink(systems[i],(direction + 2) % 4)==-1) {
        long newDistance=(system.x - systems[i].x) * (system.x - systems[i].x) + (system.y - systems[i].y) * (system.y - systems[i].y);
        if (newDistance < distance) {
          distance=newDistance;
          best=i;
        }
      }
    }
    return best;
  }

  // Every link FindConnection makes grows out of system 0, so a system it left without links is
  // the only kind that cannot be reached. Each one is linked to the nearest linked system whose
  // facing slot is free; one that finds none becomes a worm hole.
  static void LinkLeftoverSystems() {
    for (int i=1; i < systemCount; i++) {
      System system=systems[i];
      if (IsLinked(system)) {
        continue;
      }
      int best=-1, side=0;
      long distance=long.MaxValue;
      for (int j=0; j < systemCount; j++) {
        System other=systems[j];
        int d=GetSide(system,other);
        if (j!=i && IsLinked(other) && GetLink(other,(d + 2) % 4)==-1) {
          long newDistance=(other.x - system.x) * (other.x - system.x) + (other.y - system.y) * (other.y - system.y);
          if (newDistance < distance) {
            distance=newDistance;
            best=j;
            side=d;
          }
        }
      }
      if (best > -1) {
        SetLink(system,side,best);
        SetLink(systems[best],(side + 2) % 4,i);
      }
      else {
        system.type=3;
      }
    }
  }

  // A prefix and one to three suffixes, at most 12 characters, no letter three times in a row.
  static string GenerateName() {
    string name;
    do {
      name=NAME_PREFIXES[random.Next(NAME_PREFIXES.Length)];
      for (int count=random.Next(1,4), i=0; i < count; i++) {
        name+=NAME_SUFFIXES[random.Next(NAME_SUFFIXES.Length)];
      }
    } while (name.Length > 12);
    for (char c='a'; c <= 'z'; c++) {
      name=name.Replace(new string(c,3),new string(c,2));
    }
    return name;
  }

  // ------------------------------------------------------------------------------------------
  // Bodies

  // Fills system.entities. In the home system entity 0 is the home planet and entity 1 its
  // station; angles are unique multiples of 10 degrees, and the array is sorted by angle.
  static void GenerateEntities(System system,bool first) {
    int rockyPlanetIndex=0, minorPlanetIndex=0, asteroidIndex=0;
    // Read once, so an extra queued while this system fills goes to the next one.
    byte extra=placeExtraNextTime;
    int maxEntities=GetEntityNumberForSystem(system.type);
    if (first && maxEntities < 6) {
      maxEntities=6;
    }
    system.entities=new Entity[maxEntities + (extra==0 ? 0 : 1)];

    if (first) {
      rockyPlanetIndex++;
      Entity home=new Entity(GameState.text.GetText("homePlanet"),3,(byte)random.Next(4),80,0);
      home.ratings[0]=128;
      home.ratings[1]=50;
      home.ratings[2]=10;
      system.entities[0]=home;
      GeneratePlanetMap(home,true,true);
      // The player starts on a pump of the home planet's station. BodyProcessing reads the cell
      // under the ship at (bodyPosX + 128, bodyPosY + 32) on type 3.
      home.lastPlayerX=stationX + 1 - 128;
      home.lastPlayerY=stationY + 1 - 32;
      system.entities[1]=new Entity(GameState.text.GetText("homeStation"),7,0,200,1);
      GeneratePlanetMap(system.entities[1],false,false);
      entityCounts[3]++;
      entityCounts[7]++;
    }

    for (int entityIndex=first ? 2 : 0; entityIndex < maxEntities; entityIndex++) {
      string name;
      int distance;
      byte type=GetEntityForSystem(system);
      byte subType=0;
      bool hasCivilisation=false;
      // No vessels in the home system.
      if (first && type==6) {
        type=3;
      }
      switch (type) {
        case 2:
          minorPlanetIndex++;
          name=system.name + " " + GameState.text.GetText("minor") + " " + minorPlanetIndex;
          distance=random.Next(40,170);
          break;
        case 3:
          rockyPlanetIndex++;
          hasCivilisation=random.Next(10)==0;
          name=hasCivilisation ? GenerateName() : system.name + " " + rockyPlanetIndex;
          distance=random.Next(50,190);
          subType=(byte)random.Next(4);
          break;
        case 4:
          rockyPlanetIndex++;
          name=system.name + " " + rockyPlanetIndex;
          distance=random.Next(50,190);
          subType=(byte)random.Next(5);
          break;
        case 5:
        case 6:
          name=GenerateName();
          distance=random.Next(50,210);
          break;
        case 7:
          name=GenerateName();
          distance=random.Next(90,230);
          break;
        default:
          // Belts are lettered from A within each system.
          name=GameState.text.GetText(systemCount % 3==0 ? "asteroids" : "rocks") + " " + (char)('A' + asteroidIndex);
          asteroidIndex++;
          distance=random.Next(50,130);
          break;
      }
      int angle=random.Next(36) * 10;
      while (system.entities.Any(entity => entity!=null && entity.angle==angle)) {
        angle=random.Next(36) * 10;
      }
      system.entities[entityIndex]=new Entity(name,type,subType,distance,angle);
      GeneratePlanetMap(system.entities[entityIndex],hasCivilisation,false);
      entityCounts[type]++;

      // Every 100th body queues an unknown body (type 8) for the next system, every 200th a type 9.
      entityCount++;
      if (entityCount % 100==0) {
        placeExtraNextTime=8;
      }
      if (entityCount % 200==0) {
        placeExtraNextTime=9;
      }
    }
    if (extra!=0) {
      system.entities[maxEntities]=new Entity(GenerateName(),extra,0,random.Next(50,190),random.Next(36) * 10);
      placeExtraNextTime=0;
    }

    // Every belt after the first moves to the first one's orbit, 15 degrees further round.
    int start=-1, beltDistance=0;
    foreach (Entity entity in system.entities) {
      if (entity.type==1) {
        if (start < 0) {
          start=entity.angle;
          beltDistance=entity.distance;
        }
        else {
          start=(start + 15) % 360;
          entity.distance=beltDistance;
          entity.angle=start;
        }
      }
    }
    // A stable sort, so the home planet (angle 0) stays entity 0.
    system.entities=system.entities.OrderBy(entity => entity.angle).ToArray();
    foreach (Entity entity in system.entities) {
      entity.x=(int)(Math.Sin(entity.angle * RADIANS) * entity.distance);
      entity.y=(int)(-Math.Cos(entity.angle * RADIANS) * 0.5 * entity.distance);
    }
  }

  // How many bodies a system type holds: worm holes 0–1, the sunless and small kinds 0–7, the
  // dim stars (8–11) 2–7 and the rest 4–11.
  static int GetEntityNumberForSystem(byte type) {
    return type==3 ? random.Next(0,2) : type <= 7 ? random.Next(0,8) : type <= 11 ? random.Next(2,8) : random.Next(4,12);
  }

  // Entity types: 1 rocks, 2 moon, 3 planet, 4 gas giant, 5 materials, 6 vessel, 7 station (a
  // second station only from the vessel share). A type the system does not allow is drawn again.
  static byte GetEntityForSystem(System system) {
    int r=random.Next(100);
    // 50–59 stand for a kind of body the game does not have, so they draw again.
    if (r >= 50 && r < 60) {
      return GetEntityForSystem(system);
    }
    byte type=(byte)(r < 20 ? 1 : r < 30 ? 5 : r < 50 ? 2 : r < 75 ? 3 : r < 90 ? 4 : r < 92 || system.entities.Any(entity => entity!=null && entity.type==7) ? 6 : 7);
    bool allowed;
    switch (system.type) {
      case 1: allowed=type!=3 && type!=4; break;
      case 3: allowed=type==6 || type==7; break;
      case 7: allowed=type!=2 && type!=3; break;
      case 4:
      case 5:
      case 6: allowed=type==1 || type==5; break;
      default: allowed=true; break;
    }
    return allowed ? type : GetEntityForSystem(system);
  }

  static int CountPlanets(System system,bool civilisedOnly) {
    return system.entities.Count(entity => entity!=null && entity.type==3 && (!civilisedOnly || civilised.Contains(entity)));
  }

  // Renames a named system and its bodies. Its rocky planets (civilised ones unless grog) take
  // the planet names in turn and get extra cities; Grog's also get an energy funnel and a
  // science rating of 250.
  static void NameHomeworld(System system,string systemKey,string[] planetKeys,bool grog) {
    string systemName=GameState.text.GetText(systemKey);
    int rockyPlanetIndex=0, minorPlanetIndex=0, named=0;
    system.name=systemName;
    foreach (Entity entity in system.entities) {
      if (entity.type==2) {
        minorPlanetIndex++;
        entity.name=systemName + " " + GameState.text.GetText("minor") + " " + minorPlanetIndex;
      }
      else if (entity.type==3 || entity.type==4) {
        rockyPlanetIndex++;
        entity.name=systemName + " " + rockyPlanetIndex;
        if (entity.type==3 && named < planetKeys.Length && (grog || civilised.Contains(entity))) {
          entity.name=GameState.text.GetText(planetKeys[named]);
          for (int i=0; i < 5 + random.Next(30); i++) {
            AddCity(entity);
          }
          if (grog) {
            // A 5x5 clearing of bare ground with the funnel centre (216) in the middle.
            int centreX=23 + named * 33;
            for (int u=centreX - 2; u <= centreX + 2; u++) {
              for (int v=22; v <= 26; v++) {
                SetGround(entity,u,v,99);
                SetAir(entity,u,v,15);
              }
            }
            SetAir(entity,centreX,24,216);
            entity.ratings[0]=250;
          }
          named++;
        }
      }
    }
  }

  // ------------------------------------------------------------------------------------------
  // Maps. Coordinates are ground-layer cells; SetAir writes the cell h rows below.

  static void SetGround(Entity entity,int x,int y,byte tile) {
    if (x >= 0 && x < entity.width && y >= 0 && y < entity.height / 2) {
      entity.map[x,y]=tile;
    }
  }

  static void SetAir(Entity entity,int x,int y,byte tile) {
    if (x >= 0 && x < entity.width && y >= 0 && y < entity.height / 2) {
      entity.map[x,y + entity.height / 2]=tile;
    }
  }

  // One step in a direction (0 up, 1 right, 2 down, 3 left), wrapping round a w by h layer.
  static void Step(ref int x,ref int y,int direction,int w,int h) {
    switch (direction) {
      case 0: y=(y + h - 1) % h; break;
      case 1: x=(x + 1) % w; break;
      case 2: y=(y + 1) % h; break;
      default: x=(x + w - 1) % w; break;
    }
  }

  // A random walk of length steps from a random seed that turns ground onTile into mineral. The
  // direction holds for turnAfter steps and is then drawn again at every step.
  static void AddStringer(Entity entity,byte mineral,int length,int turnAfter,byte onTile) {
    int w=entity.width, h=entity.height / 2;
    int x=random.Next(w), y=random.Next(h);
    int direction=random.Next(4);
    for (int i=0; i < length; i++) {
      Step(ref x,ref y,direction,w,h);
      if (entity.map[x,y]==onTile) {
        entity.map[x,y]=mineral;
      }
      turnAfter--;
      if (turnAfter <= 0) {
        direction=random.Next(4);
      }
    }
  }

  // Ores are the raw resource ids 1–14 and 16.
  static byte RandomOre() {
    return random.Next(10)==0 ? (byte)16 : (byte)random.Next(1,15);
  }

  // Rock belts (64x32 layer) on bare ground 98 over void: 1 large rocks, 2 small rocks, 3 shards.
  static void GenerateRocksMap(Entity entity,byte type) {
    byte[] minerals={ RandomOre(),RandomOre() };
    if (type==1) {
      // One to three big discs, with holes cut into each quarter.
      for (int i=0; i < 1 + random.Next(3); i++) {
        AddBlob(entity,random.Next(16,48),random.Next(8,24),98,64,2);
      }
      int[,] holes={ { 32,0,1,4 },{ 0,16,1,4 },{ 0,0,0,3 },{ 32,16,0,3 } };
      for (int quarter=0; quarter < 4; quarter++) {
        for (int i=0; i < holes[quarter,2] + random.Next(holes[quarter,3]); i++) {
          AddBlob(entity,holes[quarter,0] + random.Next(32),holes[quarter,1] + random.Next(16),0,64,2);
        }
      }
    }
    else {
      // Many small discs (2) or shards (3) of rock, and as many holes.
      int least=type==2 ? 4 : 12, squash=type==2 ? 2 : 8;
      for (int i=0; i < least + random.Next(28); i++) {
        AddBlob(entity,random.Next(64),random.Next(32),98,12,squash);
      }
      for (int i=0; i < least + random.Next(28); i++) {
        AddBlob(entity,random.Next(64),random.Next(32),0,12,squash);
      }
    }
    // Each mineral is laid as 2 x 5 stringers of 5 steps.
    for (int pass=0; pass < 2; pass++) {
      foreach (byte mineral in minerals) {
        for (int i=0; i < 5; i++) {
          AddStringer(entity,mineral,5,5,98);
        }
      }
    }
    // A few dwellings, biospheres and gardens on large and small rocks.
    if (type!=3) {
      for (int i=0; i < random.Next(12); i++) {
        int x=random.Next(64), y=random.Next(32);
        if (entity.map[x,y]==98) {
          SetAir(entity,x,y,new byte[] { 103,122,94 }[random.Next(3)]);
        }
      }
    }
  }

  // Fills a blob of tile around (x,y) as large as the edges of the 64x32 layer allow, up to
  // maxRadius. Rows count squash times, so circles (2) come out twice as wide as tall and
  // shards (8) as thin slivers.
  static void AddBlob(Entity entity,int x,int y,byte tile,int maxRadius,int squash) {
    int radius=Math.Min(Math.Min(Math.Min(x,y * 2),Math.Min(64 - x,(32 - y) * 2)),maxRadius) - 1;
    if (radius < 0) {
      return;
    }
    for (int gx=x - radius; gx <= x + radius; gx++) {
      for (int gy=y - radius / squash; gy <= y + radius / squash; gy++) {
        int dx=gx - x, dy=(gy - y) * squash;
        if (Math.Sqrt(dx * dx + dy * dy) < radius) {
          SetGround(entity,gx,gy,tile);
        }
      }
    }
  }

  // Two sides side by side, each a disc of ground tile centred on the side (moons 64x32,
  // planets 128x64) with a ragged void band at the poles; air is written over the disc unless 0.
  static void AddDisc(Entity entity,byte tile,byte air) {
    int r=entity.width / 4, h=entity.height / 2;
    // Keeps the ground away from the top and bottom edges.
    int dy=entity.distance / 20;
    for (int direction=0; direction < 360; direction++) {
      for (int distance=1; distance < r; distance++) {
        int cx=(int)(Math.Sin(direction * RADIANS) * distance);
        int y=h / 2 + (int)(-Math.Cos(direction * RADIANS) * distance * 0.5);
        byte groundTile=tile;
        if (y < dy || y > h - dy) {
          groundTile=(y==dy - 1 || y==h + 1 - dy) && random.Next(4)!=0 ? tile : (byte)0;
        }
        // The second side mirrors the first.
        foreach (int x in new[] { r + cx,3 * r - cx }) {
          SetGround(entity,x,y,groundTile);
          if (air!=0) {
            SetAir(entity,x,y,air);
          }
        }
      }
    }
  }

  // A moon: bare ground 98 and ore stringers.
  static void GenerateMoonMap(Entity entity) {
    AddDisc(entity,98,0);
    for (int m=0; m < 3; m++) {
      byte mineral=(byte)random.Next(1,15);
      for (int i=0; i < 5; i++) {
        AddStringer(entity,mineral,mineral==1 ? 320 : 20,mineral==1 ? 16 : 1,98);
      }
    }
  }

  // A rocky planet: bare ground 99 under clean air 15 with ore stringers (terraformed ground 100
  // and 101 on the home planet). With civilisation, city walks are laid; it survives only when a
  // road and a dwelling were placed, which is returned.
  static bool GenerateBarrenPlanetMap(Entity entity,bool hasCivilisation,bool first) {
    AddDisc(entity,99,15);
    for (int m=0; m < 5; m++) {
      byte mineral=first ? (byte)(100 + random.Next(2)) : (byte)random.Next(1,15);
      for (int i=0; i < 5; i++) {
        AddStringer(entity,mineral,mineral==1 || mineral >= 100 ? 480 : 30,mineral==1 ? 16 : 1,99);
      }
    }
    int found=0;
    if (hasCivilisation) {
      for (int i=0; i < (first ? 30 : 5 + random.Next(30)); i++) {
        found|=AddCity(entity);
      }
    }
    return found==3;
  }

  // A 50-step walk over the ground: each cell becomes a dwelling (103, one in 8), a yard (109,
  // one in 25 of the rest) or a road (192) under life forms (97) half of the time. Returns 1 if
  // a dwelling and 2 if a road was placed.
  static int AddCity(Entity entity) {
    int x=random.Next(0,256), y=random.Next(0,64);
    int direction=random.Next(4);
    int found=0;
    for (int i=0; i < 50; i++) {
      Step(ref x,ref y,direction,256,64);
      if (entity.map[x,y]!=0) {
        if (random.Next(8)==0) {
          SetGround(entity,x,y,99);
          SetAir(entity,x,y,103);
          found|=1;
        }
        else if (random.Next(25)==0) {
          SetGround(entity,x,y,99);
          SetAir(entity,x,y,109);
        }
        else {
          SetGround(entity,x,y,192);
          SetAir(entity,x,y,random.Next(2)==0 ? (byte)97 : (byte)15);
          found|=2;
        }
      }
      // The walk turns every other step.
      if (i % 2==1) {
        direction=random.Next(4);
      }
    }
    return found;
  }

  // One planet in ten, and always the home planet, gets a road pad in one quarter of a side, well
  // inside the round face, with a dwelling, a wall and two fuel pumps (126), mirrored as a bare
  // pad on the other side. It sets one of the three ratings to 128.
  static void GeneratePlanetPetroopStation(Entity entity,bool first) {
    if (random.Next(10)==0 || first) {
      int x=random.Next(2)==0 ? 84 : 44;
      int y=random.Next(2)==0 ? 20 : 44;
      for (int i=-2; i <= 2; i++) {
        for (int j=-2; j <= 2; j++) {
          SetGround(entity,x + i,y + j,192);
          SetGround(entity,256 - x + i,y + j,192);
        }
      }
      SetAir(entity,x - 1,y - 1,121);
      SetAir(entity,x - 1,y,95);
      SetAir(entity,x,y,95);
      SetAir(entity,x + 1,y,95);
      SetGround(entity,x + 1,y + 1,126);
      SetGround(entity,x - 1,y + 1,126);
      entity.ratings[random.Next(3)]=128;
      stationX=x;
      stationY=y;
    }
  }

  // A gas giant (128x64 layer): ore stringers of bare ground 98 laid along a spiral from radius
  // 63 down to 2 around (64,32), favouring nitygen (11) and plasnon (16).
  static void GenerateGasGiantMap(Entity entity) {
    byte[] minerals=new byte[3];
    for (int i=0; i < minerals.Length; i++) {
      minerals[i]=random.Next(4)==0 ? (byte)random.Next(1,15) : random.Next(2)==0 ? (byte)11 : (byte)16;
    }
    int angle=0;
    int sinceChange=0;
    // The material is drawn again only every 51 rings.
    byte chosenMaterial=minerals[random.Next(minerals.Length)];
    for (int start=63; start > 1; start--) {
      int seedY=(int)(32 + Math.Sin(angle * RADIANS) * start * 0.5);
      if (random.Next(2)==0) {
        for (int stringers=0; stringers < 16; stringers++) {
          int cx=(int)(64 + Math.Cos(angle * RADIANS) * start);
          int cy=seedY;
          for (int i=0; i < 10; i++) {
            Step(ref cx,ref cy,random.Next(4),128,64);
            int r=random.Next(160);
            SetGround(entity,cx,cy,r >= 20 && r < 60 ? chosenMaterial : (byte)98);
          }
        }
      }
      if (sinceChange > 50) {
        chosenMaterial=minerals[random.Next(minerals.Length)];
        sinceChange=0;
      }
      sinceChange++;
      angle+=20;
    }
  }

  // A station (32x32, only the ground layer is read): a hull (95) of rim and cross centred on
  // (16,8), with doors (104) at the four ends of the cross.
  static void GenerateStationMap(Entity entity) {
    int centreX=16, centreY=8;
    for (int direction=0; direction < 360; direction++) {
      for (int distance=10; distance < 14; distance++) {
        SetGround(entity,centreX + (int)(Math.Sin(direction * RADIANS) * distance),centreY + (int)(-Math.Cos(direction * RADIANS) * distance * 0.5),95);
      }
    }
    for (int i=1; i < 31; i++) {
      SetGround(entity,i,centreY,95);
    }
    for (int i=1; i < 15; i++) {
      SetGround(entity,centreX,i,95);
    }
    SetGround(entity,1,centreY,104);
    SetGround(entity,entity.width - 1,centreY,104);
    SetGround(entity,centreX,1,104);
    SetGround(entity,centreX,15,104);
  }

  // Places each collectible 240–253 in an air cell below 240 over ground that is not void (over
  // lithrogen, 1, for 240, 246 and 249), on a random body of types 1–4 (one type only for 245,
  // 246, 249 and 252). Home and the named systems are left out, since nothing can be collected
  // there. Each one gets 128 tries of a system, and 128 tries of a cell on each fitting body.
  static void PlaceCollectibles(int lintor,int beeboop,int grog) {
    for (int id=240; id <= 253; id++) {
      int onlyType=id==245 ? 1 : id==246 || id==249 ? 3 : id==252 ? 2 : 0;
      bool onLithrogen=id==240 || id==246 || id==249;
      bool placed=false;
      for (int retries=0; retries < 128 && !placed; retries++) {
        int systemIndex=random.Next(1,systemCount);
        System system=systems[systemIndex];
        if (systemIndex==lintor || systemIndex==beeboop || systemIndex==grog || system.entities.Length==0) {
          continue;
        }
        Entity entity=system.entities[random.Next(system.entities.Length)];
        if (entity.type < 1 || entity.type > 4 || (onlyType!=0 && entity.type!=onlyType)) {
          continue;
        }
        int h=entity.height / 2;
        for (int tries=0; tries < 128 && !placed; tries++) {
          int x=random.Next(entity.width), y=random.Next(h);
          byte ground=entity.map[x,y];
          if ((onLithrogen ? ground==1 : ground!=0) && entity.map[x,y + h] < 240) {
            entity.map[x,y + h]=(byte)id;
            placed=true;
          }
        }
      }
    }
  }
}
