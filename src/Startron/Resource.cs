/*
 * Loads every scene, image, texture, item sprite and slide sequence into static fields that the
 * rest of the program reads directly. Load fills them in a fixed order: scene text first, then the
 * still images, then the Texture table, then the building-image map and item table, and last the
 * two slide sequences. Later steps read fields set by earlier ones, so moving a slide or
 * building-image entry above the LoadImage call it uses would store null there. Until Load has
 * run, every field here except the two grey planetside colours is null.
 */
namespace Startron
{
    class Resource
    {
        /// <summary>
        /// Each image is the two-dimensional short array returned by ReadUtil.LoadImage and stays
        /// null until Load assigns it.
        /// </summary>
        public static short[,] title1;
        public static short[,] title2;
        public static short[,] title3;
        public static short[,] title4;
        
        /// <summary>
        /// Two door images kept as separate fields, loaded from the image root like the title
        /// frames.
        /// </summary>
        public static short[,] transitionDoorTop;
        public static short[,] transitionDoorBottom;
        
        /// <summary>
        /// Read by introSlides at the end of Load. The three explode images go into one slide
        /// together, and the cockpit images go in as pairs.
        /// </summary>
        public static short[,] introShip;
        public static short[,] introShipExplode1;
        public static short[,] introShipExplode2;
        public static short[,] introShipExplode3;
        public static short[,] introCockpit1;
        public static short[,] introCockpit2;
        public static short[,] introCockpit3;
        public static short[,] introCockpit4;
        public static short[,] introOperator;
        public static short[,] introCatto;
        public static short[,] introCaptain1;
        public static short[,] introCaptain2;
        public static short[,] introCaptain3;

        /// <summary>
        /// Read by cutsceneSlides at the end of Load, with the same ship, three-frame explosion and
        /// single-frame layout as the intro ship images.
        /// </summary>
        public static short[,] cutsceneShip;
        public static short[,] cutsceneShipExplode1;
        public static short[,] cutsceneShipExplode2;
        public static short[,] cutsceneShipExplode3;
        public static short[,] cutsceneDebris;

        /// <summary>
        /// Structure images, each registered in Constant.BUILDING_IMAGES under one or more numeric
        /// ids during Load.
        /// </summary>
        public static short[,] biosphere;
        public static short[,] conduit;
        public static short[,] controller;
        public static short[,] conveyor;
        public static short[,] crystal;
        public static short[,] dwelling;
        public static short[,] explosionChamber;
        public static short[,] extractor;
        public static short[,] factory;
        public static short[,] garden;
        public static short[,] hotel;
        public static short[,] lab;
        public static short[,] mine;
        public static short[,] monorail;
        public static short[,] refinery;
        public static short[,] road;
        public static short[,] sunlightAbsorber;
        public static short[,] wall;
        public static short[,] yard;

        /// <summary>
        /// Loaded from the item folder but kept in its own field rather than in items.
        /// </summary>
        public static short[,] cobweb;

        /// <summary>
        /// Item sprites indexed by item id. Load sizes it to 255 entries and fills only scattered
        /// ids, so any other index, including 0 and 254, reads null.
        /// </summary>
        public static short[][,] items;

        /// <summary>
        /// Scene text as string arrays from ReadUtil.LoadScene, one field per location.
        /// </summary>
        public static string[] bridgeScene;
        public static string[] shipScene;
        public static string[] readyroomScene;
        public static string[] cargoBayScene;
        public static string[] engineeringScene;
        public static string[] databaseScene;
        public static string[] partsScene;
        public static string[] pirateScene;
        public static string[] addonsScene;
        public static string[] scrapScene;
        public static string[] barScene;
        public static string[] barcadeScene;
        public static string[] arcadeScene;
        public static string[] tableScene;
        public static string[] bankScene;
        public static string[] administrationScene;

        /// <summary>
        /// Slide sequences built at the end of Load from the intro and cutscene images above.
        /// </summary>
        public static Slide[] introSlides;
        public static Slide[] cutsceneSlides;

        /// <summary>
        /// Texture table indexed by slot number. Load creates 32 slots and fills 0 to 22, so 23 to
        /// 31 stay null.
        /// </summary>
        public static Texture[] textures;

        /// <summary>
        /// Light and dark grey, the dust colours of grey planets.
        /// </summary>
        public static short greyPlanetside1 = 7, greyPlanetside2 = 8;

        /// <summary>
        /// Must run before anything reads these fields. If a ReadUtil call throws, Load stops there
        /// and every field assigned after that call stays null.
        /// </summary>
        public static void Load()
        {
            // Scene paths carry the scene/ prefix. Image paths below have no folder for the title
            // and transition images, and use intro/, cutscene/, structure/, item/ or textures/
            // otherwise.
            bridgeScene = ReadUtil.LoadScene("scene/bridge");
            shipScene = ReadUtil.LoadScene("scene/ship");
            readyroomScene = ReadUtil.LoadScene("scene/readyroom");
            cargoBayScene = ReadUtil.LoadScene("scene/cargoBay");
            engineeringScene = ReadUtil.LoadScene("scene/engineering");
            databaseScene = ReadUtil.LoadScene("scene/database");
            partsScene = ReadUtil.LoadScene("scene/parts");
            pirateScene = ReadUtil.LoadScene("scene/pirate");
            addonsScene = ReadUtil.LoadScene("scene/addons");
            scrapScene = ReadUtil.LoadScene("scene/scrap");

            barScene = ReadUtil.LoadScene("scene/bar");
            barcadeScene = ReadUtil.LoadScene("scene/barcade");
            arcadeScene = ReadUtil.LoadScene("scene/arcade");
            tableScene = ReadUtil.LoadScene("scene/table");

            bankScene = ReadUtil.LoadScene("scene/bank");
            administrationScene = ReadUtil.LoadScene("scene/administration");

            // Four title frames kept as separate fields rather than an array.
            title1 = ReadUtil.LoadImage("title1");
            title2 = ReadUtil.LoadImage("title2");
            title3 = ReadUtil.LoadImage("title3");
            title4 = ReadUtil.LoadImage("title4");

            transitionDoorTop = ReadUtil.LoadImage("transitionDoorTop");
            transitionDoorBottom = ReadUtil.LoadImage("transitionDoorBottom");

            introShip = ReadUtil.LoadImage("intro/ship");
            introShipExplode1 = ReadUtil.LoadImage("intro/shipExplode1");
            introShipExplode2 = ReadUtil.LoadImage("intro/shipExplode2");
            introShipExplode3 = ReadUtil.LoadImage("intro/shipExplode3");

            introCockpit1 = ReadUtil.LoadImage("intro/cockpit1");
            introCockpit2 = ReadUtil.LoadImage("intro/cockpit2");
            introCockpit3 = ReadUtil.LoadImage("intro/cockpit3");
            introCockpit4 = ReadUtil.LoadImage("intro/cockpit4");

            introOperator = ReadUtil.LoadImage("intro/operator");

            introCatto = ReadUtil.LoadImage("intro/catto");

            introCaptain1 = ReadUtil.LoadImage("intro/captain1");
            introCaptain2 = ReadUtil.LoadImage("intro/captain2");
            introCaptain3 = ReadUtil.LoadImage("intro/captain3");


            // Loaded before the cutscene slides at the end of Load, which hold these arrays.
            cutsceneShip = ReadUtil.LoadImage("cutscene/ship");
            cutsceneShipExplode1 = ReadUtil.LoadImage("cutscene/shipExplode1");
            cutsceneShipExplode2 = ReadUtil.LoadImage("cutscene/shipExplode2");
            cutsceneShipExplode3 = ReadUtil.LoadImage("cutscene/shipExplode3");
            cutsceneDebris = ReadUtil.LoadImage("cutscene/debris");


            // Each structure image is loaded once here and then shared through the building-image
            // map below, so the single conveyor array serves eight ids.
            biosphere = ReadUtil.LoadImage("structure/biosphere");
            conduit = ReadUtil.LoadImage("structure/conduit");
            controller = ReadUtil.LoadImage("structure/controller");
            conveyor = ReadUtil.LoadImage("structure/conveyor");
            crystal = ReadUtil.LoadImage("structure/crystal");
            dwelling = ReadUtil.LoadImage("structure/dwelling");
            explosionChamber = ReadUtil.LoadImage("structure/explosionChamber");
            extractor = ReadUtil.LoadImage("structure/extractor");
            factory = ReadUtil.LoadImage("structure/factory");
            garden = ReadUtil.LoadImage("structure/garden");
            hotel = ReadUtil.LoadImage("structure/hotel");
            lab = ReadUtil.LoadImage("structure/lab");
            mine = ReadUtil.LoadImage("structure/mine");
            monorail = ReadUtil.LoadImage("structure/monorail");
            refinery = ReadUtil.LoadImage("structure/refinery");
            road = ReadUtil.LoadImage("structure/road");
            sunlightAbsorber = ReadUtil.LoadImage("structure/sunlightAbsorber");
            wall = ReadUtil.LoadImage("structure/wall");
            yard = ReadUtil.LoadImage("structure/yard");

            cobweb = ReadUtil.LoadImage("item/cobweb");


            // Slots are filled out of numeric order: 0 and 5 to 10 first, then 1 and 2, then 11,
            // then 3 and 4, then 12 and 13. Each write targets its own index, so the order does
            // not change the result.
            textures = new Texture[32];
            // After each image come its width, height, bufferType, hasCeiling and drawFloor (see
            // Texture).
            textures[0] = new Texture(ReadUtil.LoadImage("textures/station/wall"), 32, 32, 0, false, true);
            // Floor colours are set after construction. Textures built with drawFloor false, such
            // as slots 7 and 12, get none and keep whatever the Texture constructor leaves.
            textures[0].lightFloor = 9;
            textures[0].darkFloor = 1;
            // Closed door, window, open door, shop front, display, counter and bank all use the
            // station floor pair 9 and 1 set on slot 0.
            textures[5] = new Texture(ReadUtil.LoadImage("textures/station/closedDoor"), 32, 32, 0, false, true);
            textures[5].lightFloor = 9;
            textures[5].darkFloor = 1;
            // Window, open door and shop front use bufferType 1, as do the maze points, baddy,
            // baddyAttack and key textures. Plain walls use 0, and the display, counter, maze goal
            // and open maze door use 2.
            textures[6] = new Texture(ReadUtil.LoadImage("textures/station/window"), 32, 32, 1, false, true);
            textures[6].lightFloor = 9;
            textures[6].darkFloor = 1;
            // Grating passes drawFloor false and is given no floor colours.
            textures[7] = new Texture(ReadUtil.LoadImage("textures/station/grating"), 32, 32, 0, false, false);
            // Display is the only station texture 48 high instead of 32. The maze goal at slot 16
            // is the other 48-high texture.
            textures[8] = new Texture(ReadUtil.LoadImage("textures/station/display"), 32, 48, 2, false, false);
            textures[8].lightFloor = 9;
            textures[8].darkFloor = 1;
            textures[9] = new Texture(ReadUtil.LoadImage("textures/station/openDoor"), 32, 32, 1, false, true);
            textures[9].lightFloor = 9;
            textures[9].darkFloor = 1;
            textures[10] = new Texture(ReadUtil.LoadImage("textures/station/shopFront"), 32, 32, 1, false, true);
            textures[10].lightFloor = 9;
            textures[10].darkFloor = 1;
            // Slots 1 to 4 reuse the station wall image but turn hasCeiling on and set their
            // own floor and ceiling colours, so the same wall reads as different areas.
            textures[1] = new Texture(ReadUtil.LoadImage("textures/station/wall"), 32, 32, 0, true, true);
            // Slots 1, 3 and 4 share light floor 1 and ceilings 7 and 8, and differ only in
            // darkFloor: 5, 6 and 4. Slot 2 uses light floor 7, dark floor 1 and ceilings 5 and 7.
            textures[1].lightFloor = 1;
            textures[1].darkFloor = 5;
            textures[1].lightCeiling = 7;
            textures[1].darkCeiling = 8;
            textures[2] = new Texture(ReadUtil.LoadImage("textures/station/wall"), 32, 32, 0, true, true);
            textures[2].lightFloor = 7;
            textures[2].darkFloor = 1;
            textures[2].lightCeiling = 5;
            textures[2].darkCeiling = 7;
            // Counter is built between the wall variants but lives at slot 11, with the station
            // floor pair 9 and 1.
            textures[11] = new Texture(ReadUtil.LoadImage("textures/station/counter"), 32, 32, 2, false, true);
            textures[11].lightFloor = 9;
            textures[11].darkFloor = 1;
            textures[3] = new Texture(ReadUtil.LoadImage("textures/station/wall"), 32, 32, 0, true, true);
            textures[3].lightFloor = 1;
            textures[3].darkFloor = 6;
            textures[3].lightCeiling = 7;
            textures[3].darkCeiling = 8;
            textures[4] = new Texture(ReadUtil.LoadImage("textures/station/wall"), 32, 32, 0, true, true);
            textures[4].lightFloor = 1;
            textures[4].darkFloor = 4;
            textures[4].lightCeiling = 7;
            textures[4].darkCeiling = 8;
            // Slot 12 draws no floor and so has no floor colours, like the grating.
            textures[12] = new Texture(ReadUtil.LoadImage("textures/station/ship"), 32, 32, 0, false, false);
            textures[13] = new Texture(ReadUtil.LoadImage("textures/station/bank"), 32, 32, 0, false, true);
            textures[13].lightFloor = 9;
            textures[13].darkFloor = 1;

            // Maze textures 14 to 22 all turn hasCeiling on and share one palette: light floor 1,
            // light ceiling 7, and 0 for both dark colours. A change meant for the whole maze has
            // to be repeated in every one of these slots.
            textures[14] = new Texture(ReadUtil.LoadImage("textures/maze/wall"), 32, 32, 0, true, true);
            textures[14].lightFloor = 1;
            textures[14].darkFloor = 0;
            textures[14].lightCeiling = 7;
            textures[14].darkCeiling = 0;
            textures[15] = new Texture(ReadUtil.LoadImage("textures/maze/points"), 32, 32, 1, true, true);
            textures[15].lightFloor = 1;
            textures[15].darkFloor = 0;
            textures[15].lightCeiling = 7;
            textures[15].darkCeiling = 0;
            // The goal is the 48-high maze texture and uses bufferType 2.
            textures[16] = new Texture(ReadUtil.LoadImage("textures/maze/goal"), 32, 48, 2, true, true);
            textures[16].lightFloor = 1;
            textures[16].darkFloor = 0;
            textures[16].lightCeiling = 7;
            textures[16].darkCeiling = 0;
            textures[17] = new Texture(ReadUtil.LoadImage("textures/maze/map"), 32, 32, 0, true, true);
            textures[17].lightFloor = 1;
            textures[17].darkFloor = 0;
            textures[17].lightCeiling = 7;
            textures[17].darkCeiling = 0;
            textures[18] = new Texture(ReadUtil.LoadImage("textures/maze/baddy"), 32, 32, 1, true, true);
            textures[18].lightFloor = 1;
            textures[18].darkFloor = 0;
            textures[18].lightCeiling = 7;
            textures[18].darkCeiling = 0;
            textures[19] = new Texture(ReadUtil.LoadImage("textures/maze/baddyAttack"), 32, 32, 1, true, true);
            textures[19].lightFloor = 1;
            textures[19].darkFloor = 0;
            textures[19].lightCeiling = 7;
            textures[19].darkCeiling = 0;
            textures[20] = new Texture(ReadUtil.LoadImage("textures/maze/door"), 32, 32, 0, true, true);
            textures[20].lightFloor = 1;
            textures[20].darkFloor = 0;
            textures[20].lightCeiling = 7;
            textures[20].darkCeiling = 0;
            textures[21] = new Texture(ReadUtil.LoadImage("textures/maze/key"), 32, 32, 1, true, true);
            textures[21].lightFloor = 1;
            textures[21].darkFloor = 0;
            textures[21].lightCeiling = 7;
            textures[21].darkCeiling = 0;
            // The open maze door uses bufferType 2, while the closed door at slot 20 uses 0.
            textures[22] = new Texture(ReadUtil.LoadImage("textures/maze/openDoor"), 32, 32, 2, true, true);
            textures[22].lightFloor = 1;
            textures[22].darkFloor = 0;
            textures[22].lightCeiling = 7;
            textures[22].darkCeiling = 0;

            // Maps numeric building ids to the structure images loaded above. Ids 112 to 119 all
            // point at the same conveyor array, so those eight ids draw the same image. Id 121 is
            // not registered between 120 and 122.
            Constant.BUILDING_IMAGES.Add(192, road);
            Constant.BUILDING_IMAGES.Add(184, monorail);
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
            Constant.BUILDING_IMAGES.Add(112, conveyor);
            Constant.BUILDING_IMAGES.Add(114, conveyor);
            Constant.BUILDING_IMAGES.Add(115, conveyor);
            Constant.BUILDING_IMAGES.Add(113, conveyor);
            Constant.BUILDING_IMAGES.Add(116, conveyor);
            Constant.BUILDING_IMAGES.Add(117, conveyor);
            Constant.BUILDING_IMAGES.Add(118, conveyor);
            Constant.BUILDING_IMAGES.Add(119, conveyor);
            Constant.BUILDING_IMAGES.Add(120, controller);
            Constant.BUILDING_IMAGES.Add(122, biosphere);
            Constant.BUILDING_IMAGES.Add(123, hotel);
            Constant.BUILDING_IMAGES.Add(124, lab);
            Constant.BUILDING_IMAGES.Add(125, crystal);

            // Ids come in groups: 1 to 16, 32 to 47, 64 and 65, 96 and 97, 128 to 144, and 240 to
            // 253. A new item id needs a sprite assigned here, or reading that index yields null.
            items = new short[255][,];
            items[1] = ReadUtil.LoadImage("item/lithrogen");
            items[2] = ReadUtil.LoadImage("item/calcygen");
            items[3] = ReadUtil.LoadImage("item/potanium");
            items[4] = ReadUtil.LoadImage("item/ranium");
            items[5] = ReadUtil.LoadImage("item/chronc");
            items[6] = ReadUtil.LoadImage("item/cobron");
            items[7] = ReadUtil.LoadImage("item/ird");
            items[8] = ReadUtil.LoadImage("item/nipper");
            items[9] = ReadUtil.LoadImage("item/subalt");
            items[10] = ReadUtil.LoadImage("item/gomium");
            items[11] = ReadUtil.LoadImage("item/nitygen");
            items[12] = ReadUtil.LoadImage("item/silitz");
            items[13] = ReadUtil.LoadImage("item/susnic");
            items[14] = ReadUtil.LoadImage("item/letin");
            items[15] = ReadUtil.LoadImage("item/oxorine");
            items[16] = ReadUtil.LoadImage("item/plasnon");
            items[32] = ReadUtil.LoadImage("item/lithrogenCanister");
            items[33] = ReadUtil.LoadImage("item/condensedCalcygen");
            items[34] = ReadUtil.LoadImage("item/potaniumLattice");
            items[35] = ReadUtil.LoadImage("item/powderedRanium");
            items[36] = ReadUtil.LoadImage("item/chroncBar");
            items[37] = ReadUtil.LoadImage("item/refinedCobron");
            items[38] = ReadUtil.LoadImage("item/irdBar");
            items[39] = ReadUtil.LoadImage("item/nipperBar");
            items[40] = ReadUtil.LoadImage("item/subaltBar");
            items[41] = ReadUtil.LoadImage("item/gomiumBar");
            items[42] = ReadUtil.LoadImage("item/nitygenCanister");
            items[43] = ReadUtil.LoadImage("item/silitzPellets");
            items[44] = ReadUtil.LoadImage("item/refinedSusnic");
            items[45] = ReadUtil.LoadImage("item/letinBar");
            items[46] = ReadUtil.LoadImage("item/oxorineCanister");
            items[47] = ReadUtil.LoadImage("item/meteor");
            items[64] = ReadUtil.LoadImage("item/silird");
            items[65] = ReadUtil.LoadImage("item/calron");
            items[96] = ReadUtil.LoadImage("item/organics");
            items[97] = ReadUtil.LoadImage("item/lifeForms");
            items[128] = ReadUtil.LoadImage("item/juice");
            items[129] = ReadUtil.LoadImage("item/fluff");
            items[130] = ReadUtil.LoadImage("item/hardMetal");
            items[131] = ReadUtil.LoadImage("item/enrichedRanium");
            items[132] = ReadUtil.LoadImage("item/metal");
            items[133] = ReadUtil.LoadImage("item/crayons");
            items[134] = ReadUtil.LoadImage("item/metalPlating");
            items[135] = ReadUtil.LoadImage("item/conductor");
            items[136] = ReadUtil.LoadImage("item/sunlightCup");
            items[137] = ReadUtil.LoadImage("item/valuables");
            items[138] = ReadUtil.LoadImage("item/fuel");
            items[139] = ReadUtil.LoadImage("item/glass");
            items[140] = ReadUtil.LoadImage("item/poison");
            items[141] = ReadUtil.LoadImage("item/softMetal");
            items[142] = ReadUtil.LoadImage("item/plasnonCanister");
            items[143] = ReadUtil.LoadImage("item/transparentPlating");
            items[144] = ReadUtil.LoadImage("item/hardPlating");
            items[240] = ReadUtil.LoadImage("item/urchin");
            items[241] = ReadUtil.LoadImage("item/socks");
            items[242] = ReadUtil.LoadImage("item/record");
            items[243] = ReadUtil.LoadImage("item/ship");
            items[244] = ReadUtil.LoadImage("item/relic");
            items[245] = ReadUtil.LoadImage("item/437");
            items[246] = ReadUtil.LoadImage("item/scrolls");
            items[247] = ReadUtil.LoadImage("item/beandog");
            items[248] = ReadUtil.LoadImage("item/fossil");
            items[249] = ReadUtil.LoadImage("item/trash");
            items[250] = ReadUtil.LoadImage("item/blade");
            items[251] = ReadUtil.LoadImage("item/robuddy");
            items[252] = ReadUtil.LoadImage("item/footprint");
            items[253] = ReadUtil.LoadImage("item/flag");


            // Each Slide takes a leading number, three text lines, up to three images and a
            // trailing number. Here a leading 0 goes with no image or one, 1 and 3 with two, and 2
            // with three. A sentence that does not fit on one line is split across the text
            // arguments, as in the mechanic and Catto slides. The first leading-3 slide passes
            // null where the next one passes introCatto.
            introSlides = new Slide[]
            {
                new Slide(0, "IN A.D. 2101", "", "", 40),
                new Slide(0, "IN A.D. 2101", "", "", introShip, 20),
                new Slide(0, "", "", "", introShip, 10),
                new Slide(0, "WAR WAS BEGINNING", "", "", introShip, 10),
                new Slide(2, "WAR WAS BEGINNING", "", "", introShipExplode1, introShipExplode2, introShipExplode3, 20),
                new Slide(0, "WAR WAS BEGINNING", "", "", 5),
                new Slide(1, "", "", "", introCockpit1, introCockpit2, 15),
                new Slide(1, "CAPTAIN: WHAT HAPPEN ?", "", "", introCockpit1, introCockpit2, 20),
                new Slide(1, "MECHANIC: SOMEBODY SET UP US", "THE BOMB.", "", introCockpit1, introCockpit2, 20),
                new Slide(0, "OPERATOR: WE GET SIGNAL.", "", "", introOperator, 20),
                new Slide(0, "OPERATOR: WE GET SIGNAL.", "", "CAPTAIN: WHAT !", introOperator, 10),
                new Slide(1, "", "", "", introCockpit1, introCockpit2, 5),
                new Slide(1, "OPERATOR: MAIN SCREEN TURN ON.", "", "", introCockpit1, introCockpit2, 15),
                new Slide(1, "CAPTAIN: IT'S YOU !!", "", "", introCockpit3, introCockpit4, 40),
                new Slide(0, "CATTO: HOW ARE YOU GENTLEMEN !!", "", "", introCatto, 20),
                new Slide(0, "CATTO: I CAN HAS ALL YOUR BASES.", "", "", introCatto, 30),
                new Slide(0, "CATTO: YOU ARE ON THE WAY TO", "DESTRUCTION.", "", introCatto, 30),
                new Slide(3, "CAPTAIN: WHAT YOU SAY !!", "", "", null, introCaptain1, 40),
                new Slide(3, "CATTO: YOU HAVE NO CHANCE TO", "SURVIVE MAKE YOUR TIME.", "", introCatto, introCaptain1, 60),
                new Slide(1, "CATTO: HA HA HA HA ....", "", "", introCockpit3, introCockpit4, 40),
                new Slide(0, "", "", "", introCaptain2, 20),
                new Slide(0, "", "", "", introCaptain3, 10),
            };

            // Uses the same ship, explosion and single-image pattern as the intro's opening, with
            // its own images: one ship slide, one three-image slide with leading 2, then the
            // debris slide.
            cutsceneSlides = new Slide[]
            {
                new Slide(0, "", "", "", cutsceneShip, 10),
                new Slide(2, "POW", "", "", cutsceneShipExplode1, cutsceneShipExplode2, cutsceneShipExplode3, 20),
                new Slide(0, "...", "", "", cutsceneDebris, 5),
            };
        }
    }
}
