using UnityEngine;

namespace Ralvelia
{
	public partial class RGame
	{
		/// <summary>
		/// Applies one rotation and uniform scale about a pivot to every quad from old_index up to
		/// the newest, and multiplies their alpha. Each corner is offset from the pivot, rotated
		/// and scaled, then added back. For example, with rotation 0, scale 2 and pivot (1,1), a
		/// stored corner at (3,1) gives dx 2 and dy 0 and moves to (5,1).
		/// </summary>
		public void PreviousQuadsModify(int old_index, Vector2 position, float rotation, float scale, float alpha)
		{
			float dx;
			float dy;
			float scaled_sin = scale * Mathf.Sin(rotation);
			float scaled_cos = scale * Mathf.Cos(rotation);
			// Stored vertex Y values are negated when quads are written, so the pivot's Y is
			// negated here to be in the same space.
			position.y *= -1f;
			// Walks backwards from the last written quad; when old_index equals quadIndex no quad
			// is touched.
			for (int i = this.quadIndex - 1; i >= old_index; i--)
			{
				int index = i * 4;
				for (int j = 0; j < 4; j++)
				{
					dx = this.vertices[index + j].x - position.x;
					dy = this.vertices[index + j].y - position.y;
					// dx and dy are read before x is overwritten, so the new y below still uses
					// the old x offset.
					this.vertices[index + j].x = position.x + scaled_cos * dx - scaled_sin * dy;
					this.vertices[index + j].y = position.y + scaled_sin * dx + scaled_cos * dy;
				}
				// All four corners take the first corner's alpha times the factor, so any
				// different alphas on the other three corners are replaced. For example, alpha 0.8
				// on the first corner and a factor of 0.5 gives 0.4 on all four.
				this.colors[index].a = this.colors[index + 1].a = this.colors[index + 2].a = this.colors[index + 3].a = this.colors[index].a * alpha;
			}
		}

		/// <summary>
		/// w and h are half-extents: the corners sit at (±w, ±h) from the centre, rotated by
		/// rotation. With rotation 0 (sin 0, cos 1) the corners reduce to exactly those of
		/// DrawTileFull. Slots go left-bottom, left-top, right-top, right-bottom in stored space,
		/// and the full 0..1 texture is mapped across them.
		/// </summary>
		public void DrawTileFullRotated(Vector2 position, float w, float h, float rotation, Color c, float a)
		{
			// Once the buffer holds numTotalQuads quads, further draws are dropped without any
			// signal and quadIndex stays put.
			if (this.quadIndex >= this.numTotalQuads)
			{
				return;
			}
			// Color is a struct, so overriding alpha here changes only this local copy and not the
			// caller's value.
			c.a = a;
			float rot_sin = Mathf.Sin(rotation);
			float rot_cos = Mathf.Cos(rotation);
			int index = this.quadIndex * 4;
			// The Y of each corner is written as the negated caller Y, so callers pass Y-down
			// positions and the buffer stores them flipped.
			this.vertices[index].x = position.x - rot_cos * w - rot_sin * h;
			this.vertices[index + 1].x = position.x - rot_cos * w + rot_sin * h;
			this.vertices[index + 2].x = position.x + rot_cos * w + rot_sin * h;
			this.vertices[index + 3].x = position.x + rot_cos * w - rot_sin * h;
			this.vertices[index].y = -position.y - rot_cos * h + rot_sin * w;
			this.vertices[index + 1].y = -position.y + rot_cos * h + rot_sin * w;
			this.vertices[index + 2].y = -position.y + rot_cos * h - rot_sin * w;
			this.vertices[index + 3].y = -position.y - rot_cos * h - rot_sin * w;
			this.vertices[index].z = (this.vertices[index + 1].z = (this.vertices[index + 2].z = (this.vertices[index + 3].z = this.z_offset)));
			this.colors[index] = (this.colors[index + 1] = (this.colors[index + 2] = (this.colors[index + 3] = c)));
			// Slot k gets U 0 on the left pair (slots 0 and 1) and U 1 on the right pair, with V 0
			// at the bottom and V 1 at the top.
			this.UVs[index].x = 0f;
			this.UVs[index + 1].x = 0f;
			this.UVs[index + 2].x = 1f;
			this.UVs[index + 3].x = 1f;
			this.UVs[index + 2].y = 1f;
			this.UVs[index + 3].y = 0f;
			this.UVs[index].y = 0f;
			this.UVs[index + 1].y = 1f;
			this.quadIndex++;
		}

		/// <summary>
		/// This is the same quad as DrawTileFullRotated with no rotation: centre position,
		/// half-extents w and h, and the whole texture.
		/// </summary>
		public void DrawTileFull(Vector2 position, float w, float h, Color c, float a)
		{
			if (this.quadIndex >= this.numTotalQuads)
			{
				return;
			}
			c.a = a;
			int index = this.quadIndex * 4;
			// Slots 0 and 1 share the left X and slots 2 and 3 share the right X. For example,
			// position.x 10 with w 2 gives 8, 8, 12 and 12.
			this.vertices[index].x = position.x - w;
			this.vertices[index + 1].x = position.x - w;
			this.vertices[index + 2].x = position.x + w;
			this.vertices[index + 3].x = position.x + w;
			this.vertices[index].y = -position.y - h;
			this.vertices[index + 1].y = -position.y + h;
			this.vertices[index + 2].y = -position.y + h;
			this.vertices[index + 3].y = -position.y - h;
			this.vertices[index].z = (this.vertices[index + 1].z = (this.vertices[index + 2].z = (this.vertices[index + 3].z = this.z_offset)));
			this.colors[index] = (this.colors[index + 1] = (this.colors[index + 2] = (this.colors[index + 3] = c)));
			this.UVs[index].x = 0f;
			this.UVs[index + 1].x = 0f;
			this.UVs[index + 2].x = 1f;
			this.UVs[index + 3].x = 1f;
			this.UVs[index + 2].y = 1f;
			this.UVs[index + 3].y = 0f;
			this.UVs[index].y = 0f;
			this.UVs[index + 1].y = 1f;
			this.quadIndex++;
		}

		/// <summary>
		/// The geometry matches DrawTileFull, but texture coordinates come from uv, which needs at
		/// least four entries.
		/// </summary>
		public void DrawTileUV(Vector2 position, float w, float h, Color c, float a, Vector2[] uv)
		{
			if (this.quadIndex >= this.numTotalQuads)
			{
				return;
			}
			c.a = a;
			int index = this.quadIndex * 4;
			this.vertices[index].x = position.x - w;
			this.vertices[index + 1].x = position.x - w;
			this.vertices[index + 2].x = position.x + w;
			this.vertices[index + 3].x = position.x + w;
			this.vertices[index].y = -position.y - h;
			this.vertices[index + 1].y = -position.y + h;
			this.vertices[index + 2].y = -position.y + h;
			this.vertices[index + 3].y = -position.y - h;
			this.vertices[index].z = (this.vertices[index + 1].z = (this.vertices[index + 2].z = (this.vertices[index + 3].z = this.z_offset)));
			this.colors[index] = (this.colors[index + 1] = (this.colors[index + 2] = (this.colors[index + 3] = c)));
			// Slot k takes its U from uv[k].
			this.UVs[index].x = uv[0].x;
			this.UVs[index + 1].x = uv[1].x;
			this.UVs[index + 2].x = uv[2].x;
			this.UVs[index + 3].x = uv[3].x;
			// V is taken from a different entry than U: slot k reads uv[(k + 2) % 4].y, so slot 2
			// gets uv[0].y and slot 0 gets uv[2].y.
			this.UVs[index + 2].y = uv[0].y;
			this.UVs[index + 3].y = uv[1].y;
			this.UVs[index].y = uv[2].y;
			this.UVs[index + 1].y = uv[3].y;
			this.quadIndex++;
		}

		/// <summary>
		/// The geometry matches DrawTileFullRotated. Texture coordinates come from uv, which needs
		/// at least four entries, read in slot order.
		/// </summary>
		public void DrawTileUVRotated(Vector2 position, float w, float h, float rotation, Color c, float a, Vector2[] uv)
		{
			if (this.quadIndex >= this.numTotalQuads)
			{
				return;
			}
			c.a = a;
			float rot_sin = Mathf.Sin(rotation);
			float rot_cos = Mathf.Cos(rotation);
			int index = this.quadIndex * 4;
			this.vertices[index].x = position.x - rot_cos * w - rot_sin * h;
			this.vertices[index + 1].x = position.x - rot_cos * w + rot_sin * h;
			this.vertices[index + 2].x = position.x + rot_cos * w + rot_sin * h;
			this.vertices[index + 3].x = position.x + rot_cos * w - rot_sin * h;
			this.vertices[index].y = -position.y - rot_cos * h + rot_sin * w;
			this.vertices[index + 1].y = -position.y + rot_cos * h + rot_sin * w;
			this.vertices[index + 2].y = -position.y + rot_cos * h - rot_sin * w;
			this.vertices[index + 3].y = -position.y - rot_cos * h - rot_sin * w;
			this.vertices[index].z = (this.vertices[index + 1].z = (this.vertices[index + 2].z = (this.vertices[index + 3].z = this.z_offset)));
			this.colors[index] = (this.colors[index + 1] = (this.colors[index + 2] = (this.colors[index + 3] = c)));
			this.UVs[index].x = uv[0].x;
			this.UVs[index + 1].x = uv[1].x;
			this.UVs[index + 2].x = uv[2].x;
			this.UVs[index + 3].x = uv[3].x;
			// Unlike DrawTileUV, each slot reads its own uv entry, and V is inverted as 1 − v. For
			// example, an input v of 0.25 is stored as 0.75.
			this.UVs[index].y = 1f - uv[0].y;
			this.UVs[index + 1].y = 1f - uv[1].y;
			this.UVs[index + 2].y = 1f - uv[2].y;
			this.UVs[index + 3].y = 1f - uv[3].y;
			this.quadIndex++;
		}


		/// <summary>
		/// Draws every part of one animation frame as a pivoted atlas quad. Each part's offset,
		/// scale and rotation are composed with the frame's own pos, scl and rot. Parts marked hair
		/// are drawn only when is_blossom is set.
		/// </summary>
		public void DrawAnimFrame(Vector2 pos, float rot, float scl, bool flip, AnimSet anim_set, int frame, bool is_blossom = false)
		{
			// The first quad index is saved so that the mirroring pass below acts only on quads
			// written by this call.
			int start_index = this.quadIndex;
			float rot_cos = Mathf.Cos(rot);
			float rot_sin = Mathf.Sin(rot);
			for (int i = 0; i < anim_set.frames[frame].num_parts; i++)
			{
				AnimPart animPart = anim_set.frames[frame].parts[i];
				// A hair part is skipped unless is_blossom is true, so the same frame data can
				// draw with or without those parts.
				if (!animPart.hair || is_blossom)
				{
					Vector2 position = default(Vector2);
					// The part offset is scaled by scl, rotated by rot and added to pos, in the
					// caller's Y-down space. DrawQuadWithPivot negates Y itself. For example, rot
					// 0, scl 2 and part.pos (1,3) give pos + (2,6).
					position.x = pos.x + rot_cos * animPart.pos.x * scl - rot_sin * animPart.pos.y * scl;
					position.y = pos.y + rot_sin * animPart.pos.x * scl + rot_cos * animPart.pos.y * scl;
					Vector2 scale = default(Vector2);
					// Each axis of the part's own scale is multiplied by the frame scale. The
					// result becomes the half-extents of the quad.
					scale.x = animPart.scl.x * scl;
					scale.y = animPart.scl.y * scl;
					// The pivot and UV rectangle are looked up in the current atlas by the part's
					// atlas index. The colour comes from C_darken, indexed by the part's darken
					// value. The frame flip is passed as the horizontal flip, and the part's own
					// flip as the vertical flip.
					this.DrawQuadWithPivot(position, scale, this.cur_atlas.pivot[animPart.atlas_index], rot + animPart.rot, this.C_darken[animPart.darken], animPart.atlas_index, flip, animPart.flip);
				}
			}
			// After every part is drawn, PreviousQuadsScale is called on the range from
			// start_index with factors −1 and 1 about pos.
			if (flip)
			{
				this.PreviousQuadsScale(start_index, pos, -1f, 1f);
			}
		}

		/// <summary>
		/// Draws one atlas sub-rectangle whose half-extents are scale. The whole quad is shifted by
		/// −pivot·scale, so the pivot point lands on position. For example, with rotation 0,
		/// scale.x 2 and pivot.x 0.5, X spans from position.x − 3 to position.x + 1.
		/// </summary>
		public void DrawQuadWithPivot(Vector2 position, Vector2 scale, Vector2 pivot, float rotation, Color c, int tex_index, bool h_flip, bool v_flip)
		{
			if (this.quadIndex >= this.numTotalQuads)
			{
				return;
			}
			// The pivot is given as a fraction of the half-extent, so it is converted to world
			// units before the extents are offset.
			pivot.x *= scale.x;
			pivot.y *= scale.y;
			Vector2 scale_minus_pivot = scale;
			Vector2 scale_plus_pivot = scale;
			scale_minus_pivot.x -= pivot.x;
			scale_minus_pivot.y -= pivot.y;
			scale_plus_pivot.x += pivot.x;
			scale_plus_pivot.y += pivot.y;
			float rot_sin = Mathf.Sin(rotation);
			float rot_cos = Mathf.Cos(rotation);
			int index = this.quadIndex * 4;
			// Both branches place the same four corner positions and give each position the same
			// atlas U. With h_flip, slots 0↔3 and 1↔2 trade places, so only the order in which the
			// corners are stored is reversed.
			if (h_flip)
			{
				// These are the same expressions as the else branch, written to the opposite slot,
				// for example slot 3 here against slot 0 there.
				this.vertices[index + 3].x = position.x - rot_cos * scale_plus_pivot.x - rot_sin * scale_minus_pivot.y;
				this.vertices[index + 2].x = position.x - rot_cos * scale_plus_pivot.x + rot_sin * scale_plus_pivot.y;
				this.vertices[index + 1].x = position.x + rot_cos * scale_minus_pivot.x + rot_sin * scale_plus_pivot.y;
				this.vertices[index].x = position.x + rot_cos * scale_minus_pivot.x - rot_sin * scale_minus_pivot.y;
				this.vertices[index + 3].y = -position.y - rot_cos * scale_minus_pivot.y + rot_sin * scale_plus_pivot.x;
				this.vertices[index + 2].y = -position.y + rot_cos * scale_plus_pivot.y + rot_sin * scale_plus_pivot.x;
				this.vertices[index + 1].y = -position.y + rot_cos * scale_plus_pivot.y - rot_sin * scale_minus_pivot.x;
				this.vertices[index].y = -position.y - rot_cos * scale_minus_pivot.y - rot_sin * scale_minus_pivot.x;
				this.UVs[index + 2].x = this.cur_atlas.left_top[tex_index].x;
				this.UVs[index + 3].x = this.cur_atlas.left_top[tex_index].x;
				this.UVs[index].x = this.cur_atlas.right_bottom[tex_index].x;
				this.UVs[index + 1].x = this.cur_atlas.right_bottom[tex_index].x;
			}
			else
			{
				// Slot 0 is the bottom-left corner, 1 the top-left, 2 the top-right and 3 the
				// bottom-right, in stored (Y-negated) space before rotation.
				this.vertices[index].x = position.x - rot_cos * scale_plus_pivot.x - rot_sin * scale_minus_pivot.y;
				this.vertices[index + 1].x = position.x - rot_cos * scale_plus_pivot.x + rot_sin * scale_plus_pivot.y;
				this.vertices[index + 2].x = position.x + rot_cos * scale_minus_pivot.x + rot_sin * scale_plus_pivot.y;
				this.vertices[index + 3].x = position.x + rot_cos * scale_minus_pivot.x - rot_sin * scale_minus_pivot.y;
				this.vertices[index].y = -position.y - rot_cos * scale_minus_pivot.y + rot_sin * scale_plus_pivot.x;
				this.vertices[index + 1].y = -position.y + rot_cos * scale_plus_pivot.y + rot_sin * scale_plus_pivot.x;
				this.vertices[index + 2].y = -position.y + rot_cos * scale_plus_pivot.y - rot_sin * scale_minus_pivot.x;
				this.vertices[index + 3].y = -position.y - rot_cos * scale_minus_pivot.y - rot_sin * scale_minus_pivot.x;
				this.UVs[index].x = this.cur_atlas.left_top[tex_index].x;
				this.UVs[index + 1].x = this.cur_atlas.left_top[tex_index].x;
				this.UVs[index + 2].x = this.cur_atlas.right_bottom[tex_index].x;
				this.UVs[index + 3].x = this.cur_atlas.right_bottom[tex_index].x;
			}
			// In both branches, slots 0 and 3 hold the bottom edge and slots 1 and 2 hold the top
			// edge. This is what lets the V assignment below ignore h_flip.
			this.vertices[index].z = (this.vertices[index + 1].z = (this.vertices[index + 2].z = (this.vertices[index + 3].z = this.z_offset)));
			this.colors[index] = (this.colors[index + 1] = (this.colors[index + 2] = (this.colors[index + 3] = c)));
			// v_flip swaps which atlas Y value goes to the bottom pair (0, 3) and which to the top
			// pair (1, 2).
			if (v_flip)
			{
				this.UVs[index].y = this.cur_atlas.left_top[tex_index].y;
				this.UVs[index + 1].y = this.cur_atlas.right_bottom[tex_index].y;
				this.UVs[index + 2].y = this.cur_atlas.right_bottom[tex_index].y;
				this.UVs[index + 3].y = this.cur_atlas.left_top[tex_index].y;
			}
			else
			{
				this.UVs[index + 2].y = this.cur_atlas.left_top[tex_index].y;
				this.UVs[index + 3].y = this.cur_atlas.right_bottom[tex_index].y;
				this.UVs[index].y = this.cur_atlas.right_bottom[tex_index].y;
				this.UVs[index + 1].y = this.cur_atlas.left_top[tex_index].y;
			}
			this.quadIndex++;
		}

		/// <summary>
		/// Writes one arbitrary quad straight from four corners, four colours and four UVs, each
		/// array needing at least four entries. Only vertex Y is negated; UVs and colours are
		/// copied as given.
		/// </summary>
		public void DrawTile4(Vector2[] v, Color[] c, Vector2[] uv)
		{
			if (this.quadIndex >= this.numTotalQuads)
			{
				return;
			}
			int index = this.quadIndex * 4;
			this.vertices[index].x = v[0].x;
			this.vertices[index + 1].x = v[1].x;
			this.vertices[index + 2].x = v[2].x;
			this.vertices[index + 3].x = v[3].x;
			// Positions are taken in the caller's Y-down space and negated, matching every other
			// draw method here.
			this.vertices[index].y = -v[0].y;
			this.vertices[index + 1].y = -v[1].y;
			this.vertices[index + 2].y = -v[2].y;
			this.vertices[index + 3].y = -v[3].y;
			this.vertices[index].z = (this.vertices[index + 1].z = (this.vertices[index + 2].z = (this.vertices[index + 3].z = this.z_offset)));
			this.colors[index] = c[0];
			this.colors[index + 1] = c[1];
			this.colors[index + 2] = c[2];
			this.colors[index + 3] = c[3];
			this.UVs[index].x = uv[0].x;
			this.UVs[index + 1].x = uv[1].x;
			this.UVs[index + 2].x = uv[2].x;
			this.UVs[index + 3].x = uv[3].x;
			this.UVs[index].y = uv[0].y;
			this.UVs[index + 1].y = uv[1].y;
			this.UVs[index + 2].y = uv[2].y;
			this.UVs[index + 3].y = uv[3].y;
			this.quadIndex++;
		}

		/// <summary>
		/// Writes a triangle as a quad whose second and third slots both hold v[2], giving a
		/// zero-length edge. Slot order is v[1], v[2], v[2], v[0], and colours and UVs follow the
		/// same order. Each array needs at least three entries.
		/// </summary>
		public void DrawTile3(Vector2[] v, Color[] c, Vector2[] uv)
		{
			if (this.quadIndex >= this.numTotalQuads)
			{
				return;
			}
			int index = this.quadIndex * 4;
			// Slots 1 and 2 get the same point, so the quad collapses into the triangle v[1],
			// v[2], v[0].
			this.vertices[index].x = v[1].x;
			this.vertices[index + 1].x = v[2].x;
			this.vertices[index + 2].x = v[2].x;
			this.vertices[index + 3].x = v[0].x;
			this.vertices[index].y = -v[1].y;
			this.vertices[index + 1].y = -v[2].y;
			this.vertices[index + 2].y = -v[2].y;
			this.vertices[index + 3].y = -v[0].y;
			this.vertices[index].z = (this.vertices[index + 1].z = (this.vertices[index + 2].z = (this.vertices[index + 3].z = this.z_offset)));
			this.colors[index] = c[1];
			this.colors[index + 1] = c[2];
			this.colors[index + 2] = c[2];
			this.colors[index + 3] = c[0];
			this.UVs[index].x = uv[1].x;
			this.UVs[index + 1].x = uv[2].x;
			this.UVs[index + 2].x = uv[2].x;
			this.UVs[index + 3].x = uv[0].x;
			this.UVs[index].y = uv[1].y;
			this.UVs[index + 1].y = uv[2].y;
			this.UVs[index + 2].y = uv[2].y;
			this.UVs[index + 3].y = uv[0].y;
			this.quadIndex++;
		}

		/// <summary>
		/// Draws count − 1 segments between consecutive points. Each segment spans from the points
		/// to the points minus their corner offsets. position, corner and c each need count
		/// entries.
		/// </summary>
		public void DrawLineStripColorInner(int count, Vector2[] position, Vector2[] corner, Color[] c, Vector2 uv)
		{
			// The check reserves count quads although only count − 1 are written. For example,
			// count 5 needs quadIndex below numTotalQuads − 5 and then writes 4 quads. When it
			// fails, the whole strip is skipped.
			if (this.quadIndex >= this.numTotalQuads - count)
			{
				return;
			}
			// Segment i joins point i (slots 2 and 3) to point i + 1 (slots 0 and 1).
			for (int i = 0; i < count - 1; i++)
			{
				int index = this.quadIndex * 4;
				// Slots 3 and 0 lie on the path itself, and slots 2 and 1 lie at position −
				// corner. The corner's Y is added after the negation, so the offset is subtracted
				// in caller space too.
				this.vertices[index + 3].x = position[i].x;
				this.vertices[index + 3].y = -position[i].y;
				this.vertices[index + 2].x = position[i].x - corner[i].x;
				this.vertices[index + 2].y = -position[i].y + corner[i].y;
				this.vertices[index].x = position[i + 1].x;
				this.vertices[index].y = -position[i + 1].y;
				this.vertices[index + 1].x = position[i + 1].x - corner[i + 1].x;
				this.vertices[index + 1].y = -position[i + 1].y + corner[i + 1].y;
				this.vertices[index].z = (this.vertices[index + 1].z = (this.vertices[index + 2].z = (this.vertices[index + 3].z = this.z_offset)));
				this.colors[index] = c[i + 1];
				this.colors[index + 1] = c[i + 1];
				this.colors[index + 2] = c[i];
				this.colors[index + 3] = c[i];
				// The two corners on the offset side are darkened to 90 percent in RGB, with alpha
				// unchanged. For example, (1, 0.5, 0, 1) becomes (0.9, 0.45, 0, 1).
				this.colors[index + 1].r = this.colors[index + 1].r * 0.9f;
				this.colors[index + 1].g = this.colors[index + 1].g * 0.9f;
				this.colors[index + 1].b = this.colors[index + 1].b * 0.9f;
				this.colors[index + 2].r = this.colors[index + 2].r * 0.9f;
				this.colors[index + 2].g = this.colors[index + 2].g * 0.9f;
				this.colors[index + 2].b = this.colors[index + 2].b * 0.9f;
				// All four corners share one UV, so the whole strip samples a single texel, tinted
				// by the vertex colours.
				this.UVs[index].x = uv.x;
				this.UVs[index + 1].x = uv.x;
				this.UVs[index + 2].x = uv.x;
				this.UVs[index + 3].x = uv.x;
				this.UVs[index].y = uv.y;
				this.UVs[index + 1].y = uv.y;
				this.UVs[index + 2].y = uv.y;
				this.UVs[index + 3].y = uv.y;
				this.quadIndex++;
			}
		}

		/// <summary>
		/// This is the counterpart of DrawLineStripColorInner. Each segment spans from the path out
		/// to position + corner, and no corner is darkened. It uses the same capacity reservation
		/// of count quads and draws count − 1 segments.
		/// </summary>
		public void DrawLineStripColorOuter(int count, Vector2[] position, Vector2[] corner, Color[] c, Vector2 uv)
		{
			if (this.quadIndex >= this.numTotalQuads - count)
			{
				return;
			}
			for (int i = 0; i < count - 1; i++)
			{
				int index = this.quadIndex * 4;
				// Slots 3 and 0 sit at position + corner and slots 2 and 1 on the path. In stored
				// space that is −(y + corner.y).
				this.vertices[index + 3].x = position[i].x + corner[i].x;
				this.vertices[index + 3].y = -position[i].y - corner[i].y;
				this.vertices[index + 2].x = position[i].x;
				this.vertices[index + 2].y = -position[i].y;
				this.vertices[index].x = position[i + 1].x + corner[i + 1].x;
				this.vertices[index].y = -position[i + 1].y - corner[i + 1].y;
				this.vertices[index + 1].x = position[i + 1].x;
				this.vertices[index + 1].y = -position[i + 1].y;
				this.vertices[index].z = (this.vertices[index + 1].z = (this.vertices[index + 2].z = (this.vertices[index + 3].z = this.z_offset)));
				this.colors[index] = c[i + 1];
				this.colors[index + 1] = c[i + 1];
				this.colors[index + 2] = c[i];
				this.colors[index + 3] = c[i];
				this.UVs[index].x = uv.x;
				this.UVs[index + 1].x = uv.x;
				this.UVs[index + 2].x = uv.x;
				this.UVs[index + 3].x = uv.x;
				this.UVs[index].y = uv.y;
				this.UVs[index + 1].y = uv.y;
				this.UVs[index + 2].y = uv.y;
				this.UVs[index + 3].y = uv.y;
				this.quadIndex++;
			}
		}

		/// <summary>
		/// Unlike the other strips, this loop runs count times and reads index i + 1. So position
		/// and corner need count + 1 entries, and count quads are written. Each quad spans both
		/// sides of the path, from position − corner to position + corner, in one colour and one
		/// UV.
		/// </summary>
		public void DrawLineStrip1Color(int count, Vector2[] position, Vector2[] corner, Color c, Vector2 uv)
		{
			if (this.quadIndex >= this.numTotalQuads - count)
			{
				return;
			}
			// The capacity check keeps quadIndex + count at or below numTotalQuads − 1, so all
			// count quads fit.
			for (int i = 0; i < count; i++)
			{
				int index = this.quadIndex * 4;
				// Slots 3 and 1 take the + corner side and slots 2 and 0 take the − corner side,
				// at points i and i + 1 respectively.
				this.vertices[index + 3].x = position[i].x + corner[i].x;
				this.vertices[index + 3].y = -position[i].y - corner[i].y;
				this.vertices[index + 2].x = position[i].x - corner[i].x;
				this.vertices[index + 2].y = -position[i].y + corner[i].y;
				this.vertices[index + 1].x = position[i + 1].x + corner[i + 1].x;
				this.vertices[index + 1].y = -position[i + 1].y - corner[i + 1].y;
				this.vertices[index].x = position[i + 1].x - corner[i + 1].x;
				this.vertices[index].y = -position[i + 1].y + corner[i + 1].y;
				this.vertices[index].z = (this.vertices[index + 1].z = (this.vertices[index + 2].z = (this.vertices[index + 3].z = this.z_offset)));
				this.colors[index] = (this.colors[index + 1] = (this.colors[index + 2] = (this.colors[index + 3] = c)));
				this.UVs[index].x = uv.x;
				this.UVs[index + 1].x = uv.x;
				this.UVs[index + 2].x = uv.x;
				this.UVs[index + 3].x = uv.x;
				this.UVs[index].y = uv.y;
				this.UVs[index + 1].y = uv.y;
				this.UVs[index + 2].y = uv.y;
				this.UVs[index + 3].y = uv.y;
				this.quadIndex++;
			}
		}

		/// <summary>
		/// The outer edge sits at position + corner * 0.2 and the inner edge at position -
		/// corner. uv_tiles needs count - 1 entries.
		/// </summary>
		public void DrawLineStripUV(int count, Vector2[] position, Vector2[] corner, float[] uv_tiles, Color[] c, int tex_index)
		{
			// As with the other strips, count quads are reserved but count − 1 are drawn, and the
			// whole strip is skipped if they do not fit.
			if (this.quadIndex >= this.numTotalQuads - count)
			{
				return;
			}
			// This is the width of the atlas sub-rectangle in U. It scales uv_tiles[i] into
			// texture space.
			float uv_width = this.cur_atlas.right_bottom[tex_index].x - this.cur_atlas.left_top[tex_index].x;
			for (int i = 0; i < count - 1; i++)
			{
				int index = this.quadIndex * 4;
				this.vertices[index + 3].x = position[i].x + corner[i].x * 0.2f;
				this.vertices[index + 3].y = -position[i].y - corner[i].y * 0.2f;
				this.vertices[index + 2].x = position[i].x - corner[i].x;
				this.vertices[index + 2].y = -position[i].y + corner[i].y;
				this.vertices[index].x = position[i + 1].x + corner[i + 1].x * 0.2f;
				this.vertices[index].y = -position[i + 1].y - corner[i + 1].y * 0.2f;
				this.vertices[index + 1].x = position[i + 1].x - corner[i + 1].x;
				this.vertices[index + 1].y = -position[i + 1].y + corner[i + 1].y;
				this.vertices[index].z = (this.vertices[index + 1].z = (this.vertices[index + 2].z = (this.vertices[index + 3].z = this.z_offset)));
				this.colors[index + 2] = (this.colors[index + 3] = c[i]);
				this.colors[index] = (this.colors[index + 1] = c[i + 1]);
				// Each segment restarts at the sub-rectangle's left U at point i + 1 and reaches
				// left + width·uv_tiles[i] at point i. For example, left 0.25, right 0.5 and tiles
				// 2 give U 0.25 to 0.75, which is past the sub-rectangle.
				this.UVs[index].x = this.cur_atlas.left_top[tex_index].x;
				this.UVs[index + 1].x = this.cur_atlas.left_top[tex_index].x;
				this.UVs[index + 2].x = this.cur_atlas.left_top[tex_index].x + uv_width * uv_tiles[i];
				this.UVs[index + 3].x = this.cur_atlas.left_top[tex_index].x + uv_width * uv_tiles[i];
				// The outer edge (slots 0 and 3) takes the atlas top V and the inner edge (slots 1
				// and 2) takes the bottom V.
				this.UVs[index].y = this.cur_atlas.left_top[tex_index].y;
				this.UVs[index + 1].y = this.cur_atlas.right_bottom[tex_index].y;
				this.UVs[index + 2].y = this.cur_atlas.right_bottom[tex_index].y;
				this.UVs[index + 3].y = this.cur_atlas.left_top[tex_index].y;
				this.quadIndex++;
			}
		}

		/// <summary>
		/// Like DrawLineStripUV, except the outer edge comes directly from the absolute points in
		/// corner2 instead of an offset from position. The sign of each uv_tiles entry picks which
		/// end of the segment starts at the atlas left U. position, corner, corner2 and c need
		/// count entries, and uv_tiles needs count − 1.
		/// </summary>
		public void DrawLineStripUV2(int count, Vector2[] position, Vector2[] corner, Vector2[] corner2, float[] uv_tiles, Color[] c, int tex_index)
		{
			if (this.quadIndex >= this.numTotalQuads - count)
			{
				return;
			}
			float uv_width = this.cur_atlas.right_bottom[tex_index].x - this.cur_atlas.left_top[tex_index].x;
			for (int i = 0; i < count - 1; i++)
			{
				int index = this.quadIndex * 4;
				// corner2 values are used as absolute positions, only Y-negated, while the inner
				// edge is still position − corner.
				this.vertices[index + 3].x = corner2[i].x;
				this.vertices[index + 3].y = -corner2[i].y;
				this.vertices[index + 2].x = position[i].x - corner[i].x;
				this.vertices[index + 2].y = -position[i].y + corner[i].y;
				this.vertices[index].x = corner2[i + 1].x;
				this.vertices[index].y = -corner2[i + 1].y;
				this.vertices[index + 1].x = position[i + 1].x - corner[i + 1].x;
				this.vertices[index + 1].y = -position[i + 1].y + corner[i + 1].y;
				this.vertices[index].z = (this.vertices[index + 1].z = (this.vertices[index + 2].z = (this.vertices[index + 3].z = this.z_offset)));
				this.colors[index + 2] = (this.colors[index + 3] = c[i]);
				this.colors[index] = (this.colors[index + 1] = c[i + 1]);
				// For a non-negative tile, point i starts at the left U and point i + 1 ends at
				// left + width·tile.
				if (uv_tiles[i] >= 0f)
				{
					this.UVs[index + 2].x = this.cur_atlas.left_top[tex_index].x;
					this.UVs[index + 3].x = this.cur_atlas.left_top[tex_index].x;
					this.UVs[index].x = this.cur_atlas.left_top[tex_index].x + uv_width * uv_tiles[i];
					this.UVs[index + 1].x = this.cur_atlas.left_top[tex_index].x + uv_width * uv_tiles[i];
				}
				else
				{
					// Subtracting a negative tile moves point i to the right, so the texture runs
					// the other way. For example, with tile −0.5 and width 0.2, point i gets left
					// + 0.1 and point i + 1 gets left.
					this.UVs[index + 2].x = this.cur_atlas.left_top[tex_index].x - uv_width * uv_tiles[i];
					this.UVs[index + 3].x = this.cur_atlas.left_top[tex_index].x - uv_width * uv_tiles[i];
					this.UVs[index].x = this.cur_atlas.left_top[tex_index].x;
					this.UVs[index + 1].x = this.cur_atlas.left_top[tex_index].x;
				}
				this.UVs[index].y = this.cur_atlas.left_top[tex_index].y;
				this.UVs[index + 1].y = this.cur_atlas.right_bottom[tex_index].y;
				this.UVs[index + 2].y = this.cur_atlas.right_bottom[tex_index].y;
				this.UVs[index + 3].y = this.cur_atlas.left_top[tex_index].y;
				this.quadIndex++;
			}
		}

		/// <summary>
		/// Uses the same geometry as DrawLineStripUV2, but maps the whole texture rather than an
		/// atlas entry. U carries on from one segment to the next, so the pattern runs continuously
		/// along the strip.
		/// </summary>
		public void DrawLineStripTiled(int count, Vector2[] position, Vector2[] corner, Vector2[] corner2, float[] uv_tiles, Color[] c)
		{
			if (this.quadIndex >= this.numTotalQuads - count)
			{
				return;
			}
			// This offset carries the U reached at the end of each segment into the start of the
			// next.
			float uv_offset = 0f;
			for (int i = 0; i < count - 1; i++)
			{
				int index = this.quadIndex * 4;
				this.vertices[index + 3].x = corner2[i].x;
				this.vertices[index + 3].y = -corner2[i].y;
				this.vertices[index + 2].x = position[i].x - corner[i].x;
				this.vertices[index + 2].y = -position[i].y + corner[i].y;
				this.vertices[index].x = corner2[i + 1].x;
				this.vertices[index].y = -corner2[i + 1].y;
				this.vertices[index + 1].x = position[i + 1].x - corner[i + 1].x;
				this.vertices[index + 1].y = -position[i + 1].y + corner[i + 1].y;
				this.vertices[index].z = (this.vertices[index + 1].z = (this.vertices[index + 2].z = (this.vertices[index + 3].z = this.z_offset)));
				this.colors[index + 2] = (this.colors[index + 3] = c[i]);
				this.colors[index] = (this.colors[index + 1] = c[i + 1]);
				// Point i starts at the running offset and point i + 1 ends uv_tiles[i] further
				// on. End values above 1 are written unchanged.
				this.UVs[index + 2].x = uv_offset;
				this.UVs[index + 3].x = uv_offset;
				this.UVs[index].x = uv_offset + uv_tiles[i];
				this.UVs[index + 1].x = uv_offset + uv_tiles[i];
				// The carried offset wraps into the range below 1. For example, tiles 0.7 and 0.6
				// give segments 0→0.7 and 0.7→1.3, and the next segment starts at 0.3. The C# %
				// keeps the sign of its left operand, so a negative running sum stays negative.
				uv_offset = (uv_offset + uv_tiles[i]) % 1f;
				// V is 1 on the corner2 edge (slots 0 and 3) and 0.005 on the inner edge (slots 1
				// and 2).
				this.UVs[index].y = 1f;
				this.UVs[index + 1].y = 0.005f;
				this.UVs[index + 2].y = 0.005f;
				this.UVs[index + 3].y = 1f;
				this.quadIndex++;
			}
		}
	}
}
