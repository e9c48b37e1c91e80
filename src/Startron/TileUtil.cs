using System.Collections.Generic;

namespace Startron {
  /// <summary>
  /// Tile rules of a body's map. Coordinates are ground-layer cells unless stated; the air cell of
  /// ground cell (x,y) is (x,y+height/2). Callers pass cells off the edge, so reads check bounds.
  /// On the ground layer lie the refinery 107, the factory 108, conveyors 112-119, the controller
  /// 120, and the three networks: monorail 184 (185-191 supplied), road 192 (193-195 populated)
  /// and conduit 196 (197-203 powered). Every other building stands on the air layer.
  /// </summary>
  class TileUtil {
    /// <summary>
    /// Road and monorail tiles, and the buildings that take or give their supply.
    /// </summary>
    public static bool ConnectsRoad(byte tile) {
      return (tile >= 184 && tile <= 195) || (tile >= 105 && tile <= 109) || tile==121 || tile==124;
    }

    /// <summary>
    /// Conduits, and the buildings that take or give power.
    /// </summary>
    public static bool ConnectsWire(byte tile) {
      return (tile >= 196 && tile <= 203) || (tile >= 105 && tile <= 111) || (tile >= 122 && tile <= 124);
    }

    /// <summary>
    /// Builds on the layer the tile belongs to and asks for a super-structure check around it.
    /// </summary>
    public static void AddTile(Entity entity,int x,int y,byte tile) {
      entity.map[x,IsGroundTile(tile) ? y : y + entity.height / 2]=tile;
      GameState.checkForSuperStructureX=x;
      GameState.checkForSuperStructureY=y;
    }

    /// <summary>
    /// A blast by the player (byPlayer) first clears what stands in the air. Otherwise, as when a
    /// hive dies out, the ground construction or hive at (x,y) goes back to bare ground: 99 on a
    /// type 3 planet and 98 elsewhere.
    /// </summary>
    public static void DeconstructTile(Entity entity,int x,int y,bool byPlayer) {
      int air=y + entity.height / 2;
      byte ground=entity.map[x,y];
      if (byPlayer && !TileIsEmpty(entity.map[x,air])) {
        entity.map[x,air]=entity.type==3 ? (byte)15 : (byte)0;
      }
      else if (IsGroundTile(ground) || (ground >= 184 && ground <= 203) || ground==205) {
        entity.map[x,y]=entity.type==3 ? (byte)99 : (byte)98;
      }
    }

    /// <summary>
    /// Sets every network touching (x,y) back to its base level, so that it rebuilds from its
    /// sources over the next supply ticks.
    /// </summary>
    public static void ClearSupply(Entity entity,int x,int y) {
      ClearNetworks(entity.map,entity.height / 2,x,y);
    }

    public static void ClearTempSupply(Entity entity,int x,int y) {
      ClearNetworks(entity.tempMap,entity.height / 2,x,y);
    }

    public static void ClearPower(Entity entity) {
      for (int i=0; i < entity.width; i++) {
        for (int j=0; j < entity.height / 2; j++) {
          if (entity.map[i,j] > 196 && entity.map[i,j] <= 203) {
            entity.map[i,j]=196;
          }
        }
      }
    }

    public static bool TileIsMinable(byte ground) {
      return (ground >= 1 && ground <= 14) || ground==16;
    }

    /// <summary>
    /// Ores and items are their own resource; other codes (free air, buildings) give 0.
    /// </summary>
    public static byte GetResourceFromTile(byte tile) {
      if ((tile >= 1 && tile <= 14) || (tile >= 16 && tile <= 97 && tile!=17 && tile!=94 && tile!=95) || (tile >= 128 && tile <= 144)) {
        return tile;
      }
      return 0;
    }

    /// <summary>
    /// Asked on asteroids and gas giants only: the tiles that link other tiles (conveyors, the
    /// controller and the networks) may bridge void ground; buildings need ground.
    /// </summary>
    public static bool RequiresGround(byte tile) {
      return !((tile >= 112 && tile <= 120) || tile==184 || tile==192 || tile==196);
    }

    public static bool TileIsEmpty(byte air) {
      return air==0 || air==15 || air==17;
    }

    // The network tests below read tempMap, the buffer that a production tick writes, so a level
    // raised earlier in the same tick is not lowered again.

    public static bool IsWire(Entity entity,int x,int y) {
      return InGround(entity,x,y) && entity.tempMap[x,y] >= 196 && entity.tempMap[x,y] <= 203;
    }

    public static bool IsRoad(Entity entity,int x,int y) {
      return InGround(entity,x,y) && entity.tempMap[x,y] >= 192 && entity.tempMap[x,y] <= 195;
    }

    public static bool IsMonorail(Entity entity,int x,int y) {
      return InGround(entity,x,y) && entity.tempMap[x,y] >= 184 && entity.tempMap[x,y] <= 191;
    }

    public static bool IsLesserWire(Entity entity,int x,int y,byte level) {
      return IsWire(entity,x,y) && entity.tempMap[x,y] < level;
    }

    public static bool IsLesserRoad(Entity entity,int x,int y,byte level) {
      return IsRoad(entity,x,y) && entity.tempMap[x,y] < level;
    }

    public static bool IsLesserMonorail(Entity entity,int x,int y,byte level) {
      return IsMonorail(entity,x,y) && entity.tempMap[x,y] < level;
    }

    /// <summary>
    /// A populated road (193 up) or a supplied monorail (185 up) next to (x,y).
    /// </summary>
    public static bool IsAdjacentToPopulatedRoad(Entity entity,int x,int y) {
      return IsPopulated(entity,x - 1,y) || IsPopulated(entity,x + 1,y) || IsPopulated(entity,x,y - 1) || IsPopulated(entity,x,y + 1);
    }

    public static bool IsAdjacentToWire(byte minLevel,Entity entity,int x,int y) {
      return IsWireOf(entity,x - 1,y,minLevel) || IsWireOf(entity,x + 1,y,minLevel) || IsWireOf(entity,x,y - 1,minLevel) || IsWireOf(entity,x,y + 1,minLevel);
    }

    /// <summary>
    /// True when the pattern lies wholly on the map at (x,y) and each of its non-zero cells equals
    /// the map; 0 in a pattern matches anything. pattern[row,column] is compared with
    /// map[x+column,y+row], so a pattern reads as it shows on screen.
    /// </summary>
    public static bool CheckForSuperStructure(byte[,] map,byte[,] pattern,int x,int y) {
      if (x < 0 || y < 0 || x + pattern.GetLength(1) > map.GetLength(0) || y + pattern.GetLength(0) > map.GetLength(1)) {
        return false;
      }
      for (int row=0; row < pattern.GetLength(0); row++) {
        for (int column=0; column < pattern.GetLength(1); column++) {
          if (pattern[row,column]!=0 && map[x + column,y + row]!=pattern[row,column]) {
            return false;
          }
        }
      }
      return true;
    }

    static bool IsGroundTile(byte tile) {
      return tile==107 || tile==108 || (tile >= 112 && tile <= 120) || tile==184 || tile==192 || tile==196;
    }

    static bool InGround(Entity entity,int x,int y) {
      return x >= 0 && x < entity.width && y >= 0 && y < entity.height / 2;
    }

    static bool IsWireOf(Entity entity,int x,int y,byte minLevel) {
      return IsWire(entity,x,y) && entity.tempMap[x,y] >= minLevel;
    }

    static bool IsPopulated(Entity entity,int x,int y) {
      return IsRoad(entity,x,y) && entity.tempMap[x,y] >= 193 || IsMonorail(entity,x,y) && entity.tempMap[x,y] >= 185;
    }

    /// <summary>
    /// The base level of a network tile (184, 192 or 196), or 0 for any other tile.
    /// </summary>
    static byte GetNetwork(byte tile) {
      return tile >= 184 && tile <= 191 ? (byte)184 : tile >= 192 && tile <= 195 ? (byte)192 : tile >= 196 && tile <= 203 ? (byte)196 : (byte)0;
    }

    /// <summary>
    /// (x,y) itself and its four neighbours start a fill each, because a cell just built or
    /// cleared can join or split the networks beside it.
    /// </summary>
    static void ClearNetworks(byte[,] map,int halfHeight,int x,int y) {
      bool[,] done=new bool[map.GetLength(0),halfHeight];
      // Each entry holds the network it was reached from; 0 for the starting cells.
      Stack<(int x,int y,byte network)> cells=new Stack<(int x,int y,byte network)>();
      cells.Push((x,y,0));
      cells.Push((x - 1,y,0));
      cells.Push((x + 1,y,0));
      cells.Push((x,y - 1,0));
      cells.Push((x,y + 1,0));
      while (cells.Count > 0) {
        (int cx,int cy,byte network)=cells.Pop();
        if (cx < 0 || cy < 0 || cx >= map.GetLength(0) || cy >= halfHeight || done[cx,cy]) {
          continue;
        }
        byte here=GetNetwork(map[cx,cy]);
        if (here==0 || (network!=0 && here!=network)) {
          continue;
        }
        done[cx,cy]=true;
        map[cx,cy]=here;
        cells.Push((cx - 1,cy,here));
        cells.Push((cx + 1,cy,here));
        cells.Push((cx,cy - 1,here));
        cells.Push((cx,cy + 1,here));
      }
    }
  }
}
