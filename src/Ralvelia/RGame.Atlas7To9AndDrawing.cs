/*
 * Fills in sprite rectangle tables for three texture atlases, sets up the seventeen render layers
 * and their materials, switches full-screen camera effects, and issues the per-frame draw calls
 * layer by layer. InitDrawing must run before UpdateDetailShaders, EnableFullscreenEffects or
 * DrawGame, because those index the url array it builds through the qid_ fields.
 * EnableFullscreenEffects ends by calling UpdateDetailShaders, which picks materials from the
 * detail level and sets level_full_reload. Each frame, Draw sends control to either DrawGame or
 * DrawMovie, and DrawGame wraps each layer's draw calls between StartDrawing and EndDrawing in a
 * fixed order.
 */
using UnityEngine;

namespace Ralvelia
{
	public partial class RGame
	{
		/// <summary>
		/// Sets a 1024 by 512 atlas and replaces its coordinate table with 48 new rectangles, each
		/// given as left, top, width and height in hex. The table the atlas held before is dropped,
		/// and any reference to the old array taken earlier still points at the old entries.
		/// </summary>
		public void InitAtlas7(GameAtlas atlas)
		{
			atlas.width = 1024;
			atlas.height = 512;

			// The array length fixes the valid indices at 0 to 47, so writing an entry past 47
			// throws IndexOutOfRangeException.
			atlas.coordinates = new AtlasCoord[48];

			atlas.coordinates[0].left = 0x116;
			atlas.coordinates[0].top = 0x1be;
			atlas.coordinates[0].width = 0x77;
			atlas.coordinates[0].height = 0x19;

			atlas.coordinates[1].left = 0x9f;
			atlas.coordinates[1].top = 0x1be;
			atlas.coordinates[1].width = 0x75;
			atlas.coordinates[1].height = 0x1a;

			atlas.coordinates[2].left = 0x224;
			atlas.coordinates[2].top = 0x167;
			atlas.coordinates[2].width = 0x79;
			atlas.coordinates[2].height = 0x21;
			
			atlas.coordinates[3].left = 0x29f;
			atlas.coordinates[3].top = 0x186;
			atlas.coordinates[3].width = 0x5f;
			atlas.coordinates[3].height = 0x20;
			
			atlas.coordinates[4].left = 0x2bc;
			atlas.coordinates[4].top = 0x1a8;
			atlas.coordinates[4].width = 0x54;
			atlas.coordinates[4].height = 0x1c;
			
			atlas.coordinates[5].left = 0x38e;
			atlas.coordinates[5].top = 0x1a5;
			atlas.coordinates[5].width = 0x4e;
			atlas.coordinates[5].height = 0x1f;
			
			atlas.coordinates[6].left = 0x300;
			atlas.coordinates[6].top = 0x186;
			atlas.coordinates[6].width = 0x45;
			atlas.coordinates[6].height = 0x20;
			
			atlas.coordinates[7].left = 0x390;
			atlas.coordinates[7].top = 0x15c;
			atlas.coordinates[7].width = 0x39;
			atlas.coordinates[7].height = 0x24;
			
			atlas.coordinates[8].left = 0x312;
			atlas.coordinates[8].top = 0x15a;
			atlas.coordinates[8].width = 0x35;
			atlas.coordinates[8].height = 0x29;
			
			atlas.coordinates[9].left = 0x349;
			atlas.coordinates[9].top = 0x15c;
			atlas.coordinates[9].width = 0x45;
			atlas.coordinates[9].height = 0x26;
			
			atlas.coordinates[10].left = 0x312;
			atlas.coordinates[10].top = 0x12a;
			atlas.coordinates[10].width = 0x52;
			atlas.coordinates[10].height = 0x2e;
			
			atlas.coordinates[11].left = 0x2b8;
			atlas.coordinates[11].top = 0x12a;
			atlas.coordinates[11].width = 0x58;
			atlas.coordinates[11].height = 0x36;
			
			atlas.coordinates[12].left = 0x224;
			atlas.coordinates[12].top = 0x12a;
			atlas.coordinates[12].width = 0x4c;
			atlas.coordinates[12].height = 0x3b;
			
			atlas.coordinates[13].left = 0x272;
			atlas.coordinates[13].top = 0x12a;
			atlas.coordinates[13].width = 0x44;
			atlas.coordinates[13].height = 0x3a;
			
			// Entries 14 to 21 are the largest rectangles in this table, each 0x92 or 0x93 tall,
			// while every other entry stays below 0x80 in both width and height.
			atlas.coordinates[14].left = 0x113;
			atlas.coordinates[14].top = 0x12a;
			atlas.coordinates[14].width = 0x10f;
			atlas.coordinates[14].height = 0x92;
			
			atlas.coordinates[15].left = 0x1;
			atlas.coordinates[15].top = 0x12a;
			atlas.coordinates[15].width = 0x110;
			atlas.coordinates[15].height = 0x92;
			
			atlas.coordinates[16].left = 0x24c;
			atlas.coordinates[16].top = 0x96;
			atlas.coordinates[16].width = 0x110;
			atlas.coordinates[16].height = 0x92;
			
			atlas.coordinates[17].left = 0x24d;
			atlas.coordinates[17].top = 0x1;
			atlas.coordinates[17].width = 0xe1;
			atlas.coordinates[17].height = 0x93;
			
			atlas.coordinates[18].left = 0x127;
			atlas.coordinates[18].top = 0x1;
			atlas.coordinates[18].width = 0x124;
			atlas.coordinates[18].height = 0x93;
			
			atlas.coordinates[19].left = 0x1;
			atlas.coordinates[19].top = 0x1;
			atlas.coordinates[19].width = 0x124;
			atlas.coordinates[19].height = 0x93;
			
			atlas.coordinates[20].left = 0x1;
			atlas.coordinates[20].top = 0x96;
			atlas.coordinates[20].width = 0x124;
			atlas.coordinates[20].height = 0x92;
			
			atlas.coordinates[21].left = 0x127;
			atlas.coordinates[21].top = 0x96;
			atlas.coordinates[21].width = 0x123;
			atlas.coordinates[21].height = 0x92;
			
			atlas.coordinates[22].left = 0x1f0;
			atlas.coordinates[22].top = 0x1be;
			atlas.coordinates[22].width = 0x66;
			atlas.coordinates[22].height = 0x17;
			
			atlas.coordinates[23].left = 0x258;
			atlas.coordinates[23].top = 0x1c6;
			atlas.coordinates[23].width = 0x5f;
			atlas.coordinates[23].height = 0x16;
			
			atlas.coordinates[24].left = 0x18f;
			atlas.coordinates[24].top = 0x1be;
			atlas.coordinates[24].width = 0x5f;
			atlas.coordinates[24].height = 0x18;
			
			atlas.coordinates[25].left = 0x25f;
			atlas.coordinates[25].top = 0x1a8;
			atlas.coordinates[25].width = 0x5b;
			atlas.coordinates[25].height = 0x1c;
			
			atlas.coordinates[26].left = 0x2b8;
			atlas.coordinates[26].top = 0x162;
			atlas.coordinates[26].width = 0x56;
			atlas.coordinates[26].height = 0x22;
			
			atlas.coordinates[27].left = 0x349;
			atlas.coordinates[27].top = 0x184;
			atlas.coordinates[27].width = 0x43;
			atlas.coordinates[27].height = 0x21;
			
			atlas.coordinates[28].left = 0x224;
			atlas.coordinates[28].top = 0x18a;
			atlas.coordinates[28].width = 0x39;
			atlas.coordinates[28].height = 0x20;
			
			atlas.coordinates[29].left = 0x2b9;
			atlas.coordinates[29].top = 0x1c6;
			atlas.coordinates[29].width = 0x51;
			atlas.coordinates[29].height = 0x16;
			
			atlas.coordinates[30].left = 0x30c;
			atlas.coordinates[30].top = 0x1c6;
			atlas.coordinates[30].width = 0x47;
			atlas.coordinates[30].height = 0x16;
			
			atlas.coordinates[31].left = 0x1;
			atlas.coordinates[31].top = 0x1be;
			atlas.coordinates[31].width = 0x48;
			atlas.coordinates[31].height = 0x1c;
			
			atlas.coordinates[32].left = 0x4b;
			atlas.coordinates[32].top = 0x1be;
			atlas.coordinates[32].width = 0x52;
			atlas.coordinates[32].height = 0x1b;
			
			atlas.coordinates[33].left = 0x312;
			atlas.coordinates[33].top = 0x1a8;
			atlas.coordinates[33].width = 0x51;
			atlas.coordinates[33].height = 0x1c;
			
			atlas.coordinates[34].left = 0x390;
			atlas.coordinates[34].top = 0x182;
			atlas.coordinates[34].width = 0x4c;
			atlas.coordinates[34].height = 0x21;
			
			atlas.coordinates[35].left = 0x3cf;
			atlas.coordinates[35].top = 0xe8;
			atlas.coordinates[35].width = 0x2d;
			atlas.coordinates[35].height = 0x23;
			
			atlas.coordinates[36].left = 0x35e;
			atlas.coordinates[36].top = 0xe9;
			atlas.coordinates[36].width = 0x26;
			atlas.coordinates[36].height = 0x21;
			
			atlas.coordinates[37].left = 0x3ae;
			atlas.coordinates[37].top = 0x131;
			atlas.coordinates[37].width = 0x45;
			atlas.coordinates[37].height = 0x29;
			
			atlas.coordinates[38].left = 0x366;
			atlas.coordinates[38].top = 0x131;
			atlas.coordinates[38].width = 0x46;
			atlas.coordinates[38].height = 0x29;
			
			atlas.coordinates[39].left = 0x330;
			atlas.coordinates[39].top = 0x50;
			atlas.coordinates[39].width = 0x38;
			atlas.coordinates[39].height = 0x3c;
			
			atlas.coordinates[40].left = 0x330;
			atlas.coordinates[40].top = 0x1;
			atlas.coordinates[40].width = 0x38;
			atlas.coordinates[40].height = 0x4d;
			
			atlas.coordinates[41].left = 0x3a3;
			atlas.coordinates[41].top = 0x9c;
			atlas.coordinates[41].width = 0x37;
			atlas.coordinates[41].height = 0x4a;
			
			atlas.coordinates[42].left = 0x3a3;
			atlas.coordinates[42].top = 0x4f;
			atlas.coordinates[42].width = 0x37;
			atlas.coordinates[42].height = 0x4b;
			
			atlas.coordinates[43].left = 0x3a4;
			atlas.coordinates[43].top = 0x1;
			atlas.coordinates[43].width = 0x37;
			atlas.coordinates[43].height = 0x4c;
			
			atlas.coordinates[44].left = 0x36a;
			atlas.coordinates[44].top = 0x1;
			atlas.coordinates[44].width = 0x38;
			atlas.coordinates[44].height = 0x4c;
			
			atlas.coordinates[45].left = 0x36a;
			atlas.coordinates[45].top = 0x4f;
			atlas.coordinates[45].width = 0x37;
			atlas.coordinates[45].height = 0x4c;
			
			atlas.coordinates[46].left = 0x393;
			atlas.coordinates[46].top = 0xe8;
			atlas.coordinates[46].width = 0x3a;
			atlas.coordinates[46].height = 0x47;
			
			atlas.coordinates[47].left = 0x35e;
			atlas.coordinates[47].top = 0x9d;
			atlas.coordinates[47].width = 0x33;
			atlas.coordinates[47].height = 0x4a;
		} // RGame::InitAtlas7()
		
		/// <summary>
		/// Keeps the same 1024 by 512 size and 48-entry count as InitAtlas7 but with a different
		/// packing. Entries 0 to 13 and 22 to 38 have the same width and height as the same index
		/// in InitAtlas7, so only their left and top move. Entries 14 to 21 change width, and
		/// several of 39 to 47 differ by one pixel in width or height.
		/// </summary>
		public void InitAtlas8(GameAtlas atlas)
		{
			atlas.width = 1024;
			atlas.height = 512;

			atlas.coordinates = new AtlasCoord[48];

			atlas.coordinates[0].left = 0x27b;
			atlas.coordinates[0].top = 0x177;
			atlas.coordinates[0].width = 0x77;
			atlas.coordinates[0].height = 0x19;
			
			atlas.coordinates[1].left = 0x48;
			atlas.coordinates[1].top = 0x174;
			atlas.coordinates[1].width = 0x75;
			atlas.coordinates[1].height = 0x1a;
			
			atlas.coordinates[2].left = 0x48;
			atlas.coordinates[2].top = 0x151;
			atlas.coordinates[2].width = 0x79;
			atlas.coordinates[2].height = 0x21;
			
			atlas.coordinates[3].left = 0x27f;
			atlas.coordinates[3].top = 0x155;
			atlas.coordinates[3].width = 0x5f;
			atlas.coordinates[3].height = 0x20;
			
			atlas.coordinates[4].left = 0x31b;
			atlas.coordinates[4].top = 0x15b;
			atlas.coordinates[4].width = 0x54;
			atlas.coordinates[4].height = 0x1c;
			
			atlas.coordinates[5].left = 0x22b;
			atlas.coordinates[5].top = 0x15a;
			atlas.coordinates[5].width = 0x4e;
			atlas.coordinates[5].height = 0x1f;
			
			atlas.coordinates[6].left = 0x1;
			atlas.coordinates[6].top = 0x153;
			atlas.coordinates[6].width = 0x45;
			atlas.coordinates[6].height = 0x20;
			
			atlas.coordinates[7].left = 0x48;
			atlas.coordinates[7].top = 0x12b;
			atlas.coordinates[7].width = 0x39;
			atlas.coordinates[7].height = 0x24;
			
			atlas.coordinates[8].left = 0x30e;
			atlas.coordinates[8].top = 0x12a;
			atlas.coordinates[8].width = 0x35;
			atlas.coordinates[8].height = 0x29;
			
			atlas.coordinates[9].left = 0x1;
			atlas.coordinates[9].top = 0x12b;
			atlas.coordinates[9].width = 0x45;
			atlas.coordinates[9].height = 0x26;
			
			atlas.coordinates[10].left = 0x22b;
			atlas.coordinates[10].top = 0x12a;
			atlas.coordinates[10].width = 0x52;
			atlas.coordinates[10].height = 0x2e;
			
			atlas.coordinates[11].left = 0x1d1;
			atlas.coordinates[11].top = 0x12a;
			atlas.coordinates[11].width = 0x58;
			atlas.coordinates[11].height = 0x36;
			
			atlas.coordinates[12].left = 0x13d;
			atlas.coordinates[12].top = 0x12a;
			atlas.coordinates[12].width = 0x4c;
			atlas.coordinates[12].height = 0x3b;
			
			atlas.coordinates[13].left = 0x18b;
			atlas.coordinates[13].top = 0x12a;
			atlas.coordinates[13].width = 0x44;
			atlas.coordinates[13].height = 0x3a;
			
			// Entries 14 to 21 are narrower here than in InitAtlas7. For example, entry 14 is 0xd9
			// wide against 0x10f there, so the same index yields a narrower rectangle with this
			// table.
			atlas.coordinates[14].left = 0xc9;
			atlas.coordinates[14].top = 0x96;
			atlas.coordinates[14].width = 0xd9;
			atlas.coordinates[14].height = 0x92;
			
			atlas.coordinates[15].left = 0x27f;
			atlas.coordinates[15].top = 0x96;
			atlas.coordinates[15].width = 0xd9;
			atlas.coordinates[15].height = 0x92;
			
			atlas.coordinates[16].left = 0x1a4;
			atlas.coordinates[16].top = 0x96;
			atlas.coordinates[16].width = 0xd9;
			atlas.coordinates[16].height = 0x92;
			
			atlas.coordinates[17].left = 0x1;
			atlas.coordinates[17].top = 0x96;
			atlas.coordinates[17].width = 0xc6;
			atlas.coordinates[17].height = 0x93;
			
			atlas.coordinates[18].left = 0xf7;
			atlas.coordinates[18].top = 0x1;
			atlas.coordinates[18].width = 0xf3;
			atlas.coordinates[18].height = 0x93;
			
			atlas.coordinates[19].left = 0x1;
			atlas.coordinates[19].top = 0x1;
			atlas.coordinates[19].width = 0xf4;
			atlas.coordinates[19].height = 0x93;
			
			atlas.coordinates[20].left = 0x1ec;
			atlas.coordinates[20].top = 0x1;
			atlas.coordinates[20].width = 0xf3;
			atlas.coordinates[20].height = 0x93;
			
			atlas.coordinates[21].left = 0x2e1;
			atlas.coordinates[21].top = 0x1;
			atlas.coordinates[21].width = 0xda;
			atlas.coordinates[21].height = 0x93;
			
			atlas.coordinates[22].left = 0x2f4;
			atlas.coordinates[22].top = 0x179;
			atlas.coordinates[22].width = 0x66;
			atlas.coordinates[22].height = 0x17;
			
			atlas.coordinates[23].left = 0x187;
			atlas.coordinates[23].top = 0x180;
			atlas.coordinates[23].width = 0x5f;
			atlas.coordinates[23].height = 0x16;
			
			atlas.coordinates[24].left = 0x371;
			atlas.coordinates[24].top = 0x178;
			atlas.coordinates[24].width = 0x5f;
			atlas.coordinates[24].height = 0x18;
			
			atlas.coordinates[25].left = 0x39d;
			atlas.coordinates[25].top = 0x15a;
			atlas.coordinates[25].width = 0x5b;
			atlas.coordinates[25].height = 0x1c;
			
			atlas.coordinates[26].left = 0x345;
			atlas.coordinates[26].top = 0x137;
			atlas.coordinates[26].width = 0x56;
			atlas.coordinates[26].height = 0x22;
			
			atlas.coordinates[27].left = 0x83;
			atlas.coordinates[27].top = 0x12b;
			atlas.coordinates[27].width = 0x43;
			atlas.coordinates[27].height = 0x21;
			
			atlas.coordinates[28].left = 0x2e0;
			atlas.coordinates[28].top = 0x155;
			atlas.coordinates[28].width = 0x39;
			atlas.coordinates[28].height = 0x20;
			
			atlas.coordinates[29].left = 0x224;
			atlas.coordinates[29].top = 0x17b;
			atlas.coordinates[29].width = 0x51;
			atlas.coordinates[29].height = 0x16;
			
			atlas.coordinates[30].left = 0x187;
			atlas.coordinates[30].top = 0x167;
			atlas.coordinates[30].width = 0x47;
			atlas.coordinates[30].height = 0x16;
			
			atlas.coordinates[31].left = 0x13d;
			atlas.coordinates[31].top = 0x167;
			atlas.coordinates[31].width = 0x48;
			atlas.coordinates[31].height = 0x1c;
			
			atlas.coordinates[32].left = 0xc3;
			atlas.coordinates[32].top = 0x173;
			atlas.coordinates[32].width = 0x52;
			atlas.coordinates[32].height = 0x1b;
			
			atlas.coordinates[33].left = 0x1d1;
			atlas.coordinates[33].top = 0x162;
			atlas.coordinates[33].width = 0x51;
			atlas.coordinates[33].height = 0x1c;
			
			atlas.coordinates[34].left = 0x39d;
			atlas.coordinates[34].top = 0x137;
			atlas.coordinates[34].width = 0x4c;
			atlas.coordinates[34].height = 0x21;
			
			atlas.coordinates[35].left = 0x3cc;
			atlas.coordinates[35].top = 0xea;
			atlas.coordinates[35].width = 0x2d;
			atlas.coordinates[35].height = 0x23;
			
			atlas.coordinates[36].left = 0x3cc;
			atlas.coordinates[36].top = 0x10f;
			atlas.coordinates[36].width = 0x26;
			atlas.coordinates[36].height = 0x21;
			
			atlas.coordinates[37].left = 0x2c7;
			atlas.coordinates[37].top = 0x12a;
			atlas.coordinates[37].width = 0x45;
			atlas.coordinates[37].height = 0x29;
			
			atlas.coordinates[38].left = 0x27f;
			atlas.coordinates[38].top = 0x12a;
			atlas.coordinates[38].width = 0x46;
			atlas.coordinates[38].height = 0x29;
			
			atlas.coordinates[39].left = 0x104;
			atlas.coordinates[39].top = 0x12a;
			atlas.coordinates[39].width = 0x37;
			atlas.coordinates[39].height = 0x3c;
			
			atlas.coordinates[40].left = 0x35a;
			atlas.coordinates[40].top = 0x96;
			atlas.coordinates[40].width = 0x37;
			atlas.coordinates[40].height = 0x4c;
			
			atlas.coordinates[41].left = 0x35a;
			atlas.coordinates[41].top = 0xe4;
			atlas.coordinates[41].width = 0x37;
			atlas.coordinates[41].height = 0x4b;
			
			atlas.coordinates[42].left = 0x393;
			atlas.coordinates[42].top = 0x9d;
			atlas.coordinates[42].width = 0x37;
			atlas.coordinates[42].height = 0x4b;
			
			atlas.coordinates[43].left = 0x393;
			atlas.coordinates[43].top = 0xea;
			atlas.coordinates[43].width = 0x37;
			atlas.coordinates[43].height = 0x4b;
			
			atlas.coordinates[44].left = 0x3bd;
			atlas.coordinates[44].top = 0x1;
			atlas.coordinates[44].width = 0x38;
			atlas.coordinates[44].height = 0x4c;
			
			atlas.coordinates[45].left = 0x3bd;
			atlas.coordinates[45].top = 0x4f;
			atlas.coordinates[45].width = 0x37;
			atlas.coordinates[45].height = 0x4c;
			
			atlas.coordinates[46].left = 0xc9;
			atlas.coordinates[46].top = 0x12a;
			atlas.coordinates[46].width = 0x39;
			atlas.coordinates[46].height = 0x47;
			
			atlas.coordinates[47].left = 0x3cc;
			atlas.coordinates[47].top = 0x9d;
			atlas.coordinates[47].width = 0x33;
			atlas.coordinates[47].height = 0x4b;
		} // RGame::InitAtlas8()

		/// <summary>
		/// Sets a square 2048 by 2048 atlas with 19 rectangles. Many left and top values exceed
		/// 1023, so these rectangles lie outside the 1024 by 512 area used by InitAtlas7 and
		/// InitAtlas8.
		/// </summary>
		public void InitAtlas9(GameAtlas atlas)
		{
			atlas.width = 2048;
			atlas.height = 2048;

			atlas.coordinates = new AtlasCoord[19];

			atlas.coordinates[0].left = 0x323;
			atlas.coordinates[0].top = 0x69c;
			atlas.coordinates[0].width = 0x20b;
			atlas.coordinates[0].height = 0x153;

			atlas.coordinates[1].left = 0x6cb;
			atlas.coordinates[1].top = 0x429;
			atlas.coordinates[1].width = 0xac;
			atlas.coordinates[1].height = 0xb1;
			
			atlas.coordinates[2].left = 0x203;
			atlas.coordinates[2].top = 0x387;
			atlas.coordinates[2].width = 0xc0;
			atlas.coordinates[2].height = 0xbf;
			
			atlas.coordinates[3].left = 0x1;
			atlas.coordinates[3].top = 0x1;
			atlas.coordinates[3].width = 0x344;
			atlas.coordinates[3].height = 0x384;
			
			atlas.coordinates[4].left = 0x347;
			atlas.coordinates[4].top = 0x367;
			atlas.coordinates[4].width = 0x300;
			atlas.coordinates[4].height = 0x333;
			
			atlas.coordinates[5].left = 0x2c5;
			atlas.coordinates[5].top = 0x387;
			atlas.coordinates[5].width = 0x80;
			atlas.coordinates[5].height = 0x8c;
			
			atlas.coordinates[6].left = 0x649;
			atlas.coordinates[6].top = 0x517;
			atlas.coordinates[6].width = 0x100;
			atlas.coordinates[6].height = 0x8;
			
			atlas.coordinates[7].left = 0x1;
			atlas.coordinates[7].top = 0x5b9;
			atlas.coordinates[7].width = 0x320;
			atlas.coordinates[7].height = 0x1e9;
			
			atlas.coordinates[8].left = 0x78d;
			atlas.coordinates[8].top = 0x367;
			atlas.coordinates[8].width = 0x5a;
			atlas.coordinates[8].height = 0x2d;
			
			atlas.coordinates[9].left = 0x347;
			atlas.coordinates[9].top = 0x1;
			atlas.coordinates[9].width = 0x488;
			atlas.coordinates[9].height = 0x364;
			
			// Entries 10, 11 and 13 to 16 are all 0x80 by 0x80, and entry 12 is 0xc0 square.
			atlas.coordinates[10].left = 0x285;
			atlas.coordinates[10].top = 0x497;
			atlas.coordinates[10].width = 0x80;
			atlas.coordinates[10].height = 0x80;
			
			atlas.coordinates[11].left = 0x203;
			atlas.coordinates[11].top = 0x448;
			atlas.coordinates[11].width = 0x80;
			atlas.coordinates[11].height = 0x80;
			
			atlas.coordinates[12].left = 0x6cb;
			atlas.coordinates[12].top = 0x367;
			atlas.coordinates[12].width = 0xc0;
			atlas.coordinates[12].height = 0xc0;
			
			atlas.coordinates[13].left = 0x779;
			atlas.coordinates[13].top = 0x4ab;
			atlas.coordinates[13].width = 0x80;
			atlas.coordinates[13].height = 0x80;
			
			atlas.coordinates[14].left = 0x649;
			atlas.coordinates[14].top = 0x495;
			atlas.coordinates[14].width = 0x80;
			atlas.coordinates[14].height = 0x80;
			
			atlas.coordinates[15].left = 0x2c5;
			atlas.coordinates[15].top = 0x415;
			atlas.coordinates[15].width = 0x80;
			atlas.coordinates[15].height = 0x80;
			
			atlas.coordinates[16].left = 0x779;
			atlas.coordinates[16].top = 0x429;
			atlas.coordinates[16].width = 0x80;
			atlas.coordinates[16].height = 0x80;
			
			atlas.coordinates[17].left = 0x649;
			atlas.coordinates[17].top = 0x367;
			atlas.coordinates[17].width = 0x80;
			atlas.coordinates[17].height = 0x12c;
			
			atlas.coordinates[18].left = 0x1;
			atlas.coordinates[18].top = 0x387;
			atlas.coordinates[18].width = 0x200;
			atlas.coordinates[18].height = 0x230;
		} // RGame::InitAtlas9()
		
		/// <summary>
		/// Builds url, the 17-entry layer table, from game_manager.render_layer_script, so that
		/// array needs at least 17 elements. Each layer first gets the default material and 16/16/1
		/// quad settings. The switch then overrides them per index and, for some indices, calls one
		/// of the Set...Layer methods. InitRenderLayer runs last for each index.
		/// </summary>
		public void InitDrawing()
		{
			// url is rebuilt on every call, so calling InitDrawing again re-runs the whole setup,
			// including InitRenderLayer, for all 17 layers.
			url = new UnityRenderLayer[ 17 ];
			
			for ( int i = 0; i < 17; ++i )
			{
				url[i] = game_manager.render_layer_script[i];
				url[i].material = game_manager.default_material;
				// These defaults are overwritten for every index from 0 to 16, because each case
				// below sets X_QUADS_MIN, X_QUADS_STEP and X_STEPS. They would only take effect
				// for an index that the switch does not cover. atlas_index gets no default here
				// and is set by every case.
				url[i].X_QUADS_MIN = 16;
				url[i].X_QUADS_STEP = 16;
				url[i].X_STEPS = 1;
				
				// Cases are not in numeric order, and index 7 is handled after 12. Layers 0, 1, 2,
				// 3, 5, 13 and 15 receive atlas_index -1, and the rest receive 0, 1, 2, 3, 4, 5 or
				// 9.
				switch ( i )
				{
				// Layer 0 uses the smallest quad block size, 2, and the same SetSky2Layer call as
				// layer 1.
				case 0:
					url[i].X_QUADS_MIN = 2;
					url[i].X_QUADS_STEP = 2;
					url[i].X_STEPS = 1;

					url[i].atlas_index = -1;
					url[i].SetSky2Layer();
					break;
				case 1:
				case 2:
				case 13:
					url[i].X_QUADS_MIN = 64;
					url[i].X_QUADS_STEP = 64;
					url[i].atlas_index = -1;
					// Layers 1, 2 and 13 share the 64-quad block size and differ only in layer
					// type and X_STEPS, which are 4, 4 and 2.
					if ( i == 1 )
					{
						url[i].SetSky2Layer();
						url[i].X_STEPS = 4;
					}
					else if ( i == 2 )
					{
						url[i].SetSkyLayer();
						url[i].X_STEPS = 4;
					}
					else
					{
						url[i].SetOverlay2Layer();
						url[i].X_STEPS = 2;
					}
					break;
				case 3:
				case 5:
					url[i].X_QUADS_MIN = 64;
					url[i].X_QUADS_STEP = 64;
					url[i].X_STEPS = 5;
					url[i].atlas_index = -1;
					url[i].SetMain2Layer();
					break;
				case 4:
					url[i].X_QUADS_MIN = 16;
					url[i].X_QUADS_STEP = 16;
					url[i].X_STEPS = 2;
					url[i].atlas_index = 1;	// doors
					url[i].SetMain2Layer();
					break;
				// Layers 6 through 12 are the only ones that get no Set...Layer call. Each of the
				// other layers gets exactly one.
				case 6:
				case 11:
					url[i].X_QUADS_MIN = 128;
					url[i].X_QUADS_STEP = 128;
					url[i].X_STEPS = 10;
					url[i].atlas_index = 1;
					break;
				case 8:
				case 9:
				case 10:
					url[i].X_QUADS_MIN = 32;
					url[i].X_QUADS_STEP = 32;
					url[i].X_STEPS = 1;
					// Maps layers 8, 9 and 10 to atlas indices 2, 3 and 4. For example, i = 9
					// gives 2 + (9 - 8) = 3.
					url[i].atlas_index = 2 + ( i - 8 );
					break;
				case 12:
					url[i].X_QUADS_MIN = 16;
					url[i].X_QUADS_STEP = 16;
					url[i].X_STEPS = 1;
					url[i].atlas_index = 9;
					break;
				case 7:
					url[i].X_QUADS_MIN = 128;
					url[i].X_QUADS_STEP = 128;
					url[i].X_STEPS = 8;
					url[i].atlas_index = 5;
					break;
				case 14:
					url[i].X_QUADS_MIN = 128;
					url[i].X_QUADS_STEP = 128;
					url[i].X_STEPS = 16;
					url[i].atlas_index = 0;	// overlay
					url[i].SetOverlayLayer();
					break;
				case 15:
					url[i].X_QUADS_MIN = 2;
					url[i].X_QUADS_STEP = 2;
					url[i].X_STEPS = 2;
					url[i].atlas_index = -1;	// overlay
					url[i].SetOverlayLayer();
					break;
				case 16:
					url[i].X_QUADS_MIN = 128;
					url[i].X_QUADS_STEP = 128;
					url[i].X_STEPS = 16;
					url[i].atlas_index = 0;	// minimap
					url[i].SetMapLayer();
					break;
				}
				// Called after the switch, so the per-index values and any layer-type call are
				// already applied when the layer is initialised with its index.
				url[i].InitRenderLayer( i );
			}
		} // RGame::InitDrawing()
		
		/// <summary>
		/// Chooses materials for four layers from the detail level, then refreshes the background
		/// colour. It sets level_full_reload on every call, even when the chosen materials are the
		/// same as before.
		/// </summary>
		public void UpdateDetailShaders()
		{
			level_full_reload = true;
			int detail = UnityManager.IDETAIL;
			// Classic mode forces detail 0, so the default material goes on all four layers
			// whatever IDETAIL holds.
			if ( opt_classic )
				detail = 0;
			
			// Detail 0 keeps default_material on every layer. Detail 1 moves the two level layers
			// to level_material and the foreground to levelui_material. Any other value, including
			// negatives, also puts levelui_material on the back background layer; for example,
			// IDETAIL 3 with classic off lands in default.
			switch ( detail )
			{
			case 0:
				// The qid_ fields index url, so InitDrawing must already have filled it.
				url[qid_lb_mesh].SetNewMaterial( game_manager.default_material );
				url[qid_lf_mesh].SetNewMaterial( game_manager.default_material );
				url[qid_bg_back_mesh].SetNewMaterial( game_manager.default_material );
				url[qid_fg_mesh].SetNewMaterial( game_manager.default_material );
				break;
			case 1:
				url[qid_lb_mesh].SetNewMaterial( game_manager.level_material );
				url[qid_lf_mesh].SetNewMaterial( game_manager.level_material );
				url[qid_bg_back_mesh].SetNewMaterial( game_manager.default_material );
				url[qid_fg_mesh].SetNewMaterial( game_manager.levelui_material );
				break;
			default:
				url[qid_lb_mesh].SetNewMaterial( game_manager.level_material );
				url[qid_lf_mesh].SetNewMaterial( game_manager.level_material );
				url[qid_bg_back_mesh].SetNewMaterial( game_manager.levelui_material );
				url[qid_fg_mesh].SetNewMaterial( game_manager.levelui_material );
				break;
			}
			// Runs after the material swap in every detail branch.
			SetBGColor();
		} // RGame::UpdateDetailShaders()

		/// <summary>
		/// Turns off every camera effect and clears the matching option flags, so a later
		/// EnableFullscreenEffects leaves blur, bloom, contrast and classic off. opt_gfx_pixel is
		/// not cleared; only the camera's pixelation is set to 0, so EnableFullscreenEffects
		/// applies the stored pixel level again.
		/// </summary>
		public void DisableAllFSEffects()
		{
			game_manager.camera_script.DisableBlur();
			game_manager.camera_script.DisableBloom();
			game_manager.camera_script.DisableContrast();
			game_manager.camera_script.SetClassic( false );
			// Same call shape as in EnableFullscreenEffects, here with level 0 and classic false.
			game_manager.camera_script.SetPixelate( 0, false );

			opt_classic = false;
			opt_gfx_bloom = false;
			opt_gfx_blur = false;
			opt_gfx_contrast = false;
		} // RGame::DisableAllFSEffects()

		/// <summary>
		/// Applies the stored options to the camera. The classic argument only forces blur, bloom
		/// and contrast off. Classic mode and pixelation follow the opt_classic field, not the
		/// argument, so a call with classic true while opt_classic is false still leaves classic
		/// off on the camera.
		/// </summary>
		public void EnableFullscreenEffects( bool classic = false )
		{
			// Each effect is disabled whenever it is not wanted, so repeated calls settle on the
			// current options instead of leaving an earlier effect on.
			if ( opt_gfx_blur && classic == false )
			{
				game_manager.camera_script.EnableBlur();
			}
			else
			{
				game_manager.camera_script.DisableBlur();
			}
			if ( opt_gfx_bloom && classic == false )
			{
				game_manager.camera_script.EnableBloom();
			}
			else
			{
				game_manager.camera_script.DisableBloom();
			}
			if ( opt_gfx_contrast && classic == false )
			{
				game_manager.camera_script.EnableContrast();
			}
			else
			{
				game_manager.camera_script.DisableContrast();
			}
			
			// SetClassic and SetPixelate are applied on every call, not only when an option has
			// changed.
			game_manager.camera_script.SetClassic( opt_classic );
			game_manager.camera_script.SetPixelate( opt_gfx_pixel, opt_classic );

			// Ends with UpdateDetailShaders, so every call also sets level_full_reload and picks
			// the layer materials again, with opt_classic forcing detail 0.
			UpdateDetailShaders();
		} // RGame::EnableFullscreenEffects()
		
		/// <summary>
		/// Per-frame entry point: draw_animatic decides whether the game layers or the movie are
		/// drawn, and only one of the two runs each frame.
		/// </summary>
		public void Draw()
		{
			if ( !draw_animatic )
			{
				DrawGame();
			}
			else
			{
				DrawMovie();
			}
		} // RGame::Draw()
		
		/// <summary>
		/// Fills each render layer in a fixed order. Each layer is opened with StartDrawing and
		/// closed with EndDrawing before the next one starts, so a draw call lands in the layer
		/// opened around it. Every pair runs on every frame; the conditions only decide whether
		/// anything is drawn between them.
		/// </summary>
		public void DrawGame()
		{
			// GetKeyDown is true only on the frame the key goes down, so each press of [ flips
			// hide_bg once and each press of ] flips hide_most_ui once.
			if ( draw_debug )
			{
				if ( Input.GetKeyDown( KeyCode.LeftBracket ) )
				{
					hide_bg = !hide_bg;
				}
				if ( Input.GetKeyDown( KeyCode.RightBracket ) )
				{
					hide_most_ui = !hide_most_ui;
				}
			}
			
			//	Sky layer
			
			StartDrawing( url[qid_bg_mesh] );
			// A positive draw_rg replaces the sky content: DrawRG runs while game_state is
			// GS_INIT, and DrawCN runs in any other state. The gradient draws only when draw_rg is
			// 0 or less, the background is not hidden and room_num is not negative.
			if ( draw_rg > 0.0f )
			{
				if ( game_state == GameState.GS_INIT )
				{
					DrawRG();
				}
				else
				{
					DrawCN();
				}
			}
			else if ( !hide_bg && room_num > -1 )
			{
				DrawBGGradient();
			}
			EndDrawing();
			
			//	Secondary BG layer
			
			StartDrawing( url[qid_bg_fore_mesh] );
			// hide_bg empties both background tile layers, and these two need no room. The level
			// layers below also require room_num above -1.
			if ( !hide_bg )
			{
				DrawBG2LayerTiles();
			}
			EndDrawing();

			//	Main BG layer
			
			StartDrawing( url[qid_bg_back_mesh] );
			if ( !hide_bg )
			{
				DrawBGLayerTiles();
			}
			EndDrawing();
			
			StartDrawing( url[qid_lb_mesh] );
			if ( !hide_bg && room_num > -1 )
			{
				DrawLevelBackTiles();
			}
			EndDrawing();
			
			StartDrawing( url[qid_lc_mesh] );
			// Doors are drawn whatever hide_bg or room_num hold.
			DrawDoors();
			EndDrawing();
			
			StartDrawing( url[qid_lf_mesh] );
			if ( !hide_bg && room_num > -1 )
			{
				DrawLevelTiles();
			}
			EndDrawing();
			
			StartDrawing( url[qid_effect_mesh] );
			// cur_font is set to font[1] here and set back to font[0] for the UI and map layers,
			// so any text drawn by these three calls uses font[1].
			cur_font = font[1];
			DrawParticlesBack();
			DrawItems();
			DrawProps();
			EndDrawing();
			
			StartDrawing( url[qid_effectb_mesh] );
			
			DrawEnemyParts();
			
			EndDrawing();
			
			StartDrawing( url[qid_player3_mesh] );
			// At most one of the three player layers gets DrawPlayer, chosen by player.girl:
			// BUTTERCUP goes to qid_player3_mesh, BLOSSOM to qid_player_mesh and BUBBLES to
			// qid_player2_mesh. The other two layers are opened and closed with nothing drawn.
			if ( player.girl == PPGirl.BUTTERCUP )
			{
				DrawPlayer();
			}
			EndDrawing();
			
			StartDrawing( url[qid_player_mesh] );
			if ( player.girl == PPGirl.BLOSSOM )
			{
				DrawPlayer();
			}
			EndDrawing();
			
			StartDrawing( url[qid_player2_mesh] );
			if ( player.girl == PPGirl.BUBBLES )
			{
				DrawPlayer();
			}
			EndDrawing();
			
			// The player overlay, front particles and projectiles share one layer and are drawn in
			// that order, after the player layers.
			StartDrawing( url[qid_particleb_mesh] );
			DrawPlayerOverlay();
			DrawParticlesFront();
			DrawProjectiles();
			EndDrawing();
			
			StartDrawing( url[qid_fore_mesh] );
			EndDrawing();
			
			//	UI BG
			
			StartDrawing( url[qid_fg_mesh] );
			// Foreground tiles are drawn with no hide_bg or room_num check, unlike the background
			// and level tiles.
			DrawFGLayerTiles();
			EndDrawing();

			//	UI
			
			StartDrawing( url[qid_effectf_mesh] );
			cur_font = font[0];
			
			// A positive fs_fade adds a black 640 by 480 quad at the origin, with fs_fade passed
			// as a parameter. It goes into this layer before the UI and debug output.
			if ( fs_fade > 0 )
			{
				DrawQuadUI( Vector2.zero, 640.0f, 480.0f, C_black, fs_fade, 0 );
			}
			
			DrawUI();
			// DrawDebug runs only when draw_debug is set, and after DrawUI in the same layer.
			if ( draw_debug )
			{
				DrawDebug();
			}
			EndDrawing();
			
			//	Full screen
			
			StartDrawing( url[qid_stripes_mesh] );
			// DrawTitle gets its own layer, filled after the UI layer.
			DrawTitle();
			EndDrawing();
			
			//	Minimap

			StartDrawing( url[qid_overlays_mesh] );
			// font[0] is set again before the map even though the UI layer already set it, so
			// DrawMap does not depend on what DrawUI or DrawDebug left in cur_font.
			cur_font = font[0];
			DrawMap();
			EndDrawing();
			
		} // RGame::DrawGame()
		
	} // RGame
	
} //Ralvelia
