using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace Ralvelia
{
	// the frames of one animated figure, with the per-girl frame lists of the player
	public class AnimSet
	{
		public RGame game;

		public AnimFrame[] frames; // the list being drawn; points at one of the lists below

		public AnimFrame[] frames_blossom;
		public AnimFrame[] frames_bubbles;
		public AnimFrame[] frames_buttercup;
		public AnimFrame[] frames_blossom_classic;
		public AnimFrame[] frames_bubbles_classic;
		public AnimFrame[] frames_buttercup_classic;

		public AnimSet(RGame game)
		{
			this.game = game;
			frames = new AnimFrame[] { new AnimFrame(0) };
		}

		// Reads Anims/<anim type>.txt (e.g. Anims/player), one value a line: frame count, then per
		// frame a part count, then per part: atlas_index, darken, flip, hair, pos.x, pos.y, scl.x,
		// scl.y, rot. Parts whose sprite is not in atlas 'atlas_num' are dropped. A missing file
		// leaves one empty frame.
		public void LoadAnimFrames(int atlas_num, int anim_type)
		{
			string file_name = ((AnimTypes)anim_type).ToString().ToLower();
			TextAsset asset = (TextAsset)Resources.Load("Anims" + RGame.DIR_SEP + file_name, typeof(TextAsset));
			if (asset == null)
			{
				Debug.Log("ANIM NOT FOUND: " + file_name);
				frames = new AnimFrame[] { new AnimFrame(0) };
				return;
			}

			int max_index = (game.atlas != null && atlas_num >= 0 && atlas_num < game.atlas.Length) ? game.atlas[atlas_num].num_entries : int.MaxValue;
			StringReader r = new StringReader(asset.text);
			int n = ReadInt(r);
			frames = new AnimFrame[n];
			for (int f = 0; f < n; f++)
			{
				int np = ReadInt(r);
				List<AnimPart> parts = new List<AnimPart>();
				for (int k = 0; k < np; k++)
				{
					AnimPart p = new AnimPart();
					p.atlas_index = ReadInt(r);
					p.darken = Mathf.Clamp(ReadInt(r), 0, 10);
					p.flip = ReadBool(r);
					p.hair = ReadBool(r);
					p.pos.x = ReadFloat(r);
					p.pos.y = ReadFloat(r);
					p.scl.x = ReadFloat(r);
					p.scl.y = ReadFloat(r);
					p.rot = ReadFloat(r);
					if (p.atlas_index >= 0 && p.atlas_index < max_index) { parts.Add(p); }
					else { Debug.Log("ANIM PART DROPPED: frame " + f + " sprite " + p.atlas_index); }
				}
				frames[f] = new AnimFrame(parts.Count);
				parts.CopyTo(frames[f].parts);
			}
		}

		// every girl and the classic style share the loaded frames; Blossom's are selected
		public void InitFramesPlayer()
		{
			frames_blossom = frames;
			frames_bubbles = frames;
			frames_buttercup = frames;
			frames_blossom_classic = frames;
			frames_bubbles_classic = frames;
			frames_buttercup_classic = frames;
			frames = frames_blossom;
		}

		static int ReadInt(StringReader r)
		{
			return int.Parse(r.ReadLine().Trim(), CultureInfo.InvariantCulture);
		}

		static float ReadFloat(StringReader r)
		{
			return float.Parse(r.ReadLine().Trim(), CultureInfo.InvariantCulture);
		}

		// "1"/"0" or "true"/"false"
		static bool ReadBool(StringReader r)
		{
			string s = r.ReadLine().Trim();
			return s == "1" || s.ToLower() == "true";
		}
	}
}
