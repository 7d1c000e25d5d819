using UnityEngine;

namespace Ralvelia
{
	// Layer numbers of url[] used by the movie drawing, and the draw helpers the other files call
	public partial class RGame
	{
		public const float TAU_F = 2f * Mathf.PI;

		// indices into url[] (see InitDrawing)
		public const int qid_bg_mesh = 0;
		public const int qid_bg_fore_mesh = 1;
		public const int qid_bg_back_mesh = 2;
		public const int qid_lb_mesh = 3;
		public const int qid_lc_mesh = 4;
		public const int qid_lf_mesh = 5;
		public const int qid_effect_mesh = 6;
		public const int qid_effectb_mesh = 7;
		public const int qid_player_mesh = 8; // blossom, atlas 2
		public const int qid_player2_mesh = 9; // bubbles, atlas 3
		public const int qid_player3_mesh = 10; // buttercup, atlas 4
		public const int qid_particleb_mesh = 11;
		public const int qid_fore_mesh = 12;
		public const int qid_fg_mesh = 13;
		public const int qid_effectf_mesh = 14;
		public const int qid_stripes_mesh = 15;
		public const int qid_overlays_mesh = 16;

		/// <summary>
		/// Scales the quads from start on by sx, sy about position (y stored negated).
		/// </summary>
		public void PreviousQuadsScale(int start, Vector2 position, float sx, float sy)
		{
			for (int i = start * 4; i < quadIndex * 4; i++)
			{
				vertices[i].x = position.x + (vertices[i].x - position.x) * sx;
				vertices[i].y = -position.y + (vertices[i].y + position.y) * sy;
			}
		}

		public void PreviousQuadsScale(int start, Vector2 position, float s)
		{
			PreviousQuadsModify(start, position, 0f, s, 1f);
		}

		public void PreviousQuadsOffset(int start, Vector2 offset)
		{
			for (int i = start * 4; i < quadIndex * 4; i++)
			{
				vertices[i].x += offset.x;
				vertices[i].y -= offset.y;
			}
		}

		public void PreviousQuadsRotate(int start, Vector2 position, float rotation)
		{
			PreviousQuadsModify(start, position, rotation, 1f, 1f);
		}

		public void PreviousQuadsAlpha(int start, float a)
		{
			for (int i = start * 4; i < quadIndex * 4; i++)
			{
				colors[i].a *= a;
			}
		}

		/// <summary>
		/// Tints the quads from start on: RGB multiplied by c, alpha kept.
		/// </summary>
		public void PreviousQuadsColor(int start, Color c)
		{
			for (int i = start * 4; i < quadIndex * 4; i++)
			{
				colors[i].r *= c.r;
				colors[i].g *= c.g;
				colors[i].b *= c.b;
			}
		}

		/// <summary>
		/// One quad from p1 to p2, width thick across the line, with the UVs of sprite tex.
		/// </summary>
		public void DrawQuadLine(Vector2 p1, Vector2 p2, float width, Color c, int tex)
		{
			if (quadIndex >= numTotalQuads)
			{
				return;
			}
			Vector2 d = p2 - p1;
			if (d.sqrMagnitude <= 0f)
			{
				return;
			}
			d.Normalize();
			Vector2 n = new Vector2(-d.y, d.x) * (width * 0.5f);
			SetQuad(quadIndex * 4, p1 - n, p1 + n, p2 + n, p2 - n, c, c, tex);
			quadIndex++;
		}

		/// <summary>
		/// A band between radius - thick and radius, segments steps of ARC_SEGMENT from rotation on
		/// (32 segments close the ring). c1 colours the inner edge, c2 the outer. pinch narrows the
		/// band towards both ends of the arc (0 = even, 1 = closed at the ends).
		/// </summary>
		public void DrawRingArc(Vector2 position, float rotation, float radius, float thick, float pinch, int segments, Color c1, Color c2, int tex)
		{
			if (quadIndex + segments > numTotalQuads)
			{
				return;
			}
			for (int s = 0; s < segments; s++)
			{
				float a0 = rotation + s * ARC_SEGMENT;
				float a1 = a0 + ARC_SEGMENT;
				float t0 = thick * (1f - pinch * Mathf.Abs(2f * s / segments - 1f));
				float t1 = thick * (1f - pinch * Mathf.Abs(2f * (s + 1) / segments - 1f));
				Vector2 d0 = new Vector2(Mathf.Cos(a0), Mathf.Sin(a0));
				Vector2 d1 = new Vector2(Mathf.Cos(a1), Mathf.Sin(a1));
				SetQuad(quadIndex * 4, position + d0 * (radius - t0), position + d0 * radius, position + d1 * radius, position + d1 * (radius - t1), c1, c2, tex);
				quadIndex++;
			}
		}

		/// <summary>
		/// An outline around a w by h middle centred on position: bars cw wide at the sides and
		/// ch high at top and bottom. The middle stays open.
		/// </summary>
		public void DrawFrameCenter(Vector2 position, float cw, float ch, float w, float h, Color c)
		{
			float hw = w * 0.5f;
			float hh = h * 0.5f;
			DrawQuadUI(position - Vector2.up * (hh + ch * 0.5f), hw + cw, ch * 0.5f, c, c.a);
			DrawQuadUI(position + Vector2.up * (hh + ch * 0.5f), hw + cw, ch * 0.5f, c, c.a);
			DrawQuadUI(position - Vector2.right * (hw + cw * 0.5f), cw * 0.5f, hh, c, c.a);
			DrawQuadUI(position + Vector2.right * (hw + cw * 0.5f), cw * 0.5f, hh, c, c.a);
		}

		// corners in game coordinates (y down) in the order BL, TL, TR, BR; c1 on corners 0 and 3, c2 on 1 and 2
		void SetQuad(int i, Vector2 q0, Vector2 q1, Vector2 q2, Vector2 q3, Color c1, Color c2, int tex)
		{
			vertices[i] = new Vector3(q0.x, -q0.y, z_offset);
			vertices[i + 1] = new Vector3(q1.x, -q1.y, z_offset);
			vertices[i + 2] = new Vector3(q2.x, -q2.y, z_offset);
			vertices[i + 3] = new Vector3(q3.x, -q3.y, z_offset);
			colors[i] = colors[i + 3] = c1;
			colors[i + 1] = colors[i + 2] = c2;
			UVs[i] = new Vector2(cur_atlas.left_top[tex].x, cur_atlas.right_bottom[tex].y);
			UVs[i + 1] = new Vector2(cur_atlas.left_top[tex].x, cur_atlas.left_top[tex].y);
			UVs[i + 2] = new Vector2(cur_atlas.right_bottom[tex].x, cur_atlas.left_top[tex].y);
			UVs[i + 3] = new Vector2(cur_atlas.right_bottom[tex].x, cur_atlas.right_bottom[tex].y);
		}
	}
}
