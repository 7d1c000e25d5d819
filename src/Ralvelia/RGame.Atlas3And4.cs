/*
 * Fills a GameAtlas with the pixel rectangles of two different sprite-sheet layouts, each on a
 * 1024 by 512 texture split into 48 numbered regions. Each method first writes the texture size,
 * then allocates a fresh 48-slot AtlasCoord array and sets left, top, width and height for every
 * slot by index. No value is read or computed. The two methods share no state apart from the atlas
 * passed in, so calling either one again replaces whatever coordinates that atlas held. Many small
 * slots have the same width and height in both layouts but sit at different positions.
 */
using UnityEngine;

namespace Ralvelia
{
	public partial class RGame
	{
		/// <summary>
		/// Overwrites the atlas's size and coordinates with the third layout. A null atlas throws
		/// at the first assignment, before anything is changed. The method does not read or check
		/// earlier contents, so calling it again resets the atlas to this table.
		/// </summary>
		public void InitAtlas3(GameAtlas atlas)
		{
			// The stored size bounds every rectangle below. For example, slot 20 ends at row 342 +
			// 160 - 1 = 501, inside the height of 512.
			atlas.width = 1024;
			atlas.height = 512;
			// Element fields are set in place right after allocation. That works only because
			// AtlasCoord is a value type; an array of a class type would start full of nulls, and
			// the next line would throw. The length of 48 makes 0 through 47 the valid slot
			// indices.
			atlas.coordinates = new AtlasCoord[48];
			// Width and height count pixels, so the last covered column is left + width - 1. Slot
			// 0 covers x 509 to 624 and y 378 to 397.
			atlas.coordinates[0].left = 509;
			atlas.coordinates[0].top = 378;
			atlas.coordinates[0].width = 116;
			atlas.coordinates[0].height = 20;
			atlas.coordinates[1].left = 65;
			atlas.coordinates[1].top = 362;
			atlas.coordinates[1].width = 113;
			atlas.coordinates[1].height = 23;
			atlas.coordinates[2].left = 389;
			atlas.coordinates[2].top = 349;
			atlas.coordinates[2].width = 118;
			atlas.coordinates[2].height = 28;
			atlas.coordinates[3].left = 857;
			atlas.coordinates[3].top = 147;
			atlas.coordinates[3].width = 92;
			atlas.coordinates[3].height = 29;
			atlas.coordinates[4].left = 306;
			atlas.coordinates[4].top = 352;
			atlas.coordinates[4].width = 80;
			atlas.coordinates[4].height = 23;
			atlas.coordinates[5].left = 925;
			atlas.coordinates[5].top = 346;
			atlas.coordinates[5].width = 74;
			atlas.coordinates[5].height = 27;
			atlas.coordinates[6].left = 151;
			atlas.coordinates[6].top = 331;
			atlas.coordinates[6].width = 65;
			atlas.coordinates[6].height = 29;
			atlas.coordinates[7].left = 925;
			atlas.coordinates[7].top = 312;
			atlas.coordinates[7].width = 53;
			atlas.coordinates[7].height = 32;
			atlas.coordinates[8].left = 150;
			atlas.coordinates[8].top = 293;
			atlas.coordinates[8].width = 49;
			atlas.coordinates[8].height = 36;
			// Slot 9 starts at x 1, as do slots 10, 16, 22, 27 and 46. This is the one-pixel
			// margin kept along the left edge of the sheet.
			atlas.coordinates[9].left = 1;
			atlas.coordinates[9].top = 298;
			atlas.coordinates[9].width = 65;
			atlas.coordinates[9].height = 34;
			atlas.coordinates[10].left = 1;
			atlas.coordinates[10].top = 254;
			atlas.coordinates[10].width = 79;
			atlas.coordinates[10].height = 42;
			atlas.coordinates[11].left = 106;
			atlas.coordinates[11].top = 241;
			atlas.coordinates[11].width = 85;
			atlas.coordinates[11].height = 50;
			atlas.coordinates[12].left = 106;
			atlas.coordinates[12].top = 185;
			atlas.coordinates[12].width = 72;
			atlas.coordinates[12].height = 54;
			atlas.coordinates[13].left = 925;
			atlas.coordinates[13].top = 218;
			atlas.coordinates[13].width = 63;
			atlas.coordinates[13].height = 54;
			// Slots 14 to 21 are the large regions. In the top row they sit two pixels apart: slot
			// 16 spans x 1 to 215, slot 14 covers 218 to 430, and slot 21 starts at 433.
			atlas.coordinates[14].left = 218;
			atlas.coordinates[14].top = 1;
			atlas.coordinates[14].width = 213;
			atlas.coordinates[14].height = 177;
			atlas.coordinates[15].left = 645;
			atlas.coordinates[15].top = 1;
			atlas.coordinates[15].width = 210;
			atlas.coordinates[15].height = 177;
			atlas.coordinates[16].left = 1;
			atlas.coordinates[16].top = 1;
			atlas.coordinates[16].width = 215;
			atlas.coordinates[16].height = 182;
			atlas.coordinates[17].left = 218;
			atlas.coordinates[17].top = 180;
			atlas.coordinates[17].width = 169;
			atlas.coordinates[17].height = 170;
			atlas.coordinates[18].left = 389;
			atlas.coordinates[18].top = 180;
			atlas.coordinates[18].width = 272;
			atlas.coordinates[18].height = 167;
			atlas.coordinates[19].left = 663;
			atlas.coordinates[19].top = 180;
			atlas.coordinates[19].width = 260;
			atlas.coordinates[19].height = 160;
			atlas.coordinates[20].left = 663;
			atlas.coordinates[20].top = 342;
			atlas.coordinates[20].width = 260;
			atlas.coordinates[20].height = 160;
			atlas.coordinates[21].left = 433;
			atlas.coordinates[21].top = 1;
			atlas.coordinates[21].width = 210;
			atlas.coordinates[21].height = 177;
			// Slots are not packed in index order. Slot 22 sits below slot 1, which ends at row
			// 384, and starts at row 387, again leaving a two-pixel gap.
			atlas.coordinates[22].left = 1;
			atlas.coordinates[22].top = 387;
			atlas.coordinates[22].width = 98;
			atlas.coordinates[22].height = 19;
			atlas.coordinates[23].left = 477;
			atlas.coordinates[23].top = 400;
			atlas.coordinates[23].width = 89;
			atlas.coordinates[23].height = 17;
			atlas.coordinates[24].left = 384;
			atlas.coordinates[24].top = 379;
			atlas.coordinates[24].width = 91;
			atlas.coordinates[24].height = 20;
			atlas.coordinates[25].left = 218;
			atlas.coordinates[25].top = 352;
			atlas.coordinates[25].width = 86;
			atlas.coordinates[25].height = 24;
			atlas.coordinates[26].left = 68;
			atlas.coordinates[26].top = 331;
			atlas.coordinates[26].width = 81;
			atlas.coordinates[26].height = 29;
			atlas.coordinates[27].left = 1;
			atlas.coordinates[27].top = 334;
			atlas.coordinates[27].width = 62;
			atlas.coordinates[27].height = 28;
			atlas.coordinates[28].left = 581;
			atlas.coordinates[28].top = 349;
			atlas.coordinates[28].width = 52;
			atlas.coordinates[28].height = 27;
			atlas.coordinates[29].left = 101;
			atlas.coordinates[29].top = 387;
			atlas.coordinates[29].width = 77;
			atlas.coordinates[29].height = 17;
			atlas.coordinates[30].left = 568;
			atlas.coordinates[30].top = 400;
			atlas.coordinates[30].width = 67;
			atlas.coordinates[30].height = 17;
			atlas.coordinates[31].left = 180;
			atlas.coordinates[31].top = 378;
			atlas.coordinates[31].width = 66;
			atlas.coordinates[31].height = 23;
			atlas.coordinates[32].left = 306;
			atlas.coordinates[32].top = 377;
			atlas.coordinates[32].width = 76;
			atlas.coordinates[32].height = 23;
			atlas.coordinates[33].left = 925;
			atlas.coordinates[33].top = 375;
			atlas.coordinates[33].width = 77;
			atlas.coordinates[33].height = 23;
			atlas.coordinates[34].left = 509;
			atlas.coordinates[34].top = 349;
			atlas.coordinates[34].width = 70;
			atlas.coordinates[34].height = 27;
			// Slot 35 reaches column 980 + 40 - 1 = 1019, the right-most column used in this
			// layout. That leaves four pixels before the texture width of 1024.
			atlas.coordinates[35].left = 980;
			atlas.coordinates[35].top = 312;
			atlas.coordinates[35].width = 40;
			atlas.coordinates[35].height = 29;
			atlas.coordinates[36].left = 180;
			atlas.coordinates[36].top = 185;
			atlas.coordinates[36].width = 35;
			atlas.coordinates[36].height = 27;
			atlas.coordinates[37].left = 925;
			atlas.coordinates[37].top = 274;
			atlas.coordinates[37].width = 66;
			atlas.coordinates[37].height = 36;
			atlas.coordinates[38].left = 82;
			atlas.coordinates[38].top = 293;
			atlas.coordinates[38].width = 66;
			atlas.coordinates[38].height = 36;
			atlas.coordinates[39].left = 53;
			atlas.coordinates[39].top = 185;
			atlas.coordinates[39].width = 51;
			atlas.coordinates[39].height = 56;
			// From slot 40 on, the cells are all 48 to 51 pixels wide and 67 to 71 tall, a run of
			// near-equal cells packed against the right edge.
			atlas.coordinates[40].left = 910;
			atlas.coordinates[40].top = 1;
			atlas.coordinates[40].width = 51;
			atlas.coordinates[40].height = 71;
			atlas.coordinates[41].left = 960;
			atlas.coordinates[41].top = 146;
			atlas.coordinates[41].width = 51;
			atlas.coordinates[41].height = 70;
			atlas.coordinates[42].left = 960;
			atlas.coordinates[42].top = 74;
			atlas.coordinates[42].width = 51;
			atlas.coordinates[42].height = 70;
			atlas.coordinates[43].left = 857;
			atlas.coordinates[43].top = 1;
			atlas.coordinates[43].width = 51;
			atlas.coordinates[43].height = 71;
			atlas.coordinates[44].left = 857;
			atlas.coordinates[44].top = 74;
			atlas.coordinates[44].width = 51;
			atlas.coordinates[44].height = 71;
			atlas.coordinates[45].left = 963;
			atlas.coordinates[45].top = 1;
			atlas.coordinates[45].width = 51;
			atlas.coordinates[45].height = 71;
			atlas.coordinates[46].left = 1;
			atlas.coordinates[46].top = 185;
			atlas.coordinates[46].width = 50;
			atlas.coordinates[46].height = 67;
			// Slot 47 is the last valid index. An assignment to slot 48 would throw
			// IndexOutOfRangeException, because the array was allocated with 48 elements.
			atlas.coordinates[47].left = 910;
			atlas.coordinates[47].top = 74;
			atlas.coordinates[47].width = 48;
			atlas.coordinates[47].height = 71;
		}
		/// <summary>
		/// Builds the fourth layout the same way as InitAtlas3, with the same texture size and slot
		/// count but a new position for every slot. The large slots 14 to 21 are shorter here: slot
		/// 14 is 212 by 158, against 213 by 177 in the third layout.
		/// </summary>
		public void InitAtlas4(GameAtlas atlas)
		{
			atlas.width = 1024;
			atlas.height = 512;
			// A new array replaces any earlier one. Running InitAtlas3 and then InitAtlas4 on one
			// atlas leaves only this layout, with nothing kept from the first call.
			atlas.coordinates = new AtlasCoord[48];
			// Slot 0 keeps the 116 by 20 size it has in the third layout but moves to x 212, y
			// 342. Code that draws a slot must therefore read its rectangle from the atlas rather
			// than assume a fixed position.
			atlas.coordinates[0].left = 212;
			atlas.coordinates[0].top = 342;
			atlas.coordinates[0].width = 116;
			atlas.coordinates[0].height = 20;
			atlas.coordinates[1].left = 685;
			atlas.coordinates[1].top = 338;
			atlas.coordinates[1].width = 113;
			atlas.coordinates[1].height = 23;
			atlas.coordinates[2].left = 257;
			atlas.coordinates[2].top = 312;
			atlas.coordinates[2].width = 118;
			atlas.coordinates[2].height = 28;
			atlas.coordinates[3].left = 685;
			atlas.coordinates[3].top = 307;
			atlas.coordinates[3].width = 92;
			atlas.coordinates[3].height = 29;
			atlas.coordinates[4].left = 934;
			atlas.coordinates[4].top = 331;
			atlas.coordinates[4].width = 80;
			atlas.coordinates[4].height = 23;
			atlas.coordinates[5].left = 65;
			atlas.coordinates[5].top = 313;
			atlas.coordinates[5].width = 74;
			atlas.coordinates[5].height = 27;
			atlas.coordinates[6].left = 779;
			atlas.coordinates[6].top = 307;
			atlas.coordinates[6].width = 65;
			atlas.coordinates[6].height = 29;
			atlas.coordinates[7].left = 471;
			atlas.coordinates[7].top = 272;
			atlas.coordinates[7].width = 53;
			atlas.coordinates[7].height = 32;
			atlas.coordinates[8].left = 471;
			atlas.coordinates[8].top = 218;
			atlas.coordinates[8].width = 49;
			atlas.coordinates[8].height = 36;
			atlas.coordinates[9].left = 946;
			atlas.coordinates[9].top = 295;
			atlas.coordinates[9].width = 65;
			atlas.coordinates[9].height = 34;
			atlas.coordinates[10].left = 865;
			atlas.coordinates[10].top = 271;
			atlas.coordinates[10].width = 79;
			atlas.coordinates[10].height = 42;
			atlas.coordinates[11].left = 865;
			atlas.coordinates[11].top = 219;
			atlas.coordinates[11].width = 85;
			atlas.coordinates[11].height = 50;
			atlas.coordinates[12].left = 524;
			atlas.coordinates[12].top = 160;
			atlas.coordinates[12].width = 72;
			atlas.coordinates[12].height = 54;
			atlas.coordinates[13].left = 524;
			atlas.coordinates[13].top = 216;
			atlas.coordinates[13].width = 63;
			atlas.coordinates[13].height = 54;
			atlas.coordinates[14].left = 218;
			atlas.coordinates[14].top = 1;
			atlas.coordinates[14].width = 212;
			atlas.coordinates[14].height = 158;
			// Slot 15 sits low in the sheet at y 307 and ends at row 307 + 148 - 1 = 454. That is
			// the lowest row any slot in this layout reaches, well inside the 512-pixel height.
			atlas.coordinates[15].left = 471;
			atlas.coordinates[15].top = 307;
			atlas.coordinates[15].width = 212;
			atlas.coordinates[15].height = 148;
			atlas.coordinates[16].left = 1;
			atlas.coordinates[16].top = 1;
			atlas.coordinates[16].width = 215;
			atlas.coordinates[16].height = 158;
			atlas.coordinates[17].left = 432;
			atlas.coordinates[17].top = 1;
			atlas.coordinates[17].width = 175;
			atlas.coordinates[17].height = 157;
			// Slots 18, 19 and 20 share a width of 254. Slots 19 and 20 stack in one column at x
			// 609: slot 20 covers rows 1 to 151, and slot 19 starts at 154.
			atlas.coordinates[18].left = 1;
			atlas.coordinates[18].top = 161;
			atlas.coordinates[18].width = 254;
			atlas.coordinates[18].height = 150;
			atlas.coordinates[19].left = 609;
			atlas.coordinates[19].top = 154;
			atlas.coordinates[19].width = 254;
			atlas.coordinates[19].height = 151;
			atlas.coordinates[20].left = 609;
			atlas.coordinates[20].top = 1;
			atlas.coordinates[20].width = 254;
			atlas.coordinates[20].height = 151;
			atlas.coordinates[21].left = 257;
			atlas.coordinates[21].top = 161;
			atlas.coordinates[21].width = 212;
			atlas.coordinates[21].height = 149;
			atlas.coordinates[22].left = 878;
			atlas.coordinates[22].top = 356;
			atlas.coordinates[22].width = 97;
			atlas.coordinates[22].height = 19;
			atlas.coordinates[23].left = 685;
			atlas.coordinates[23].top = 363;
			atlas.coordinates[23].width = 90;
			atlas.coordinates[23].height = 18;
			atlas.coordinates[24].left = 330;
			atlas.coordinates[24].top = 342;
			atlas.coordinates[24].width = 90;
			atlas.coordinates[24].height = 20;
			atlas.coordinates[25].left = 846;
			atlas.coordinates[25].top = 315;
			atlas.coordinates[25].width = 86;
			atlas.coordinates[25].height = 24;
			atlas.coordinates[26].left = 526;
			atlas.coordinates[26].top = 272;
			atlas.coordinates[26].width = 81;
			atlas.coordinates[26].height = 29;
			atlas.coordinates[27].left = 1;
			atlas.coordinates[27].top = 313;
			atlas.coordinates[27].width = 62;
			atlas.coordinates[27].height = 28;
			atlas.coordinates[28].left = 141;
			atlas.coordinates[28].top = 313;
			atlas.coordinates[28].width = 53;
			atlas.coordinates[28].height = 27;
			atlas.coordinates[29].left = 212;
			atlas.coordinates[29].top = 364;
			atlas.coordinates[29].width = 77;
			atlas.coordinates[29].height = 18;
			atlas.coordinates[30].left = 291;
			atlas.coordinates[30].top = 364;
			atlas.coordinates[30].width = 67;
			atlas.coordinates[30].height = 18;
			// Slot 31 is 67 pixels wide here, one more than in the third layout, while its height
			// of 23 stays the same.
			atlas.coordinates[31].left = 143;
			atlas.coordinates[31].top = 342;
			atlas.coordinates[31].width = 67;
			atlas.coordinates[31].height = 23;
			atlas.coordinates[32].left = 65;
			atlas.coordinates[32].top = 342;
			atlas.coordinates[32].width = 76;
			atlas.coordinates[32].height = 23;
			atlas.coordinates[33].left = 800;
			atlas.coordinates[33].top = 341;
			atlas.coordinates[33].width = 76;
			atlas.coordinates[33].height = 23;
			atlas.coordinates[34].left = 377;
			atlas.coordinates[34].top = 312;
			atlas.coordinates[34].width = 71;
			atlas.coordinates[34].height = 28;
			atlas.coordinates[35].left = 865;
			atlas.coordinates[35].top = 148;
			atlas.coordinates[35].width = 41;
			atlas.coordinates[35].height = 30;
			atlas.coordinates[36].left = 865;
			atlas.coordinates[36].top = 180;
			atlas.coordinates[36].width = 34;
			atlas.coordinates[36].height = 28;
			atlas.coordinates[37].left = 952;
			atlas.coordinates[37].top = 219;
			atlas.coordinates[37].width = 66;
			atlas.coordinates[37].height = 36;
			atlas.coordinates[38].left = 952;
			atlas.coordinates[38].top = 257;
			atlas.coordinates[38].width = 66;
			atlas.coordinates[38].height = 36;
			atlas.coordinates[39].left = 471;
			atlas.coordinates[39].top = 160;
			atlas.coordinates[39].width = 51;
			atlas.coordinates[39].height = 56;
			// The narrow cells fill the right edge. Slot 40 at x 971 with width 51 ends at column
			// 1021, which with slot 43 is the furthest right in this layout, two pixels short of
			// 1024.
			atlas.coordinates[40].left = 971;
			atlas.coordinates[40].top = 1;
			atlas.coordinates[40].width = 51;
			atlas.coordinates[40].height = 71;
			atlas.coordinates[41].left = 914;
			atlas.coordinates[41].top = 147;
			atlas.coordinates[41].width = 51;
			atlas.coordinates[41].height = 70;
			atlas.coordinates[42].left = 914;
			atlas.coordinates[42].top = 75;
			atlas.coordinates[42].width = 51;
			atlas.coordinates[42].height = 70;
			atlas.coordinates[43].left = 971;
			atlas.coordinates[43].top = 74;
			atlas.coordinates[43].width = 51;
			atlas.coordinates[43].height = 71;
			// Slots 44 and 45 are 72 pixels tall here, one more than in the third layout.
			atlas.coordinates[44].left = 865;
			atlas.coordinates[44].top = 1;
			atlas.coordinates[44].width = 51;
			atlas.coordinates[44].height = 72;
			atlas.coordinates[45].left = 918;
			atlas.coordinates[45].top = 1;
			atlas.coordinates[45].width = 51;
			atlas.coordinates[45].height = 72;
			atlas.coordinates[46].left = 967;
			atlas.coordinates[46].top = 147;
			atlas.coordinates[46].width = 50;
			atlas.coordinates[46].height = 67;
			// Slot 47 narrows to 47 pixels, against 48 in the third layout. It closes the table,
			// so every index from 0 to 47 has now been written and no slot keeps the zero-sized
			// default rectangle.
			atlas.coordinates[47].left = 865;
			atlas.coordinates[47].top = 75;
			atlas.coordinates[47].width = 47;
			atlas.coordinates[47].height = 71;
		}
	}
}
