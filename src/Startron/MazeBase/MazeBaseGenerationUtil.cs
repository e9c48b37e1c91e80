using System;
using System.Collections.Generic;

namespace Startron.MazeBase;

/// <summary>
/// Builds a level's maze and the 3D faces between its cells.
/// </summary>
class MazeBaseGenerationUtil {
  static readonly Random random=new Random();
  static readonly int[,] steps={ { 0,1 },{ 1,0 },{ 0,-1 },{ -1,0 } };

  /// <summary>
  /// A maze carved through the odd cells inside a wall, starting at (1,1). The exit takes the
  /// farthest cell; the doors stand on the way to it, each with its key before it; aliens go
  /// anywhere and baddies in dead ends away from the start.
  /// </summary>
  public static void CreateNewMap() {
    int size=MazeBaseGameState.mapSize;
    byte[,] tiles=new byte[size,size];
    MazeBaseGameState.tiles=tiles;
    for (int x=0; x < size; x++) {
      for (int z=0; z < size; z++) {
        tiles[x,z]=(byte)Tile.WALL;
      }
    }
    var stack=new Stack<(int x,int z)>();
    tiles[1,1]=(byte)Tile.WALKWAY;
    stack.Push((1,1));
    while (stack.Count > 0) {
      var (x,z)=stack.Peek();
      var options=new List<int>();
      for (int s=0; s < 4; s++) {
        int nx=x + 2 * steps[s,0], nz=z + 2 * steps[s,1];
        if (nx > 0 && nx < size - 1 && nz > 0 && nz < size - 1 && tiles[nx,nz] == (byte)Tile.WALL) options.Add(s);
      }
      if (options.Count == 0) {
        stack.Pop();
        continue;
      }
      int step=options[random.Next(options.Count)];
      tiles[x + steps[step,0],z + steps[step,1]]=(byte)Tile.WALKWAY;
      tiles[x + 2 * steps[step,0],z + 2 * steps[step,1]]=(byte)Tile.WALKWAY;
      stack.Push((x + 2 * steps[step,0],z + 2 * steps[step,1]));
    }

    // The way from the farthest cell back to the start.
    int[,] distance=Distances(false);
    int ex=1, ez=1;
    for (int x=0; x < size; x++) {
      for (int z=0; z < size; z++) {
        if (distance[x,z] > distance[ex,ez]) { ex=x; ez=z; }
      }
    }
    var path=new List<(int x,int z)>();
    for (int x=ex, z=ez; distance[x,z] > 0;) {
      for (int s=0; s < 4; s++) {
        if (distance[x + steps[s,0],z + steps[s,1]] == distance[x,z] - 1) {
          x+=steps[s,0];
          z+=steps[s,1];
          path.Insert(0,(x,z));
          break;
        }
      }
    }
    tiles[ex,ez]=(byte)Tile.EXIT;

    // Doors from the last to the first: each key goes where the start reaches with that door shut.
    int doors=MazeBaseConstant.DOORS_PER_LEVEL[MazeBaseGameState.level];
    var taken=new List<(int,int)>();
    for (int k=0; k < doors; k++) taken.Add(path[(k + 1) * path.Count / (doors + 1)]);
    for (int k=doors - 1; k >= 0; k--) {
      tiles[taken[k].Item1,taken[k].Item2]=(byte)Tile.DOOR;
      Place(Tile.KEY,1,Distances(false),1,false,taken);
    }
    Place(Tile.ALIEN,MazeBaseConstant.POINTS_PER_LEVEL[MazeBaseGameState.level],Distances(true),1,false,taken);
    Place(Tile.BADDY,MazeBaseConstant.BADDIES_PER_LEVEL[MazeBaseGameState.level],Distances(true),3,true,taken);

    MazeBaseGameState.positionX=1;
    MazeBaseGameState.positionZ=1;
    MazeBaseGameState.direction=tiles[1,2] != (byte)Tile.WALL ? (int)Direction.SOUTH : (int)Direction.EAST;
    MazeBaseGameState.keys=0;
    MazeBaseGameState.swordPosition=0;
    MazeBaseGameState.vignetteTicks=0;
    MazeBaseGameState.cattoFrame=(byte)Catto.LOOK_LEFT;
    MazeBaseGameState.camAngle=MazeBaseGameState.direction * 90;
    GameState.cam3DAY=MazeBaseGameState.camAngle;
    GameState.cam3DX=4 * MazeBaseGameState.positionX * MazeBaseGameState.wallSize;
    GameState.cam3DZ=4 * MazeBaseGameState.positionZ * MazeBaseGameState.wallSize;

    // The minimap: walls grey, the rest white and the player brown.
    short[,] map=Resource.textures[17].bitmap;
    for (int x=0; x < size; x++) {
      for (int z=0; z < size; z++) {
        map[25 - x,z + 6]=(short)(tiles[x,z] == (byte)Tile.WALL ? 8 : 15);
      }
    }
    map[25 - MazeBaseGameState.positionX,MazeBaseGameState.positionZ + 6]=6;

    CalculateGeometry();
    MazeBaseGameState.state=(byte)MazeBaseGameStateEnum.GAME;
  }

  /// <summary>
  /// Steps from the start to each cell over the cells that can be walked onto (and doors, if
  /// doorsOpen); -1 where it doesn't reach.
  /// </summary>
  static int[,] Distances(bool doorsOpen) {
    byte[,] tiles=MazeBaseGameState.tiles;
    var distance=new int[tiles.GetLength(0),tiles.GetLength(1)];
    for (int x=0; x < tiles.GetLength(0); x++) {
      for (int z=0; z < tiles.GetLength(1); z++) distance[x,z]=-1;
    }
    var queue=new Queue<(int x,int z)>();
    distance[1,1]=0;
    queue.Enqueue((1,1));
    while (queue.Count > 0) {
      var (x,z)=queue.Dequeue();
      for (int s=0; s < 4; s++) {
        int nx=x + steps[s,0], nz=z + steps[s,1];
        if (distance[nx,nz] == -1 && (IsOpen(tiles[nx,nz]) || (doorsOpen && tiles[nx,nz] == (byte)Tile.DOOR))) {
          distance[nx,nz]=distance[x,z] + 1;
          queue.Enqueue((nx,nz));
        }
      }
    }
    return distance;
  }

  /// <summary>
  /// Puts up to count tiles on random walkway cells at least minDistance steps from the start, not
  /// in taken, and with a single way in if deadEnd.
  /// </summary>
  static void Place(Tile tile,int count,int[,] distance,int minDistance,bool deadEnd,List<(int,int)> taken) {
    byte[,] tiles=MazeBaseGameState.tiles;
    var cells=new List<(int,int)>();
    for (int x=1; x < tiles.GetLength(0) - 1; x++) {
      for (int z=1; z < tiles.GetLength(1) - 1; z++) {
        int ways=0;
        for (int s=0; s < 4; s++) {
          if (tiles[x + steps[s,0],z + steps[s,1]] != (byte)Tile.WALL) ways++;
        }
        if (tiles[x,z] == (byte)Tile.WALKWAY && distance[x,z] >= minDistance && !taken.Contains((x,z)) && (!deadEnd || ways == 1)) cells.Add((x,z));
      }
    }
    for (int i=0; i < count && cells.Count > 0; i++) {
      var cell=cells[random.Next(cells.Count)];
      cells.Remove(cell);
      taken.Add(cell);
      tiles[cell.Item1,cell.Item2]=(byte)tile;
    }
  }

  static bool IsOpen(byte tile) {
    return tile == (byte)Tile.WALKWAY || tile == (byte)Tile.OPEN_DOOR || tile == (byte)Tile.KEY || tile == (byte)Tile.ALIEN;
  }

  /// <summary>
  /// A node on every cell corner, and a face on each edge between a cell that isn't walkway and
  /// one that can be walked onto, its left end first as seen from the open cell (the renderer
  /// draws only faces whose first node is on the left).
  /// </summary>
  public static void CalculateGeometry() {
    int size=MazeBaseGameState.mapSize, wall=MazeBaseGameState.wallSize;
    byte[,] tiles=MazeBaseGameState.tiles;
    var geometry=new Map3D((size + 1) * (size + 1),size * size * 4,0,true,true);
    for (int i=0; i <= size; i++) {
      for (int j=0; j <= size; j++) {
        geometry.AddNode((4 * i - 2) * wall,(4 * j - 2) * wall);
      }
    }
    for (int x=0; x < size; x++) {
      for (int z=0; z < size; z++) {
        if (tiles[x,z] == (byte)Tile.WALKWAY) continue;
        for (int s=0; s < 4; s++) {
          int ox=steps[s,0], oz=steps[s,1];
          if (x + ox < 0 || x + ox >= size || z + oz < 0 || z + oz >= size || !IsOpen(tiles[x + ox,z + oz])) continue;
          int a=(x + (ox + oz + 1) / 2) * (size + 1) + z + (oz - ox + 1) / 2;
          int b=(x + (ox - oz + 1) / 2) * (size + 1) + z + (oz + ox + 1) / 2;
          geometry.AddFace(a,b,TextureOf(tiles[x,z],x,z));
        }
      }
    }
    MazeBaseGameState.geometry=geometry;
  }

  /// <summary>
  /// Resource.textures slots; the wall corners at every sixth cell carry the minimap.
  /// </summary>
  static int TextureOf(byte tile,int x,int z) {
    switch (tile) {
      case (byte)Tile.ALIEN: return 15;
      case (byte)Tile.EXIT: return 16;
      case (byte)Tile.BADDY: return 18;
      case (byte)Tile.BADDY_ATK: return 19;
      case (byte)Tile.DOOR: return 20;
      case (byte)Tile.KEY: return 21;
      case (byte)Tile.OPEN_DOOR: return 22;
      default: return x % 6 == 0 && z % 6 == 0 ? 17 : 14;
    }
  }
}
