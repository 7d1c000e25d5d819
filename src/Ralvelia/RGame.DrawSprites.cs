/*
 * Fills the shared vertices, colors and UVs arrays with textured quads for sprites, text glyphs
 * and plain rectangles. Each quad takes four consecutive entries starting at quadIndex*4, and
 * quadIndex then goes up by one. Every method checks quadIndex against numTotalQuads before
 * writing a quad and skips the quad without notice when the buffer is full, so quadIndex never
 * passes that limit here. Sprite and quad sizes are half-extents around position, or around an
 * edge for the Offset variants, and y is negated so input y and mesh y grow in opposite
 * directions. The Sprite methods multiply the size by cur_atlas.sprite_size for the chosen entry,
 * while the Quad methods use it as given; the string methods lay glyphs out from cur_font and can
 * hand the quads they just wrote to PreviousQuadsScale.
 */
using UnityEngine;

namespace Ralvelia
{
	public partial class RGame
	{
		/// <summary>
		/// Draws s so that its pen run ends at position.x: it measures the string first, then
		/// writes one quad per visible glyph, then optionally shrinks the result to fit
		/// width_limit.
		/// </summary>
		public void DrawStringAlignRight (string s,Vector2 position,float scale, Color c,float width_limit=-1.0f, float y_scale=0.8f)
		{
			// Both the untouched anchor and the quad index before any glyph is written are kept,
			// so PreviousQuadsScale later receives exactly the range of quads this call produced.
			Vector2 start_position = position;
			float start_x;
			int start_index = quadIndex;

			// Each character's UTF-16 code is used directly as an index into the cur_font tables,
			// so those tables must cover every code that appears in s.
			int char_ascii=0;

			// The baseline shift grows with scale, so larger text moves proportionally further
			// from position.y.
			position.y -= STRING_OFFSET*scale;

			//calculate length of string first
			for (int letter = 0; letter < s.Length; letter++)
			{
				char_ascii = s [letter];
				// The pen moves left by the same step the drawing loop later moves right, which
				// leaves position.x at the left edge. Example: three glyphs with advance 5 at
				// scale 1 give a width of 30, so x 100 becomes a start of 70 and the run ends back
				// at 100.
				position.x -= cur_font.text_advance [char_ascii]*scale*2.0f;
			}

			// After the second loop, position.x - start_x is the full width of the drawn run.
			start_x = position.x;

			for (int letter = 0; letter < s.Length; letter++)
			{
				char_ascii = s [letter];
				// Spaces move the pen but get no quad. Once the buffer is full, the remaining
				// glyphs are dropped but still advance the pen, so the measured width always
				// covers the whole string.
				if (s[letter] != ' ' && quadIndex<numTotalQuads)
				{
					//points in the sprite triangle
					int i = quadIndex * 4;
					// The glyph's left edge (vertices i and i+1) is the pen plus offset.x*scale;
					// the right edge (i+2 and i+3) adds width_height.x*scale*2, the same doubling
					// the advance uses.
					vertices [i].x = position.x + cur_font.text_offset[char_ascii].x*scale;
					vertices [i + 1].x = position.x + cur_font.text_offset[char_ascii].x*scale;
					vertices [i + 2].x = position.x + cur_font.text_offset[char_ascii].x*scale + cur_font.text_width_height[char_ascii].x*scale*2.0f;
					vertices [i + 3].x = position.x + cur_font.text_offset[char_ascii].x*scale + cur_font.text_width_height[char_ascii].x*scale*2.0f;

					// The vertical centre is pen y plus offset.y*scale, negated. The glyph spans ±
					// width_height.y*scale around it, with i and i+3 on the lower mesh y and i+1
					// and i+2 on the upper.
					vertices [i].y = -(position.y + cur_font.text_offset[char_ascii].y*scale) - cur_font.text_width_height[char_ascii].y*scale;
					vertices [i + 1].y = -(position.y + cur_font.text_offset[char_ascii].y*scale) + cur_font.text_width_height[char_ascii].y*scale;
					vertices [i + 2].y = -(position.y + cur_font.text_offset[char_ascii].y*scale) + cur_font.text_width_height[char_ascii].y*scale;
					vertices [i + 3].y = -(position.y + cur_font.text_offset[char_ascii].y*scale) - cur_font.text_width_height[char_ascii].y*scale;

					// All four corners share z_offset, so the whole string sits on one depth.
					vertices [i].z = vertices [i + 1].z = vertices [i + 2].z = vertices [i + 3].z = z_offset;

					//colors the sprite
					colors [i] = colors [i + 1] = colors [i + 2] = colors [i + 3] = c;
					
					//UV mapping
					UVs [i].x  = cur_font.text_left_top[char_ascii].x;
					// The U and V corners follow the vertex order: i gets (left_top.x,
					// right_bottom.y), i+1 (left_top.x, left_top.y), i+2 (right_bottom.x,
					// left_top.y) and i+3 (right_bottom.x, right_bottom.y).
					UVs [i + 1].x = cur_font.text_left_top[char_ascii].x;
					UVs [i + 2].x = cur_font.text_right_bottom[char_ascii].x;
					UVs [i + 3].x = cur_font.text_right_bottom[char_ascii].x;
					UVs [i + 2].y = cur_font.text_left_top[char_ascii].y;
					UVs [i + 3].y = cur_font.text_right_bottom[char_ascii].y;
					UVs [i].y = cur_font.text_right_bottom[char_ascii].y;
					UVs [i + 1].y = cur_font.text_left_top[char_ascii].y;

					//no. of sprites increment
					quadIndex++;
				}

				// The pen advances for every character, including spaces and dropped glyphs.
				position.x += cur_font.text_advance[char_ascii]*scale*2.0f;
			}

			// The default width_limit of -1 disables the check, and only a width strictly above
			// the limit triggers it. An empty string measures 0 and is never rescaled.
			if (width_limit>0 && (position.x - start_x)>width_limit)
			{
				// Example: a width of 200 with a limit of 150 gives 0.75.
				float new_scale = width_limit / (position.x - start_x);
				// The vertical factor never goes below y_scale. A new_scale of 0.5 with the
				// default y_scale of 0.8 yields 0.8, so heavily squeezed text keeps most of its
				// height.
				float new_y_scale = Mathf.Max ( new_scale , y_scale);
				// The call receives the first quad this method wrote, the original unshifted
				// anchor and both factors.
				PreviousQuadsScale (start_index , start_position , new_scale , new_y_scale);
			}
		}

		/// <summary>
		/// Works like DrawStringAlignRight except for the measuring step, which centres the run on
		/// position.x.
		/// </summary>
		public void DrawStringAlignCenter (string s,Vector2 position,float scale, Color c , float width_limit=-1.0f , float y_scale=0.8f)
		{
			Vector2 start_position = position;
			float start_x;
			int start_index = quadIndex;

			int char_ascii=0;

			position.y -= STRING_OFFSET*scale;

			//calculate length of string first
			for (int letter = 0; letter < s.Length; letter++)
			{
				char_ascii = s [letter];
				// Only advance*scale is subtracted here, half of the drawing step, so the start
				// lies half the width to the left. Example: a width of 30 from x 100 starts at 85
				// and ends at 115.
				position.x -= cur_font.text_advance [char_ascii]*scale;
			}

			start_x = position.x;

			for (int letter = 0; letter < s.Length; letter++)
			{
				char_ascii = s [letter];
				// Spaces and a full buffer are handled the same way as in the right-aligned
				// version.
				if (s[letter] != ' ' && quadIndex<numTotalQuads)
				{
					//points in the sprite triangle
					int i = quadIndex * 4;
					vertices [i].x = position.x + cur_font.text_offset[char_ascii].x*scale;
					vertices [i + 1].x = position.x + cur_font.text_offset[char_ascii].x*scale;
					vertices [i + 2].x = position.x + cur_font.text_offset[char_ascii].x*scale + cur_font.text_width_height[char_ascii].x*scale*2.0f;
					vertices [i + 3].x = position.x + cur_font.text_offset[char_ascii].x*scale + cur_font.text_width_height[char_ascii].x*scale*2.0f;

					vertices [i].y = -(position.y + cur_font.text_offset[char_ascii].y*scale) - cur_font.text_width_height[char_ascii].y*scale;
					vertices [i + 1].y = -(position.y + cur_font.text_offset[char_ascii].y*scale) + cur_font.text_width_height[char_ascii].y*scale;
					vertices [i + 2].y = -(position.y + cur_font.text_offset[char_ascii].y*scale) + cur_font.text_width_height[char_ascii].y*scale;
					vertices [i + 3].y = -(position.y + cur_font.text_offset[char_ascii].y*scale) - cur_font.text_width_height[char_ascii].y*scale;

					vertices [i].z = vertices [i + 1].z = vertices [i + 2].z = vertices [i + 3].z = z_offset;

					//colors the sprite
					colors [i] = colors [i + 1] = colors [i + 2] = colors [i + 3] = c;
					
					//UV mapping
					UVs [i].x  = cur_font.text_left_top[char_ascii].x;
					UVs [i + 1].x = cur_font.text_left_top[char_ascii].x;
					UVs [i + 2].x = cur_font.text_right_bottom[char_ascii].x;
					UVs [i + 3].x = cur_font.text_right_bottom[char_ascii].x;
					UVs [i + 2].y = cur_font.text_left_top[char_ascii].y;
					UVs [i + 3].y = cur_font.text_right_bottom[char_ascii].y;
					UVs [i].y = cur_font.text_right_bottom[char_ascii].y;
					UVs [i + 1].y = cur_font.text_left_top[char_ascii].y;

					//no. of sprites increment
					quadIndex++;
				}

				// This doubled step is what makes the halved measuring step above produce a
				// centred run.
				position.x += cur_font.text_advance[char_ascii]*scale*2.0f;
			}

			// The width tested is the full drawn run, even though the start was shifted by only
			// half of it.
			if (width_limit>0 && (position.x - start_x)>width_limit)
			{
				float new_scale = width_limit / (position.x - start_x);
				float new_y_scale = Mathf.Max ( new_scale , y_scale);
				PreviousQuadsScale (start_index , start_position , new_scale , new_y_scale);
			}
		}

		/// <summary>
		/// Draws an atlas sprite rotated about its centre. scale multiplies the entry's sprite_size
		/// to give the half-extents.
		/// </summary>
		public void DrawSpriteRotated(Vector2 position , Vector2 scale, float rotation, Color c , int tex_index)
		{
			// Example: sprite_size (16,8) with scale (1,1) gives half-extents (16,8), a 32 by 16
			// quad. Vector2 is a value type, so the caller's scale is not changed.
			scale.x *= cur_atlas.sprite_size[tex_index].x;
			scale.y *= cur_atlas.sprite_size[tex_index].y;

			// When the buffer is full, nothing is written and quadIndex stays the same.
			if( quadIndex<numTotalQuads)
			{
				// Mathf.Sin and Mathf.Cos take radians.
				float rot_sin = Mathf.Sin (rotation);
				float rot_cos = Mathf.Cos (rotation);
				//points in the sprite triangle
				int i = quadIndex * 4;
				// Each local corner (lx, ly) = (±sx, ±sy) becomes (lx·cos + ly·sin, −lx·sin +
				// ly·cos) before it is added to position with y negated. Rotation 0 reproduces
				// DrawSprite; at π/2, vertex i lands at (px − sy, −py + sx).
				vertices[i].x = position.x - rot_cos*scale.x - rot_sin*scale.y;
				vertices[i+1].x = position.x - rot_cos*scale.x + rot_sin*scale.y;
				vertices[i+2].x = position.x + rot_cos*scale.x + rot_sin*scale.y;
				vertices[i+3].x = position.x + rot_cos*scale.x - rot_sin*scale.y;
				
				vertices[i].y = -position.y - rot_cos*scale.y + rot_sin*scale.x;
				vertices[i+1].y = -position.y + rot_cos*scale.y + rot_sin*scale.x;
				vertices[i+2].y = -position.y + rot_cos*scale.y - rot_sin*scale.x;
				vertices[i+3].y = -position.y - rot_cos*scale.y - rot_sin*scale.x;
				
				// Every rotated quad uses the same z_offset as the axis-aligned ones.
				vertices[i].z = vertices[i+1].z = vertices[i+2].z =vertices[i+3].z = z_offset;

				
				//colors the sprite
				colors[i] = colors[i+1] = colors[i+2] = colors[i+3] = c;
				
				//UV mapping
				UVs[i].x  = cur_atlas.left_top [tex_index].x;
				// This uses the same corner-to-UV mapping as the glyph quads, so at rotation 0 the
				// sprite appears unmirrored.
				UVs[i+1].x = cur_atlas.left_top [tex_index].x;
				UVs[i+2].x = cur_atlas.right_bottom[tex_index].x;
				UVs[i+3].x = cur_atlas.right_bottom[tex_index].x;
				
				UVs[i+2].y = cur_atlas.left_top[tex_index].y;
				UVs[i+3].y = cur_atlas.right_bottom[tex_index].y;
				UVs[i].y = cur_atlas.right_bottom[tex_index].y;
				UVs[i+1].y = cur_atlas.left_top[tex_index].y;
				
				//no. of sprites increment
				quadIndex++;

			}
		}

		/// <summary>
		/// Same as the overload above, but can mirror the texture horizontally.
		/// </summary>
		public void DrawSpriteRotated(Vector2 position , Vector2 scale, float rotation, Color c , int tex_index , bool flip)
		{
			scale.x *= cur_atlas.sprite_size[tex_index].x;
			scale.y *= cur_atlas.sprite_size[tex_index].y;
			
			if( quadIndex<numTotalQuads)
			{
				float rot_sin = Mathf.Sin (rotation);
				float rot_cos = Mathf.Cos (rotation);
				//points in the sprite triangle
				int i = quadIndex * 4;
				vertices[i].x = position.x - rot_cos*scale.x - rot_sin*scale.y;
				vertices[i+1].x = position.x - rot_cos*scale.x + rot_sin*scale.y;
				vertices[i+2].x = position.x + rot_cos*scale.x + rot_sin*scale.y;
				vertices[i+3].x = position.x + rot_cos*scale.x - rot_sin*scale.y;
				
				vertices[i].y = -position.y - rot_cos*scale.y + rot_sin*scale.x;
				vertices[i+1].y = -position.y + rot_cos*scale.y + rot_sin*scale.x;
				vertices[i+2].y = -position.y + rot_cos*scale.y - rot_sin*scale.x;
				vertices[i+3].y = -position.y - rot_cos*scale.y - rot_sin*scale.x;
				
				vertices[i].z = vertices[i+1].z = vertices[i+2].z =vertices[i+3].z = z_offset ;

				//colors the sprite
				colors[i] = colors[i+1] = colors[i+2] = colors[i+3] = c;
				
				//UV mapping
				if (!flip)
				{
					UVs[i].x  = cur_atlas.left_top [tex_index].x;
					UVs[i+1].x = cur_atlas.left_top [tex_index].x;
					UVs[i+2].x = cur_atlas.right_bottom[tex_index].x;
					UVs[i+3].x = cur_atlas.right_bottom[tex_index].x;
				}
				else
				{
					// For flipping, the U columns swap: the left vertices i and i+1 take
					// right_bottom.x. V is unaffected.
					UVs[i+2].x  = cur_atlas.left_top [tex_index].x;
					UVs[i+3].x = cur_atlas.left_top [tex_index].x;
					UVs[i].x = cur_atlas.right_bottom[tex_index].x;
					UVs[i+1].x = cur_atlas.right_bottom[tex_index].x;
				}
				// V is assigned identically in both cases, so flip never mirrors vertically.
				UVs[i+2].y = cur_atlas.left_top[tex_index].y;
				UVs[i+3].y = cur_atlas.right_bottom[tex_index].y;
				UVs[i].y = cur_atlas.right_bottom[tex_index].y;
				UVs[i+1].y = cur_atlas.left_top[tex_index].y;
				
				//no. of sprites increment
				quadIndex++;
				
			}
		}



		/// <summary>
		/// Draws a rotated sprite pinned at one edge instead of its centre. The edge through
		/// position is vertices i+1 and i+2, and the quad reaches out toward i and i+3.
		/// </summary>
		public void DrawSpriteRotatedOffset(Vector2 position , Vector2 scale, float rotation, Color c , int tex_index , bool flip)
		{
			scale.x *= cur_atlas.sprite_size[tex_index].x;
			// Doubling scale.y keeps the total height equal to the centred version's, because the
			// quad now spans local y from −sy to 0 instead of from −sy to +sy.
			scale.y *= cur_atlas.sprite_size[tex_index].y * 2.0f;
			
			if( quadIndex<numTotalQuads)
			{
				float rot_sin = Mathf.Sin (rotation);
				float rot_cos = Mathf.Cos (rotation);
				//points in the sprite triangle
				int i = quadIndex * 4;
				vertices[i].x = position.x - rot_cos*scale.x - rot_sin*scale.y;
				// Vertices i+1 and i+2 have no scale.y term, so they sit at local (−sx, 0) and
				// (sx, 0). Example at rotation 0 with sprite_size (16,8) and scale (1,1): sy is
				// 16, x runs from px−16 to px+16, and mesh y runs from −py−16 to −py.
				vertices[i+1].x = position.x - rot_cos*scale.x;
				vertices[i+2].x = position.x + rot_cos*scale.x;
				vertices[i+3].x = position.x + rot_cos*scale.x - rot_sin*scale.y;
				
				vertices[i].y = -position.y - rot_cos*scale.y + rot_sin*scale.x;
				vertices[i+1].y = -position.y + rot_sin*scale.x;
				vertices[i+2].y = -position.y - rot_sin*scale.x;
				vertices[i+3].y = -position.y - rot_cos*scale.y - rot_sin*scale.x;
				
				vertices[i].z = vertices[i+1].z = vertices[i+2].z =vertices[i+3].z = z_offset ;

				//colors the sprite
				colors[i] = colors[i+1] = colors[i+2] = colors[i+3] = c;
				
				//UV mapping
				if (!flip)
				{
					UVs[i].x  = cur_atlas.left_top [tex_index].x;
					UVs[i+1].x = cur_atlas.left_top [tex_index].x;
					UVs[i+2].x = cur_atlas.right_bottom[tex_index].x;
					UVs[i+3].x = cur_atlas.right_bottom[tex_index].x;
				}
				else
				{
					// Flipping swaps U only, as in the flip overload of DrawSpriteRotated.
					UVs[i+2].x  = cur_atlas.left_top [tex_index].x;
					UVs[i+3].x = cur_atlas.left_top [tex_index].x;
					UVs[i].x = cur_atlas.right_bottom[tex_index].x;
					UVs[i+1].x = cur_atlas.right_bottom[tex_index].x;
				}
				UVs[i+2].y = cur_atlas.left_top[tex_index].y;
				UVs[i+3].y = cur_atlas.right_bottom[tex_index].y;
				UVs[i].y = cur_atlas.right_bottom[tex_index].y;
				UVs[i+1].y = cur_atlas.left_top[tex_index].y;
				
				//no. of sprites increment
				quadIndex++;
				
			}
		}

		/// <summary>
		/// Pins the same edge as DrawSpriteRotatedOffset but extends the quad to the other side of
		/// position.
		/// </summary>
		public void DrawSpriteRotatedOffset2(Vector2 position , Vector2 scale, float rotation, Color c , int tex_index , bool flip)
		{
			scale.x *= cur_atlas.sprite_size[tex_index].x;
			scale.y *= cur_atlas.sprite_size[tex_index].y * 2.0f;
			// Adding π negates both sin and cos, so every corner offset reverses. Example at
			// rotation 0: vertex i+1 moves to (px+sx, −py) and vertex i to (px+sx, −py+sy).
			rotation += Mathf.PI;
			if( quadIndex<numTotalQuads)
			{
				float rot_sin = Mathf.Sin (rotation);
				float rot_cos = Mathf.Cos (rotation);
				//points in the sprite triangle
				int i = quadIndex * 4;
				vertices[i].x = position.x - rot_cos*scale.x - rot_sin*scale.y;
				vertices[i+1].x = position.x - rot_cos*scale.x;
				vertices[i+2].x = position.x + rot_cos*scale.x;
				vertices[i+3].x = position.x + rot_cos*scale.x - rot_sin*scale.y;
				
				vertices[i].y = -position.y - rot_cos*scale.y + rot_sin*scale.x;
				vertices[i+1].y = -position.y + rot_sin*scale.x;
				vertices[i+2].y = -position.y - rot_sin*scale.x;
				vertices[i+3].y = -position.y - rot_cos*scale.y - rot_sin*scale.x;
				
				vertices[i].z = vertices[i+1].z = vertices[i+2].z =vertices[i+3].z = z_offset;

				//colors the sprite
				colors[i] = colors[i+1] = colors[i+2] = colors[i+3] = c;
				
				//UV mapping
				if (!flip)
				{
					UVs[i].x  = cur_atlas.left_top [tex_index].x;
					UVs[i+1].x = cur_atlas.left_top [tex_index].x;
					UVs[i+2].x = cur_atlas.right_bottom[tex_index].x;
					UVs[i+3].x = cur_atlas.right_bottom[tex_index].x;
				}
				else
				{
					UVs[i+2].x  = cur_atlas.left_top [tex_index].x;
					UVs[i+3].x = cur_atlas.left_top [tex_index].x;
					UVs[i].x = cur_atlas.right_bottom[tex_index].x;
					UVs[i+1].x = cur_atlas.right_bottom[tex_index].x;
				}
				// Compared with DrawSpriteRotatedOffset, V is swapped: the pinned vertices i+1 and
				// i+2 take right_bottom.y, whereas the other method puts left_top.y on that edge.
				UVs[i+3].y = cur_atlas.left_top[tex_index].y;
				UVs[i+2].y = cur_atlas.right_bottom[tex_index].y;
				UVs[i+1].y = cur_atlas.right_bottom[tex_index].y;
				UVs[i].y = cur_atlas.left_top[tex_index].y;
				
				//no. of sprites increment
				quadIndex++;
				
			}
		}

		/// <summary>
		/// Draws an axis-aligned atlas sprite centred on position, with half-extents equal to scale
		/// times the entry's sprite_size.
		/// </summary>
		public void DrawSprite(Vector2 position , Vector2 scale, Color c , int tex_index)
		{
			scale.x *= cur_atlas.sprite_size[tex_index].x;
			scale.y *= cur_atlas.sprite_size[tex_index].y;

			if( quadIndex<numTotalQuads)
			{
				//points in the sprite triangle
				int i = quadIndex * 4;
				// Example: position (100,50) with half-extents (16,8) gives x from 84 to 116 and
				// mesh y from −58 to −42.
				vertices[i].x = position.x - scale.x;
				vertices[i+1].x = position.x - scale.x;
				vertices[i+2].x = position.x + scale.x;
				vertices[i+3].x = position.x + scale.x;
				
				vertices[i].y = -position.y - scale.y;
				vertices[i+1].y = -position.y + scale.y;
				vertices[i+2].y = -position.y + scale.y;
				vertices[i+3].y = -position.y - scale.y;
				
				vertices[i].z = vertices[i+1].z = vertices[i+2].z =vertices[i+3].z = z_offset ;

				
				//colors the sprite
				colors[i] = colors[i+1] = colors[i+2] = colors[i+3] = c;
				
				//UV mapping
				UVs[i].x  = cur_atlas.left_top [tex_index].x;
				UVs[i+1].x = cur_atlas.left_top [tex_index].x;
				UVs[i+2].x = cur_atlas.right_bottom[tex_index].x;
				UVs[i+3].x = cur_atlas.right_bottom[tex_index].x;
				
				UVs[i+2].y = cur_atlas.left_top[tex_index].y;
				UVs[i+3].y = cur_atlas.right_bottom[tex_index].y;
				UVs[i].y = cur_atlas.right_bottom[tex_index].y;
				UVs[i+1].y = cur_atlas.left_top[tex_index].y;
				
				//no. of sprites increment
				quadIndex++;
			}
		}

		/// <summary>
		/// This is the axis-aligned sprite with separate width and height multipliers, where a
		/// replaces the alpha of c.
		/// </summary>
		public void DrawSpriteUI(Vector2 position , float w, float h, Color c , float a , int tex_index)
		{
			w *= cur_atlas.sprite_size[tex_index].x;
			h *= cur_atlas.sprite_size[tex_index].y;
			
			if( quadIndex<numTotalQuads)
			{
				// Color is a value type, so setting alpha here changes only this copy and leaves
				// the caller's colour untouched.
				c.a = a;
				//points in the sprite triangle
				int i = quadIndex * 4;
				vertices[i].x = position.x - w;
				vertices[i+1].x = position.x - w;
				vertices[i+2].x = position.x + w;
				vertices[i+3].x = position.x + w;
				
				vertices[i].y = -position.y - h;
				vertices[i+1].y = -position.y + h;
				vertices[i+2].y = -position.y + h;
				vertices[i+3].y = -position.y - h;
				
				vertices[i].z = vertices[i+1].z = vertices[i+2].z =vertices[i+3].z = z_offset ;

				//colors the sprite
				colors[i] = colors[i+1] = colors[i+2] = colors[i+3] = c;
				
				//UV mapping
				UVs[i].x  = cur_atlas.left_top [tex_index].x;
				UVs[i+1].x = cur_atlas.left_top [tex_index].x;
				UVs[i+2].x = cur_atlas.right_bottom[tex_index].x;
				UVs[i+3].x = cur_atlas.right_bottom[tex_index].x;
				
				UVs[i+2].y = cur_atlas.left_top[tex_index].y;
				UVs[i+3].y = cur_atlas.right_bottom[tex_index].y;
				UVs[i].y = cur_atlas.right_bottom[tex_index].y;
				UVs[i+1].y = cur_atlas.left_top[tex_index].y;
				
				//no. of sprites increment
				quadIndex++;
			}
		}

		
		/// <summary>
		/// Same as DrawSpriteUI, but always mirrored horizontally.
		/// </summary>
		public void DrawSpriteUIFlip(Vector2 position , float w, float h, Color c , float a , int tex_index)
		{
			w *= cur_atlas.sprite_size[tex_index].x;
			h *= cur_atlas.sprite_size[tex_index].y;
			
			if( quadIndex<numTotalQuads)
			{
				c.a =a;
				//points in the sprite triangle
				int i = quadIndex * 4;
				vertices[i].x = position.x - w;
				vertices[i+1].x = position.x - w;
				vertices[i+2].x = position.x + w;
				vertices[i+3].x = position.x + w;
				
				vertices[i].y = -position.y - h;
				vertices[i+1].y = -position.y + h;
				vertices[i+2].y = -position.y + h;
				vertices[i+3].y = -position.y - h;
				
				vertices[i].z = vertices[i+1].z = vertices[i+2].z =vertices[i+3].z = z_offset ;

				//colors the sprite
				colors[i] = colors[i+1] = colors[i+2] = colors[i+3] = c;
				
				//UV mapping
				UVs[i+2].x  = cur_atlas.left_top [tex_index].x;
				// The U columns are swapped compared with DrawSpriteUI, so the left vertices show
				// the right edge of the texture. V is unchanged.
				UVs[i+3].x = cur_atlas.left_top [tex_index].x;
				UVs[i].x = cur_atlas.right_bottom[tex_index].x;
				UVs[i+1].x = cur_atlas.right_bottom[tex_index].x;
				
				UVs[i+2].y = cur_atlas.left_top[tex_index].y;
				UVs[i+3].y = cur_atlas.right_bottom[tex_index].y;
				UVs[i].y = cur_atlas.right_bottom[tex_index].y;
				UVs[i+1].y = cur_atlas.left_top[tex_index].y;
				
				//no. of sprites increment
				quadIndex++;
			}
		}

		/// <summary>
		/// Combines DrawSpriteUI's w, h and alpha handling with the corner rotation used by
		/// DrawSpriteRotated.
		/// </summary>
		public void DrawSpriteUIRotated(Vector2 position , float w, float h,  float rotation, Color c , float a ,int tex_index)
		{
			w *= cur_atlas.sprite_size[tex_index].x;
			h *= cur_atlas.sprite_size[tex_index].y;
			
			if( quadIndex<numTotalQuads)
			{
				c.a = a;
				float rot_sin = Mathf.Sin (rotation);
				float rot_cos = Mathf.Cos (rotation);
				//points in the sprite triangle
				int i = quadIndex * 4;
				// w and h take the places of scale.x and scale.y in the same rotation formula.
				vertices[i].x = position.x - rot_cos*w - rot_sin*h;
				vertices[i+1].x = position.x - rot_cos*w + rot_sin*h;
				vertices[i+2].x = position.x + rot_cos*w + rot_sin*h;
				vertices[i+3].x = position.x + rot_cos*w - rot_sin*h;
				
				vertices[i].y = -position.y - rot_cos*h + rot_sin*w;
				vertices[i+1].y = -position.y + rot_cos*h + rot_sin*w;
				vertices[i+2].y = -position.y + rot_cos*h - rot_sin*w;
				vertices[i+3].y = -position.y - rot_cos*h - rot_sin*w;
				
				vertices[i].z = vertices[i+1].z = vertices[i+2].z =vertices[i+3].z = z_offset ;

				//colors the sprite
				colors[i] = colors[i+1] = colors[i+2] = colors[i+3] = c;
				
				//UV mapping
				UVs[i].x  = cur_atlas.left_top [tex_index].x;
				UVs[i+1].x = cur_atlas.left_top [tex_index].x;
				UVs[i+2].x = cur_atlas.right_bottom[tex_index].x;
				UVs[i+3].x = cur_atlas.right_bottom[tex_index].x;
				
				UVs[i+2].y = cur_atlas.left_top[tex_index].y;
				UVs[i+3].y = cur_atlas.right_bottom[tex_index].y;
				UVs[i].y = cur_atlas.right_bottom[tex_index].y;
				UVs[i+1].y = cur_atlas.left_top[tex_index].y;
				
				//no. of sprites increment
				quadIndex++;
			}
		}

		/// <summary>
		/// Draws a rotated rectangle whose half-extents are scale itself, with no sprite_size
		/// factor. tex_index only selects the UV rectangle.
		/// </summary>
		public void DrawQuadRotated(Vector2 position , Vector2 scale, float rotation, Color c , int tex_index , bool flip=false)
		{
			if( quadIndex<numTotalQuads)
			{
				float rot_sin = Mathf.Sin (rotation);
				float rot_cos = Mathf.Cos (rotation);
				//points in the sprite triangle
				int i = quadIndex * 4;
				vertices[i].x = position.x - rot_cos*scale.x - rot_sin*scale.y;
				vertices[i+1].x = position.x - rot_cos*scale.x + rot_sin*scale.y;
				vertices[i+2].x = position.x + rot_cos*scale.x + rot_sin*scale.y;
				vertices[i+3].x = position.x + rot_cos*scale.x - rot_sin*scale.y;
				
				vertices[i].y = -position.y - rot_cos*scale.y + rot_sin*scale.x;
				vertices[i+1].y = -position.y + rot_cos*scale.y + rot_sin*scale.x;
				vertices[i+2].y = -position.y + rot_cos*scale.y - rot_sin*scale.x;
				vertices[i+3].y = -position.y - rot_cos*scale.y - rot_sin*scale.x;
				
				vertices[i].z = vertices[i+1].z = vertices[i+2].z =vertices[i+3].z = z_offset ;

				//colors the sprite
				colors[i] = colors[i+1] = colors[i+2] = colors[i+3] = c;
				
				//UV mapping
				if (!flip)
				{
					UVs[i].x  = cur_atlas.left_top [tex_index].x;
					UVs[i+1].x = cur_atlas.left_top [tex_index].x;
					UVs[i+2].x = cur_atlas.right_bottom[tex_index].x;
					UVs[i+3].x = cur_atlas.right_bottom[tex_index].x;
					
					UVs[i+2].y = cur_atlas.left_top[tex_index].y;
					UVs[i+3].y = cur_atlas.right_bottom[tex_index].y;
					UVs[i].y = cur_atlas.right_bottom[tex_index].y;
					UVs[i+1].y = cur_atlas.left_top[tex_index].y;
				}
				else
				{
					// When flipped, only U swaps. The V assignments are the same in both branches.
					UVs[i+2].x  = cur_atlas.left_top [tex_index].x;
					UVs[i+3].x = cur_atlas.left_top [tex_index].x;
					UVs[i].x = cur_atlas.right_bottom[tex_index].x;
					UVs[i+1].x = cur_atlas.right_bottom[tex_index].x;
					
					UVs[i+2].y = cur_atlas.left_top[tex_index].y;
					UVs[i+3].y = cur_atlas.right_bottom[tex_index].y;
					UVs[i].y = cur_atlas.right_bottom[tex_index].y;
					UVs[i+1].y = cur_atlas.left_top[tex_index].y;
				}

				//no. of sprites increment
				quadIndex++;
				
			}
		}

		/// <summary>
		/// Draws a rotated quad in which one side is fully transparent, so alpha runs from 0 to c.a
		/// across the face as the vertex colours are interpolated.
		/// </summary>
		public void DrawQuadRotatedFadedLR(Vector2 position , Vector2 scale, float rotation, Color c , int tex_index, bool fade_left)
		{
			if( quadIndex<numTotalQuads)
			{
				float rot_sin = Mathf.Sin (rotation);
				float rot_cos = Mathf.Cos (rotation);
				//points in the sprite triangle
				int i = quadIndex * 4;
				vertices[i].x = position.x - rot_cos*scale.x - rot_sin*scale.y;
				vertices[i+1].x = position.x - rot_cos*scale.x + rot_sin*scale.y;
				vertices[i+2].x = position.x + rot_cos*scale.x + rot_sin*scale.y;
				vertices[i+3].x = position.x + rot_cos*scale.x - rot_sin*scale.y;
				
				vertices[i].y = -position.y - rot_cos*scale.y + rot_sin*scale.x;
				vertices[i+1].y = -position.y + rot_cos*scale.y + rot_sin*scale.x;
				vertices[i+2].y = -position.y + rot_cos*scale.y - rot_sin*scale.x;
				vertices[i+3].y = -position.y - rot_cos*scale.y - rot_sin*scale.x;
				
				vertices[i].z = vertices[i+1].z = vertices[i+2].z =vertices[i+3].z = z_offset ;
				
				//colors the sprite
				colors[i] = colors[i+1] = colors[i+2] = colors[i+3] = c;
				// The alpha overrides must come after the whole-colour assignment, which would
				// otherwise overwrite them. Vertices i and i+1 form the local −x side, and i+2 and
				// i+3 form the +x side.
				if (fade_left)
				{
					colors[i].a = 0.0f;
					colors[i+1].a = 0.0f;
				}
				else
				{
					colors[i+2].a = 0.0f;
					colors[i+3].a = 0.0f;
				}
				
				//UV mapping
				
					UVs[i].x  = cur_atlas.left_top [tex_index].x;
					// The UVs are always unmirrored, because this method has no flip option.
					UVs[i+1].x = cur_atlas.left_top [tex_index].x;
					UVs[i+2].x = cur_atlas.right_bottom[tex_index].x;
					UVs[i+3].x = cur_atlas.right_bottom[tex_index].x;
					
					UVs[i+2].y = cur_atlas.left_top[tex_index].y;
					UVs[i+3].y = cur_atlas.right_bottom[tex_index].y;
					UVs[i].y = cur_atlas.right_bottom[tex_index].y;
					UVs[i+1].y = cur_atlas.left_top[tex_index].y;

				//no. of sprites increment
				quadIndex++;
				
			}
		}


		
		/// <summary>
		/// Draws a rotated quad like DrawQuadRotated without flipping, but with a per-call depth.
		/// </summary>
		public void DrawQuadRotatedDepth(Vector2 position , float depth , Vector2 scale, float rotation, Color c , int tex_index)
		{
			if( quadIndex<numTotalQuads)
			{
				float rot_sin = Mathf.Sin (rotation);
				float rot_cos = Mathf.Cos (rotation);
				//points in the sprite triangle
				int i = quadIndex * 4;
				vertices[i].x = position.x - rot_cos*scale.x - rot_sin*scale.y;
				vertices[i+1].x = position.x - rot_cos*scale.x + rot_sin*scale.y;
				vertices[i+2].x = position.x + rot_cos*scale.x + rot_sin*scale.y;
				vertices[i+3].x = position.x + rot_cos*scale.x - rot_sin*scale.y;
				
				vertices[i].y = -position.y - rot_cos*scale.y + rot_sin*scale.x;
				vertices[i+1].y = -position.y + rot_cos*scale.y + rot_sin*scale.x;
				vertices[i+2].y = -position.y + rot_cos*scale.y - rot_sin*scale.x;
				vertices[i+3].y = -position.y - rot_cos*scale.y - rot_sin*scale.x;
				
				// depth is added to the shared z_offset. Example: depth 0.5 with z_offset 2 puts
				// all four corners at 2.5.
				vertices[i].z = vertices[i+1].z = vertices[i+2].z =vertices[i+3].z = depth + z_offset ;

				//colors the sprite
				colors[i] = colors[i+1] = colors[i+2] = colors[i+3] = c;
				
				//UV mapping
				UVs[i].x  = cur_atlas.left_top [tex_index].x;
				UVs[i+1].x = cur_atlas.left_top [tex_index].x;
				UVs[i+2].x = cur_atlas.right_bottom[tex_index].x;
				UVs[i+3].x = cur_atlas.right_bottom[tex_index].x;
				
				UVs[i+2].y = cur_atlas.left_top[tex_index].y;
				UVs[i+3].y = cur_atlas.right_bottom[tex_index].y;
				UVs[i].y = cur_atlas.right_bottom[tex_index].y;
				UVs[i+1].y = cur_atlas.left_top[tex_index].y;
				
				//no. of sprites increment
				quadIndex++;
				
			}
		}
		/// <summary>
		/// Draws an axis-aligned rectangle with scale as its direct half-extents. Example: scale
		/// (10,5) gives a 20 by 10 quad regardless of the atlas entry's size.
		/// </summary>
		public void DrawQuad(Vector2 position , Vector2 scale,  Color c , int tex_index)
		{
			if( quadIndex<numTotalQuads)
			{
				//points in the sprite triangle
				int i = quadIndex * 4;
				vertices[i].x = position.x - scale.x;
				vertices[i+1].x = position.x - scale.x;
				vertices[i+2].x = position.x + scale.x;
				vertices[i+3].x = position.x + scale.x;
				
				vertices[i].y = -position.y - scale.y;
				vertices[i+1].y = -position.y + scale.y;
				vertices[i+2].y = -position.y + scale.y;
				vertices[i+3].y = -position.y - scale.y;

				vertices[i].z = vertices[i+1].z = vertices[i+2].z =vertices[i+3].z = z_offset ;

				//colors the sprite
				colors[i] = colors[i+1] = colors[i+2] = colors[i+3] = c;
				
				//UV mapping
				UVs[i].x  = cur_atlas.left_top [tex_index].x;
				UVs[i+1].x = cur_atlas.left_top [tex_index].x;
				UVs[i+2].x = cur_atlas.right_bottom[tex_index].x;
				UVs[i+3].x = cur_atlas.right_bottom[tex_index].x;
				
				UVs[i+2].y = cur_atlas.left_top[tex_index].y;
				UVs[i+3].y = cur_atlas.right_bottom[tex_index].y;
				UVs[i].y = cur_atlas.right_bottom[tex_index].y;
				UVs[i+1].y = cur_atlas.left_top[tex_index].y;
				
				//no. of sprites increment
				quadIndex++;
			}
		}
		
		/// <summary>
		/// With the defaults, a call that passes only the colour gets full opacity, whatever c.a
		/// is, and takes its UVs from atlas entry 0.
		/// </summary>
		public void DrawQuadUI(Vector2 position , float w, float h, Color c , float a = 1f, int tex_index = 0)
		{
			if( quadIndex<numTotalQuads)
			{
				// a always wins over c.a, including its default of 1.
				c.a =a;
				//points in the sprite triangle
				int i = quadIndex * 4;
				vertices[i].x = position.x - w;
				vertices[i+1].x = position.x - w;
				vertices[i+2].x = position.x + w;
				vertices[i+3].x = position.x + w;
				
				vertices[i].y = -position.y - h;
				vertices[i+1].y = -position.y + h;
				vertices[i+2].y = -position.y + h;
				vertices[i+3].y = -position.y - h;
				
				vertices[i].z = vertices[i+1].z = vertices[i+2].z =vertices[i+3].z = z_offset ;

				//colors the sprite
				colors[i] = colors[i+1] = colors[i+2] = colors[i+3] = c;
				
				//UV mapping
				UVs[i].x  = cur_atlas.left_top [tex_index].x;
				UVs[i+1].x = cur_atlas.left_top [tex_index].x;
				UVs[i+2].x = cur_atlas.right_bottom[tex_index].x;
				UVs[i+3].x = cur_atlas.right_bottom[tex_index].x;
				
				UVs[i+2].y = cur_atlas.left_top[tex_index].y;
				UVs[i+3].y = cur_atlas.right_bottom[tex_index].y;
				UVs[i].y = cur_atlas.right_bottom[tex_index].y;
				UVs[i+1].y = cur_atlas.left_top[tex_index].y;
				
				//no. of sprites increment
				quadIndex++;
			}
		}


		/// <summary>
		/// Rotated counterpart of DrawQuadUI, where w and h are direct half-extents. Here a and
		/// tex_index have no defaults.
		/// </summary>
		public void DrawQuadUIRotated(Vector2 position , float w, float h,  float rotation, Color c , float a ,int tex_index)
		{
			if( quadIndex<numTotalQuads)
			{
				float rot_sin = Mathf.Sin (rotation);
				float rot_cos = Mathf.Cos (rotation);
				// The alpha is set before the colour copy below, so all four corners carry a.
				c.a =a;
				//points in the sprite triangle
				int i = quadIndex * 4;
				vertices[i].x = position.x - rot_cos*w - rot_sin*h;
				vertices[i+1].x = position.x - rot_cos*w + rot_sin*h;
				vertices[i+2].x = position.x + rot_cos*w + rot_sin*h;
				vertices[i+3].x = position.x + rot_cos*w - rot_sin*h;
				
				vertices[i].y = -position.y - rot_cos*h + rot_sin*w;
				vertices[i+1].y = -position.y + rot_cos*h + rot_sin*w;
				vertices[i+2].y = -position.y + rot_cos*h - rot_sin*w;
				vertices[i+3].y = -position.y - rot_cos*h - rot_sin*w;
				
				vertices[i].z = vertices[i+1].z = vertices[i+2].z =vertices[i+3].z = z_offset ;

				//colors the sprite
				colors[i] = colors[i+1] = colors[i+2] = colors[i+3] = c;
				
				//UV mapping
				UVs[i].x  = cur_atlas.left_top [tex_index].x;
				UVs[i+1].x = cur_atlas.left_top [tex_index].x;
				UVs[i+2].x = cur_atlas.right_bottom[tex_index].x;
				UVs[i+3].x = cur_atlas.right_bottom[tex_index].x;
				
				UVs[i+2].y = cur_atlas.left_top[tex_index].y;
				UVs[i+3].y = cur_atlas.right_bottom[tex_index].y;
				UVs[i].y = cur_atlas.right_bottom[tex_index].y;
				UVs[i+1].y = cur_atlas.left_top[tex_index].y;
				
				//no. of sprites increment
				quadIndex++;
			}
		}
	}
}
