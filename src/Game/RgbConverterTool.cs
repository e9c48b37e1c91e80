/*
 * Converts text of space-separated RGB triples, one row per line, into palette indices 0 to 15.
 * Each line is split into tokens, and each run of three tokens becomes an "r,g,b;" key. The switch
 * maps that key to an index and appends the index plus a comma to convertedLine.
 */
using System;

namespace Game
{
    class RgbConverterTool
    {
        public static void Convert(string rgbStream)
        {
            var lines = rgbStream.Split('\n');

            foreach (var line in lines)
            {
                var convertedLine = "";
                var rgbValues = line.Split(" ");

                // Steps three tokens at a time. For "0 0 255 19 161 14" the length is 6. i=0 gives
                // key "0,0,255;", which appends "1,". i=3 gives "19,161,14;", which appends "2,".
                // i=6 ends the loop, leaving "1,2,".
                for (int i = 0; i < rgbValues.Length - 1; i += 3)
                {
                    var key = rgbValues[i] + "," + rgbValues[i + 1] + "," + rgbValues[i + 2] + ";";

                    // Each index accepts two alternative RGB triples stacked as fall-through case
                    // labels. For example, both "0,0,255;" and "0,55,218;" yield 1.
                    switch(key)
                    {
                        case "0,0,0;":
                        case "12,12,12;":
                        // default shares the branch with "0,0,0;" and "12,12,12;", so any triple
                        // not listed below also becomes 0 rather than failing.
                        default: convertedLine += 0 + ","; break;
                        case "0,0,255;": 
                        case "0,55,218;": convertedLine += 1 + ","; break;
                        case "0,128,0;": 
                        case "19,161,14;": convertedLine += 2 + ","; break;
                        case "0,128,128;": 
                        case "58,150,221;": convertedLine += 3 + ","; break;
                        case "255,0,0;": 
                        case "197,15,31;": convertedLine += 4 + ","; break;
                        case "128,0,128;": 
                        case "136,23,152;": convertedLine += 5 + ","; break;
                        case "128,128,0;": 
                        case "193,156,0;": convertedLine += 6 + ","; break;
                        case "192,192,192;": 
                        case "204,204,204;": convertedLine += 7 + ","; break;
                        case "128,128,128;":
                        case "118,118,118;": convertedLine += 8 + ","; break;
                        case "0,128,255;":
                        case "59,120,255;": convertedLine += 9 + ","; break;
                        case "0,255,0;":
                        case "22,198,12;": convertedLine += 10 + ","; break;
                        case "0,255,255;":
                        case "97,214,214;": convertedLine += 11 + ","; break;
                        case "255,0,128;":
                        case "231,72,86;": convertedLine += 12 + ","; break;
                        case "255,0,255;":
                        case "180,0,158;": convertedLine += 13 + ","; break;
                        case "255,255,128;":
                        case "249,241,165;": convertedLine += 14  + ","; break;
                        case "255,255,255;":
                        case "242,242,242;": convertedLine += 15 + ","; break;
                    }                    
                }
            }
        }
    }
}
