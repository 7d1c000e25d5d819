/*
 * Fills a GameAtlas with fixed layout data for one of four packed textures. Each InitAtlas method
 * sets the texture's pixel width and height, then replaces the coordinates array with one left,
 * top, width and height rectangle per sprite index. The methods read no RGame fields and call
 * nothing, so their only effect is on the atlas passed in, and calling one again rebuilds the same
 * data. Rectangles keep one empty pixel before the left and top edges and two empty pixels between
 * neighbours, so a slot whose left plus width is 586 is followed in that row by one starting at
 * 588.
 */
using UnityEngine;


namespace Ralvelia {
	public partial class RGame {


		/// <summary>
		/// Builds the 48-slot layout on a 2048 by 1024 texture. A null atlas throws
		/// NullReferenceException at the first assignment, before anything is set. The atlas gets a
		/// new array, so code still holding the previous coordinates array keeps the old
		/// rectangles. Fields are written through the array index, which updates the stored
		/// elements in place when AtlasCoord is a struct, and a new struct array starts zeroed
		/// before these writes.
		/// </summary>
		public void InitAtlas17(GameAtlas atlas){
			
			// These are the full texture size, not the used area: the furthest right edge is slot
			// 36 at 1969 + 77 = 2046, and the lowest bottom is slot 31 at 888 + 56 = 944, so rows
			// 944 to 1023 hold none of the rectangles below.
			atlas.width = 2048;
			atlas.height = 1024;
			// The array length fixes the valid indices at 0 to 47, and the index is the only key
			// to a rectangle, so reordering or renumbering these blocks changes which region each
			// index names. Index order does not follow position: slot 0 sits in the bottom band
			// while slot 19 takes the top-left corner.
			atlas.coordinates = new AtlasCoord[48];
			atlas.coordinates[0].left = 552;
			atlas.coordinates[0].top = 888;
			atlas.coordinates[0].width = 239;
			atlas.coordinates[0].height = 50;
			atlas.coordinates[1].left = 315;
			atlas.coordinates[1].top = 888;
			atlas.coordinates[1].width = 235;
			atlas.coordinates[1].height = 52;
			atlas.coordinates[2].left = 1093;
			atlas.coordinates[2].top = 713;
			atlas.coordinates[2].width = 243;
			atlas.coordinates[2].height = 66;
			atlas.coordinates[3].left = 1338;
			atlas.coordinates[3].top = 773;
			atlas.coordinates[3].width = 191;
			// Sprite 3 has 66 rows before sprite 4's top at 839 in the columns they share.
			atlas.coordinates[3].height = 64;
			// Slots 25, 4 and 33 share top 839 and run left to right: 4 begins at 1395 = 1210 +
			// 183 + 2 and 33 at 1566 = 1395 + 169 + 2.
			atlas.coordinates[4].left = 1395;
			atlas.coordinates[4].top = 839;
			atlas.coordinates[4].width = 169;
			atlas.coordinates[4].height = 56;
			atlas.coordinates[5].left = 1812;
			atlas.coordinates[5].top = 831;
			atlas.coordinates[5].width = 157;
			atlas.coordinates[5].height = 62;
			atlas.coordinates[6].left = 1531;
			atlas.coordinates[6].top = 773;
			atlas.coordinates[6].width = 139;
			atlas.coordinates[6].height = 64;
			atlas.coordinates[7].left = 1816;
			atlas.coordinates[7].top = 689;
			atlas.coordinates[7].width = 115;
			atlas.coordinates[7].height = 72;
			atlas.coordinates[8].left = 1566;
			atlas.coordinates[8].top = 687;
			atlas.coordinates[8].width = 107;
			atlas.coordinates[8].height = 82;
			atlas.coordinates[9].left = 1675;
			atlas.coordinates[9].top = 689;
			atlas.coordinates[9].width = 139;
			atlas.coordinates[9].height = 76;
			// Slots 12, 13, 11 and 10 continue the top-593 row begun by large slots 15 and 14:
			// slot 14 ends at 548 + 543 = 1091, so 12 starts at 1093, then 13 at 1248 = 1093 + 153
			// + 2, 11 at 1387 and 10 at 1566.
			atlas.coordinates[10].left = 1566;
			atlas.coordinates[10].top = 593;
			atlas.coordinates[10].width = 165;
			atlas.coordinates[10].height = 92;
			atlas.coordinates[11].left = 1387;
			atlas.coordinates[11].top = 593;
			atlas.coordinates[11].width = 177;
			atlas.coordinates[11].height = 108;
			atlas.coordinates[12].left = 1093;
			atlas.coordinates[12].top = 593;
			atlas.coordinates[12].width = 153;
			atlas.coordinates[12].height = 118;
			atlas.coordinates[13].left = 1248;
			atlas.coordinates[13].top = 593;
			atlas.coordinates[13].width = 137;
			atlas.coordinates[13].height = 116;
			// Slots 14 to 21 are the large ones, each 293 or 295 rows tall, stacked in three
			// bands: 19, 18 and 17 at top 1; 20, 21 and 16 at top 298, since 1 + 295 + 2 = 298;
			// and 15 and 14 at top 593, since 298 + 293 + 2 = 593.
			atlas.coordinates[14].left = 548;
			atlas.coordinates[14].top = 593;
			atlas.coordinates[14].width = 543;
			atlas.coordinates[14].height = 293;
			atlas.coordinates[15].left = 1;
			atlas.coordinates[15].top = 593;
			atlas.coordinates[15].width = 545;
			atlas.coordinates[15].height = 293;
			atlas.coordinates[16].left = 1173;
			atlas.coordinates[16].top = 298;
			atlas.coordinates[16].width = 545;
			atlas.coordinates[16].height = 293;
			atlas.coordinates[17].left = 1175;
			atlas.coordinates[17].top = 1;
			atlas.coordinates[17].width = 451;
			atlas.coordinates[17].height = 295;
			atlas.coordinates[18].left = 588;
			atlas.coordinates[18].top = 1;
			atlas.coordinates[18].width = 585;
			atlas.coordinates[18].height = 295;
			atlas.coordinates[19].left = 1;
			atlas.coordinates[19].top = 1;
			atlas.coordinates[19].width = 585;
			atlas.coordinates[19].height = 295;
			atlas.coordinates[20].left = 1;
			atlas.coordinates[20].top = 298;
			atlas.coordinates[20].width = 585;
			atlas.coordinates[20].height = 293;
			atlas.coordinates[21].left = 588;
			atlas.coordinates[21].top = 298;
			atlas.coordinates[21].width = 583;
			atlas.coordinates[21].height = 293;
			atlas.coordinates[22].left = 986;
			atlas.coordinates[22].top = 888;
			atlas.coordinates[22].width = 205;
			atlas.coordinates[22].height = 46;
			atlas.coordinates[23].left = 1731;
			atlas.coordinates[23].top = 895;
			atlas.coordinates[23].width = 191;
			atlas.coordinates[23].height = 44;
			atlas.coordinates[24].left = 793;
			atlas.coordinates[24].top = 888;
			atlas.coordinates[24].width = 191;
			atlas.coordinates[24].height = 48;
			atlas.coordinates[25].left = 1210;
			atlas.coordinates[25].top = 839;
			atlas.coordinates[25].width = 183;
			atlas.coordinates[25].height = 56;
			atlas.coordinates[26].left = 1387;
			atlas.coordinates[26].top = 703;
			atlas.coordinates[26].width = 173;
			atlas.coordinates[26].height = 68;
			atlas.coordinates[27].left = 1675;
			atlas.coordinates[27].top = 767;
			atlas.coordinates[27].width = 135;
			atlas.coordinates[27].height = 66;
			atlas.coordinates[28].left = 1093;
			atlas.coordinates[28].top = 781;
			atlas.coordinates[28].width = 115;
			atlas.coordinates[28].height = 64;
			atlas.coordinates[29].left = 1193;
			atlas.coordinates[29].top = 897;
			atlas.coordinates[29].width = 163;
			atlas.coordinates[29].height = 44;
			atlas.coordinates[30].left = 1358;
			atlas.coordinates[30].top = 897;
			atlas.coordinates[30].width = 143;
			atlas.coordinates[30].height = 44;
			// The bottom band at top 888 = 593 + 293 + 2 runs left to right as slots 31, 32, 1, 0,
			// 24 and 22, each two pixels past the previous right edge, for example 32 at 148 = 1 +
			// 145 + 2 and 1 at 315 = 148 + 165 + 2. Slots 29 and 30 continue the run at top 897,
			// with 29 at 1193 = 986 + 205 + 2.
			atlas.coordinates[31].left = 1;
			atlas.coordinates[31].top = 888;
			atlas.coordinates[31].width = 145;
			atlas.coordinates[31].height = 56;
			atlas.coordinates[32].left = 148;
			atlas.coordinates[32].top = 888;
			atlas.coordinates[32].width = 165;
			atlas.coordinates[32].height = 54;
			atlas.coordinates[33].left = 1566;
			atlas.coordinates[33].top = 839;
			atlas.coordinates[33].width = 163;
			atlas.coordinates[33].height = 56;
			atlas.coordinates[34].left = 1816;
			atlas.coordinates[34].top = 763;
			atlas.coordinates[34].width = 153;
			atlas.coordinates[34].height = 66;
			atlas.coordinates[35].left = 1944;
			atlas.coordinates[35].top = 460;
			atlas.coordinates[35].width = 91;
			atlas.coordinates[35].height = 70;
			atlas.coordinates[36].left = 1969;
			atlas.coordinates[36].top = 156;
			atlas.coordinates[36].width = 77;
			atlas.coordinates[36].height = 66;
			atlas.coordinates[37].left = 1876;
			atlas.coordinates[37].top = 605;
			atlas.coordinates[37].width = 139;
			atlas.coordinates[37].height = 82;
			atlas.coordinates[38].left = 1733;
			atlas.coordinates[38].top = 605;
			atlas.coordinates[38].width = 141;
			atlas.coordinates[38].height = 82;
			atlas.coordinates[39].left = 1628;
			atlas.coordinates[39].top = 158;
			atlas.coordinates[39].width = 113;
			atlas.coordinates[39].height = 121;
			// Slot 40 takes rows 1 to 155 at left 1628, and slot 39 sits under it at top 158 = 1 +
			// 155 + 2 with the same left.
			atlas.coordinates[40].left = 1628;
			atlas.coordinates[40].top = 1;
			atlas.coordinates[40].width = 113;
			atlas.coordinates[40].height = 155;
			atlas.coordinates[41].left = 1856;
			atlas.coordinates[41].top = 309;
			atlas.coordinates[41].width = 111;
			atlas.coordinates[41].height = 149;
			atlas.coordinates[42].left = 1856;
			atlas.coordinates[42].top = 156;
			atlas.coordinates[42].width = 111;
			atlas.coordinates[42].height = 151;
			atlas.coordinates[43].left = 1858;
			atlas.coordinates[43].top = 1;
			atlas.coordinates[43].width = 111;
			atlas.coordinates[43].height = 153;
			atlas.coordinates[44].left = 1743;
			atlas.coordinates[44].top = 1;
			atlas.coordinates[44].width = 113;
			atlas.coordinates[44].height = 153;
			atlas.coordinates[45].left = 1743;
			atlas.coordinates[45].top = 156;
			atlas.coordinates[45].width = 111;
			atlas.coordinates[45].height = 153;
			atlas.coordinates[46].left = 1825;
			atlas.coordinates[46].top = 460;
			atlas.coordinates[46].width = 117;
			atlas.coordinates[46].height = 143;
			// Slot 16 ends at 1173 + 545 = 1718, so this slot starts at column 1720 beside it.
			atlas.coordinates[47].left = 1720;
			atlas.coordinates[47].top = 311;
			atlas.coordinates[47].width = 103;
			atlas.coordinates[47].height = 149;



		
		}

		/// <summary>
		/// Builds a second 48-slot layout on the same 2048 by 1024 size. Slots 0 to 13 and 22 to 38
		/// keep the same widths and heights as in InitAtlas17 but at different positions. The large
		/// slots 14 to 21 are narrower here, 397 to 489 wide instead of 451 to 585, while keeping
		/// their 293 or 295 heights. Some of slots 39 to 47 differ by up to two pixels in width or
		/// height. Null input and the replaced array behave as in InitAtlas17.
		/// </summary>
		public void InitAtlas18(GameAtlas atlas){

			
			atlas.width = 2048;
			atlas.height = 1024;
			atlas.coordinates = new AtlasCoord[48];
			atlas.coordinates[0].left = 1244;
			atlas.coordinates[0].top = 743;
			atlas.coordinates[0].width = 239;
			atlas.coordinates[0].height = 50;
			atlas.coordinates[1].left = 315;
			atlas.coordinates[1].top = 738;
			atlas.coordinates[1].width = 235;
			atlas.coordinates[1].height = 52;
			atlas.coordinates[2].left = 1695;
			atlas.coordinates[2].top = 620;
			atlas.coordinates[2].width = 243;
			atlas.coordinates[2].height = 66;
			atlas.coordinates[3].left = 1270;
			atlas.coordinates[3].top = 677;
			atlas.coordinates[3].width = 191;
			atlas.coordinates[3].height = 64;
			atlas.coordinates[4].left = 924;
			atlas.coordinates[4].top = 703;
			atlas.coordinates[4].width = 169;
			atlas.coordinates[4].height = 56;
			atlas.coordinates[5].left = 1691;
			atlas.coordinates[5].top = 688;
			atlas.coordinates[5].width = 157;
			atlas.coordinates[5].height = 62;
			atlas.coordinates[6].left = 1103;
			atlas.coordinates[6].top = 687;
			atlas.coordinates[6].width = 139;
			atlas.coordinates[6].height = 64;
			atlas.coordinates[7].left = 1;
			atlas.coordinates[7].top = 595;
			atlas.coordinates[7].width = 115;
			atlas.coordinates[7].height = 72;
			// Slot 8 reaches column 1937 + 107 = 2044, the furthest right edge in this layout.
			atlas.coordinates[8].left = 1937;
			atlas.coordinates[8].top = 464;
			atlas.coordinates[8].width = 107;
			atlas.coordinates[8].height = 82;
			atlas.coordinates[9].left = 1554;
			atlas.coordinates[9].top = 593;
			atlas.coordinates[9].width = 139;
			atlas.coordinates[9].height = 76;
			atlas.coordinates[10].left = 1103;
			atlas.coordinates[10].top = 593;
			atlas.coordinates[10].width = 165;
			atlas.coordinates[10].height = 92;
			atlas.coordinates[11].left = 924;
			atlas.coordinates[11].top = 593;
			atlas.coordinates[11].width = 177;
			atlas.coordinates[11].height = 108;
			// Slot 33 sits under this slot at the same left 630, starting at top 713 = 593 + 118 +
			// 2.
			atlas.coordinates[12].left = 630;
			atlas.coordinates[12].top = 593;
			atlas.coordinates[12].width = 153;
			atlas.coordinates[12].height = 118;
			atlas.coordinates[13].left = 785;
			atlas.coordinates[13].top = 593;
			atlas.coordinates[13].width = 137;
			atlas.coordinates[13].height = 116;
			// The band at top 298 runs 17, 14, 16 and 15, then the column holding slot 40: 14 at
			// 400 = 1 + 397 + 2, 16 at 837 = 400 + 435 + 2, 15 at 1274 = 837 + 435 + 2 and slot 40
			// at 1711 = 1274 + 435 + 2.
			atlas.coordinates[14].left = 400;
			atlas.coordinates[14].top = 298;
			atlas.coordinates[14].width = 435;
			atlas.coordinates[14].height = 293;
			atlas.coordinates[15].left = 1274;
			atlas.coordinates[15].top = 298;
			atlas.coordinates[15].width = 435;
			atlas.coordinates[15].height = 293;
			atlas.coordinates[16].left = 837;
			atlas.coordinates[16].top = 298;
			atlas.coordinates[16].width = 435;
			atlas.coordinates[16].height = 293;
			atlas.coordinates[17].left = 1;
			atlas.coordinates[17].top = 298;
			atlas.coordinates[17].width = 397;
			atlas.coordinates[17].height = 295;
			// The top band runs 19, 18, 20, 21 and 44: 18 at 492 = 1 + 489 + 2, 20 at 981 = 492 +
			// 487 + 2, 21 at 1470 = 981 + 487 + 2 and slot 44 at 1909 = 1470 + 437 + 2.
			atlas.coordinates[18].left = 492;
			atlas.coordinates[18].top = 1;
			atlas.coordinates[18].width = 487;
			atlas.coordinates[18].height = 295;
			atlas.coordinates[19].left = 1;
			atlas.coordinates[19].top = 1;
			atlas.coordinates[19].width = 489;
			atlas.coordinates[19].height = 295;
			atlas.coordinates[20].left = 981;
			atlas.coordinates[20].top = 1;
			atlas.coordinates[20].width = 487;
			atlas.coordinates[20].height = 295;
			atlas.coordinates[21].left = 1470;
			atlas.coordinates[21].top = 1;
			atlas.coordinates[21].width = 437;
			atlas.coordinates[21].height = 295;
			atlas.coordinates[22].left = 1678;
			atlas.coordinates[22].top = 752;
			atlas.coordinates[22].width = 205;
			atlas.coordinates[22].height = 46;
			atlas.coordinates[23].left = 795;
			atlas.coordinates[23].top = 761;
			atlas.coordinates[23].width = 191;
			atlas.coordinates[23].height = 44;
			atlas.coordinates[24].left = 1485;
			atlas.coordinates[24].top = 739;
			atlas.coordinates[24].width = 191;
			atlas.coordinates[24].height = 48;
			atlas.coordinates[25].left = 1850;
			atlas.coordinates[25].top = 688;
			atlas.coordinates[25].width = 183;
			atlas.coordinates[25].height = 56;
			atlas.coordinates[26].left = 118;
			atlas.coordinates[26].top = 595;
			atlas.coordinates[26].width = 173;
			atlas.coordinates[26].height = 68;
			atlas.coordinates[27].left = 1554;
			atlas.coordinates[27].top = 671;
			atlas.coordinates[27].width = 135;
			atlas.coordinates[27].height = 66;
			atlas.coordinates[28].left = 273;
			atlas.coordinates[28].top = 665;
			atlas.coordinates[28].width = 115;
			atlas.coordinates[28].height = 64;
			atlas.coordinates[29].left = 988;
			atlas.coordinates[29].top = 761;
			atlas.coordinates[29].width = 163;
			atlas.coordinates[29].height = 44;
			atlas.coordinates[30].left = 1885;
			atlas.coordinates[30].top = 746;
			atlas.coordinates[30].width = 143;
			atlas.coordinates[30].height = 44;
			atlas.coordinates[31].left = 1;
			atlas.coordinates[31].top = 733;
			atlas.coordinates[31].width = 145;
			atlas.coordinates[31].height = 56;
			atlas.coordinates[32].left = 148;
			atlas.coordinates[32].top = 733;
			atlas.coordinates[32].width = 165;
			atlas.coordinates[32].height = 54;
			atlas.coordinates[33].left = 630;
			atlas.coordinates[33].top = 713;
			atlas.coordinates[33].width = 163;
			atlas.coordinates[33].height = 56;
			atlas.coordinates[34].left = 118;
			atlas.coordinates[34].top = 665;
			atlas.coordinates[34].width = 153;
			atlas.coordinates[34].height = 66;
			atlas.coordinates[35].left = 1937;
			atlas.coordinates[35].top = 548;
			atlas.coordinates[35].width = 91;
			atlas.coordinates[35].height = 70;
			atlas.coordinates[36].left = 293;
			atlas.coordinates[36].top = 595;
			atlas.coordinates[36].width = 77;
			atlas.coordinates[36].height = 66;
			atlas.coordinates[37].left = 1413;
			atlas.coordinates[37].top = 593;
			atlas.coordinates[37].width = 139;
			atlas.coordinates[37].height = 82;
			atlas.coordinates[38].left = 1270;
			atlas.coordinates[38].top = 593;
			atlas.coordinates[38].width = 141;
			atlas.coordinates[38].height = 82;
			atlas.coordinates[39].left = 517;
			atlas.coordinates[39].top = 593;
			atlas.coordinates[39].width = 111;
			atlas.coordinates[39].height = 121;
			// Slots 40 and 41 stack in one column at left 1711, with 41 starting at 453 = 298 +
			// 153 + 2. Slots 42 and 43 stack the same way at left 1824 = 1711 + 111 + 2, with 43
			// at 464 = 311 + 151 + 2.
			atlas.coordinates[40].left = 1711;
			atlas.coordinates[40].top = 298;
			atlas.coordinates[40].width = 111;
			atlas.coordinates[40].height = 153;
			atlas.coordinates[41].left = 1711;
			atlas.coordinates[41].top = 453;
			atlas.coordinates[41].width = 111;
			atlas.coordinates[41].height = 151;
			atlas.coordinates[42].left = 1824;
			atlas.coordinates[42].top = 311;
			atlas.coordinates[42].width = 111;
			atlas.coordinates[42].height = 151;
			atlas.coordinates[43].left = 1824;
			atlas.coordinates[43].top = 464;
			atlas.coordinates[43].width = 111;
			atlas.coordinates[43].height = 151;
			atlas.coordinates[44].left = 1909;
			atlas.coordinates[44].top = 1;
			atlas.coordinates[44].width = 113;
			atlas.coordinates[44].height = 153;
			atlas.coordinates[45].left = 1909;
			atlas.coordinates[45].top = 156;
			atlas.coordinates[45].width = 111;
			atlas.coordinates[45].height = 153;
			atlas.coordinates[46].left = 400;
			atlas.coordinates[46].top = 593;
			atlas.coordinates[46].width = 115;
			atlas.coordinates[46].height = 143;
			atlas.coordinates[47].left = 1937;
			atlas.coordinates[47].top = 311;
			atlas.coordinates[47].width = 103;
			atlas.coordinates[47].height = 151;

						
		}

		/// <summary>
		/// Builds a 19-slot layout on a 2048 by 2048 texture, with shapes from the 256 by 8 strip
		/// in slot 6 to the 1160 by 866 slot 9. Slots 10, 11, 13, 14, 15 and 16 are all 128 by 128,
		/// and slots 2 and 12 are both 192 by 192. Null input and the replaced array behave as in
		/// InitAtlas17.
		/// </summary>
		public void InitAtlas19(GameAtlas atlas){
			
			atlas.width = 2048;
			atlas.height = 2048;
			atlas.coordinates = new AtlasCoord[19];
			atlas.coordinates[0].left = 803;
			atlas.coordinates[0].top = 1601;
			atlas.coordinates[0].width = 481;
			atlas.coordinates[0].height = 370;
			atlas.coordinates[1].left = 1790;
			atlas.coordinates[1].top = 1063;
			atlas.coordinates[1].width = 175;
			atlas.coordinates[1].height = 175;
			atlas.coordinates[2].left = 1790;
			atlas.coordinates[2].top = 869;
			atlas.coordinates[2].width = 192;
			atlas.coordinates[2].height = 192;
			// Slot 3 covers columns 1 to 855, so slots 4 and 9 start at 858 = 1 + 855 + 2.
			atlas.coordinates[3].left = 1;
			atlas.coordinates[3].top = 1;
			atlas.coordinates[3].width = 855;
			atlas.coordinates[3].height = 921;
			// Slot 0 sits under this slot at top 1601 = 869 + 730 + 2, and its bottom at 1601 +
			// 370 = 1971 is the lowest edge in this layout.
			atlas.coordinates[4].left = 858;
			atlas.coordinates[4].top = 869;
			atlas.coordinates[4].width = 768;
			atlas.coordinates[4].height = 730;
			atlas.coordinates[5].left = 543;
			atlas.coordinates[5].top = 1118;
			atlas.coordinates[5].width = 140;
			atlas.coordinates[5].height = 132;
			// Slot 6 is only 8 rows tall and sits under slot 11 across the columns they share,
			// starting at 1370 = 1240 + 128 + 2.
			atlas.coordinates[6].left = 1628;
			atlas.coordinates[6].top = 1370;
			atlas.coordinates[6].width = 256;
			atlas.coordinates[6].height = 8;
			atlas.coordinates[7].left = 1;
			atlas.coordinates[7].top = 1438;
			atlas.coordinates[7].width = 800;
			atlas.coordinates[7].height = 462;
			// Slot 8 starts at 1984 = 1790 + 192 + 2, right of slot 2, and its right edge at 1984
			// + 53 = 2037 is the furthest right in this layout.
			atlas.coordinates[8].left = 1984;
			atlas.coordinates[8].top = 869;
			atlas.coordinates[8].width = 53;
			atlas.coordinates[8].height = 50;
			atlas.coordinates[9].left = 858;
			atlas.coordinates[9].top = 1;
			atlas.coordinates[9].width = 1160;
			atlas.coordinates[9].height = 866;
			atlas.coordinates[10].left = 685;
			atlas.coordinates[10].top = 1248;
			// Sprite 15 at top 1118 and this sprite at top 1248 share left 685, which leaves 130
			// rows for sprite 15.
			atlas.coordinates[10].width = 128;
			atlas.coordinates[10].height = 128;
			atlas.coordinates[11].left = 1758;
			atlas.coordinates[11].top = 1240;
			atlas.coordinates[11].width = 128;
			atlas.coordinates[11].height = 128;
			// Slot 12 at top 924 and slot 5 at 1118 = 924 + 192 + 2 share left 543, and slot 13
			// follows below them at 1252 = 1118 + 132 + 2.
			atlas.coordinates[12].left = 543;
			atlas.coordinates[12].top = 924;
			atlas.coordinates[12].width = 192;
			atlas.coordinates[12].height = 192;
			atlas.coordinates[13].left = 543;
			atlas.coordinates[13].top = 1252;
			atlas.coordinates[13].width = 128;
			atlas.coordinates[13].height = 128;
			atlas.coordinates[14].left = 1888;
			atlas.coordinates[14].top = 1240;
			atlas.coordinates[14].width = 128;
			atlas.coordinates[14].height = 128;
			atlas.coordinates[15].left = 685;
			atlas.coordinates[15].top = 1118;
			atlas.coordinates[15].width = 128;
			atlas.coordinates[15].height = 128;
			// Slot 16 sits under slot 17 at the same left 1628, starting at top 1149 = 869 + 278 +
			// 2.
			atlas.coordinates[16].left = 1628;
			atlas.coordinates[16].top = 1149;
			atlas.coordinates[16].width = 128;
			atlas.coordinates[16].height = 128;
			atlas.coordinates[17].left = 1628;
			atlas.coordinates[17].top = 869;
			atlas.coordinates[17].width = 160;
			atlas.coordinates[17].height = 278;
			// Slot 18 starts at top 924 = 1 + 921 + 2, under slot 3, and slot 7 follows at 1438 =
			// 924 + 512 + 2.
			atlas.coordinates[18].left = 1;
			atlas.coordinates[18].top = 924;
			atlas.coordinates[18].width = 540;
			atlas.coordinates[18].height = 512;

		}




		/// <summary>
		/// Builds a 54-slot layout on a 1024 by 512 texture, six more slots than InitAtlas17 and
		/// InitAtlas18. The widest rectangle is slot 53 at 345 pixels and the tallest is slot 52 at
		/// 225 rows. Null input and the replaced array behave as in InitAtlas17.
		/// </summary>
		public void InitAtlas2(GameAtlas atlas){

			
			// The lowest bottom edge is slot 24 at 436 + 21 = 457, and the furthest right is slot
			// 16 at 829 + 190 = 1019, both inside this size.
			atlas.width = 1024;
			atlas.height = 512;
			atlas.coordinates = new AtlasCoord[54];
			atlas.coordinates[0].left = 94;
			atlas.coordinates[0].top = 436;
			atlas.coordinates[0].width = 116;
			atlas.coordinates[0].height = 20;
			atlas.coordinates[1].left = 88;
			atlas.coordinates[1].top = 411;
			atlas.coordinates[1].width = 113;
			atlas.coordinates[1].height = 23;
			atlas.coordinates[2].left = 587;
			atlas.coordinates[2].top = 379;
			atlas.coordinates[2].width = 118;
			atlas.coordinates[2].height = 28;
			atlas.coordinates[3].left = 362;
			atlas.coordinates[3].top = 379;
			atlas.coordinates[3].width = 92;
			atlas.coordinates[3].height = 29;
			atlas.coordinates[4].left = 779;
			atlas.coordinates[4].top = 412;
			atlas.coordinates[4].width = 80;
			atlas.coordinates[4].height = 23;
			atlas.coordinates[5].left = 278;
			atlas.coordinates[5].top = 407;
			atlas.coordinates[5].width = 74;
			atlas.coordinates[5].height = 27;
			atlas.coordinates[6].left = 456;
			atlas.coordinates[6].top = 379;
			atlas.coordinates[6].width = 65;
			atlas.coordinates[6].height = 29;
			atlas.coordinates[7].left = 223;
			atlas.coordinates[7].top = 375;
			atlas.coordinates[7].width = 53;
			atlas.coordinates[7].height = 32;
			atlas.coordinates[8].left = 847;
			atlas.coordinates[8].top = 374;
			atlas.coordinates[8].width = 49;
			atlas.coordinates[8].height = 36;
			atlas.coordinates[9].left = 156;
			atlas.coordinates[9].top = 375;
			atlas.coordinates[9].width = 65;
			atlas.coordinates[9].height = 34;
			atlas.coordinates[10].left = 900;
			atlas.coordinates[10].top = 373;
			atlas.coordinates[10].width = 79;
			atlas.coordinates[10].height = 42;
			atlas.coordinates[11].left = 1;
			atlas.coordinates[11].top = 369;
			atlas.coordinates[11].width = 85;
			atlas.coordinates[11].height = 50;
			atlas.coordinates[12].left = 719;
			atlas.coordinates[12].top = 312;
			atlas.coordinates[12].width = 72;
			atlas.coordinates[12].height = 54;
			atlas.coordinates[13].left = 54;
			atlas.coordinates[13].top = 313;
			atlas.coordinates[13].width = 63;
			atlas.coordinates[13].height = 54;
			atlas.coordinates[14].left = 829;
			atlas.coordinates[14].top = 152;
			atlas.coordinates[14].width = 183;
			atlas.coordinates[14].height = 148;
			atlas.coordinates[15].left = 372;
			atlas.coordinates[15].top = 154;
			atlas.coordinates[15].width = 184;
			atlas.coordinates[15].height = 141;
			atlas.coordinates[16].left = 829;
			atlas.coordinates[16].top = 1;
			atlas.coordinates[16].width = 190;
			atlas.coordinates[16].height = 149;
			atlas.coordinates[17].left = 188;
			atlas.coordinates[17].top = 154;
			atlas.coordinates[17].width = 182;
			atlas.coordinates[17].height = 146;
			atlas.coordinates[18].left = 616;
			atlas.coordinates[18].top = 1;
			atlas.coordinates[18].width = 211;
			atlas.coordinates[18].height = 151;
			// The top band runs 52, 51, 19, 20, 18 and 16: 51 at 76 = 1 + 73 + 2, 19 at 188 = 76 +
			// 110 + 2, 20 at 402 = 188 + 212 + 2, 18 at 616 and 16 at 829 = 616 + 211 + 2.
			atlas.coordinates[19].left = 188;
			atlas.coordinates[19].top = 1;
			atlas.coordinates[19].width = 212;
			atlas.coordinates[19].height = 151;
			atlas.coordinates[20].left = 402;
			atlas.coordinates[20].top = 1;
			atlas.coordinates[20].width = 212;
			atlas.coordinates[20].height = 151;
			atlas.coordinates[21].left = 558;
			atlas.coordinates[21].top = 154;
			atlas.coordinates[21].width = 183;
			atlas.coordinates[21].height = 140;
			atlas.coordinates[22].left = 861;
			atlas.coordinates[22].top = 417;
			atlas.coordinates[22].width = 99;
			atlas.coordinates[22].height = 21;
			// Slots 24, 0 and 23 share top 436 and run left to right: 0 at 94 = 1 + 91 + 2 and 23
			// at 212 = 94 + 116 + 2.
			atlas.coordinates[23].left = 212;
			atlas.coordinates[23].top = 436;
			atlas.coordinates[23].width = 90;
			atlas.coordinates[23].height = 19;
			atlas.coordinates[24].left = 1;
			atlas.coordinates[24].top = 436;
			atlas.coordinates[24].width = 91;
			atlas.coordinates[24].height = 21;
			atlas.coordinates[25].left = 587;
			atlas.coordinates[25].top = 409;
			atlas.coordinates[25].width = 86;
			atlas.coordinates[25].height = 25;
			atlas.coordinates[26].left = 278;
			atlas.coordinates[26].top = 375;
			atlas.coordinates[26].width = 82;
			atlas.coordinates[26].height = 30;
			atlas.coordinates[27].left = 523;
			atlas.coordinates[27].top = 379;
			atlas.coordinates[27].width = 62;
			atlas.coordinates[27].height = 29;
			atlas.coordinates[28].left = 787;
			atlas.coordinates[28].top = 375;
			atlas.coordinates[28].width = 52;
			atlas.coordinates[28].height = 28;
			atlas.coordinates[29].left = 432;
			atlas.coordinates[29].top = 436;
			atlas.coordinates[29].width = 77;
			atlas.coordinates[29].height = 18;
			atlas.coordinates[30].left = 203;
			atlas.coordinates[30].top = 411;
			atlas.coordinates[30].width = 66;
			atlas.coordinates[30].height = 19;
			atlas.coordinates[31].left = 510;
			atlas.coordinates[31].top = 410;
			atlas.coordinates[31].width = 66;
			atlas.coordinates[31].height = 23;
			atlas.coordinates[32].left = 354;
			atlas.coordinates[32].top = 410;
			atlas.coordinates[32].width = 76;
			atlas.coordinates[32].height = 25;
			atlas.coordinates[33].left = 432;
			atlas.coordinates[33].top = 410;
			atlas.coordinates[33].width = 76;
			atlas.coordinates[33].height = 24;
			atlas.coordinates[34].left = 707;
			atlas.coordinates[34].top = 406;
			atlas.coordinates[34].width = 70;
			atlas.coordinates[34].height = 28;
			atlas.coordinates[35].left = 325;
			atlas.coordinates[35].top = 302;
			atlas.coordinates[35].width = 40;
			atlas.coordinates[35].height = 30;
			atlas.coordinates[36].left = 119;
			atlas.coordinates[36].top = 313;
			atlas.coordinates[36].width = 35;
			atlas.coordinates[36].height = 28;
			atlas.coordinates[37].left = 88;
			atlas.coordinates[37].top = 369;
			atlas.coordinates[37].width = 66;
			atlas.coordinates[37].height = 36;
			atlas.coordinates[38].left = 719;
			atlas.coordinates[38].top = 368;
			atlas.coordinates[38].width = 66;
			atlas.coordinates[38].height = 36;
			atlas.coordinates[39].left = 1;
			atlas.coordinates[39].top = 311;
			atlas.coordinates[39].width = 51;
			atlas.coordinates[39].height = 56;
			// Slots 40, 43, 45 and 35 line up at top 302 from left 166: 43 at 219 = 166 + 51 + 2,
			// 45 at 272 = 219 + 51 + 2 and 35 at 325 = 272 + 51 + 2.
			atlas.coordinates[40].left = 166;
			atlas.coordinates[40].top = 302;
			atlas.coordinates[40].width = 51;
			atlas.coordinates[40].height = 71;
			atlas.coordinates[41].left = 847;
			atlas.coordinates[41].top = 302;
			atlas.coordinates[41].width = 51;
			atlas.coordinates[41].height = 70;
			atlas.coordinates[42].left = 900;
			atlas.coordinates[42].top = 302;
			atlas.coordinates[42].width = 51;
			atlas.coordinates[42].height = 69;
			atlas.coordinates[43].left = 219;
			atlas.coordinates[43].top = 302;
			atlas.coordinates[43].width = 51;
			atlas.coordinates[43].height = 71;
			// Slot 44 sits between slot 49 above, which ends at 154 + 82 = 236, and slot 12 below,
			// which starts at 312 = 238 + 72 + 2.
			atlas.coordinates[44].left = 743;
			atlas.coordinates[44].top = 238;
			atlas.coordinates[44].width = 52;
			atlas.coordinates[44].height = 72;
			atlas.coordinates[45].left = 272;
			atlas.coordinates[45].top = 302;
			atlas.coordinates[45].width = 51;
			atlas.coordinates[45].height = 71;
			atlas.coordinates[46].left = 953;
			atlas.coordinates[46].top = 302;
			atlas.coordinates[46].width = 50;
			atlas.coordinates[46].height = 67;
			atlas.coordinates[47].left = 797;
			atlas.coordinates[47].top = 302;
			atlas.coordinates[47].width = 48;
			atlas.coordinates[47].height = 71;
			atlas.coordinates[48].left = 76;
			atlas.coordinates[48].top = 227;
			atlas.coordinates[48].width = 88;
			atlas.coordinates[48].height = 84;
			atlas.coordinates[49].left = 743;
			atlas.coordinates[49].top = 154;
			atlas.coordinates[49].width = 63;
			atlas.coordinates[49].height = 82;
			// Slot 50 starts at top 228 = 1 + 225 + 2, under slot 52 at the same left 1.
			atlas.coordinates[50].left = 1;
			atlas.coordinates[50].top = 228;
			atlas.coordinates[50].width = 41;
			atlas.coordinates[50].height = 81;
			atlas.coordinates[51].left = 76;
			atlas.coordinates[51].top = 1;
			atlas.coordinates[51].width = 110;
			atlas.coordinates[51].height = 224;
			atlas.coordinates[52].left = 1;
			atlas.coordinates[52].top = 1;
			atlas.coordinates[52].width = 73;
			atlas.coordinates[52].height = 225;
			// Slot 53 sits at top 297 = 154 + 141 + 2, under slot 15 at the same left 372, and
			// slot 3 follows below it at 379 = 297 + 80 + 2.
			atlas.coordinates[53].left = 372;
			atlas.coordinates[53].top = 297;
			atlas.coordinates[53].width = 345;
			atlas.coordinates[53].height = 80;

		}

	
	}
}
