namespace Startron;

/// <summary>
/// A 3D model of walls (faces) and edges (lines) between nodes on the floor plan. Face and line
/// arguments are node indexes in the order the nodes were added; lastNode, lastFace and lastLine
/// count what has been added.
/// </summary>
class Map3D {
  public Node3D[] nodes;
  public Face3D[] faces;
  public Line3D[] lines;
  public int lastNode=0, lastFace=0, lastLine=0;
  /// <summary>
  /// A map with a ceiling has its lines hidden.
  /// </summary>
  public bool drawCeiling;

  public Map3D(int maxNodes,int maxFaces,int maxLines,bool drawCeiling,bool drawFloor) {
    nodes=new Node3D[maxNodes];
    faces=new Face3D[maxFaces];
    lines=new Line3D[maxLines];
    this.drawCeiling=drawCeiling;
  }

  public void AddNode(double x,double z) {
    AddNode(x,0,z);
  }

  public void AddNode(double x,double y,double z) {
    nodes[lastNode++]=new Node3D { x=x, y=y, z=z };
  }

  public void AddFace(int nodeIndexA,int nodeIndexB,int textureIndex) {
    faces[lastFace++]=new Face3D { nodeIndexA=nodeIndexA, nodeIndexB=nodeIndexB, textureIndex=textureIndex };
  }

  public void AddLine(bool top,int nodeIndexA,int nodeIndexB,short lightColour,short darkColour) {
    lines[lastLine++]=new Line3D { top=top, nodeIndexA=nodeIndexA, nodeIndexB=nodeIndexB, lightColour=lightColour, darkColour=darkColour };
  }
}

/// <summary>
/// A point of the model (y is the height). The renderer projects it each frame into drawX (the
/// screen column), drawY (the half-height of a wall there) and angleToNode (its bearing from the
/// camera in degrees).
/// </summary>
class Node3D {
  public double x, y, z;
  public int drawX;
  public double drawY;
  public double angleToNode;
}

/// <summary>
/// A vertical wall from node A to node B, drawn with Resource.textures[textureIndex]. It is seen
/// only from the side where A is on the left.
/// </summary>
class Face3D {
  public int nodeIndexA, nodeIndexB, textureIndex;
}

/// <summary>
/// An edge between two nodes, drawn along the top (or mirrored along the bottom) with a light and
/// a dark colour.
/// </summary>
class Line3D {
  public int nodeIndexA, nodeIndexB;
  public bool top;
  public short lightColour, darkColour;
}
