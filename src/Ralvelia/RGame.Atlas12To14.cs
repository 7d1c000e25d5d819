/*
 * Fills three atlas descriptions with fixed rectangles. Each method sets a 2048 by 1024 extent on
 * the GameAtlas it is given and replaces its coordinates array with a new one holding hand-set
 * left, top, width and height values. None of them reads RGame state or depends on another being
 * called first, and each writes only to the atlas passed in, so calling one twice rebuilds the
 * same table. InitAtlas12 builds 54 rectangles and the other two build 48 each. Indices 0 through
 * 13 have the same width and height in all three tables, so a caller reading one of those indices
 * gets a rectangle of the same size whichever table it picked.
 */
namespace Ralvelia
{
	using UnityEngine;
	using SteamworksManaged;
	using ProgNet;

	public partial class RGame
	{

/// <summary>
/// Writes the 54-entry table. A null atlas throws NullReferenceException on the first assignment,
/// before anything is written. Any array already in atlas.coordinates is dropped rather than
/// merged, so entries left from an earlier, longer table do not survive.
/// </summary>
public void InitAtlas12(GameAtlas atlas)
{

	// The extent is fixed here rather than read from elsewhere, so every rectangle below has to
	// fit inside 2048 by 1024. The right-most one, entry 8 at left 1948 with width 99, ends at
	// 2047, just inside the limit.
	atlas.width = 2048;
	atlas.height = 1024;

	// Setting fields directly on the elements below relies on AtlasCoord being a value type, whose
	// array slots exist as soon as the array is made; with a reference type each slot would be
	// null. The length must equal the highest index written, 53, plus one, or the last line throws
	// IndexOutOfRangeException.
	atlas.coordinates = new AtlasCoord[54];

	// Each line fills one slot in the same units as the extent above. Entry 0 covers x 1467 up to
	// 1700 and y 854 up to 894, which is the lowest bottom edge in this table, so no rectangle
	// reaches the rows from 894 to 1024.
	atlas.coordinates[ 0].left = 1467;  atlas.coordinates[ 0].top = 854;  atlas.coordinates[ 0].width = 233;  atlas.coordinates[ 0].height = 40;
	atlas.coordinates[ 1].left = 702;  atlas.coordinates[ 1].top = 810;  atlas.coordinates[ 1].width = 227;  atlas.coordinates[ 1].height = 46;
	atlas.coordinates[ 2].left = 978;  atlas.coordinates[ 2].top = 750;  atlas.coordinates[ 2].width = 237;  atlas.coordinates[ 2].height = 56;
	atlas.coordinates[ 3].left = 1566;  atlas.coordinates[ 3].top = 743;  atlas.coordinates[ 3].width = 185;  atlas.coordinates[ 3].height = 58;
	atlas.coordinates[ 4].left = 174;  atlas.coordinates[ 4].top = 812;  atlas.coordinates[ 4].width = 161;  atlas.coordinates[ 4].height = 46;
	atlas.coordinates[ 5].left = 551;  atlas.coordinates[ 5].top = 803;  atlas.coordinates[ 5].width = 149;  atlas.coordinates[ 5].height = 54;
	atlas.coordinates[ 6].left = 718;  atlas.coordinates[ 6].top = 750;  atlas.coordinates[ 6].width = 131;  atlas.coordinates[ 6].height = 58;
	atlas.coordinates[ 7].left = 442;  atlas.coordinates[ 7].top = 742;  atlas.coordinates[ 7].width = 107;  atlas.coordinates[ 7].height = 64;
	atlas.coordinates[ 8].left = 1948;  atlas.coordinates[ 8].top = 735;  atlas.coordinates[ 8].width = 99;  atlas.coordinates[ 8].height = 72;
	atlas.coordinates[ 9].left = 309;  atlas.coordinates[ 9].top = 742;  atlas.coordinates[ 9].width = 131;  atlas.coordinates[ 9].height = 68;
	atlas.coordinates[10].left = 1787;  atlas.coordinates[10].top = 739;  atlas.coordinates[10].width = 159;  atlas.coordinates[10].height = 84;
	atlas.coordinates[11].left = 1;  atlas.coordinates[11].top = 732;  atlas.coordinates[11].width = 171;  atlas.coordinates[11].height = 100;
	atlas.coordinates[12].left = 1431;  atlas.coordinates[12].top = 615;  atlas.coordinates[12].width = 145;  atlas.coordinates[12].height = 108;
	atlas.coordinates[13].left = 106;  atlas.coordinates[13].top = 622;  atlas.coordinates[13].width = 127;  atlas.coordinates[13].height = 108;
	// Entries 14 through 21 are the largest rectangles here, and unlike 0 to 13 their sizes differ
	// from table to table; entry 14 is 365 by 296 here but 427 by 355 in InitAtlas13.
	atlas.coordinates[14].left = 1648;  atlas.coordinates[14].top = 301;  atlas.coordinates[14].width = 365;  atlas.coordinates[14].height = 296;
	atlas.coordinates[15].left = 738;  atlas.coordinates[15].top = 304;  atlas.coordinates[15].width = 367;  atlas.coordinates[15].height = 282;
	atlas.coordinates[16].left = 1648;  atlas.coordinates[16].top = 1;  atlas.coordinates[16].width = 379;  atlas.coordinates[16].height = 298;
	atlas.coordinates[17].left = 373;  atlas.coordinates[17].top = 304;  atlas.coordinates[17].width = 363;  atlas.coordinates[17].height = 292;
	// Entries 18, 19 and 20 share the size 423 by 301 and sit side by side along the top row. 373
	// plus 423 gives 796, and entry 19 starts at 798, leaving a two-pixel gap; 798 plus 423 gives
	// 1221, and entry 20 starts at 1223.
	atlas.coordinates[18].left = 373;  atlas.coordinates[18].top = 1;  atlas.coordinates[18].width = 423;  atlas.coordinates[18].height = 301;
	atlas.coordinates[19].left = 798;  atlas.coordinates[19].top = 1;  atlas.coordinates[19].width = 423;  atlas.coordinates[19].height = 301;
	atlas.coordinates[20].left = 1223;  atlas.coordinates[20].top = 1;  atlas.coordinates[20].width = 423;  atlas.coordinates[20].height = 301;
	atlas.coordinates[21].left = 1107;  atlas.coordinates[21].top = 304;  atlas.coordinates[21].width = 367;  atlas.coordinates[21].height = 280;
	// From entry 22 on, the rectangles are small again, with sizes close to but not always equal
	// to the same index in the other tables. For example, entry 23 is 181 by 37 here and in
	// InitAtlas14 but 179 by 35 in InitAtlas13.
	atlas.coordinates[22].left = 337;  atlas.coordinates[22].top = 812;  atlas.coordinates[22].width = 197;  atlas.coordinates[22].height = 41;
	atlas.coordinates[23].left = 337;  atlas.coordinates[23].top = 855;  atlas.coordinates[23].width = 181;  atlas.coordinates[23].height = 37;
	atlas.coordinates[24].left = 1777;  atlas.coordinates[24].top = 825;  atlas.coordinates[24].width = 183;  atlas.coordinates[24].height = 41;
	atlas.coordinates[25].left = 1467;  atlas.coordinates[25].top = 803;  atlas.coordinates[25].width = 173;  atlas.coordinates[25].height = 49;
	atlas.coordinates[26].left = 551;  atlas.coordinates[26].top = 742;  atlas.coordinates[26].width = 165;  atlas.coordinates[26].height = 59;
	atlas.coordinates[27].left = 851;  atlas.coordinates[27].top = 750;  atlas.coordinates[27].width = 125;  atlas.coordinates[27].height = 57;
	atlas.coordinates[28].left = 1360;  atlas.coordinates[28].top = 799;  atlas.coordinates[28].width = 105;  atlas.coordinates[28].height = 55;
	atlas.coordinates[29].left = 1288;  atlas.coordinates[29].top = 856;  atlas.coordinates[29].width = 155;  atlas.coordinates[29].height = 35;
	atlas.coordinates[30].left = 1;  atlas.coordinates[30].top = 834;  atlas.coordinates[30].width = 133;  atlas.coordinates[30].height = 37;
	atlas.coordinates[31].left = 1642;  atlas.coordinates[31].top = 803;  atlas.coordinates[31].width = 133;  atlas.coordinates[31].height = 45;
	atlas.coordinates[32].left = 978;  atlas.coordinates[32].top = 808;  atlas.coordinates[32].width = 153;  atlas.coordinates[32].height = 49;
	atlas.coordinates[33].left = 1133;  atlas.coordinates[33].top = 808;  atlas.coordinates[33].width = 153;  atlas.coordinates[33].height = 47;
	atlas.coordinates[34].left = 1217;  atlas.coordinates[34].top = 750;  atlas.coordinates[34].width = 141;  atlas.coordinates[34].height = 55;
	atlas.coordinates[35].left = 644;  atlas.coordinates[35].top = 598;  atlas.coordinates[35].width = 81;  atlas.coordinates[35].height = 59;
	atlas.coordinates[36].left = 235;  atlas.coordinates[36].top = 622;  atlas.coordinates[36].width = 71;  atlas.coordinates[36].height = 55;
	// Entries 37 and 38 are both 133 by 72 here, one unit shorter than the 133 by 73 used for the
	// same indices in the other two tables.
	atlas.coordinates[37].left = 174;  atlas.coordinates[37].top = 732;  atlas.coordinates[37].width = 133;  atlas.coordinates[37].height = 72;
	atlas.coordinates[38].left = 1431;  atlas.coordinates[38].top = 725;  atlas.coordinates[38].width = 133;  atlas.coordinates[38].height = 72;
	atlas.coordinates[39].left = 1;  atlas.coordinates[39].top = 615;  atlas.coordinates[39].width = 103;  atlas.coordinates[39].height = 112;
	// Entries 40 through 47 form a run of tall, narrow rectangles between 134 and 144 high. All
	// but entry 44 are at most 103 wide, and entry 44 is 105 by 144.
	atlas.coordinates[40].left = 329;  atlas.coordinates[40].top = 598;  atlas.coordinates[40].width = 103;  atlas.coordinates[40].height = 142;
	atlas.coordinates[41].left = 1682;  atlas.coordinates[41].top = 599;  atlas.coordinates[41].width = 103;  atlas.coordinates[41].height = 140;
	atlas.coordinates[42].left = 1787;  atlas.coordinates[42].top = 599;  atlas.coordinates[42].width = 103;  atlas.coordinates[42].height = 138;
	atlas.coordinates[43].left = 434;  atlas.coordinates[43].top = 598;  atlas.coordinates[43].width = 103;  atlas.coordinates[43].height = 142;
	atlas.coordinates[44].left = 1476;  atlas.coordinates[44].top = 469;  atlas.coordinates[44].width = 105;  atlas.coordinates[44].height = 144;
	atlas.coordinates[45].left = 539;  atlas.coordinates[45].top = 598;  atlas.coordinates[45].width = 103;  atlas.coordinates[45].height = 142;
	atlas.coordinates[46].left = 1892;  atlas.coordinates[46].top = 599;  atlas.coordinates[46].width = 101;  atlas.coordinates[46].height = 134;
	atlas.coordinates[47].left = 1583;  atlas.coordinates[47].top = 599;  atlas.coordinates[47].width = 97;  atlas.coordinates[47].height = 142;
	// Entries 48 through 53 exist only in this table. Reading those indices from an atlas built by
	// InitAtlas13 or InitAtlas14 falls outside its 48-entry array.
	atlas.coordinates[48].left = 150;  atlas.coordinates[48].top = 451;  atlas.coordinates[48].width = 177;  atlas.coordinates[48].height = 169;
	atlas.coordinates[49].left = 1476;  atlas.coordinates[49].top = 304;  atlas.coordinates[49].width = 127;  atlas.coordinates[49].height = 163;
	atlas.coordinates[50].left = 1;  atlas.coordinates[50].top = 452;  atlas.coordinates[50].width = 83;  atlas.coordinates[50].height = 161;
	// Entries 51 and 52 are the two tallest here, 448 and 449 high, and both start at the top
	// edge. Entry 52 spans x 1 to 148, and entry 51 starts two units further right, at 150.
	atlas.coordinates[51].left = 150;  atlas.coordinates[51].top = 1;  atlas.coordinates[51].width = 221;  atlas.coordinates[51].height = 448;
	atlas.coordinates[52].left = 1;  atlas.coordinates[52].top = 1;  atlas.coordinates[52].width = 147;  atlas.coordinates[52].height = 449;
	// Entry 53 is the widest in this table at 691 by 160, spanning x 738 to 1429 and y 588 to 748.
	atlas.coordinates[53].left = 738;  atlas.coordinates[53].top = 588;  atlas.coordinates[53].width = 691;  atlas.coordinates[53].height = 160;

}
/// <summary>
/// Writes the 48-entry table with the same extent, replacing any array already on the atlas; a null
/// atlas throws on the first assignment. For most indices the size matches InitAtlas12 but the left
/// and top differ, so the two tables cannot share positions even where they share sizes.
/// </summary>
public void InitAtlas13(GameAtlas atlas)
{

	// As in InitAtlas12, every rectangle stays inside this extent. The right-most ends at 2032
	// (entry 8, 1933 plus 99), and the lowest ends at 896 (entry 19, 628 plus 268).
	atlas.width = 2048;
	atlas.height = 1024;

	// Indices 0 to 47 are written, so the length must stay at 48. Reading index 48 or higher from
	// this atlas throws IndexOutOfRangeException, even though InitAtlas12 fills those slots.
	atlas.coordinates = new AtlasCoord[48];

	atlas.coordinates[0].left = 950;  atlas.coordinates[0].top = 744;  atlas.coordinates[0].width = 233;  atlas.coordinates[0].height = 40;
	atlas.coordinates[1].left = 406;  atlas.coordinates[1].top = 701;  atlas.coordinates[1].width = 227;  atlas.coordinates[1].height = 46;
	atlas.coordinates[2].left = 1760;  atlas.coordinates[2].top = 669;  atlas.coordinates[2].width = 237;  atlas.coordinates[2].height = 56;
	atlas.coordinates[3].left = 1760;  atlas.coordinates[3].top = 609;  atlas.coordinates[3].width = 185;  atlas.coordinates[3].height = 58;
	atlas.coordinates[4].left = 1760;  atlas.coordinates[4].top = 727;  atlas.coordinates[4].width = 161;  atlas.coordinates[4].height = 46;
	atlas.coordinates[5].left = 144;  atlas.coordinates[5].top = 679;  atlas.coordinates[5].width = 149;  atlas.coordinates[5].height = 54;
	atlas.coordinates[6].left = 166;  atlas.coordinates[6].top = 619;  atlas.coordinates[6].width = 131;  atlas.coordinates[6].height = 58;
	atlas.coordinates[7].left = 267;  atlas.coordinates[7].top = 553;  atlas.coordinates[7].width = 107;  atlas.coordinates[7].height = 64;
	atlas.coordinates[8].left = 1933;  atlas.coordinates[8].top = 432;  atlas.coordinates[8].width = 99;  atlas.coordinates[8].height = 72;
	atlas.coordinates[9].left = 1895;  atlas.coordinates[9].top = 534;  atlas.coordinates[9].width = 131;  atlas.coordinates[9].height = 68;
	atlas.coordinates[10].left = 106;  atlas.coordinates[10].top = 478;  atlas.coordinates[10].width = 159;  atlas.coordinates[10].height = 84;
	atlas.coordinates[11].left = 1760;  atlas.coordinates[11].top = 432;  atlas.coordinates[11].width = 171;  atlas.coordinates[11].height = 100;
	atlas.coordinates[12].left = 106;  atlas.coordinates[12].top = 368;  atlas.coordinates[12].width = 145;  atlas.coordinates[12].height = 108;
	atlas.coordinates[13].left = 253;  atlas.coordinates[13].top = 368;  atlas.coordinates[13].width = 127;  atlas.coordinates[13].height = 108;
	// Entries 14 to 21 have sizes of their own in this table, from 339 by 341 up to 545 by 335.
	// Entry 16 sits at the top-left corner and spans x 1 to 432 and y 1 to 366.
	atlas.coordinates[14].left = 434;  atlas.coordinates[14].top = 1;  atlas.coordinates[14].width = 427;  atlas.coordinates[14].height = 355;
	atlas.coordinates[15].left = 1286;  atlas.coordinates[15].top = 1;  atlas.coordinates[15].width = 421;  atlas.coordinates[15].height = 355;
	atlas.coordinates[16].left = 1;  atlas.coordinates[16].top = 1;  atlas.coordinates[16].width = 431;  atlas.coordinates[16].height = 365;
	atlas.coordinates[17].left = 434;  atlas.coordinates[17].top = 358;  atlas.coordinates[17].width = 339;  atlas.coordinates[17].height = 341;
	atlas.coordinates[18].left = 775;  atlas.coordinates[18].top = 358;  atlas.coordinates[18].width = 545;  atlas.coordinates[18].height = 335;
	// Entries 19 and 20 share the size 436 by 268 and are stacked in one column at left 1322.
	// Entry 20 runs from y 358 to 626, and entry 19 starts two units lower at 628, so slot order
	// does not follow vertical position.
	atlas.coordinates[19].left = 1322;  atlas.coordinates[19].top = 628;  atlas.coordinates[19].width = 436;  atlas.coordinates[19].height = 268;
	atlas.coordinates[20].left = 1322;  atlas.coordinates[20].top = 358;  atlas.coordinates[20].width = 436;  atlas.coordinates[20].height = 268;
	atlas.coordinates[21].left = 863;  atlas.coordinates[21].top = 1;  atlas.coordinates[21].width = 421;  atlas.coordinates[21].height = 355;
	atlas.coordinates[22].left = 186;  atlas.coordinates[22].top = 735;  atlas.coordinates[22].width = 197;  atlas.coordinates[22].height = 39;
	atlas.coordinates[23].left = 635;  atlas.coordinates[23].top = 746;  atlas.coordinates[23].width = 179;  atlas.coordinates[23].height = 35;
	atlas.coordinates[24].left = 1;  atlas.coordinates[24].top = 735;  atlas.coordinates[24].width = 183;  atlas.coordinates[24].height = 41;
	atlas.coordinates[25].left = 775;  atlas.coordinates[25].top = 695;  atlas.coordinates[25].width = 173;  atlas.coordinates[25].height = 49;
	atlas.coordinates[26].left = 1;  atlas.coordinates[26].top = 564;  atlas.coordinates[26].width = 163;  atlas.coordinates[26].height = 59;
	atlas.coordinates[27].left = 299;  atlas.coordinates[27].top = 619;  atlas.coordinates[27].width = 125;  atlas.coordinates[27].height = 57;
	atlas.coordinates[28].left = 299;  atlas.coordinates[28].top = 678;  atlas.coordinates[28].width = 105;  atlas.coordinates[28].height = 55;
	atlas.coordinates[29].left = 385;  atlas.coordinates[29].top = 749;  atlas.coordinates[29].width = 155;  atlas.coordinates[29].height = 35;
	// Entry 30 is 135 by 35 here, whereas InitAtlas12 uses 133 by 37 for the same index and
	// InitAtlas14 uses 135 by 37.
	atlas.coordinates[30].left = 635;  atlas.coordinates[30].top = 701;  atlas.coordinates[30].width = 135;  atlas.coordinates[30].height = 35;
	atlas.coordinates[31].left = 1;  atlas.coordinates[31].top = 682;  atlas.coordinates[31].width = 133;  atlas.coordinates[31].height = 47;
	atlas.coordinates[32].left = 1107;  atlas.coordinates[32].top = 695;  atlas.coordinates[32].width = 153;  atlas.coordinates[32].height = 47;
	atlas.coordinates[33].left = 950;  atlas.coordinates[33].top = 695;  atlas.coordinates[33].width = 155;  atlas.coordinates[33].height = 47;
	atlas.coordinates[34].left = 1;  atlas.coordinates[34].top = 625;  atlas.coordinates[34].width = 141;  atlas.coordinates[34].height = 55;
	atlas.coordinates[35].left = 1;  atlas.coordinates[35].top = 483;  atlas.coordinates[35].width = 81;  atlas.coordinates[35].height = 59;
	atlas.coordinates[36].left = 1947;  atlas.coordinates[36].top = 604;  atlas.coordinates[36].width = 71;  atlas.coordinates[36].height = 55;
	atlas.coordinates[37].left = 267;  atlas.coordinates[37].top = 478;  atlas.coordinates[37].width = 133;  atlas.coordinates[37].height = 73;
	atlas.coordinates[38].left = 1760;  atlas.coordinates[38].top = 534;  atlas.coordinates[38].width = 133;  atlas.coordinates[38].height = 73;
	// Entry 39 is 103 by 113 here and in InitAtlas14 but 103 by 112 in InitAtlas12.
	atlas.coordinates[39].left = 1;  atlas.coordinates[39].top = 368;  atlas.coordinates[39].width = 103;  atlas.coordinates[39].height = 113;
	// Entries 40 to 47 are packed in a block near the right edge, between x 1709 and 2022, each 97
	// to 103 wide and 135 to 143 high.
	atlas.coordinates[40].left = 1709;  atlas.coordinates[40].top = 1;  atlas.coordinates[40].width = 103;  atlas.coordinates[40].height = 143;
	atlas.coordinates[41].left = 1913;  atlas.coordinates[41].top = 146;  atlas.coordinates[41].width = 103;  atlas.coordinates[41].height = 141;
	atlas.coordinates[42].left = 1913;  atlas.coordinates[42].top = 289;  atlas.coordinates[42].width = 103;  atlas.coordinates[42].height = 141;
	atlas.coordinates[43].left = 1919;  atlas.coordinates[43].top = 1;  atlas.coordinates[43].width = 103;  atlas.coordinates[43].height = 143;
	atlas.coordinates[44].left = 1709;  atlas.coordinates[44].top = 146;  atlas.coordinates[44].width = 103;  atlas.coordinates[44].height = 143;
	atlas.coordinates[45].left = 1814;  atlas.coordinates[45].top = 1;  atlas.coordinates[45].width = 103;  atlas.coordinates[45].height = 143;
	atlas.coordinates[46].left = 1760;  atlas.coordinates[46].top = 291;  atlas.coordinates[46].width = 101;  atlas.coordinates[46].height = 135;
	atlas.coordinates[47].left = 1814;  atlas.coordinates[47].top = 146;  atlas.coordinates[47].width = 97;  atlas.coordinates[47].height = 143;

}
/// <summary>
/// Writes a third 48-entry table with the same extent, again replacing any array already on the
/// atlas. As in the other two methods, a null atlas throws on the first assignment, before anything
/// is written.
/// </summary>
public void InitAtlas14(GameAtlas atlas)
{

	// Here the lowest edge reaches 904 (entry 15, 607 plus 297) and the right-most reaches 2038
	// (entries 40 and 43, 1935 plus 103), both inside the extent.
	atlas.width = 2048;
	atlas.height = 1024;

	// The length matches the highest index written, 47, plus one, the same count as InitAtlas13.
	atlas.coordinates = new AtlasCoord[48];

	atlas.coordinates[0].left = 652;  atlas.coordinates[0].top = 680;  atlas.coordinates[0].width = 233;  atlas.coordinates[0].height = 40;
	atlas.coordinates[1].left = 240;  atlas.coordinates[1].top = 674;  atlas.coordinates[1].width = 227;  atlas.coordinates[1].height = 46;
	atlas.coordinates[2].left = 1;  atlas.coordinates[2].top = 623;  atlas.coordinates[2].width = 237;  atlas.coordinates[2].height = 56;
	atlas.coordinates[3].left = 1366;  atlas.coordinates[3].top = 607;  atlas.coordinates[3].width = 185;  atlas.coordinates[3].height = 58;
	atlas.coordinates[4].left = 1658;  atlas.coordinates[4].top = 678;  atlas.coordinates[4].width = 161;  atlas.coordinates[4].height = 46;
	atlas.coordinates[5].left = 1686;  atlas.coordinates[5].top = 622;  atlas.coordinates[5].width = 149;  atlas.coordinates[5].height = 54;
	atlas.coordinates[6].left = 1553;  atlas.coordinates[6].top = 607;  atlas.coordinates[6].width = 131;  atlas.coordinates[6].height = 58;
	atlas.coordinates[7].left = 939;  atlas.coordinates[7].top = 538;  atlas.coordinates[7].width = 107;  atlas.coordinates[7].height = 64;
	atlas.coordinates[8].left = 939;  atlas.coordinates[8].top = 433;  atlas.coordinates[8].width = 99;  atlas.coordinates[8].height = 72;
	atlas.coordinates[9].left = 1886;  atlas.coordinates[9].top = 584;  atlas.coordinates[9].width = 131;  atlas.coordinates[9].height = 68;
	atlas.coordinates[10].left = 1725;  atlas.coordinates[10].top = 536;  atlas.coordinates[10].width = 159;  atlas.coordinates[10].height = 84;
	atlas.coordinates[11].left = 1725;  atlas.coordinates[11].top = 434;  atlas.coordinates[11].width = 171;  atlas.coordinates[11].height = 100;
	atlas.coordinates[12].left = 1044;  atlas.coordinates[12].top = 318;  atlas.coordinates[12].width = 145;  atlas.coordinates[12].height = 108;
	atlas.coordinates[13].left = 1044;  atlas.coordinates[13].top = 428;  atlas.coordinates[13].width = 127;  atlas.coordinates[13].height = 108;
	// Entries 14, 15 and 21 are all 425 wide but 317, 297 and 299 high, so one cannot stand in for
	// another without changing the rectangle size.
	atlas.coordinates[14].left = 434;  atlas.coordinates[14].top = 1;  atlas.coordinates[14].width = 425;  atlas.coordinates[14].height = 317;
	atlas.coordinates[15].left = 939;  atlas.coordinates[15].top = 607;  atlas.coordinates[15].width = 425;  atlas.coordinates[15].height = 297;
	atlas.coordinates[16].left = 1;  atlas.coordinates[16].top = 1;  atlas.coordinates[16].width = 431;  atlas.coordinates[16].height = 317;
	atlas.coordinates[17].left = 861;  atlas.coordinates[17].top = 1;  atlas.coordinates[17].width = 351;  atlas.coordinates[17].height = 315;
	// Entries 18, 19 and 20 share the size 509 by 301. Entries 19 and 20 are stacked at left 1214:
	// entry 20 runs from y 1 to 302, and entry 19 starts two units lower at 304.
	atlas.coordinates[18].left = 1;  atlas.coordinates[18].top = 320;  atlas.coordinates[18].width = 509;  atlas.coordinates[18].height = 301;
	atlas.coordinates[19].left = 1214;  atlas.coordinates[19].top = 304;  atlas.coordinates[19].width = 509;  atlas.coordinates[19].height = 301;
	atlas.coordinates[20].left = 1214;  atlas.coordinates[20].top = 1;  atlas.coordinates[20].width = 509;  atlas.coordinates[20].height = 301;
	atlas.coordinates[21].left = 512;  atlas.coordinates[21].top = 320;  atlas.coordinates[21].width = 425;  atlas.coordinates[21].height = 299;
	atlas.coordinates[22].left = 1;  atlas.coordinates[22].top = 681;  atlas.coordinates[22].width = 195;  atlas.coordinates[22].height = 39;
	atlas.coordinates[23].left = 1821;  atlas.coordinates[23].top = 703;  atlas.coordinates[23].width = 181;  atlas.coordinates[23].height = 37;
	atlas.coordinates[24].left = 469;  atlas.coordinates[24].top = 680;  atlas.coordinates[24].width = 181;  atlas.coordinates[24].height = 41;
	atlas.coordinates[25].left = 240;  atlas.coordinates[25].top = 623;  atlas.coordinates[25].width = 173;  atlas.coordinates[25].height = 49;
	atlas.coordinates[26].left = 1048;  atlas.coordinates[26].top = 538;  atlas.coordinates[26].width = 163;  atlas.coordinates[26].height = 59;
	atlas.coordinates[27].left = 657;  atlas.coordinates[27].top = 621;  atlas.coordinates[27].width = 125;  atlas.coordinates[27].height = 57;
	atlas.coordinates[28].left = 784;  atlas.coordinates[28].top = 621;  atlas.coordinates[28].width = 107;  atlas.coordinates[28].height = 55;
	atlas.coordinates[29].left = 1366;  atlas.coordinates[29].top = 716;  atlas.coordinates[29].width = 155;  atlas.coordinates[29].height = 37;
	atlas.coordinates[30].left = 1;  atlas.coordinates[30].top = 722;  atlas.coordinates[30].width = 135;  atlas.coordinates[30].height = 37;
	atlas.coordinates[31].left = 1521;  atlas.coordinates[31].top = 667;  atlas.coordinates[31].width = 135;  atlas.coordinates[31].height = 47;
	atlas.coordinates[32].left = 1366;  atlas.coordinates[32].top = 667;  atlas.coordinates[32].width = 153;  atlas.coordinates[32].height = 47;
	atlas.coordinates[33].left = 1837;  atlas.coordinates[33].top = 654;  atlas.coordinates[33].width = 153;  atlas.coordinates[33].height = 47;
	atlas.coordinates[34].left = 512;  atlas.coordinates[34].top = 621;  atlas.coordinates[34].width = 143;  atlas.coordinates[34].height = 57;
	// Entries 35 and 36 sit in one column at left 1725; entry 35 ends at y 354 (293 plus 61), and
	// entry 36 starts at 356. Their sizes, 83 by 61 and 69 by 57, differ slightly from the 81 by
	// 59 and 71 by 55 used in InitAtlas12.
	atlas.coordinates[35].left = 1725;  atlas.coordinates[35].top = 293;  atlas.coordinates[35].width = 83;  atlas.coordinates[35].height = 61;
	atlas.coordinates[36].left = 1725;  atlas.coordinates[36].top = 356;  atlas.coordinates[36].width = 69;  atlas.coordinates[36].height = 57;
	atlas.coordinates[37].left = 1898;  atlas.coordinates[37].top = 434;  atlas.coordinates[37].width = 133;  atlas.coordinates[37].height = 73;
	atlas.coordinates[38].left = 1898;  atlas.coordinates[38].top = 509;  atlas.coordinates[38].width = 133;  atlas.coordinates[38].height = 73;
	atlas.coordinates[39].left = 939;  atlas.coordinates[39].top = 318;  atlas.coordinates[39].width = 103;  atlas.coordinates[39].height = 113;
	atlas.coordinates[40].left = 1935;  atlas.coordinates[40].top = 1;  atlas.coordinates[40].width = 103;  atlas.coordinates[40].height = 143;
	atlas.coordinates[41].left = 1822;  atlas.coordinates[41].top = 148;  atlas.coordinates[41].width = 103;  atlas.coordinates[41].height = 141;
	atlas.coordinates[42].left = 1822;  atlas.coordinates[42].top = 291;  atlas.coordinates[42].width = 103;  atlas.coordinates[42].height = 141;
	atlas.coordinates[43].left = 1935;  atlas.coordinates[43].top = 146;  atlas.coordinates[43].width = 103;  atlas.coordinates[43].height = 143;
	// Entries 44 and 45 are 145 high, the tallest of the 40 to 47 run in any of the three tables,
	// while entry 47 is the narrowest of that run anywhere, at 95.
	atlas.coordinates[44].left = 1830;  atlas.coordinates[44].top = 1;  atlas.coordinates[44].width = 103;  atlas.coordinates[44].height = 145;
	atlas.coordinates[45].left = 1725;  atlas.coordinates[45].top = 1;  atlas.coordinates[45].width = 103;  atlas.coordinates[45].height = 145;
	atlas.coordinates[46].left = 1927;  atlas.coordinates[46].top = 291;  atlas.coordinates[46].width = 101;  atlas.coordinates[46].height = 135;
	atlas.coordinates[47].left = 1725;  atlas.coordinates[47].top = 148;  atlas.coordinates[47].width = 95;  atlas.coordinates[47].height = 143;

}


	}

}
