/*
 * Loads every scene and image asset for the game into static fields, so the rest of the program
 * reads shared data once Load has run. Scenes come back from InputUtil.LoadScene as string arrays
 * and images from InputUtil.LoadImage as two-dimensional short grids. Load must assign the
 * structure fields before it registers them in Constant.BUILDING_IMAGES, because each registration
 * stores whatever reference the field holds at that moment. Item images go into a jagged array
 * indexed by item code, which leaves gaps between the filled groups.
 */
namespace Startron
{
    class Image
    {
        /// <summary>
        /// Every field in this class stays null until Load assigns it, so code that reads them
        /// before Load gets null.
        /// </summary>
        public static short[,] title1, title2, title3, title4;
        /// <summary>
        /// The ship explosion is kept as three separate frames rather than an array, so code that
        /// plays it must name each field in turn.
        /// </summary>
        public static short[,] introShip, introShipExplode1, introShipExplode2, introShipExplode3;
        public static short[,] introCockpit1, introCockpit2, introCockpit3, introCockpit4, introOperator, introCatto;
        public static short[,] introCaptain1, introCaptain2, introCaptain3;
        public static short[,] biosphere, conduit, controller, conveyor, dwelling, explosionChamber, extractor, factory, garden, hotel, lab, mine, refinery, road, sunlightAbsorber, wall, yard;
        /// <summary>
        /// Indexed directly by item code: items[code] gives that item's image, and codes Load never
        /// assigns return null.
        /// </summary>
        public static short[][,] items;
        /// <summary>
        /// Each scene is held as the string array returned by InputUtil.LoadScene.
        /// </summary>
        public static string[] bridgeScene, readyroomScene, cargoBayScene, engineeringScene, stationScene, databaseScene, partsScene, pirateScene, addonsScene, scrapScene, barScene, barcadeScene, arcadeScene;
        /// <summary>
        /// Fills the fields in a fixed order: scenes, then the title and intro images, then the
        /// structure images, then the building-code mapping, and last the item table.
        /// </summary>
        public static void Load()
        {
            //Load scenes
            bridgeScene = InputUtil.LoadScene("scene/bridge");
            // All scene paths are given relative, under the scene folder name, and InputUtil
            // decides how they are resolved.
            readyroomScene = InputUtil.LoadScene("scene/readyroom");
            cargoBayScene = InputUtil.LoadScene("scene/cargoBay");
            engineeringScene = InputUtil.LoadScene("scene/engineering");
            stationScene = InputUtil.LoadScene("scene/station");
            databaseScene = InputUtil.LoadScene("scene/database");
            partsScene = InputUtil.LoadScene("scene/parts");
            pirateScene = InputUtil.LoadScene("scene/pirate");
            addonsScene = InputUtil.LoadScene("scene/addons");
            scrapScene = InputUtil.LoadScene("scene/scrap");
            barScene = InputUtil.LoadScene("scene/bar");
            barcadeScene = InputUtil.LoadScene("scene/barcade");
            arcadeScene = InputUtil.LoadScene("scene/arcade");

            //Load images
            title1 = InputUtil.LoadImage("title1");
            title2 = InputUtil.LoadImage("title2");
            title3 = InputUtil.LoadImage("title3");
            title4 = InputUtil.LoadImage("title4");

            introShip = InputUtil.LoadImage("intro/ship");

            // The three frames are numbered in the order their file names suggest, 1 to 3.
            introShipExplode1 = InputUtil.LoadImage("intro/shipExplode1");
            introShipExplode2 = InputUtil.LoadImage("intro/shipExplode2");
            introShipExplode3 = InputUtil.LoadImage("intro/shipExplode3");

            introCockpit1 = InputUtil.LoadImage("intro/cockpit1");
            introCockpit2 = InputUtil.LoadImage("intro/cockpit2");
            introCockpit3 = InputUtil.LoadImage("intro/cockpit3");
            introCockpit4 = InputUtil.LoadImage("intro/cockpit4");
            introOperator = InputUtil.LoadImage("intro/operator");
            introCatto = InputUtil.LoadImage("intro/catto");

            introCaptain1 = InputUtil.LoadImage("intro/captain1");
            introCaptain2 = InputUtil.LoadImage("intro/captain2");
            introCaptain3 = InputUtil.LoadImage("intro/captain3");




            // This block has to come before the BUILDING_IMAGES registrations below. Moving it
            // after them would register null for every building code.
            biosphere = InputUtil.LoadImage("structure/biosphere");
            conduit = InputUtil.LoadImage("structure/conduit");
            controller = InputUtil.LoadImage("structure/controller");
            conveyor = InputUtil.LoadImage("structure/conveyor");
            dwelling = InputUtil.LoadImage("structure/dwelling");
            explosionChamber = InputUtil.LoadImage("structure/explosionChamber");
            extractor = InputUtil.LoadImage("structure/extractor");
            factory = InputUtil.LoadImage("structure/factory");
            garden = InputUtil.LoadImage("structure/garden");
            hotel = InputUtil.LoadImage("structure/hotel");
            lab = InputUtil.LoadImage("structure/lab");
            mine = InputUtil.LoadImage("structure/mine");
            refinery = InputUtil.LoadImage("structure/refinery");
            road = InputUtil.LoadImage("structure/road");
            sunlightAbsorber = InputUtil.LoadImage("structure/sunlightAbsorber");
            wall = InputUtil.LoadImage("structure/wall");
            yard = InputUtil.LoadImage("structure/yard");


            //Load building images

            Constant.BUILDING_IMAGES.Add(192, road);
            // Road (192) and conduit (196) sit apart from the main range of building codes, which
            // runs from 94 to 124.
            Constant.BUILDING_IMAGES.Add(196, conduit);
            Constant.BUILDING_IMAGES.Add(95, wall);
            Constant.BUILDING_IMAGES.Add(94, garden);
            Constant.BUILDING_IMAGES.Add(103, dwelling);
            Constant.BUILDING_IMAGES.Add(110, sunlightAbsorber);
            Constant.BUILDING_IMAGES.Add(111, explosionChamber);
            Constant.BUILDING_IMAGES.Add(105, mine);
            Constant.BUILDING_IMAGES.Add(106, extractor);
            Constant.BUILDING_IMAGES.Add(107, refinery);
            Constant.BUILDING_IMAGES.Add(108, factory);
            Constant.BUILDING_IMAGES.Add(109, yard);
            // Codes 112 through 119 all map to the single conveyor array. Because they share one
            // reference, a change to that array shows up under all eight codes.
            Constant.BUILDING_IMAGES.Add(112, conveyor);
            Constant.BUILDING_IMAGES.Add(114, conveyor);
            Constant.BUILDING_IMAGES.Add(115, conveyor);
            Constant.BUILDING_IMAGES.Add(113, conveyor);
            Constant.BUILDING_IMAGES.Add(116, conveyor);
            Constant.BUILDING_IMAGES.Add(117, conveyor);
            Constant.BUILDING_IMAGES.Add(118, conveyor);
            Constant.BUILDING_IMAGES.Add(119, conveyor);
            Constant.BUILDING_IMAGES.Add(120, controller);
            // Code 121 gets no entry here, and neither do 101, 102 or 104, so a lookup for any of
            // them finds nothing this method added.
            Constant.BUILDING_IMAGES.Add(122, biosphere);
            Constant.BUILDING_IMAGES.Add(123, hotel);
            Constant.BUILDING_IMAGES.Add(124, lab);

            //Load item images

            items = new short[255][,];

            // The array created just above has length 255, so valid codes are 0 to 254. Slot 0 is
            // never filled, so code 0 reads back as null.
            items[1] = InputUtil.LoadImage("item/lithrogen");
            items[2] = InputUtil.LoadImage("item/calcygen");
            items[3] = InputUtil.LoadImage("item/potanium");
            items[4] = InputUtil.LoadImage("item/ranium");
            items[5] = InputUtil.LoadImage("item/chronc");
            items[6] = InputUtil.LoadImage("item/cobron");
            items[7] = InputUtil.LoadImage("item/ird");
            items[8] = InputUtil.LoadImage("item/nipper");
            items[9] = InputUtil.LoadImage("item/subalt");
            items[10] = InputUtil.LoadImage("item/gomium");
            items[11] = InputUtil.LoadImage("item/nitygen");
            items[12] = InputUtil.LoadImage("item/silitz");
            items[13] = InputUtil.LoadImage("item/susnic");
            items[14] = InputUtil.LoadImage("item/letin");
            items[15] = InputUtil.LoadImage("item/oxorine");
            items[16] = InputUtil.LoadImage("item/plasnon");

            // This second group runs from 32 to 46, and its names follow the base items in order:
            // 1 maps to 32, 2 to 33, and so on up to 15 mapping to 46. Slot 47 stays null.
            items[32] = InputUtil.LoadImage("item/lithrogenCanister");
            items[33] = InputUtil.LoadImage("item/condensedCalcygen");
            items[34] = InputUtil.LoadImage("item/potaniumLattice");
            items[35] = InputUtil.LoadImage("item/powderedRanium");
            items[36] = InputUtil.LoadImage("item/chroncBar");
            items[37] = InputUtil.LoadImage("item/refinedCobron");
            items[38] = InputUtil.LoadImage("item/irdBar");
            items[39] = InputUtil.LoadImage("item/nipperBar");
            items[40] = InputUtil.LoadImage("item/subaltBar");
            items[41] = InputUtil.LoadImage("item/gomiumBar");
            items[42] = InputUtil.LoadImage("item/nitygenCanister");
            items[43] = InputUtil.LoadImage("item/silitzPellets");
            items[44] = InputUtil.LoadImage("item/refinedSusnic");
            items[45] = InputUtil.LoadImage("item/letinBar");
            items[46] = InputUtil.LoadImage("item/oxorineCanister");

            // Only codes 64 and 65 are filled in this block, which leaves 47 to 63 and 66 to 95
            // null.
            items[64] = InputUtil.LoadImage("item/silird");
            items[65] = InputUtil.LoadImage("item/calron");

            // Codes 96 and 97 stand alone, and the next filled run starts at 128, so 98 to 127
            // read back as null.
            items[96] = InputUtil.LoadImage("item/organics");
            items[97] = InputUtil.LoadImage("item/lifeForms");
            items[128] = InputUtil.LoadImage("item/juice");
            items[129] = InputUtil.LoadImage("item/fluff");
            items[130] = InputUtil.LoadImage("item/hardMetal");
            items[131] = InputUtil.LoadImage("item/enrichedRanium");
            items[132] = InputUtil.LoadImage("item/metal");
            items[133] = InputUtil.LoadImage("item/crayons");
            items[134] = InputUtil.LoadImage("item/metalPlating");
            items[135] = InputUtil.LoadImage("item/conductor");
            items[136] = InputUtil.LoadImage("item/sunlightCup");
            items[137] = InputUtil.LoadImage("item/valuables");
            items[138] = InputUtil.LoadImage("item/fuel");
            items[139] = InputUtil.LoadImage("item/glass");
            items[140] = InputUtil.LoadImage("item/poison");
            items[141] = InputUtil.LoadImage("item/softMetal");

            // Plasnon is base code 16, but its canister is stored here at 142 and not at 47.
            items[142] = InputUtil.LoadImage("item/plasnonCanister");

            items[143] = InputUtil.LoadImage("item/transparentPlating");
            items[144] = InputUtil.LoadImage("item/hardPlating");

            // The last group covers 240 to 253. Slot 254 is the final valid index and is left
            // null, and any code of 255 or higher throws IndexOutOfRangeException because the
            // array length is 255.
            items[240] = InputUtil.LoadImage("item/urchin");
            items[241] = InputUtil.LoadImage("item/socks");
            items[242] = InputUtil.LoadImage("item/record");
            items[243] = InputUtil.LoadImage("item/ship");
            items[244] = InputUtil.LoadImage("item/relic");
            items[245] = InputUtil.LoadImage("item/437");
            items[246] = InputUtil.LoadImage("item/scrolls");
            items[247] = InputUtil.LoadImage("item/beandog");
            items[248] = InputUtil.LoadImage("item/fossil");
            items[249] = InputUtil.LoadImage("item/trash");
            items[250] = InputUtil.LoadImage("item/blade");
            items[251] = InputUtil.LoadImage("item/robuddy");
            items[252] = InputUtil.LoadImage("item/footprint");
            // Flag fills 253, which is the highest slot this method assigns.
            items[253] = InputUtil.LoadImage("item/flag");

        }
    }
}
