using System;

namespace Startron;

/// <summary>
/// The textured wall renderer of the station walkway and the maze. Callers project the nodes
/// themselves and hand in screen columns and pixel rows; the pixel buffer has two rows per text
/// cell, so midScreenY is in pixel rows. Per column it keeps the nearest face of each buffer type
/// (0 solid walls, 1 and 2 see-through things drawn over them in that order). A pixel of -1 is
/// empty, and a texel of -1 is transparent; empty pixels leave the screen underneath as it was.
/// </summary>
class Graphics3DUtil {
  public static int screenWidth, midScreenX, midScreenY;
  /// <summary>
  /// Floor and ceiling rows nearer than this many pixel rows to the horizon are far away and take
  /// the dark colours; 0 lights them all.
  /// </summary>
  public static int ambientLight;
  static int screenHeight;
  static short[,] pixels;
  // Per buffer type and column: the texture (-1 none), the half-height in pixel rows (larger is
  // nearer), where the column crosses the face (0 at node A to 1 at node B) and the row offset.
  static int[,] faceTexture;
  static double[,] faceHalfHeight, faceU;
  static int[,] faceOffset;

  public static void SetUp(short w,short h) {
    screenWidth=w;
    screenHeight=h;
    midScreenX=w / 2;
    midScreenY=h;
    pixels=new short[w,h * 2];
    faceTexture=new int[3,w];
    faceHalfHeight=new double[3,w];
    faceU=new double[3,w];
    faceOffset=new int[3,w];
    ClearBuffers();
  }

  public static void ClearBuffers() {
    for (int x=0; x < screenWidth; x++) {
      for (int y=0; y < screenHeight * 2; y++) {
        pixels[x,y]=-1;
      }
      for (int layer=0; layer < 3; layer++) {
        faceTexture[layer,x]=-1;
        faceHalfHeight[layer,x]=-1;
      }
    }
  }

  /// <summary>
  /// The face runs from column x1 (top edge yTopA) to x2 (bottom edge yBottomB), mirrored around
  /// midScreenY, and is moved up by yOffset rows. It is kept in each column where it is taller,
  /// so nearer, than the face already there.
  /// </summary>
  public static void AddFaceToDepthBuffer(byte bufferType,int textureIndex,int x1,int yTopA,int x2,int yBottomB,int yOffset) {
    for (int x=Math.Max(x1,0); x < Math.Min(x2,screenWidth); x++) {
      double u=(x - x1) / (double)(x2 - x1);
      double halfHeight=(midScreenY - yTopA) * (1 - u) + (yBottomB - midScreenY) * u;
      if (halfHeight > faceHalfHeight[bufferType,x]) {
        faceTexture[bufferType,x]=textureIndex;
        faceHalfHeight[bufferType,x]=halfHeight;
        faceU[bufferType,x]=u;
        faceOffset[bufferType,x]=yOffset;
      }
    }
  }

  /// <summary>
  /// Above each face the texture's ceiling (or nothing without one), below it the floor (or
  /// nothing), so a see-through face shows what its own room has.
  /// </summary>
  public static void DrawCeilingsAndFloors() {
    for (int x=0; x < screenWidth; x++) {
      for (int layer=0; layer < 3; layer++) {
        if (Visible(layer,x)) {
          Texture texture=Resource.textures[faceTexture[layer,x]];
          int horizon=midScreenY - faceOffset[layer,x];
          for (int y=0; y < screenHeight * 2; y++) {
            int fromHorizon=Math.Abs(y - horizon);
            if (y < Top(layer,x)) {
              pixels[x,y]=!texture.hasCeiling ? (short)-1 : fromHorizon < ambientLight ? texture.darkCeiling : texture.lightCeiling;
            } else if (y >= Bottom(layer,x)) {
              pixels[x,y]=!texture.drawFloor ? (short)-1 : fromHorizon < ambientLight ? texture.darkFloor : texture.lightFloor;
            }
          }
        }
      }
    }
  }

  /// <summary>
  /// Only the part of the line inside the buffer is walked, so an end far off screen (a node right
  /// at the camera projects to an endless height) costs no time.
  /// </summary>
  public static void DrawLine(short c,int x1,int y1,int x2,int y2) {
    double dx=(double)x2 - x1, dy=(double)y2 - y1, from=0, to=1;
    if (!Clip(x1,dx,screenWidth - 1,ref from,ref to) || !Clip(y1,dy,screenHeight * 2 - 1,ref from,ref to)) {
      return;
    }
    double startX=x1 + dx * from, startY=y1 + dy * from;
    int steps=(int)Math.Ceiling(Math.Max(Math.Abs(dx),Math.Abs(dy)) * (to - from));
    for (int i=0; i <= steps; i++) {
      int x=(int)Math.Round(steps == 0 ? startX : startX + dx * (to - from) * i / steps);
      int y=(int)Math.Round(steps == 0 ? startY : startY + dy * (to - from) * i / steps);
      if (x >= 0 && x < screenWidth && y >= 0 && y < screenHeight * 2) {
        pixels[x,y]=c;
      }
    }
  }

  /// <summary>
  /// Narrows [from, to] to the part of start + t * delta that lies in [0, max].
  /// </summary>
  static bool Clip(double start,double delta,double max,ref double from,ref double to) {
    if (delta == 0) {
      return start >= 0 && start <= max;
    }
    double a=-start / delta, b=(max - start) / delta;
    from=Math.Max(from,Math.Min(a,b));
    to=Math.Min(to,Math.Max(a,b));
    return from <= to;
  }

  /// <summary>
  /// Texture-maps the buffer types 0, 1 and 2 in turn; transparent texels leave what is behind.
  /// </summary>
  public static void DrawWalls() {
    for (int layer=0; layer < 3; layer++) {
      for (int x=0; x < screenWidth; x++) {
        if (Visible(layer,x)) {
          short[,] bitmap=Resource.textures[faceTexture[layer,x]].bitmap;
          int top=Top(layer,x), bottom=Bottom(layer,x);
          int u=Math.Min((int)(faceU[layer,x] * bitmap.GetLength(0)),bitmap.GetLength(0) - 1);
          for (int y=Math.Max(top,0); y < Math.Min(bottom,screenHeight * 2); y++) {
            short texel=bitmap[u,(y - top) * bitmap.GetLength(1) / (bottom - top)];
            if (texel != -1) {
              pixels[x,y]=texel;
            }
          }
        }
      }
    }
  }

  /// <summary>
  /// Copies the cells inside the margins to the screen with half blocks, leaving empty pixels.
  /// </summary>
  public static void DrawScreenBuffer(int marginX,int marginY) {
    for (int x=marginX; x < screenWidth - marginX; x++) {
      for (int y=marginY; y < screenHeight - marginY; y++) {
        short top=pixels[x,y * 2], bottom=pixels[x,y * 2 + 1];
        if (top == bottom) {
          if (top != -1) GeneralDrawUtil.DrawCharacter(top,top,'█',x,y);
        } else if (bottom == -1) {
          GeneralDrawUtil.DrawCharacter(top,'▀',x,y);
        } else if (top == -1) {
          GeneralDrawUtil.DrawCharacter(bottom,'▄',x,y);
        } else {
          GeneralDrawUtil.DrawCharacter(top,bottom,'▀',x,y);
        }
      }
    }
  }

  // A see-through face behind the solid wall of its column is hidden.
  static bool Visible(int layer,int x) {
    return faceTexture[layer,x] != -1 && (layer == 0 || faceHalfHeight[layer,x] > faceHalfHeight[0,x]);
  }

  static int Top(int layer,int x) {
    return (int)Math.Round(midScreenY - faceOffset[layer,x] - faceHalfHeight[layer,x]);
  }

  static int Bottom(int layer,int x) {
    return (int)Math.Round(midScreenY - faceOffset[layer,x] + faceHalfHeight[layer,x]);
  }
}
