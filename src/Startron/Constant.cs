using System.Collections.Generic;

namespace Startron {
  /// <summary>
  /// Fixed tables of the game: building costs, shop lists, jobs, options and the super-structure
  /// patterns.
  /// </summary>
  class Constant {
    /// <summary>
    /// Filled by Resource.Load, once.
    /// </summary>
    public static Dictionary<byte,short[,]> BUILDING_IMAGES=new Dictionary<byte,short[,]>();

    /// <summary>
    /// Every building the player can place, with its cost in raw resources that can be mined:
    /// 2 calcygen, 3 potanium, 4 ranium, 5 chronc, 6 cobron, 7 ird, 8 nipper, 9 subalt, 10 gomium,
    /// 11 nitygen, 12 silitz, 13 susnic, 14 letin.
    /// </summary>
    public static BuildTemplate[] BUILD_MENU={
      new BuildTemplate(192,new byte[,] { { 2,1 } }),
      new BuildTemplate(184,new byte[,] { { 7,2 } }),
      new BuildTemplate(196,new byte[,] { { 8,1 } }),
      new BuildTemplate(95,new byte[,] { { 2,2 } }),
      new BuildTemplate(94,new byte[,] { { 11,1 },{ 2,1 } }),
      new BuildTemplate(103,new byte[,] { { 2,3 },{ 5,1 } }),
      new BuildTemplate(110,new byte[,] { { 12,2 },{ 8,1 } }),
      new BuildTemplate(111,new byte[,] { { 4,3 },{ 8,2 } }),
      new BuildTemplate(105,new byte[,] { { 3,3 },{ 7,1 } }),
      new BuildTemplate(106,new byte[,] { { 3,3 },{ 9,1 } }),
      new BuildTemplate(107,new byte[,] { { 7,3 },{ 10,2 } }),
      new BuildTemplate(108,new byte[,] { { 7,3 },{ 6,2 } }),
      new BuildTemplate(109,new byte[,] { { 2,3 },{ 3,2 } }),
      new BuildTemplate(112,new byte[,] { { 3,1 } }),
      new BuildTemplate(113,new byte[,] { { 3,1 } }),
      new BuildTemplate(114,new byte[,] { { 3,1 } }),
      new BuildTemplate(115,new byte[,] { { 3,1 } }),
      new BuildTemplate(116,new byte[,] { { 3,2 } }),
      new BuildTemplate(117,new byte[,] { { 3,2 } }),
      new BuildTemplate(118,new byte[,] { { 3,2 } }),
      new BuildTemplate(119,new byte[,] { { 3,2 } }),
      new BuildTemplate(120,new byte[,] { { 3,1 },{ 8,1 } }),
      new BuildTemplate(122,new byte[,] { { 12,3 },{ 11,2 } }),
      new BuildTemplate(123,new byte[,] { { 2,4 },{ 13,2 } }),
      new BuildTemplate(124,new byte[,] { { 9,2 },{ 12,2 } }),
      new BuildTemplate(125,new byte[,] { { 12,2 },{ 14,1 } }),
    };

    /// <summary>
    /// tile is the damage id: 1 cosmos drive, 2 system drive, 3 communications, 4 telepopper. The
    /// parts they cost are sold in the parts shop.
    /// </summary>
    public static BuildTemplate[] REPAIR_MENU={
      new BuildTemplate(1,new byte[,] { { 134,3 },{ 135,1 } }),
      new BuildTemplate(2,new byte[,] { { 134,2 },{ 135,1 } }),
      new BuildTemplate(3,new byte[,] { { 135,2 },{ 139,1 } }),
      new BuildTemplate(4,new byte[,] { { 144,1 },{ 135,2 } }),
    };

    /// <summary>
    /// Rows in shop order: {add-on id, price}. The id is 0 on the thruster rows 2-4, which change
    /// the engine colour instead.
    /// </summary>
    public static int[,] ADDONS_MENU={
      { 1,500 },
      { 2,2000 },
      { 0,150 },
      { 0,150 },
      { 0,150 },
      { 6,3000 },
      { 7,2500 },
    };

    /// <summary>
    /// Bar jobs: {resource id, amount asked, reward in chits, rating change, delegate}. The
    /// delegate (0 science, 1 tourism, 2 production) is also the station rating changed.
    /// </summary>
    public static int[,] WORK_OPTIONS={
      { 40,5,400,10,0 },
      { 136,3,450,10,0 },
      { 128,10,300,10,1 },
      { 129,10,250,10,1 },
      { 132,10,300,10,2 },
      { 134,5,350,10,2 },
    };

    /// <summary>
    /// Shop lists that the station loads into GameState.currentMenu: {item id, buy price, sell
    /// price}; a buy price of -1 means the shop does not sell the item.
    /// </summary>
    public static int[,] SCRAP_MENU={
      { 47,-1,40 },
      { 130,60,30 },
      { 132,50,25 },
      { 134,80,40 },
      { 141,40,20 },
    };

    public static int[,] PARTS_MENU={
      { 135,90,45 },
      { 139,70,35 },
      { 138,120,60 },
      { 143,150,75 },
      { 144,160,80 },
    };

    public static int[,] PIRATE_MENU={
      { 137,-1,200 },
      { 131,180,90 },
      { 140,100,50 },
      { 142,140,70 },
      { 138,90,60 },
    };

    public static int[,] BAR_MENU={
      { 128,20,10 },
      { 129,25,12 },
      { 133,15,8 },
      { 96,-1,15 },
      { 97,-1,30 },
    };

    public static string[] LANGUAGES={ "english" };

    public static string[] WINDOWS_OPTIONS={ "language","autosave","obfuscateSave","transitionCinematics","interfaceBeep","neutralInterfaceColour","actionInterfaceColour" };
    public static string[] LINUX_OPTIONS={ "language","autosave","obfuscateSave","transitionCinematics","interfaceBeep","linuxWindowRefresh","neutralInterfaceColour","actionInterfaceColour" };

    // Super structures, as [row,column] as they show on screen (TileUtil.CheckForSuperStructure).
    // 0 matches anything. A cell holds either a ground tile or an air building, since building
    // needs bare ground and free air. The ground ring is laid first; the air buildings fill the
    // middle.

    public static byte[,] SUPER_STRUCTURE_VERSE_PORTAL_GROUND={
      { 120,120,120,120,120 },
      { 120,0,0,0,120 },
      { 120,0,0,0,120 },
      { 120,0,0,0,120 },
      { 120,120,120,120,120 },
    };
    public static byte[,] SUPER_STRUCTURE_VERSE_PORTAL_AIR={
      { 0,0,0,0,0 },
      { 0,125,125,125,0 },
      { 0,125,125,125,0 },
      { 0,125,125,125,0 },
      { 0,0,0,0,0 },
    };

    /// <summary>
    /// A loop of one-way conveyors running clockwise round explosion chambers.
    /// </summary>
    public static byte[,] SUPER_STRUCTURE_PARTICLE_ACCELERATOR_GROUND={
      { 113,113,113,113,114 },
      { 112,0,0,0,114 },
      { 112,0,0,0,114 },
      { 112,0,0,0,114 },
      { 112,115,115,115,115 },
    };
    public static byte[,] SUPER_STRUCTURE_PARTICLE_ACCELERATOR_AIR={
      { 0,0,0,0,0 },
      { 0,111,111,111,0 },
      { 0,111,111,111,0 },
      { 0,111,111,111,0 },
      { 0,0,0,0,0 },
    };

    public static byte[,] SUPER_STRUCTURE_SHIP_FACTORY_GROUND={
      { 108,0,108 },
      { 0,0,0 },
      { 108,0,108 },
    };
    public static byte[,] SUPER_STRUCTURE_SHIP_FACTORY_AIR={
      { 0,109,0 },
      { 109,109,109 },
      { 0,109,0 },
    };

    public static byte[,] SUPER_STRUCTURE_TERRAFORMER_GROUND={
      { 107,107,107,107,107 },
      { 107,0,0,0,107 },
      { 107,0,0,0,107 },
      { 107,0,0,0,107 },
      { 107,107,107,107,107 },
    };
    public static byte[,] SUPER_STRUCTURE_TERRAFORMER_AIR={
      { 0,0,0,0,0 },
      { 0,122,122,122,0 },
      { 0,122,122,122,0 },
      { 0,122,122,122,0 },
      { 0,0,0,0,0 },
    };

    public static byte[,] SUPER_STRUCTURE_ENERGY_FUNNEL_GROUND={
      { 116,116,116,116,116 },
      { 116,0,0,0,116 },
      { 116,0,0,0,116 },
      { 116,0,0,0,116 },
      { 116,116,116,116,116 },
    };
    public static byte[,] SUPER_STRUCTURE_ENERGY_FUNNEL_AIR={
      { 0,0,0,0,0 },
      { 0,110,110,110,0 },
      { 0,110,110,110,0 },
      { 0,110,110,110,0 },
      { 0,0,0,0,0 },
    };
  }
}
