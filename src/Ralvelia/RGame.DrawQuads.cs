/*
 * Writes textured quads into the shared vertices, colors and UVs arrays, using four consecutive
 * entries per quad starting at quadIndex*4 and then advancing quadIndex. Every method negates the
 * incoming y, gives all four corners z_offset and one colour, and reads the texture rectangle for
 * tex_index from cur_atlas.left_top and cur_atlas.right_bottom. The variants add rotation,
 * mirroring, a faded edge, a cropped height, or three-piece bars that stretch the centre row or
 * column of the texture between two end caps. When the arrays have too few free quads a call
 * writes nothing. Nothing here resets quadIndex, so every call appends after the last one.
 */
using UnityEngine;


namespace Ralvelia
{
    public partial class RGame
    {
        /// <summary>
        /// Appends one quad of half-width w and half-height h, rotated about position, with its
        /// texture mirrored left to right. Corners are numbered 0 to 3 as lower-left, upper-left,
        /// upper-right and lower-right before rotation, in the y-up output space.
        /// </summary>
        public void DrawQuadUIRotatedFlip(Vector2 position, float w, float h, float rotation, Color c, float a, int tex_index)
        {
            // A full buffer drops the quad silently and leaves quadIndex unchanged, so callers get
            // no signal that it was skipped.
            if(this.quadIndex < this.numTotalQuads)
            {
                // Mathf.Sin and Mathf.Cos take radians. Each corner offset (x, y) becomes (x*cos +
                // y*sin, -x*sin + y*cos), which is a turn by -rotation in the y-up output space.
                float rot_sin = Mathf.Sin(rotation);
                float rot_cos = Mathf.Cos(rotation);
                
                // The a argument replaces c's own alpha. Color is a struct, so only this method's
                // copy changes.
                c.a = a;
                
                // Slots quadIndex*4 to quadIndex*4+3 belong to this quad; the arrays must hold at
                // least numTotalQuads*4 entries for the guard above to protect them.
                int index = this.quadIndex*4;
                // Example: with rotation = 0, corner 0 lands at (px - w, -py - h). With rotation =
                // π/2 (sin 1, cos 0) it lands at (px - h, -py + w).
                this.vertices[index+0].x = (position.x - rot_cos*w - rot_sin*h);
                this.vertices[index+1].x = (position.x - rot_cos*w + rot_sin*h);
                this.vertices[index+2].x = (position.x + rot_cos*w + rot_sin*h);
                this.vertices[index+3].x = (position.x + rot_cos*w - rot_sin*h);
                // Input y is negated, so a larger position.y places the quad lower in output
                // space.
                this.vertices[index+0].y = - position.y - rot_cos*h + rot_sin*w;
                this.vertices[index+1].y = - position.y + rot_cos*h + rot_sin*w;
                this.vertices[index+2].y = - position.y + rot_cos*h - rot_sin*w;
                this.vertices[index+3].y = - position.y - rot_cos*h - rot_sin*w;

                // Every corner shares z_offset, so all quads drawn under the same offset lie in
                // one plane.
                this.vertices[index+0].z = 
                this.vertices[index+1].z =
                this.vertices[index+2].z =
                this.vertices[index+3].z = this.z_offset;
                
                // All four corners get the same colour, so the quad has a flat tint with no
                // gradient.
                this.colors[index+0] = this.colors[index+1] = this.colors[index+2] = this.colors[index+3] = c;

                // The u coordinates are swapped against the usual mapping: the right corners 2 and
                // 3 take left_top.x and the left corners take right_bottom.x. The v coordinates
                // stay as in the unflipped layout, so only the left-right direction is mirrored.
                this.UVs[index+2].x = this.cur_atlas.left_top[tex_index].x;
                this.UVs[index+3].x = this.cur_atlas.left_top[tex_index].x;
                this.UVs[index+0].x = this.cur_atlas.right_bottom[tex_index].x;
                this.UVs[index+1].x = this.cur_atlas.right_bottom[tex_index].x;
                this.UVs[index+2].y = this.cur_atlas.left_top[tex_index].y;
                this.UVs[index+3].y = this.cur_atlas.right_bottom[tex_index].y;
                this.UVs[index+0].y = this.cur_atlas.right_bottom[tex_index].y;
                this.UVs[index+1].y = this.cur_atlas.left_top[tex_index].y;
                
                // quadIndex advances only after all three arrays are written for this slot.
                ++this.quadIndex;
            }
        }
        
        /// <summary>
        /// Picks between the mirrored and the plain rotated quad, passing every other argument
        /// through unchanged.
        /// </summary>
        public void DrawQuadUIRotatedMaybeFlip(Vector2 position, float w, float h, float rotation, Color c, float a, int tex_index, bool flip)
        {
            if(flip)
            {
                this.DrawQuadUIRotatedFlip(position, w, h, rotation, c, a, tex_index);
            }
            else
            {
                this.DrawQuadUIRotated(position, w, h, rotation, c, a, tex_index);
            }
        }
        
        /// <summary>
        /// Appends a vertical bar of three stacked quads: a bottom cap of height scale.y, a body of
        /// height `height` starting at -position.y, and a top cap of height scale.y. scale.x is the
        /// half-width, so the total height is height + 2*scale.y above and below the body's base.
        /// </summary>
        public void DrawBarVertical(Vector2 position, Vector2 scale, float height, Color c, int tex_index)
        {
            // The three-slot check needs quadIndex + 2 < numTotalQuads. Example: with
            // numTotalQuads = 100, quadIndex 97 passes and fills 97, 98 and 99, while 98 writes
            // nothing at all rather than a partial bar.
            if(this.quadIndex < this.numTotalQuads-2)
            {
                // Bottom cap: it spans from -position.y - scale.y up to -position.y and samples
                // the half of the texture between right_bottom.y and the middle v.
                int index = this.quadIndex*4;
                this.vertices[index+0].x = (position.x - scale.x);
                this.vertices[index+1].x = (position.x - scale.x);
                this.vertices[index+2].x = (position.x + scale.x);
                this.vertices[index+3].x = (position.x + scale.x);
                this.vertices[index+0].y = -position.y - scale.y;
                this.vertices[index+1].y = -position.y;
                this.vertices[index+2].y = -position.y;
                this.vertices[index+3].y = -position.y - scale.y;

                this.vertices[index+0].z = 
                this.vertices[index+1].z =
                this.vertices[index+2].z =
                this.vertices[index+3].z = this.z_offset;
                
                
                this.colors[index+0] = this.colors[index+1] = this.colors[index+2] = this.colors[index+3] = c;

                this.UVs[index+0].x = this.cur_atlas.left_top[tex_index].x;
                this.UVs[index+1].x = this.cur_atlas.left_top[tex_index].x;
                this.UVs[index+2].x = this.cur_atlas.right_bottom[tex_index].x;
                this.UVs[index+3].x = this.cur_atlas.right_bottom[tex_index].x;
                // The middle v is the plain average of the two rectangle edges. Example:
                // left_top.y = 0.8 and right_bottom.y = 0.6 give 0.7.
                this.UVs[index+2].y = (this.cur_atlas.left_top[tex_index].y + this.cur_atlas.right_bottom[tex_index].y)*0.5f;
                this.UVs[index+3].y = this.cur_atlas.right_bottom[tex_index].y;
                this.UVs[index+0].y = this.cur_atlas.right_bottom[tex_index].y;
                // Copies the value set on the line above that writes index+2, so that line must
                // stay first.
                this.UVs[index+1].y = this.UVs[index+2].y;
                ++this.quadIndex;
                
                // Body: it starts where the bottom cap ends and rises by height. A height of zero
                // still takes a slot, as a quad with no area.
                index = this.quadIndex*4;
                this.vertices[index+0].x = (position.x - scale.x);
                this.vertices[index+1].x = (position.x - scale.x);
                this.vertices[index+2].x = (position.x + scale.x);
                this.vertices[index+3].x = (position.x + scale.x);
                this.vertices[index+0].y = -position.y;
                this.vertices[index+1].y = -position.y + height;
                this.vertices[index+2].y = -position.y + height;
                this.vertices[index+3].y = -position.y;

                this.vertices[index+0].z = 
                this.vertices[index+1].z =
                this.vertices[index+2].z =
                this.vertices[index+3].z = this.z_offset;
                
                
                this.colors[index+0] = this.colors[index+1] = this.colors[index+2] = this.colors[index+3] = c;

                this.UVs[index+0].x = this.cur_atlas.left_top[tex_index].x;
                this.UVs[index+1].x = this.cur_atlas.left_top[tex_index].x;
                this.UVs[index+2].x = this.cur_atlas.right_bottom[tex_index].x;
                this.UVs[index+3].x = this.cur_atlas.right_bottom[tex_index].x;
                // All four corners share the middle v, so the body stretches a single texture row
                // over its whole height. The bar can therefore grow without distorting the caps.
                this.UVs[index+2].y = (this.cur_atlas.left_top[tex_index].y + this.cur_atlas.right_bottom[tex_index].y)*0.5f;
                // These three copies read index+2, so they depend on the line above running first.
                this.UVs[index+3].y = this.UVs[index+2].y;
                this.UVs[index+0].y = this.UVs[index+2].y;
                this.UVs[index+1].y = this.UVs[index+2].y;
                ++this.quadIndex;
                
                // Top cap: it starts at -position.y + height and samples the half of the texture
                // from the middle v up to left_top.y.
                index = this.quadIndex*4;
                this.vertices[index+0].x = (position.x - scale.x);
                this.vertices[index+1].x = (position.x - scale.x);
                this.vertices[index+2].x = (position.x + scale.x);
                this.vertices[index+3].x = (position.x + scale.x);
                this.vertices[index+0].y = -position.y + height;
                this.vertices[index+1].y = -position.y + height + scale.y;
                this.vertices[index+2].y = -position.y + height + scale.y;
                this.vertices[index+3].y = -position.y + height;

                this.vertices[index+0].z = 
                this.vertices[index+1].z =
                this.vertices[index+2].z =
                this.vertices[index+3].z = this.z_offset;
                
                
                this.colors[index+0] = this.colors[index+1] = this.colors[index+2] = this.colors[index+3] = c;

                this.UVs[index+0].x = this.cur_atlas.left_top[tex_index].x;
                this.UVs[index+1].x = this.cur_atlas.left_top[tex_index].x;
                this.UVs[index+2].x = this.cur_atlas.right_bottom[tex_index].x;
                this.UVs[index+3].x = this.cur_atlas.right_bottom[tex_index].x;
                this.UVs[index+2].y = this.cur_atlas.left_top[tex_index].y;
                this.UVs[index+3].y = (this.cur_atlas.left_top[tex_index].y + this.cur_atlas.right_bottom[tex_index].y)*0.5f;
                // Reads index+3, which is set on the line above.
                this.UVs[index+0].y = this.UVs[index+3].y;
                this.UVs[index+1].y = this.cur_atlas.left_top[tex_index].y;
                ++this.quadIndex;
            }
        }
        
        /// <summary>
        /// Appends one rotated quad whose half-extents are scale.x and scale.y, with the texture
        /// unmirrored and two corners of one edge made fully transparent.
        /// </summary>
        public void DrawQuadRotatedFaded(Vector2 position, Vector2 scale, float rotation, Color c, int tex_index, int dir)
        {
            if(this.quadIndex < this.numTotalQuads)
            {
                float rot_sin = Mathf.Sin(rotation);
                float rot_cos = Mathf.Cos(rotation);
                
                int index = this.quadIndex*4;
                // The corner formulas match DrawQuadUIRotatedFlip, with scale.x and scale.y in
                // place of w and h.
                this.vertices[index+0].x = (position.x - rot_cos*scale.x - rot_sin*scale.y);
                this.vertices[index+1].x = (position.x - rot_cos*scale.x + rot_sin*scale.y);
                this.vertices[index+2].x = (position.x + rot_cos*scale.x + rot_sin*scale.y);
                this.vertices[index+3].x = (position.x + rot_cos*scale.x - rot_sin*scale.y);
                this.vertices[index+0].y = - position.y - rot_cos*scale.y + rot_sin*scale.x;
                this.vertices[index+1].y = - position.y + rot_cos*scale.y + rot_sin*scale.x;
                this.vertices[index+2].y = - position.y + rot_cos*scale.y - rot_sin*scale.x;
                this.vertices[index+3].y = - position.y - rot_cos*scale.y - rot_sin*scale.x;

                this.vertices[index+0].z = 
                this.vertices[index+1].z =
                this.vertices[index+2].z =
                this.vertices[index+3].z = this.z_offset;
                
                this.colors[index+0] = this.colors[index+1] = this.colors[index+2] = this.colors[index+3] = c;
                
                // dir picks the edge of the unrotated quad to fade: 0 is the left edge (corners 0,
                // 1), 1 the top (1, 2), 2 the right (2, 3) and 3 the bottom (3, 0). Any other
                // value fades nothing, and all corners keep c.a.
                switch(dir)
                {
                    case 0:
                        // Only the alpha of the chosen array entries changes. Each entry holds its
                        // own copy of c, so the other corners are unaffected.
                        this.colors[index+0].a = this.colors[index+1].a = 0.0f;
                        break;
                    case 1:
                        this.colors[index+1].a = this.colors[index+2].a = 0.0f;
                        break;
                    case 2:
                        this.colors[index+2].a = this.colors[index+3].a = 0.0f;
                        break;
                    case 3:
                        this.colors[index+3].a = this.colors[index+0].a = 0.0f;
                        break;
                }
                
                // This is the standard mapping used across this file: upper-left corner 1 gets
                // left_top and lower-right corner 3 gets right_bottom.
                this.UVs[index+0].x = this.cur_atlas.left_top[tex_index].x;
                this.UVs[index+1].x = this.cur_atlas.left_top[tex_index].x;
                this.UVs[index+2].x = this.cur_atlas.right_bottom[tex_index].x;
                this.UVs[index+3].x = this.cur_atlas.right_bottom[tex_index].x;
                this.UVs[index+2].y = this.cur_atlas.left_top[tex_index].y;
                this.UVs[index+3].y = this.cur_atlas.right_bottom[tex_index].y;
                this.UVs[index+0].y = this.cur_atlas.right_bottom[tex_index].y;
                this.UVs[index+1].y = this.cur_atlas.left_top[tex_index].y;
                
                ++this.quadIndex;
            }   
        }
        
        /// <summary>
        /// Appends an axis-aligned quad centred on position with half-extents scale. When flip is
        /// set, the texture is mirrored top to bottom, unlike DrawQuadUIRotatedFlip, which mirrors
        /// left to right.
        /// </summary>
        public void DrawQuadFlip(Vector2 position, Vector2 scale, Color c, int tex_index, bool flip)
        {
            if(this.quadIndex < this.numTotalQuads)
            {
                int index = this.quadIndex*4;
                this.vertices[index  ].x = (position.x - scale.x);
                this.vertices[index+1].x = (position.x - scale.x);
                this.vertices[index+2].x = (position.x + scale.x);
                this.vertices[index+3].x = (position.x + scale.x);
                // Corners 0 and 3 are the lower edge and corners 1 and 2 the upper edge in y-up
                // output space.
                this.vertices[index  ].y = -position.y - scale.y;
                this.vertices[index+1].y = -position.y + scale.y;
                this.vertices[index+2].y = -position.y + scale.y;
                this.vertices[index+3].y = -position.y - scale.y;

                this.vertices[index+0].z = 
                this.vertices[index+1].z =
                this.vertices[index+2].z =
                this.vertices[index+3].z = this.z_offset;
                
                this.colors[index+0] = this.colors[index+1] = this.colors[index+2] = this.colors[index+3] = c;

                // Unflipped: the upper corners 1 and 2 take left_top.y and the lower corners take
                // right_bottom.y.
                if(!flip)
                {
                    this.UVs[index  ].x = this.cur_atlas.left_top[tex_index].x;
                    this.UVs[index+1].x = this.cur_atlas.left_top[tex_index].x;
                    this.UVs[index+2].x = this.cur_atlas.right_bottom[tex_index].x;
                    this.UVs[index+3].x = this.cur_atlas.right_bottom[tex_index].x;
                    this.UVs[index+2].y = this.cur_atlas.left_top[tex_index].y;
                    this.UVs[index+3].y = this.cur_atlas.right_bottom[tex_index].y;
                    this.UVs[index  ].y = this.cur_atlas.right_bottom[tex_index].y;
                    this.UVs[index+1].y = this.cur_atlas.left_top[tex_index].y;
                } else
                {
                    // The u values match the unflipped branch; only the v values below are
                    // exchanged between the upper and lower corners.
                    this.UVs[index  ].x = this.cur_atlas.left_top[tex_index].x;
                    this.UVs[index+1].x = this.cur_atlas.left_top[tex_index].x;
                    this.UVs[index+2].x = this.cur_atlas.right_bottom[tex_index].x;
                    this.UVs[index+3].x = this.cur_atlas.right_bottom[tex_index].x;
                    // Flipped: the lower corners 0 and 3 now take left_top.y, which turns the
                    // image upside down.
                    this.UVs[index  ].y = this.cur_atlas.left_top[tex_index].y;
                    this.UVs[index+1].y = this.cur_atlas.right_bottom[tex_index].y;
                    this.UVs[index+2].y = this.cur_atlas.right_bottom[tex_index].y;
                    this.UVs[index+3].y = this.cur_atlas.left_top[tex_index].y;
                }
                ++this.quadIndex;

            }
        }
        
        /// <summary>
        /// Appends an axis-aligned quad whose height is cropped symmetrically around position by
        /// partial. The v range it samples narrows in step, so the visible part keeps the texture's
        /// scale instead of being squashed.
        /// </summary>
        public void DrawQuadPartial(Vector2 position, Vector2 scale, Color c, float partial, int tex_index, bool flip)
        {
            if(this.quadIndex < this.numTotalQuads)
            {
                int index = this.quadIndex*4;
                this.vertices[index  ].x = (position.x - scale.x);
                this.vertices[index+1].x = (position.x - scale.x);
                this.vertices[index+2].x = (position.x + scale.x);
                this.vertices[index+3].x = (position.x + scale.x);
                
                // partial multiplies the half-height only; the width stays at 2*scale.x. Example:
                // with scale.y = 10 and partial = 0.5 the quad spans -position.y ± 5. A partial of
                // 0 gives a zero-height quad that still uses a slot.
                this.vertices[index  ].y = -position.y - scale.y * partial;
                this.vertices[index+1].y = -position.y + scale.y * partial;
                this.vertices[index+2].y = -position.y + scale.y * partial;
                this.vertices[index+3].y = -position.y - scale.y * partial;

                this.vertices[index+0].z = 
                this.vertices[index+1].z =
                this.vertices[index+2].z =
                this.vertices[index+3].z = this.z_offset;
                
                this.colors[index+0] = this.colors[index+1] = this.colors[index+2] = this.colors[index+3] = c;

                // The two weights passed are 0.5 - partial/2 and 0.5 + partial/2, symmetric about
                // 0.5. Example: partial = 0.5 gives 0.25 and 0.75, and partial = 1 gives 0 and 1.
                float uv_middle_low = RGlobal.WeightedAverage(this.cur_atlas.left_top[tex_index].y, this.cur_atlas.right_bottom[tex_index].y , 0.5f-partial*0.5f);
                float uv_middle_high = RGlobal.WeightedAverage(this.cur_atlas.left_top[tex_index].y, this.cur_atlas.right_bottom[tex_index].y , 0.5f+partial*0.5f);

                
                
                if(!flip)
                {
                    this.UVs[index  ].x = this.cur_atlas.left_top[tex_index].x;
                    this.UVs[index+1].x = this.cur_atlas.left_top[tex_index].x;
                    this.UVs[index+2].x = this.cur_atlas.right_bottom[tex_index].x;
                    this.UVs[index+3].x = this.cur_atlas.right_bottom[tex_index].x;
                    // Unflipped: the upper corners take the low-weight value and the lower corners
                    // the high-weight value, matching the edge order of the standard mapping.
                    this.UVs[index+2].y = uv_middle_low;
                    this.UVs[index+3].y = uv_middle_high;
                    this.UVs[index  ].y = uv_middle_high;
                    this.UVs[index+1].y = uv_middle_low;
                } else
                {
                    this.UVs[index  ].x = this.cur_atlas.left_top[tex_index].x;
                    this.UVs[index+1].x = this.cur_atlas.left_top[tex_index].x;
                    this.UVs[index+2].x = this.cur_atlas.right_bottom[tex_index].x;
                    this.UVs[index+3].x = this.cur_atlas.right_bottom[tex_index].x;
                    // Flipped: the two v values are exchanged between the upper and lower corners,
                    // mirroring the cropped band top to bottom.
                    this.UVs[index  ].y = uv_middle_low;
                    this.UVs[index+1].y = uv_middle_high;
                    this.UVs[index+2].y = uv_middle_high;
                    this.UVs[index+3].y = uv_middle_low;
                }
                ++this.quadIndex;
            }
        }
        
        /// <summary>
        /// Same as DrawQuadPartial, but the cropped quad is then rotated about position using the
        /// corner formulas of the other rotated methods.
        /// </summary>
        public void DrawQuadPartialRotated(Vector2 position, Vector2 scale, float rotation, Color c, float partial, int tex_index, bool flip)
        {
            if(this.quadIndex < this.numTotalQuads)
            {
                float rot_sin = Mathf.Sin(rotation);
                float rot_cos = Mathf.Cos(rotation);
                
                int index = this.quadIndex*4;
                // partial scales only the y half-extent before rotation, so cropping always runs
                // along the quad's own vertical axis whatever the rotation.
                this.vertices[index+0].x = (position.x - rot_cos*scale.x - rot_sin*scale.y*partial);
                this.vertices[index+1].x = (position.x - rot_cos*scale.x + rot_sin*scale.y*partial);
                this.vertices[index+2].x = (position.x + rot_cos*scale.x + rot_sin*scale.y*partial);
                this.vertices[index+3].x = (position.x + rot_cos*scale.x - rot_sin*scale.y*partial);
                this.vertices[index+0].y = - position.y - rot_cos*scale.y*partial + rot_sin*scale.x;
                this.vertices[index+1].y = - position.y + rot_cos*scale.y*partial + rot_sin*scale.x;
                this.vertices[index+2].y = - position.y + rot_cos*scale.y*partial - rot_sin*scale.x;
                this.vertices[index+3].y = - position.y - rot_cos*scale.y*partial - rot_sin*scale.x;

                this.vertices[index+0].z = 
                this.vertices[index+1].z =
                this.vertices[index+2].z =
                this.vertices[index+3].z = this.z_offset;
                
                this.colors[index+0] = this.colors[index+1] = this.colors[index+2] = this.colors[index+3] = c;

                // The v band does not depend on rotation and is computed exactly as in
                // DrawQuadPartial.
                float uv_middle_low = RGlobal.WeightedAverage(this.cur_atlas.left_top[tex_index].y, this.cur_atlas.right_bottom[tex_index].y , 0.5f-partial*0.5f);
                float uv_middle_high = RGlobal.WeightedAverage(this.cur_atlas.left_top[tex_index].y, this.cur_atlas.right_bottom[tex_index].y , 0.5f+partial*0.5f);

                
                
                if(!flip)
                {
                    this.UVs[index  ].x = this.cur_atlas.left_top[tex_index].x;
                    this.UVs[index+1].x = this.cur_atlas.left_top[tex_index].x;
                    this.UVs[index+2].x = this.cur_atlas.right_bottom[tex_index].x;
                    this.UVs[index+3].x = this.cur_atlas.right_bottom[tex_index].x;
                    this.UVs[index+2].y = uv_middle_low;
                    this.UVs[index+3].y = uv_middle_high;
                    this.UVs[index  ].y = uv_middle_high;
                    this.UVs[index+1].y = uv_middle_low;
                } else
                {
                    this.UVs[index  ].x = this.cur_atlas.left_top[tex_index].x;
                    this.UVs[index+1].x = this.cur_atlas.left_top[tex_index].x;
                    this.UVs[index+2].x = this.cur_atlas.right_bottom[tex_index].x;
                    this.UVs[index+3].x = this.cur_atlas.right_bottom[tex_index].x;
                    this.UVs[index  ].y = uv_middle_low;
                    this.UVs[index+1].y = uv_middle_high;
                    this.UVs[index+2].y = uv_middle_high;
                    this.UVs[index+3].y = uv_middle_low;
                }
                ++this.quadIndex;
            }
        }
        
        /// <summary>
        /// Appends a horizontal bar of three quads centred on position: a left cap, a middle piece
        /// that is `middle` wide, and a right cap. w, h and middle count in multiples of the
        /// sprite's size in the atlas.
        /// </summary>
        public void DrawSpriteBarHorizontal(Vector2 position, float w, float h, float middle, Color c, int tex_index)
        {
            // The scaling uses sprite_size for tex_index: x for w and middle, y for h. Example: w
            // = 0.5 with sprite_size.x = 32 gives 16. Only these local copies change.
            w = w*this.cur_atlas.sprite_size[tex_index].x;
            h = h*this.cur_atlas.sprite_size[tex_index].y;
            middle = middle*this.cur_atlas.sprite_size[tex_index].x;
            
            // Shifting left by half of middle centres the whole bar on the original x. Example: x
            // = 10, middle = 4, w = 2 give a left cap over 6..8, the middle over 8..12 and the
            // right cap over 12..14.
            position.x = position.x - middle*0.5f;
            
            // The three-slot check runs after the scaling, so a skipped bar still costs that
            // arithmetic but writes nothing.
            if(this.quadIndex < this.numTotalQuads-2)
            {
                int index = this.quadIndex*4;
                // Left cap: it is w wide, ending at the shifted x, and h is a half-height, so the
                // bar is 2*h tall.
                this.vertices[index+0].x = (position.x - w);
                this.vertices[index+1].x = (position.x - w);
                this.vertices[index+2].x = (position.x);
                this.vertices[index+3].x = (position.x);
                this.vertices[index+0].y = -position.y - h;
                this.vertices[index+1].y = -position.y + h;
                this.vertices[index+2].y = -position.y + h;
                this.vertices[index+3].y = -position.y - h;

                this.vertices[index+0].z = 
                this.vertices[index+1].z =
                this.vertices[index+2].z =
                this.vertices[index+3].z = this.z_offset;
                
                
                this.colors[index+0] = this.colors[index+1] = this.colors[index+2] = this.colors[index+3] = c;

                this.UVs[index+0].x = this.cur_atlas.left_top[tex_index].x;
                this.UVs[index+1].x = this.cur_atlas.left_top[tex_index].x;
                // The cap's right corners sample the middle u, so this cap shows the left half of
                // the sprite.
                this.UVs[index+3].x = 
                this.UVs[index+2].x = (this.cur_atlas.left_top[tex_index].x + this.cur_atlas.right_bottom[tex_index].x)*0.5f;
                this.UVs[index+2].y = this.cur_atlas.left_top[tex_index].y;
                this.UVs[index+3].y = this.cur_atlas.right_bottom[tex_index].y;
                this.UVs[index+0].y = this.cur_atlas.right_bottom[tex_index].y;
                this.UVs[index+1].y = this.cur_atlas.left_top[tex_index].y;
                ++this.quadIndex;
                    
                index = this.quadIndex*4;
                // Middle piece: it spans from the shifted x to x + middle. A middle of zero leaves
                // a zero-width quad between the caps.
                this.vertices[index+0].x = (position.x);
                this.vertices[index+1].x = (position.x);
                this.vertices[index+2].x = (position.x + middle);
                this.vertices[index+3].x = (position.x + middle);
                this.vertices[index+0].y = -position.y - h;
                this.vertices[index+1].y = -position.y + h;
                this.vertices[index+2].y = -position.y + h;
                this.vertices[index+3].y = -position.y - h;

                this.vertices[index+0].z = 
                this.vertices[index+1].z =
                this.vertices[index+2].z =
                this.vertices[index+3].z = this.z_offset;
                
                this.colors[index+0] = this.colors[index+1] = this.colors[index+2] = this.colors[index+3] = c;
                
                // All four corners share the middle u, so this piece stretches one texture column
                // across any width.
                this.UVs[index+3].x = 
                this.UVs[index+2].x = 
                this.UVs[index+1].x = 
                this.UVs[index+0].x = (this.cur_atlas.left_top[tex_index].x + this.cur_atlas.right_bottom[tex_index].x)*0.5f;
                this.UVs[index+2].y = this.cur_atlas.left_top[tex_index].y;
                this.UVs[index+3].y = this.cur_atlas.right_bottom[tex_index].y;
                this.UVs[index+0].y = this.cur_atlas.right_bottom[tex_index].y;
                this.UVs[index+1].y = this.cur_atlas.left_top[tex_index].y;
                ++this.quadIndex;
                
                index = this.quadIndex*4;
                // Right cap: it starts where the middle piece ends and is w wide.
                this.vertices[index+0].x = (position.x + middle);
                this.vertices[index+1].x = (position.x + middle);
                this.vertices[index+2].x = (position.x + middle + w);
                this.vertices[index+3].x = (position.x + middle + w);
                this.vertices[index+0].y = -position.y - h;
                this.vertices[index+1].y = -position.y + h;
                this.vertices[index+2].y = -position.y + h;
                this.vertices[index+3].y = -position.y - h;

                this.vertices[index+0].z = 
                this.vertices[index+1].z =
                this.vertices[index+2].z =
                this.vertices[index+3].z = this.z_offset;
                
                this.colors[index+0] = this.colors[index+1] = this.colors[index+2] = this.colors[index+3] = c;
                
                // The cap's left corners sample the middle u and its right corners sample
                // right_bottom.x, so this cap shows the right half of the sprite.
                this.UVs[index+0].x = 
                this.UVs[index+1].x = (this.cur_atlas.left_top[tex_index].x + this.cur_atlas.right_bottom[tex_index].x)*0.5f;
                this.UVs[index+2].x = this.cur_atlas.right_bottom[tex_index].x;
                this.UVs[index+3].x = this.cur_atlas.right_bottom[tex_index].x;
                this.UVs[index+2].y = this.cur_atlas.left_top[tex_index].y;
                this.UVs[index+3].y = this.cur_atlas.right_bottom[tex_index].y;
                this.UVs[index+0].y = this.cur_atlas.right_bottom[tex_index].y;
                this.UVs[index+1].y = this.cur_atlas.left_top[tex_index].y;
                ++this.quadIndex;
                
                
                
            }
        }
        
        
        /// <summary>
        /// Builds the same three-quad vertical bar as DrawBarVertical, with half-width w and cap
        /// height h, but centres the body on position instead of starting it there.
        /// </summary>
        public void DrawQuadBarVertical(Vector2 position, float w, float h, float height, Color c, int tex_index)
        {
            // Output y is -position.y, so adding half of height moves the body down by that much
            // and centres it. Example: position.y = 0 and height = 10 put the body over -5..5,
            // with caps over -5-h..-5 and 5..5+h.
            position.y += height*0.5f;

            // Packs w and h so the quad code below matches DrawBarVertical with w as the
            // half-width and h as the cap height.
            Vector2 scale = new Vector2(w,h);
            // As in the other bars, all three quads are written or none, which needs quadIndex + 2
            // < numTotalQuads.
            if( this.quadIndex < this.numTotalQuads-2)
            {
                // Bottom cap: it samples from right_bottom.y up to the middle v, and corner 1
                // copies corner 2's v, so the line that sets index+2 must come first.
                int index = this.quadIndex*4;
                this.vertices[index+0].x = (position.x - scale.x);
                this.vertices[index+1].x = (position.x - scale.x);
                this.vertices[index+2].x = (position.x + scale.x);
                this.vertices[index+3].x = (position.x + scale.x);
                this.vertices[index+0].y = -position.y - scale.y;
                this.vertices[index+1].y = -position.y;
                this.vertices[index+2].y = -position.y;
                this.vertices[index+3].y = -position.y - scale.y;

                this.vertices[index+0].z = 
                this.vertices[index+1].z =
                this.vertices[index+2].z =
                this.vertices[index+3].z = this.z_offset;
                
                
                this.colors[index+0] = this.colors[index+1] = this.colors[index+2] = this.colors[index+3] = c;

                this.UVs[index+0].x = this.cur_atlas.left_top[tex_index].x;
                this.UVs[index+1].x = this.cur_atlas.left_top[tex_index].x;
                this.UVs[index+2].x = this.cur_atlas.right_bottom[tex_index].x;
                this.UVs[index+3].x = this.cur_atlas.right_bottom[tex_index].x;
                this.UVs[index+2].y = (this.cur_atlas.left_top[tex_index].y + this.cur_atlas.right_bottom[tex_index].y)*0.5f;
                this.UVs[index+3].y = this.cur_atlas.right_bottom[tex_index].y;
                this.UVs[index+0].y = this.cur_atlas.right_bottom[tex_index].y;
                this.UVs[index+1].y = this.UVs[index+2].y;
                ++this.quadIndex;
                
                // Body: all four corners share the middle v, so one texture row is stretched over
                // height.
                index = this.quadIndex*4;
                this.vertices[index+0].x = (position.x - scale.x);
                this.vertices[index+1].x = (position.x - scale.x);
                this.vertices[index+2].x = (position.x + scale.x);
                this.vertices[index+3].x = (position.x + scale.x);
                this.vertices[index+0].y = -position.y;
                this.vertices[index+1].y = -position.y + height;
                this.vertices[index+2].y = -position.y + height;
                this.vertices[index+3].y = -position.y;

                this.vertices[index+0].z = 
                this.vertices[index+1].z =
                this.vertices[index+2].z =
                this.vertices[index+3].z = this.z_offset;
                
                
                this.colors[index+0] = this.colors[index+1] = this.colors[index+2] = this.colors[index+3] = c;

                this.UVs[index+0].x = this.cur_atlas.left_top[tex_index].x;
                this.UVs[index+1].x = this.cur_atlas.left_top[tex_index].x;
                this.UVs[index+2].x = this.cur_atlas.right_bottom[tex_index].x;
                this.UVs[index+3].x = this.cur_atlas.right_bottom[tex_index].x;
                this.UVs[index+2].y = (this.cur_atlas.left_top[tex_index].y + this.cur_atlas.right_bottom[tex_index].y)*0.5f;
                this.UVs[index+3].y = this.UVs[index+2].y;
                this.UVs[index+0].y = this.UVs[index+2].y;
                this.UVs[index+1].y = this.UVs[index+2].y;
                ++this.quadIndex;
                
                // Top cap: it samples from the middle v up to left_top.y, and corner 0 reads
                // index+3, so the line setting index+3 must come first.
                index = this.quadIndex*4;
                this.vertices[index+0].x = (position.x - scale.x);
                this.vertices[index+1].x = (position.x - scale.x);
                this.vertices[index+2].x = (position.x + scale.x);
                this.vertices[index+3].x = (position.x + scale.x);
                this.vertices[index+0].y = -position.y + height;
                this.vertices[index+1].y = -position.y + height + scale.y;
                this.vertices[index+2].y = -position.y + height + scale.y;
                this.vertices[index+3].y = -position.y + height;
                    
                this.vertices[index+0].z = 
                this.vertices[index+1].z =
                this.vertices[index+2].z =
                this.vertices[index+3].z = this.z_offset;
                
                
                this.colors[index+0] = this.colors[index+1] = this.colors[index+2] = this.colors[index+3] = c;

                this.UVs[index+0].x = this.cur_atlas.left_top[tex_index].x;
                this.UVs[index+1].x = this.cur_atlas.left_top[tex_index].x;
                this.UVs[index+2].x = this.cur_atlas.right_bottom[tex_index].x;
                this.UVs[index+3].x = this.cur_atlas.right_bottom[tex_index].x;
                this.UVs[index+2].y = this.cur_atlas.left_top[tex_index].y;
                this.UVs[index+3].y = (this.cur_atlas.left_top[tex_index].y + this.cur_atlas.right_bottom[tex_index].y)*0.5f;
                this.UVs[index+0].y = this.UVs[index+3].y;
                this.UVs[index+1].y = this.cur_atlas.left_top[tex_index].y;
                ++this.quadIndex;
            }
        }
        
        /// <summary>
        /// Builds the same three-piece horizontal bar as DrawSpriteBarHorizontal, but w, h and
        /// middle are used directly in output units with no sprite_size scaling.
        /// </summary>
        public void DrawQuadBarHorizontal(Vector2 position, float w, float h, float middle, Color c, int tex_index)
        {
            // Shifting left by half of middle centres the bar on the original x. Example: x = 0,
            // middle = 6, w = 1 give caps over -4..-3 and 3..4 around a middle piece over -3..3.
            position.x = position.x - middle*0.5f;
            
            // If fewer than three quad slots are free the bar is skipped entirely.
            if(this.quadIndex < this.numTotalQuads-2)
            {
                // Left cap: it samples from left_top.x to the middle u.
                int index = this.quadIndex*4;
                this.vertices[index+0].x = (position.x - w);
                this.vertices[index+1].x = (position.x - w);
                this.vertices[index+2].x = (position.x);
                this.vertices[index+3].x = (position.x);
                this.vertices[index+0].y = -position.y - h;
                this.vertices[index+1].y = -position.y + h;
                this.vertices[index+2].y = -position.y + h;
                this.vertices[index+3].y = -position.y - h;

                this.vertices[index+0].z = 
                this.vertices[index+1].z =
                this.vertices[index+2].z =
                this.vertices[index+3].z = this.z_offset;
                
                
                this.colors[index+0] = this.colors[index+1] = this.colors[index+2] = this.colors[index+3] = c;

                this.UVs[index+0].x = this.cur_atlas.left_top[tex_index].x;
                this.UVs[index+1].x = this.cur_atlas.left_top[tex_index].x;
                this.UVs[index+3].x = 
                this.UVs[index+2].x = (this.cur_atlas.left_top[tex_index].x + this.cur_atlas.right_bottom[tex_index].x)*0.5f;
                this.UVs[index+2].y = this.cur_atlas.left_top[tex_index].y;
                this.UVs[index+3].y = this.cur_atlas.right_bottom[tex_index].y;
                this.UVs[index+0].y = this.cur_atlas.right_bottom[tex_index].y;
                this.UVs[index+1].y = this.cur_atlas.left_top[tex_index].y;
                ++this.quadIndex;
                    
                // Middle piece: it stretches the middle texture column across the `middle` width.
                index = this.quadIndex*4;
                this.vertices[index+0].x = (position.x);
                this.vertices[index+1].x = (position.x);
                this.vertices[index+2].x = (position.x + middle);
                this.vertices[index+3].x = (position.x + middle);
                this.vertices[index+0].y = -position.y - h;
                this.vertices[index+1].y = -position.y + h;
                this.vertices[index+2].y = -position.y + h;
                this.vertices[index+3].y = -position.y - h;

                this.vertices[index+0].z = 
                this.vertices[index+1].z =
                this.vertices[index+2].z =
                this.vertices[index+3].z = this.z_offset;
                
                
                this.colors[index+0] = this.colors[index+1] = this.colors[index+2] = this.colors[index+3] = c;
                
                this.UVs[index+3].x = 
                this.UVs[index+2].x = 
                this.UVs[index+1].x = 
                this.UVs[index+0].x = (this.cur_atlas.left_top[tex_index].x + this.cur_atlas.right_bottom[tex_index].x)*0.5f;
                this.UVs[index+2].y = this.cur_atlas.left_top[tex_index].y;
                this.UVs[index+3].y = this.cur_atlas.right_bottom[tex_index].y;
                this.UVs[index+0].y = this.cur_atlas.right_bottom[tex_index].y;
                this.UVs[index+1].y = this.cur_atlas.left_top[tex_index].y;
                ++this.quadIndex;
                
                // Right cap: it samples from the middle u to right_bottom.x.
                index = this.quadIndex*4;
                this.vertices[index+0].x = (position.x + middle);
                this.vertices[index+1].x = (position.x + middle);
                this.vertices[index+2].x = (position.x + middle + w);
                this.vertices[index+3].x = (position.x + middle + w);
                this.vertices[index+0].y = -position.y - h;
                this.vertices[index+1].y = -position.y + h;
                this.vertices[index+2].y = -position.y + h;
                this.vertices[index+3].y = -position.y - h;

                this.vertices[index+0].z = 
                this.vertices[index+1].z =
                this.vertices[index+2].z =
                this.vertices[index+3].z = this.z_offset;
                
                this.colors[index+0] = this.colors[index+1] = this.colors[index+2] = this.colors[index+3] = c;
                
                this.UVs[index+0].x = 
                this.UVs[index+1].x = (this.cur_atlas.left_top[tex_index].x + this.cur_atlas.right_bottom[tex_index].x)*0.5f;
                this.UVs[index+2].x = this.cur_atlas.right_bottom[tex_index].x;
                this.UVs[index+3].x = this.cur_atlas.right_bottom[tex_index].x;
                this.UVs[index+2].y = this.cur_atlas.left_top[tex_index].y;
                this.UVs[index+3].y = this.cur_atlas.right_bottom[tex_index].y;
                this.UVs[index+0].y = this.cur_atlas.right_bottom[tex_index].y;
                this.UVs[index+1].y = this.cur_atlas.left_top[tex_index].y;
                ++this.quadIndex;
                
            }
        }
        
    }
}
