using System;

namespace Startron {
  /// <summary>
  /// The keys pressed since the last frame, one flag per key. Game.Process reads the lock and then
  /// clears every flag at the end of each frame.
  /// </summary>
  class Input {
    public bool upKey, downKey, leftKey, rightKey;
    public bool enterKey, escapeKey, spaceKey, backSpaceKey;
    public bool gravKey, plusKey, minusKey;
    public bool aKey, bKey, cKey, dKey, eKey, fKey, gKey, hKey, iKey, kKey, lKey, mKey, nKey, oKey, pKey, qKey, rKey, tKey, uKey, vKey, wKey, yKey;

    /// <summary>
    /// True when any key was pressed this frame. Stored as GameState.keyLock, it stops a key that
    /// is still held on the next frame from acting twice.
    /// </summary>
    public bool GetKeyLock() {
      return upKey || downKey || leftKey || rightKey || enterKey || escapeKey || spaceKey || backSpaceKey || gravKey || plusKey || minusKey
        || aKey || bKey || cKey || dKey || eKey || fKey || gKey || hKey || iKey || kKey || lKey || mKey || nKey || oKey || pKey || qKey || rKey || tKey || uKey || vKey || wKey || yKey;
    }

    public void Reset() {
      upKey=downKey=leftKey=rightKey=false;
      enterKey=escapeKey=spaceKey=backSpaceKey=false;
      gravKey=plusKey=minusKey=false;
      aKey=bKey=cKey=dKey=eKey=fKey=gKey=hKey=iKey=kKey=lKey=mKey=nKey=oKey=pKey=qKey=rKey=tKey=uKey=vKey=wKey=yKey=false;
    }

    /// <summary>
    /// Sets the flag of one key press. Letters count with or without Shift; keys the game does not
    /// use are ignored.
    /// </summary>
    public void SetKey(ConsoleKeyInfo key) {
      switch (key.Key) {
        case ConsoleKey.UpArrow: upKey=true; return;
        case ConsoleKey.DownArrow: downKey=true; return;
        case ConsoleKey.LeftArrow: leftKey=true; return;
        case ConsoleKey.RightArrow: rightKey=true; return;
        case ConsoleKey.Enter: enterKey=true; return;
        case ConsoleKey.Escape: escapeKey=true; return;
        case ConsoleKey.Spacebar: spaceKey=true; return;
        case ConsoleKey.Backspace: backSpaceKey=true; return;
        case ConsoleKey.Add: plusKey=true; return;
        case ConsoleKey.Subtract: minusKey=true; return;
      }

      switch (char.ToLowerInvariant(key.KeyChar)) {
        case '`': gravKey=true; break;
        case '+': case '=': plusKey=true; break;
        case '-': case '_': minusKey=true; break;
        case 'a': aKey=true; break;
        case 'b': bKey=true; break;
        case 'c': cKey=true; break;
        case 'd': dKey=true; break;
        case 'e': eKey=true; break;
        case 'f': fKey=true; break;
        case 'g': gKey=true; break;
        case 'h': hKey=true; break;
        case 'i': iKey=true; break;
        case 'k': kKey=true; break;
        case 'l': lKey=true; break;
        case 'm': mKey=true; break;
        case 'n': nKey=true; break;
        case 'o': oKey=true; break;
        case 'p': pKey=true; break;
        case 'q': qKey=true; break;
        case 'r': rKey=true; break;
        case 't': tKey=true; break;
        case 'u': uKey=true; break;
        case 'v': vKey=true; break;
        case 'w': wKey=true; break;
        case 'y': yKey=true; break;
      }
    }
  }
}
