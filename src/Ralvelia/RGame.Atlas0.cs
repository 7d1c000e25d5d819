/*
 * Fills a GameAtlas with the fixed layout of one texture sheet: the sheet's pixel size and 89
 * rectangles that each mark out one region of it by left, top, width and height. InitAtlas0 is the
 * only member shown of the partial RGame class, and it works entirely on the atlas passed in, with
 * no other state. The method replaces the whole coordinates array, so calling it again discards
 * earlier contents and rebuilds the same table. Each rectangle is found only by its array index,
 * so callers depend on the numbering staying as written here.
 */
using UnityEngine;

namespace Ralvelia
{
    public partial class RGame
    {
        /// <summary>
        /// Fills the atlas in place and returns nothing. A null atlas throws NullReferenceException
        /// at the first assignment, before any field changes. Width, height and the coordinates
        /// array are all overwritten, so any earlier values are lost.
        /// </summary>
        public void InitAtlas0(GameAtlas atlas)
        {
            //Game atlas structure for resource sheet #0
            atlas.width = 2048;
            atlas.height = 1024;
            // The length must be one more than the highest index written, which is 88. Adding an
            // entry without enlarging the array throws IndexOutOfRangeException. Fields are
            // written straight into array elements without allocating each one, which works only
            // if AtlasCoord is a value type; with a reference type every slot would start null and
            // the first write would throw.
            atlas.coordinates = new AtlasCoord[89];

            // Each entry is a left/top corner plus a size. Slot 0 covers x 1681 through 1808 and y
            // 511 through 638, since the right edge is 1681 + 128 = 1809, exclusive.
            atlas.coordinates[0].left = 1681;
            atlas.coordinates[0].top = 511;
            atlas.coordinates[0].width = 128;
            atlas.coordinates[0].height = 128;

            // Entries against the sheet's edge start at 1, not 0, as slots 1, 7 and 54 do on the
            // left and slots 7, 47, 63 and 65 do on the top.
            atlas.coordinates[1].left = 1;
            atlas.coordinates[1].top = 515;
            atlas.coordinates[1].width = 128;
            atlas.coordinates[1].height = 128;

            // Slot 2 is a 192-pixel square. Slot 68 sits below it in the same column at x 1789:
            // slot 2 ends at y 193 and slot 68 starts at 195.
            atlas.coordinates[2].left = 1789;
            atlas.coordinates[2].top = 1;
            atlas.coordinates[2].width = 192;
            atlas.coordinates[2].height = 192;

            atlas.coordinates[3].left = 1367;
            atlas.coordinates[3].top = 574;
            atlas.coordinates[3].width = 32;
            atlas.coordinates[3].height = 32;

            atlas.coordinates[4].left = 261;
            atlas.coordinates[4].top = 515;
            atlas.coordinates[4].width = 128;
            atlas.coordinates[4].height = 128;

            atlas.coordinates[5].left = 1811;
            atlas.coordinates[5].top = 511;
            atlas.coordinates[5].width = 128;
            atlas.coordinates[5].height = 128;

            atlas.coordinates[6].left = 131;
            atlas.coordinates[6].top = 515;
            atlas.coordinates[6].width = 128;
            atlas.coordinates[6].height = 128;

            // Slot 7 is the largest square, covering x 1 through 512. Slot 82 starts at x 515,
            // which leaves a two-pixel strip at 513 and 514 between neighbours. The same two-pixel
            // spacing recurs across the sheet.
            atlas.coordinates[7].left = 1;
            atlas.coordinates[7].top = 1;
            atlas.coordinates[7].width = 512;
            atlas.coordinates[7].height = 512;

            // Equal sizes are spread over indices that are not next to each other. The 120-pixel
            // squares are slots 8, 23, 24 and 26 through 29, so a size cannot be inferred from an
            // index range.
            atlas.coordinates[8].left = 1306;
            atlas.coordinates[8].top = 611;
            atlas.coordinates[8].width = 120;
            atlas.coordinates[8].height = 120;

            // Slots 9 through 12 share a 149-pixel square. Slots 9 and 11 sit side by side at y
            // 371: 1117 + 149 = 1266, and slot 9 starts at 1268.
            atlas.coordinates[9].left = 1268;
            atlas.coordinates[9].top = 371;
            atlas.coordinates[9].width = 149;
            atlas.coordinates[9].height = 149;

            atlas.coordinates[10].left = 1789;
            atlas.coordinates[10].top = 360;
            atlas.coordinates[10].width = 149;
            atlas.coordinates[10].height = 149;

            atlas.coordinates[11].left = 1117;
            atlas.coordinates[11].top = 371;
            atlas.coordinates[11].width = 149;
            atlas.coordinates[11].height = 149;

            atlas.coordinates[12].left = 515;
            atlas.coordinates[12].top = 402;
            atlas.coordinates[12].width = 149;
            atlas.coordinates[12].height = 149;

            // Slots 13 through 19 are small entries whose width and height differ, so each pair of
            // values must be kept together when editing.
            atlas.coordinates[13].left = 670;
            atlas.coordinates[13].top = 827;
            atlas.coordinates[13].width = 72;
            atlas.coordinates[13].height = 48;

            atlas.coordinates[14].left = 1203;
            atlas.coordinates[14].top = 650;
            atlas.coordinates[14].width = 73;
            atlas.coordinates[14].height = 56;

            atlas.coordinates[15].left = 965;
            atlas.coordinates[15].top = 766;
            atlas.coordinates[15].width = 72;
            atlas.coordinates[15].height = 52;

            atlas.coordinates[16].left = 1965;
            atlas.coordinates[16].top = 816;
            atlas.coordinates[16].width = 67;
            atlas.coordinates[16].height = 49;

            atlas.coordinates[17].left = 611;
            atlas.coordinates[17].top = 827;
            atlas.coordinates[17].width = 57;
            atlas.coordinates[17].height = 49;

            atlas.coordinates[18].left = 965;
            atlas.coordinates[18].top = 820;
            atlas.coordinates[18].width = 57;
            atlas.coordinates[18].height = 49;

            atlas.coordinates[19].left = 1965;
            atlas.coordinates[19].top = 758;
            atlas.coordinates[19].width = 68;
            atlas.coordinates[19].height = 56;

            atlas.coordinates[20].left = 1073;
            atlas.coordinates[20].top = 402;
            atlas.coordinates[20].width = 36;
            atlas.coordinates[20].height = 57;

            // The 59-pixel squares are slots 21, 22 and 25.
            atlas.coordinates[21].left = 1983;
            atlas.coordinates[21].top = 131;
            atlas.coordinates[21].width = 59;
            atlas.coordinates[21].height = 59;

            atlas.coordinates[22].left = 1941;
            atlas.coordinates[22].top = 564;
            atlas.coordinates[22].width = 59;
            atlas.coordinates[22].height = 59;

            atlas.coordinates[23].left = 513;
            atlas.coordinates[23].top = 553;
            atlas.coordinates[23].width = 120;
            atlas.coordinates[23].height = 120;

            atlas.coordinates[24].left = 1428;
            atlas.coordinates[24].top = 611;
            atlas.coordinates[24].width = 120;
            atlas.coordinates[24].height = 120;

            atlas.coordinates[25].left = 1306;
            atlas.coordinates[25].top = 522;
            atlas.coordinates[25].width = 59;
            atlas.coordinates[25].height = 59;

            atlas.coordinates[26].left = 391;
            atlas.coordinates[26].top = 515;
            atlas.coordinates[26].width = 120;
            atlas.coordinates[26].height = 120;

            atlas.coordinates[27].left = 942;
            atlas.coordinates[27].top = 533;
            atlas.coordinates[27].width = 120;
            atlas.coordinates[27].height = 120;

            atlas.coordinates[28].left = 788;
            atlas.coordinates[28].top = 540;
            atlas.coordinates[28].width = 120;
            atlas.coordinates[28].height = 120;

            atlas.coordinates[29].left = 666;
            atlas.coordinates[29].top = 540;
            atlas.coordinates[29].width = 120;
            atlas.coordinates[29].height = 120;

            // The 129-pixel squares are slots 30, 31 and 69. Slots 30 and 69 share y 480 and are
            // laid side by side: 1419 + 129 = 1548, and slot 69 starts at 1550.
            atlas.coordinates[30].left = 1419;
            atlas.coordinates[30].top = 480;
            atlas.coordinates[30].width = 129;
            atlas.coordinates[30].height = 129;

            atlas.coordinates[31].left = 942;
            atlas.coordinates[31].top = 402;
            atlas.coordinates[31].width = 129;
            atlas.coordinates[31].height = 129;

            // The 100-pixel squares are slots 32 through 36 and slot 46. Slots 33 and 32 sit in
            // one row at y 733, with slot 33 ending at 1442 and slot 32 starting at 1444.
            atlas.coordinates[32].left = 1444;
            atlas.coordinates[32].top = 733;
            atlas.coordinates[32].width = 100;
            atlas.coordinates[32].height = 100;

            atlas.coordinates[33].left = 1342;
            atlas.coordinates[33].top = 733;
            atlas.coordinates[33].width = 100;
            atlas.coordinates[33].height = 100;

            atlas.coordinates[34].left = 1940;
            atlas.coordinates[34].top = 360;
            atlas.coordinates[34].width = 100;
            atlas.coordinates[34].height = 100;

            atlas.coordinates[35].left = 1941;
            atlas.coordinates[35].top = 462;
            atlas.coordinates[35].width = 100;
            atlas.coordinates[35].height = 100;

            atlas.coordinates[36].left = 347;
            atlas.coordinates[36].top = 756;
            atlas.coordinates[36].width = 100;
            atlas.coordinates[36].height = 100;

            // Slots 37 through 41 share a 52-pixel square. Slot 58 sits under slot 37 at x 449:
            // 756 + 52 = 808, and slot 58 starts at 810.
            atlas.coordinates[37].left = 449;
            atlas.coordinates[37].top = 756;
            atlas.coordinates[37].width = 52;
            atlas.coordinates[37].height = 52;

            atlas.coordinates[38].left = 557;
            atlas.coordinates[38].top = 777;
            atlas.coordinates[38].width = 52;
            atlas.coordinates[38].height = 52;

            atlas.coordinates[39].left = 503;
            atlas.coordinates[39].top = 777;
            atlas.coordinates[39].width = 52;
            atlas.coordinates[39].height = 52;

            atlas.coordinates[40].left = 682;
            atlas.coordinates[40].top = 773;
            atlas.coordinates[40].width = 52;
            atlas.coordinates[40].height = 52;

            atlas.coordinates[41].left = 628;
            atlas.coordinates[41].top = 773;
            atlas.coordinates[41].width = 52;
            atlas.coordinates[41].height = 52;

            // Slots 42, 43, 44 and 85 all measure 137 by 109.
            atlas.coordinates[42].left = 910;
            atlas.coordinates[42].top = 655;
            atlas.coordinates[42].width = 137;
            atlas.coordinates[42].height = 109;

            atlas.coordinates[43].left = 1064;
            atlas.coordinates[43].top = 650;
            atlas.coordinates[43].width = 137;
            atlas.coordinates[43].height = 109;

            atlas.coordinates[44].left = 1203;
            atlas.coordinates[44].top = 733;
            atlas.coordinates[44].width = 137;
            atlas.coordinates[44].height = 109;

            // Slot 45 is narrow and tucked against the right edge, ending at x 2019 + 25 = 2044.
            atlas.coordinates[45].left = 2019;
            atlas.coordinates[45].top = 289;
            atlas.coordinates[45].width = 25;
            atlas.coordinates[45].height = 49;

            atlas.coordinates[46].left = 1;
            atlas.coordinates[46].top = 758;
            atlas.coordinates[46].width = 100;
            atlas.coordinates[46].height = 100;

            // Slot 47 starts at x 1117, two pixels past slot 82's right edge at 515 + 600 = 1115.
            atlas.coordinates[47].left = 1117;
            atlas.coordinates[47].top = 1;
            atlas.coordinates[47].width = 368;
            atlas.coordinates[47].height = 368;

            // Slot 48 sits below slot 63 in the column at x 1487: slot 63 ends at y 1 + 300 = 301,
            // and slot 48 starts at 303.
            atlas.coordinates[48].left = 1487;
            atlas.coordinates[48].top = 303;
            atlas.coordinates[48].width = 300;
            atlas.coordinates[48].height = 175;

            atlas.coordinates[49].left = 1737;
            atlas.coordinates[49].top = 761;
            atlas.coordinates[49].width = 120;
            atlas.coordinates[49].height = 84;

            atlas.coordinates[50].left = 510;
            atlas.coordinates[50].top = 675;
            atlas.coordinates[50].width = 116;
            atlas.coordinates[50].height = 100;

            atlas.coordinates[51].left = 262;
            atlas.coordinates[51].top = 645;
            atlas.coordinates[51].width = 115;
            atlas.coordinates[51].height = 107;

            atlas.coordinates[52].left = 391;
            atlas.coordinates[52].top = 637;
            atlas.coordinates[52].width = 117;
            atlas.coordinates[52].height = 117;

            atlas.coordinates[53].left = 774;
            atlas.coordinates[53].top = 662;
            atlas.coordinates[53].width = 117;
            atlas.coordinates[53].height = 105;

            atlas.coordinates[54].left = 1;
            atlas.coordinates[54].top = 645;
            atlas.coordinates[54].width = 111;
            atlas.coordinates[54].height = 111;

            atlas.coordinates[55].left = 804;
            atlas.coordinates[55].top = 402;
            atlas.coordinates[55].width = 136;
            atlas.coordinates[55].height = 136;

            atlas.coordinates[56].left = 666;
            atlas.coordinates[56].top = 402;
            atlas.coordinates[56].width = 136;
            atlas.coordinates[56].height = 136;

            // The 43-pixel squares are slots 57 through 62. Slots 57 and 60 are neighbours in the
            // row at y 835, with slot 57 ending at 1385 and slot 60 starting at 1387.
            atlas.coordinates[57].left = 1342;
            atlas.coordinates[57].top = 835;
            atlas.coordinates[57].width = 43;
            atlas.coordinates[57].height = 43;

            atlas.coordinates[58].left = 449;
            atlas.coordinates[58].top = 810;
            atlas.coordinates[58].width = 43;
            atlas.coordinates[58].height = 43;

            atlas.coordinates[59].left = 2002;
            atlas.coordinates[59].top = 564;
            atlas.coordinates[59].width = 43;
            atlas.coordinates[59].height = 43;

            atlas.coordinates[60].left = 1387;
            atlas.coordinates[60].top = 835;
            atlas.coordinates[60].width = 43;
            atlas.coordinates[60].height = 43;

            atlas.coordinates[61].left = 539;
            atlas.coordinates[61].top = 831;
            atlas.coordinates[61].width = 43;
            atlas.coordinates[61].height = 43;

            atlas.coordinates[62].left = 494;
            atlas.coordinates[62].top = 831;
            atlas.coordinates[62].width = 43;
            atlas.coordinates[62].height = 43;

            atlas.coordinates[63].left = 1487;
            atlas.coordinates[63].top = 1;
            atlas.coordinates[63].width = 300;
            atlas.coordinates[63].height = 300;

            // Slots 64, 65 and 70 share the 63-pixel size.
            atlas.coordinates[64].left = 1983;
            // Slot 65 sits directly above slot 64 in the column at x 1983: slot 65 spans y 1
            // through 63, and slot 64 starts at 66.
            atlas.coordinates[64].top = 66;
            atlas.coordinates[64].width = 63;
            atlas.coordinates[64].height = 63;

            atlas.coordinates[65].left = 1983;
            atlas.coordinates[65].top = 1;
            atlas.coordinates[65].width = 63;
            atlas.coordinates[65].height = 63;

            // Slot 66 also measures 63 by 63. Slot 80 sits below it at x 1419, starting at y 436,
            // two pixels after 371 + 63 = 434.
            atlas.coordinates[66].left = 1419;
            atlas.coordinates[66].top = 371;
            atlas.coordinates[66].width = 63;
            atlas.coordinates[66].height = 63;

            atlas.coordinates[67].left = 1867;
            atlas.coordinates[67].top = 758;
            atlas.coordinates[67].width = 96;
            atlas.coordinates[67].height = 96;

            // Slot 68 is the only 163-pixel square. Slot 81 sits beside it at y 195, starting at x
            // 1954, two pixels after 1789 + 163 = 1952.
            atlas.coordinates[68].left = 1789;
            atlas.coordinates[68].top = 195;
            atlas.coordinates[68].width = 163;
            atlas.coordinates[68].height = 163;

            atlas.coordinates[69].left = 1550;
            atlas.coordinates[69].top = 480;
            atlas.coordinates[69].width = 129;
            atlas.coordinates[69].height = 129;

            atlas.coordinates[70].left = 1954;
            atlas.coordinates[70].top = 289;
            atlas.coordinates[70].width = 63;
            atlas.coordinates[70].height = 63;

            atlas.coordinates[71].left = 1367;
            atlas.coordinates[71].top = 522;
            atlas.coordinates[71].width = 50;
            atlas.coordinates[71].height = 50;

            // Slots 72 and 86 share a 231-pixel width but differ in height, 126 against 108.
            atlas.coordinates[72].left = 1073;
            atlas.coordinates[72].top = 522;
            atlas.coordinates[72].width = 231;
            atlas.coordinates[72].height = 126;

            atlas.coordinates[73].left = 1867;
            atlas.coordinates[73].top = 641;
            atlas.coordinates[73].width = 171;
            atlas.coordinates[73].height = 115;

            atlas.coordinates[74].left = 1550;
            atlas.coordinates[74].top = 641;
            atlas.coordinates[74].width = 176;
            atlas.coordinates[74].height = 118;

            // Slot 75 is the flattest entry at 256 by 32, and its bottom edge of 886 is the lowest
            // on the sheet.
            atlas.coordinates[75].left = 1516;
            atlas.coordinates[75].top = 854;
            atlas.coordinates[75].width = 256;
            atlas.coordinates[75].height = 32;

            atlas.coordinates[76].left = 1049;
            atlas.coordinates[76].top = 761;
            atlas.coordinates[76].width = 120;
            atlas.coordinates[76].height = 92;

            // Slot 77 starts a run of 40-pixel squares through slot 80.
            atlas.coordinates[77].left = 1073;
            atlas.coordinates[77].top = 461;
            atlas.coordinates[77].width = 40;
            atlas.coordinates[77].height = 40;

            atlas.coordinates[78].left = 1474;
            atlas.coordinates[78].top = 835;
            atlas.coordinates[78].width = 40;
            atlas.coordinates[78].height = 40;

            atlas.coordinates[79].left = 1432;
            atlas.coordinates[79].top = 835;
            atlas.coordinates[79].width = 40;
            atlas.coordinates[79].height = 40;

            atlas.coordinates[80].left = 1419;
            atlas.coordinates[80].top = 436;
            atlas.coordinates[80].width = 40;
            atlas.coordinates[80].height = 40;

            // Slot 81 reaches x 2046, leaving two pixels before the sheet's 2048-pixel edge.
            atlas.coordinates[81].left = 1954;
            atlas.coordinates[81].top = 195;
            atlas.coordinates[81].width = 92;
            atlas.coordinates[81].height = 92;

            // Slot 82 is the largest entry at 600 by 399 and spans y 1 through 399. The row of
            // slots 12, 20, 31 and 56 below it starts at y 402.
            atlas.coordinates[82].left = 515;
            atlas.coordinates[82].top = 1;
            atlas.coordinates[82].width = 600;
            atlas.coordinates[82].height = 399;

            // Slot 83 sits right of slot 74 in the row at y 641: 1550 + 176 = 1726, and slot 83
            // starts at 1728.
            atlas.coordinates[83].left = 1728;
            atlas.coordinates[83].top = 641;
            atlas.coordinates[83].width = 137;
            atlas.coordinates[83].height = 118;

            atlas.coordinates[84].left = 114;
            atlas.coordinates[84].top = 645;
            atlas.coordinates[84].width = 146;
            atlas.coordinates[84].height = 109;

            atlas.coordinates[85].left = 635;
            atlas.coordinates[85].top = 662;
            atlas.coordinates[85].width = 137;
            atlas.coordinates[85].height = 109;

            atlas.coordinates[86].left = 114;
            atlas.coordinates[86].top = 756;
            atlas.coordinates[86].width = 231;
            atlas.coordinates[86].height = 108;

            // Slots 87 and 88 share a 189-pixel width but differ in height, 85 against 91.
            atlas.coordinates[87].left = 774;
            atlas.coordinates[87].top = 769;
            atlas.coordinates[87].width = 189;
            atlas.coordinates[87].height = 85;

            // Index 88 is the last element of the 89-entry array. Slot 88's bottom edge is at 761
            // + 91 = 852.
            atlas.coordinates[88].left = 1546;
            atlas.coordinates[88].top = 761;
            atlas.coordinates[88].width = 189;
            atlas.coordinates[88].height = 91;
        }
    }
}
