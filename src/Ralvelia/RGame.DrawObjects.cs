/*
 * Draws the frame's world objects by walking fixed-size pools of doors and items, projectiles,
 * enemies, rings and particles, skipping every slot whose alive flag is false. Most layers pick
 * their colour with Color.Lerp at a fresh random point and many pick alpha or size the same way,
 * so those layers flicker from frame to frame. The methods read shared game state: quest2 gates
 * door decorations and boss styling, num_keys decides how key counts look, player and pulse_out4
 * place an off-screen pointer, and invuln_alt filters back particles. Each method queues its quads
 * through the DrawQuad and DrawSprite helpers.
 */
using UnityEngine;

namespace Ralvelia {
public partial class RGame {

    /// <summary>
    /// Walks the item pool and draws only live doors: a hinge, two lock pieces while lock_anim is
    /// positive, a sliding side panel, and two glow quads while the door is open.
    /// </summary>
    public void DrawDoors() {
        
        for (int i=0; i<ItemManager.MAX_ITEMS; i++) {
            
            if (!item_manager.item[i].alive || item_manager.item[i].type != ItemType.DOOR) {
                continue;
            }
            
            Item curr = item_manager.item[i];
            
            // dpos is a copy of the position that is shifted step by step. Each offset below
            // builds on the one before, until dpos is reset further down.
            Vector2 dpos = curr.position;
            
            // The hinge sits 0.78 units toward the facing side, and only the right-facing hinge is
            // drawn flipped. With position.x = 10 facing right, the hinge lands at 10.78 and the
            // lock pieces at 10.28, 2.8 units above and below the door's centre.
            if (curr.facing_right) {
                dpos.x += 0.78f;
                DrawQuadUIRotatedMaybeFlip(dpos, 0.88f, 2.8f, 0.0f, C_door1, 1.0f, (int)AtlasIndex1.DOOR_HINGE1, true);
                if (curr.lock_anim > 0) {
                    dpos.x -= 0.5f;
                    dpos.y += 2.8f;
                    // lock_anim is squared, so the pieces turn slowly at first and then faster.
                    // Facing right with lock_anim = 0.5, the top piece sits at PI - 0.25*PI =
                    // 0.75*PI and the bottom one at 1.25*PI, so the two turn in opposite
                    // directions.
                    DrawQuadUIRotated(dpos, 2.2f, 2.2f, Mathf.PI+curr.lock_anim*curr.lock_anim*-Mathf.PI, C_door1, 1.0f, (int)AtlasIndex1.DOOR_LOCK1);
                    dpos.y -= 2.8f*2.0f;
                    DrawQuadUIRotated(dpos, 2.2f, 2.2f, Mathf.PI+curr.lock_anim*curr.lock_anim*Mathf.PI, C_door1, 1.0f, (int)AtlasIndex1.DOOR_LOCK1);
                }
            }
            else {
                dpos.x -= 0.78f;
                DrawQuadUI(dpos, 0.88f, 2.8f, C_door1, 1.0f, (int)AtlasIndex1.DOOR_HINGE1);
                if (curr.lock_anim > 0) {
                    dpos.x += 0.5f;
                    dpos.y += 2.8f;
                    DrawQuadUIRotated(dpos, 2.2f, 2.2f, curr.lock_anim*curr.lock_anim*Mathf.PI, C_door1, 1.0f, (int)AtlasIndex1.DOOR_LOCK1);
                    dpos.y -= 2.8f*2.0f;
                    DrawQuadUIRotated(dpos, 2.2f, 2.2f, curr.lock_anim*curr.lock_anim*-Mathf.PI, C_door1, 1.0f, (int)AtlasIndex1.DOOR_LOCK1);
                }
            }
            
            // The position is reset from the item rather than from dpos, which the hinge and lock
            // steps moved. The panel slides up to 5 units toward the facing side as open_anim goes
            // from 0 to 1.
            dpos.y = curr.position.y;
            dpos.x = curr.position.x + (curr.facing_right ? 5.0f : -5.0f) * curr.open_anim;
            
            // The panel gets thinner as the door opens. At open_anim = 0, dw = 0.3 and the panel
            // sits at x + 0.3 with width 0.37. At open_anim = 1, dw = 0.15 and the panel sits at x
            // + 5.15 with width 0.22.
            float dw = 0.3f * (1.0f - curr.open_anim*0.5f);
            dpos.x += curr.facing_right ? dw : -dw;
            
            DrawQuadUI(dpos, dw+0.07f, curr.size, C_door1, 1.0f, (int)AtlasIndex1.DOOR_SIDE1);
            
            // light leaking
            if (curr.open_anim > 0.0f) {
                // The first glow sits dw beyond the panel. Moving back by 2*dw puts the second
                // glow dw on the near side, so the two straddle the panel. Their width grows to 5
                // units at full open, and save doors use a different texture for the near glow.
                dpos.x += curr.facing_right ? dw : -dw;
                DrawQuadUI(dpos, curr.open_anim*5.0f, curr.size, C_door1, 1.0f, (int)AtlasIndex1.DOOR_ROUND2);
                dpos.x -= (curr.facing_right ? dw : -dw)*2.0f;
                DrawQuadUI(dpos, curr.open_anim*5.0f, curr.size, C_door1, 1.0f, curr.save_door ? (int)AtlasIndex1.DOOR_ROUND1S : (int)AtlasIndex1.DOOR_ROUND1);
            }
               
        }
        
    }
    
    /// <summary>
    /// Draws every live item according to its type. Each case stacks a few quads centred on the
    /// item's position, sized as fractions of curr.size. Types without art of their own fall
    /// through to a debug marker.
    /// </summary>
    public void DrawItems() {
        
        for (int i=0; i<ItemManager.MAX_ITEMS; i++) {
            
            if (!item_manager.item[i].alive) {
                continue;
            }
            
            Item curr = item_manager.item[i];
            
            switch (curr.type) {
            
            case ItemType.DOOR:
                
                // Key counts and warp glows are drawn only while quest2 is set. Outside it, doors
                // get nothing from this method, because DrawDoors draws their body.
                if (quest2) {
                    
                    if (curr.keys > 0) {
                        Vector2 poskey = Vector2.zero;
                        poskey.y = curr.position.y;
                        // The key badge sits 6 units behind the door, on the side opposite to the
                        // one it faces.
                        poskey.x = curr.position.x + (curr.facing_right ? -6f : 6f);
                        DrawQuadUI(poskey, 3f, 3f, C_black, 0.1f, 19);
                        
                        // A door that needs more keys than the player holds shows a flickering key
                        // count. Once enough keys are held, the count turns dark. The sprite index
                        // is DOORNUM_0 plus the required count, so a sprite must exist for every
                        // count a door can ask for.
                        if (curr.keys > num_keys) {
                            Color ck = Color.Lerp(C_lightning1, C_lightning3, Random.Range(0.0f, 1.0f));
                            DrawSpriteUI(poskey, 0.04f, 0.04f, ck, Random.Range(0.7f, 0.9f), (int)AtlasIndex1.DOORNUM_0+curr.keys);
                        }
                        else {
                            DrawSpriteUI(poskey, 0.04f, 0.04f, C_black, 0.2f, (int)AtlasIndex1.DOORNUM_0+curr.keys);
                        }
                    }
                    
                    // Warp doors get two flickering glow layers. A third layer appears only while
                    // the door is opening, with alpha scaled by open_anim, so it fades in from
                    // nothing.
                    if (curr.warp) {
                        Color c3 = Color.Lerp(C_warp0, C_warp1, Random.Range(0.0f, 1.0f));
                        DrawQuadUI(curr.position, Random.Range(2.5f, 3.0f), Random.Range(6f, 6.5f), c3, Random.Range(0.35f, 0.45f), 14);
                        c3 = Color.Lerp(C_warp1, C_warp3, Random.Range(0.0f, 1.0f));
                        DrawQuadUI(curr.position, Random.Range(0.5f, 0.7f), Random.Range(5.5f, 6f), c3, Random.Range(0.7f, 0.8f) + curr.open_anim*0.2f, 15);
                        if (curr.open_anim > 0) {
                            c3 = Color.Lerp(C_warp2, C_warp4, Random.Range(0.0f, 1.0f));
                            DrawQuadUI(curr.position, Random.Range(0.3f, 0.5f), Random.Range(7.5f, 10f), c3, Random.Range(0.8f, 1f)*curr.open_anim, 33);
                        }
                    }
                    
                }
                
                break;
            
            
            case ItemType.HEALTH_UP:
            {
                // Pickups like this one stack an outer layer at full item size over an inner icon
                // at a smaller fraction of it. sub_type == 1 switches the outer layer's texture
                // from atlas slot 19 to 55.
                float s_heart = curr.size*1.0f;
                Color c_heart = Color.Lerp(C_heart0, C_heart1, Random.Range(0.0f, 1.0f));
                DrawQuadUI(curr.position, s_heart, s_heart, c_heart, Random.Range(0.8f, 1.0f), curr.sub_type == 1 ? 55 : 19);
                s_heart = curr.size*0.825f;
                c_heart = Color.Lerp(C_heart2, C_heart3, Random.Range(0.0f, 1.0f));
                DrawQuadUI(curr.position, s_heart, s_heart, c_heart, 1.0f, 43);
            }
            break;
            
            
            case ItemType.POWER_UP:
            {
                float s_fire = curr.size*1.0f;
                Color c_fire = Color.Lerp(C_fire1, C_fire2, Random.Range(0.0f, 1.0f));
                DrawQuadUI(curr.position, s_fire, s_fire, c_fire, Random.Range(0.8f, 1.0f), curr.sub_type == 1 ? 55 : 19);
                c_fire = Color.Lerp(C_fire2, C_fire3, Random.Range(0.0f, 1.0f));
                s_fire = curr.size*0.875f;
                DrawQuadUI(curr.position, s_fire, s_fire, c_fire, 1.0f, 48);
            }
            break;
            
            
            case ItemType.BOOSTER:
            
                {
                // Unlike the other pickups, this one takes its icon from the item's own tex_index
                // and adds a thin ring at 1.3 times its size.
                float s_fire = curr.size*1.125f;
                Color c_fire = Color.Lerp(C_lightning0, C_lightning1, Random.Range(0.0f, 1.0f));
                DrawQuadUI(curr.position, s_fire, s_fire, c_fire, 1.0f, 19);
                s_fire = curr.size*0.9f;
                c_fire = Color.Lerp(C_lightning3, C_lightning4, Random.Range(0.0f, 1.0f));
                DrawQuadUI(curr.position, s_fire, s_fire, c_fire, 1.0f, curr.tex_index);
                c_fire = Color.Lerp(C_lightning3, C_lightning1, Random.Range(0.0f, 1.0f));
                s_fire = curr.size*1.3f;
                DrawQuadUI(curr.position, s_fire, s_fire, c_fire, 1.0f, (int)AtlasIndex1.RING_THIN);
                }
                
            break;
            
            
            case ItemType.UPGRADE:
            
                {
                float s_fire = curr.size*1.0f;
                Color c_fire = Color.Lerp(C_upgrade0, C_upgrade1, Random.Range(0.0f, 1.0f));
                DrawQuadUI(curr.position, s_fire, s_fire, c_fire, 1.0f, 19);
                s_fire = curr.size*0.8f;
                c_fire = Color.Lerp(C_upgrade3, C_upgrade4, Random.Range(0.0f, 1.0f));
                DrawQuadUI(curr.position, s_fire, s_fire, c_fire, 1.0f, 46);
                c_fire = Color.Lerp(C_upgrade3, C_upgrade1, Random.Range(0.0f, 1.0f));
                s_fire = curr.size*1.13f;
                DrawQuadUI(curr.position, s_fire, s_fire, c_fire, 1.0f, (int)AtlasIndex1.RING_THIN);
                }
                
            break;
            
            
            case ItemType.COLLECTIBLE_POWER:
            {
                // Collectibles reverse the pickup layering: the small icon goes first at 0.675 of
                // the size, then the full-size layer is drawn over it.
                float s_fire = curr.size*0.675f;
                Color c_fire = Color.Lerp(C_fire1, C_fire3, Random.Range(0.0f, 1.0f));
                DrawQuadUI(curr.position, s_fire, s_fire, c_fire, Random.Range(0.8f, 1.0f), 49);
                c_fire = Color.Lerp(C_fire0, C_fire1, Random.Range(0.0f, 1.0f));
                s_fire = curr.size*1.0f;
                DrawQuadUI(curr.position, s_fire, s_fire, c_fire, 1.0f, 19);
            }
            break;
            
            
            case ItemType.COLLECTIBLE_HEALTH:
            {
                float s_heart = curr.size*0.675f;
                Color c_heart = Color.Lerp(C_heart1, C_heart3, Random.Range(0.0f, 1.0f));
                DrawQuadUI(curr.position, s_heart, s_heart, c_heart, Random.Range(0.8f, 1.0f), 47);
                s_heart = curr.size*1.0f;
                c_heart = Color.Lerp(C_heart0, C_heart1, Random.Range(0.0f, 1.0f));
                DrawQuadUI(curr.position, s_heart, s_heart, c_heart, 1.0f, 19);
            }
            break;
            
            
            case ItemType.COLLECTIBLE_BOOSTER:
            
                {
                float s_lit = curr.size*0.675f;
                Color c_lit = Color.Lerp(C_lightning3, C_lightning1, Random.Range(0.0f, 1.0f));
                DrawQuadUI(curr.position, s_lit, s_lit, c_lit, Random.Range(0.8f, 1.0f), 51);
                s_lit = curr.size*1.0f;
                c_lit = Color.Lerp(C_lightning0, C_lightning1, Random.Range(0.0f, 1.0f));
                DrawQuadUI(curr.position, s_lit, s_lit, c_lit, 1.0f, 19);
                c_lit = Color.Lerp(C_lightning2, C_lightning3, Random.Range(0.0f, 1.0f));
                s_lit = curr.size*1.1f;
                DrawQuadUI(curr.position, s_lit, s_lit, c_lit, 1.0f, (int)AtlasIndex1.RING_THIN);
                
                // Once cb_moved is set and the item is more than 40 units from the player, a
                // pointer drawn 30 units out from the player shows its direction. It reuses the
                // last ring colour. Alpha is (dist - 40) * 0.1, clamped to 0..1, so at 45 units it
                // is 0.5 and from 50 units on it is 1. pulse_out4 * 0.5 moves the pointer in and
                // out along the same line.
                if (curr.cb_moved) {
                    Vector2 dir_out = curr.position - player.position;
                    float dist_out = dir_out.magnitude;
                    if (dist_out > 40f) {
                        float b_alpha = Mathf.Clamp01((dist_out-40f)*0.1f);
                        Vector2 dir_out_norm = dir_out;
                        dir_out_norm.Normalize();
                        float angle_out = RGlobal.VectorToAngle2(dir_out_norm);
                        dir_out = player.position + dir_out_norm*(30f+pulse_out4*0.5f);
                        DrawQuadUIRotated(dir_out, 2f, 2f, angle_out, c_lit, b_alpha, 46);
                    }
                }
                
                }
                
            break;
            
            
            // These types draw nothing here. Listing them keeps them out of the default debug
            // marker.
            case ItemType.CB_POSSIBLE:
            case ItemType.MAX_ENERGY_CELL:
            case ItemType.TRAP:
            
                
                
                break;
            
            
            case ItemType.QUEST2_KEY:
            
                {
                float s_lit = curr.size*1.0f;
                // Random.Range(0.5f, 1.0f) keeps the outer colour in the upper half of the blend,
                // so the key never reaches pure C_lightning3.
                Color c_lit = Color.Lerp(C_lightning3, C_lightning4, Random.Range(0.5f, 1.0f));
                DrawQuadUI(curr.position, s_lit, s_lit, c_lit, 1.0f, 55);
                s_lit = curr.size*0.7f;
                c_lit = Color.Lerp(C_lightning0, C_lightning1, Random.Range(0.0f, 1.0f));
                DrawQuadUI(curr.position, s_lit, s_lit, c_lit, Random.Range(0.8f, 1.0f), (int)AtlasIndex1.KEY1);
                s_lit = curr.size*1.05f;
                c_lit = Color.Lerp(C_lightning1, C_lightning2, Random.Range(0.5f, 1.0f));
                DrawQuadUI(curr.position, s_lit, s_lit, c_lit, 1.0f, 19);
                }
                
                break;
            
            
            case ItemType.CONSOLE:
            
                {
                // A console with boss_hidden set draws nothing at all.
                if (!curr.boss_hidden) {
                    float s_tentacle = curr.size*0.97f;
                    Color c_tentacle = Color.Lerp(C_lightning0, C_lightning1, Random.Range(0.0f, 1.0f));
                    DrawQuadUI(curr.position, s_tentacle, s_tentacle, c_tentacle, Random.Range(0.7f, 0.8f), 50);
                    s_tentacle = curr.size*0.9f;
                    c_tentacle = Color.Lerp(C_lightning1, C_lightning3, Random.Range(0.0f, 1.0f));
                    DrawQuadUI(curr.position, s_tentacle, s_tentacle, c_tentacle, 1.0f, (int)AtlasIndex1.RING_THIN);
                    s_tentacle = curr.size*0.75f;
                    c_tentacle = Color.Lerp(C_lightning1, C_lightning0, Random.Range(0.0f, 1.0f));
                    DrawQuadUI(curr.position, s_tentacle, s_tentacle, c_tentacle, Random.Range(0.6f, 1.0f), 73);
                }
                
                }
                
                break;
            
            // Any other type shows an orange square with its type name and up to three debug
            // strings, stacked 2, 3 and 4 units above the item.
            default:
                
                DrawQuadUI(curr.position, curr.size, curr.size, C_orange, 1.0f, 55);
                DrawStringAlignCenter("" + curr.type, curr.position, 0.7f, C_yellow, -1f);
                DrawStringAlignCenter(curr.debug_text1, curr.position + Vector2.up*2f, 0.5f, C_yellow, -1f);
                DrawStringAlignCenter(curr.debug_text2, curr.position + Vector2.up*3f, 0.5f, C_yellow, -1f);
                DrawStringAlignCenter(curr.debug_text3, curr.position + Vector2.up*4f, 0.5f, C_yellow, -1f);
                
                break;
            
            }
            
        }
        
    }
    
    /// <summary>
    /// Draws every live projectile: up to two generic textured layers, then extra glows for four
    /// projectile types. Other types get only the generic layers, because the switch has no
    /// default.
    /// </summary>
    public void DrawProjectiles() {
        
        for (int i=0; i<ProjectileManager.MAX_PROJS; i++) {
            
            if (!proj_manager.proj[i].alive) {
                continue;
            }
            
            Projectile curr = proj_manager.proj[i];
            
            Color c0 = Color.white;
            // A tex_index of -1 or lower turns a layer off. The second layer uses its own colour
            // pair and scales width and height separately by t2_scale.
            if (curr.tex_index > -1) {
                c0 = Color.Lerp(curr.color1, curr.color2, Random.Range(0.0f, 1.0f));
                DrawQuadUIRotated(curr.position, curr.width, curr.height, curr.rotation, c0, curr.alpha, curr.tex_index);
            }
            
            Color c1 = Color.white;
            if (curr.tex_index2 > -1) {
                c1 = Color.Lerp(curr.color3, curr.color4, Random.Range(0.0f, 1.0f));
                DrawQuadUIRotated(curr.position, curr.width*curr.t2_scale.x, curr.height*curr.t2_scale.y, curr.rotation, c1, curr.alpha, curr.tex_index2);
            }
            
            switch (curr.type) {
            
            // The laser adds a wide soft glow at 2.5 times its width and a tighter core at 1.3
            // times. Both use random alpha, so the beam shimmers.
            case ProjectileType.PLAYER_LASER:
            
                c0 = Color.Lerp(curr.color1, curr.color4, Random.Range(0.0f, 1.0f));
                DrawQuadUIRotated(curr.position, curr.width*2.5f, curr.height*1.5f, curr.rotation, c0, Random.Range(0.4f, 0.8f), 15);
                
                c1 = Color.Lerp(curr.color2, curr.color4, Random.Range(0.0f, 1.0f));
                DrawQuadUIRotated(curr.position, curr.width*1.3f, curr.height*1.3f, curr.rotation, c1, Random.Range(0.7f, 0.8f), 34);

                break;
            
            
            case ProjectileType.PLAYER_FREEZE:
            
                c0 = Color.Lerp(C_ice3, C_ice4, Random.Range(0.0f, 1.0f));
                DrawQuadUIRotated(curr.position, curr.width*0.8f, curr.height*0.8f, curr.rotation, c0, Random.Range(0.8f, 1f), 15);
                break;
            
            
            // Missile glows are placed at glow_offset, not at the projectile's position, and use
            // fixed sizes instead of the projectile's width and height.
            case ProjectileType.ENEMY_MISSILE:
            
                c0 = Color.Lerp(C_bad4, C_bad6, Random.Range(0.0f, 1.0f));
                DrawQuadUIRotated(curr.glow_offset, 1f, 1.4f, curr.rotation, c0, Random.Range(0.5f, 1.0f), 33);
                
                c1 = Color.Lerp(C_bad5, C_bad6, Random.Range(0.0f, 1.0f));
                DrawQuadUIRotated(curr.glow_offset, 1.8f, 2f, curr.rotation, c1, Random.Range(0.4f, 0.9f), 12);
                
                break;
            
            
            case ProjectileType.PLAYER_MISSILE:
            
                DrawQuadUIRotated(curr.glow_offset, 1f, 1.4f, curr.rotation, C_laser2, Random.Range(0.5f, 1.0f), 33);
                
                DrawQuadUIRotated(curr.glow_offset, 1.8f, 2f, curr.rotation, C_laser4, Random.Range(0.4f, 0.9f), 12);
                
                break;
            
            
            }
            
        }
        
    }
    
    /// <summary>
    /// Draws enemies in three passes over the pool: flames from part 0, a dark halo behind
    /// invulnerable enemies, then the parts themselves with their spawn, boss and shield effects.
    /// Running whole passes in this order puts every enemy's flame and halo into the queue before
    /// any enemy's parts.
    /// </summary>
    public void DrawEnemyParts() {
        
        for (int i=0; i<EnemyManager.MAX_ENEMIES; i++) {
            
            if (!enemy_manager.enemy[i].alive) {
                continue;
            }
            
            Enemy curr = enemy_manager.enemy[i];
            
            // Part 0 is not drawn as a sprite. It only places a fire flame at distance sy,
            // opposite to its rot direction. No flame is drawn while the enemy is thrown, and
            // bosses get a larger flame.
            if (curr.parts[0].used && !curr.thrown) {
                
                EnemyPart ep = curr.parts[0];
                Vector2 tail_off = RGlobal.AngleToVector(ep.rot)*-ep.sy;
                
                if (curr.boss > 0) {
                Color c_tail = Color.Lerp(C_fire0, C_fire2, Random.Range(0.0f, 1.0f));
                DrawQuadUIRotated(curr.position+tail_off, 0.8f*ep.sx, Random.Range(1.2f, 1.4f), ep.rot, c_tail, Random.Range(0.5f, 0.7f), 12);
                c_tail = Color.Lerp(C_fire1, C_fire3, Random.Range(0.0f, 1.0f));
                DrawQuadUIRotated(curr.position+tail_off, 0.7f*ep.sx, Random.Range(0.8f, 0.9f), ep.rot, c_tail, Random.Range(0.8f, 1.0f), 15);
                }
                else {
                Color c_tail = Color.Lerp(C_fire0, C_fire2, Random.Range(0.0f, 1.0f));
                DrawQuadUIRotated(curr.position+tail_off, 0.6f*ep.sx, Random.Range(1.0f, 1.2f), ep.rot, c_tail, Random.Range(0.5f, 0.7f), 12);
                c_tail = Color.Lerp(C_fire1, C_fire3, Random.Range(0.0f, 1.0f));
                DrawQuadUIRotated(curr.position+tail_off, 0.5f*ep.sx, Random.Range(0.7f, 0.8f), ep.rot, c_tail, Random.Range(0.8f, 1.0f), 15);
                }
            }
            
        }
        
        // The halo is 0.4 units larger than the enemy and has no rotation. The shield drawn after
        // the parts adds wider rings on top.
        for (int i=0; i<EnemyManager.MAX_ENEMIES; i++) {
            if (!enemy_manager.enemy[i].alive || !enemy_manager.enemy[i].invulnerable) {
                continue;
            }
            Enemy curr = enemy_manager.enemy[i];
            Color c_dark = Color.Lerp(C_bad0, C_bad2, Random.Range(0.0f, 1.0f));
            DrawQuadUIRotated(curr.position, curr.size+0.4f, curr.size+0.4f, 0f, c_dark, Random.Range(0.5f, 0.7f), 17);
        }
        
        for (int i=0; i<EnemyManager.MAX_ENEMIES; i++) {
            
            if (!enemy_manager.enemy[i].alive) {
                continue;
            }
            
            Enemy curr = enemy_manager.enemy[i];
            
            // Parts are drawn in index order. Part 5 is tinted by face_variant and is hidden while
            // the enemy is thrown. Every other used part gets its own colour, tinted by the thrown
            // and damage states.
            for (int p=0; p<Enemy.NUM_PARTS; p++) {
            if (curr.parts[p].used) {
            
                if (p == 5) {
                    if (!curr.thrown) {
                    Color cf = Color.white;
                    // Variants 0 to 10 each pick a pair of C_bad colours. Any other value,
                    // negative ones included, falls to the default pair.
                    switch (curr.face_variant) {
                    default: cf = Color.Lerp(C_bad0, C_bad1, Random.Range(0.0f, 1.0f)); break;
                    case 0: cf = Color.Lerp(C_bad1, C_bad2, Random.Range(0.0f, 1.0f)); break;
                    case 1: cf = Color.Lerp(C_bad2, C_bad3, Random.Range(0.0f, 1.0f)); break;
                    case 2: cf = Color.Lerp(C_bad3, C_bad4, Random.Range(0.0f, 1.0f)); break;
                    case 3: cf = Color.Lerp(C_bad4, C_bad8, Random.Range(0.0f, 1.0f)); break;
                    case 4: cf = Color.Lerp(C_bad7, C_bad9, Random.Range(0.0f, 1.0f)); break;
                    case 5: cf = Color.Lerp(C_bad5, C_bad6, Random.Range(0.0f, 1.0f)); break;
                    case 6: cf = Color.Lerp(C_bad0, C_bad2, Random.Range(0.0f, 1.0f)); break;
                    case 7: cf = Color.Lerp(C_bad1, C_bad3, Random.Range(0.0f, 1.0f)); break;
                    case 8: cf = Color.Lerp(C_bad2, C_bad4, Random.Range(0.0f, 1.0f)); break;
                    case 9: cf = Color.Lerp(C_bad3, C_bad7, Random.Range(0.0f, 1.0f)); break;
                    case 10: cf = Color.Lerp(C_bad4, C_bad9, Random.Range(0.0f, 1.0f)); break;
                    }
                    DrawQuadUIRotated(curr.position, curr.parts[p].sx, curr.parts[p].sy, curr.parts[p].rot, cf, 1.0f, curr.parts[p].idx);
                    }
                }
                else {
                    // For a boss of value 1 in stage 1, part 6 also gets a flame. Unlike part 0's
                    // flame, it is offset along +sy, in the direction of the part's rotation.
                    if (curr.boss == 1) {
                        if (p == 6) {
                            if (curr.stage == 1) {
                                EnemyPart ep = curr.parts[6];
                                Vector2 tail_off = RGlobal.AngleToVector(ep.rot)*ep.sy;
                                Color c_tail = Color.Lerp(C_fire0, C_fire2, Random.Range(0.0f, 1.0f));
                                DrawQuadUIRotated(curr.position+tail_off, 0.6f*ep.sx, Random.Range(1.0f, 1.2f), ep.rot, c_tail, Random.Range(0.5f, 0.7f), 12);
                                c_tail = Color.Lerp(C_fire1, C_fire3, Random.Range(0.0f, 1.0f));
                                DrawQuadUIRotated(curr.position+tail_off, 0.5f*ep.sx, Random.Range(0.7f, 0.8f), ep.rot, c_tail, Random.Range(0.8f, 1.0f), 15);
                            }
                        }
                    }
                
                    // Being thrown outweighs damage, and the blend toward fire colour is at least
                    // 0.2. On damage the upper bound is 0.5 + 0.5 * damage_flash: with
                    // damage_flash = 1 the colour can reach pure ice or fire, and with 0.2 it
                    // reaches at most 0.6 of the way. damage_cold chooses ice over fire.
                    Color c = curr.parts[p].c;
                    if (curr.thrown) {
                        c = Color.Lerp(c, C_fire1, Random.Range(0.2f, 1.0f));
                    }
                    else if (curr.damage_flash > 0) {
                        if (curr.damage_cold) {
                            c = Color.Lerp(c, C_ice1, Random.Range(0.1f, 0.5f+0.5f*curr.damage_flash));
                        }
                        else {
                            c = Color.Lerp(c, C_fire1, Random.Range(0.1f, 0.5f+0.5f*curr.damage_flash));
                        }
                    }
                    DrawQuadUIRotated(curr.position, curr.parts[p].sx, curr.parts[p].sy, curr.parts[p].rot, c, 1.0f, curr.parts[p].idx);
                }

            }
            }
                
            // The first quad shrinks to nothing as spawn_fx falls to 0. The second grows beyond
            // the enemy instead: with size 2, it measures 6 at spawn_fx = 1 and 4 at 0.5, while
            // its alpha fades with spawn_fx.
            if (curr.spawn_fx > 0) {
                Color cfx = Color.Lerp(C_bad1, C_bad3, Random.Range(0.0f, 1.0f));
                float sfx = (curr.size+0.75f)*curr.spawn_fx;
                DrawQuadUI(curr.position, sfx, sfx, cfx, Random.Range(0.8f, 1.0f), 15);
                cfx = Color.Lerp(C_bad2, C_bad4, Random.Range(0.0f, 1.0f));
                sfx = curr.size+4.0f*curr.spawn_fx;
                DrawQuadUI(curr.position, sfx, sfx, cfx, Random.Range(0.6f, 0.8f)*curr.spawn_fx, 13);
            }
            
            if (curr.boss > 0) {
                
                // The dark boss style is used when b_mojo is set or during quest2. Otherwise the
                // lighter style below is used.
                if (curr.b_mojo || quest2) {
                
                    // quadIndex is read before the boss body is queued. PreviousQuadsOffset and
                    // PreviousQuadsRotate receive it as their starting quad, and the same two
                    // calls also receive b_offset and rot_body.
                    int q_body = quadIndex;
                    Color c_body = Color.Lerp(C_black, C_red_dark, Random.Range(0.8f, 1.0f));
                    float s_body = curr.size*curr.b_ratio;
                    DrawQuadUI(curr.position, s_body, s_body, c_body, 1f, 1);
                    
                    // The sprite scale uses a much smaller factor than the quads (0.0067 against
                    // 1) for the same body size, so DrawSpriteUI sizes differ in scale from
                    // DrawQuadUI sizes. During quest2 the sprite flickers between red and orange;
                    // otherwise it is white.
                    s_body = curr.size*curr.b_ratio*0.0067f;
                    c_body = quest2 ? Color.Lerp(C_red, C_orange, Random.Range(0.0f, 1.0f)) : C_white;
                    DrawSpriteUI(curr.position, s_body, s_body, c_body, Random.Range(0.7f, 0.8f), curr.b_tex);
                    
                    c_body = Color.Lerp(C_red_dark, C_orange, Random.Range(0.0f, 1.0f));
                    s_body = curr.size*curr.b_ratio;
                    DrawQuadUI(curr.position, s_body, s_body, c_body, Random.Range(0.5f, 0.8f), 17);
                    // The gray outline is drawn 0.15 units larger than the body, so it shows as a
                    // border.
                    s_body += 0.15f;
                    DrawQuadUI(curr.position, s_body, s_body, C_gray2, 0.9f, 18);
                    PreviousQuadsOffset(q_body, Vector2.up*curr.b_offset);
                    PreviousQuadsRotate(q_body, curr.position, -curr.rot_body);
                
                }
                else {
                
                    // The lighter style has no outline, offset or rotation. Its sprite instead
                    // jumps to a random point up to 0.1 units away each frame, so it jitters.
                    Color c_body = Color.Lerp(C_bad1, C_bad2, Random.Range(0.0f, 1.0f));
                    float s_body = curr.size*curr.b_ratio;
                    DrawQuadUI(curr.position, s_body, s_body, c_body, Random.Range(0.6f, 1f), 1);
                    
                    s_body = curr.size*curr.b_ratio*0.006f;
                    DrawSpriteUI(curr.position+RGlobal.RandomUnitVector()*Random.Range(0.0f, 0.1f), s_body, s_body, C_white, Random.Range(0.5f, 0.8f), curr.b_tex);
                    
                    c_body = Color.Lerp(C_bad2, C_bad3, Random.Range(0.0f, 1.0f));
                    s_body = curr.size*curr.b_ratio;
                    DrawQuadUI(curr.position, s_body, s_body, c_body, Random.Range(0.5f, 0.8f), 17);
                
                }
                
            }
            
            // shield
            if (curr.invulnerable) {
                
                // The shield is two rings 0.75 and 1.75 units larger than the enemy, the outer one
                // fainter. Both are drawn after the parts.
                Color c_dark = Color.Lerp(C_bad1, C_bad3, Random.Range(0.0f, 1.0f));
                DrawQuadUI(curr.position, curr.size+0.75f, curr.size+0.75f, c_dark, Random.Range(0.3f, 0.5f), 18);
                c_dark = Color.Lerp(C_bad1, C_bad3, Random.Range(0.0f, 1.0f));
                DrawQuadUI(curr.position, curr.size+1.75f, curr.size+1.75f, c_dark, Random.Range(0.15f, 0.3f), 18);
                
            }
            
        }
        
    }
    
    /// <summary>
    /// For each live enemy whose part 4 is unused, draws a placeholder square, rotation marker,
    /// optional turret barrel and type name. The three debug strings are drawn for every live
    /// enemy, whether or not part 4 is used.
    /// </summary>
    public void DrawEnemiesDebug() {
               
        for (int i=0; i<EnemyManager.MAX_ENEMIES; i++) {
            
            if (!enemy_manager.enemy[i].alive) {
                continue;
            }
            
            Enemy curr = enemy_manager.enemy[i];
            
            if (!enemy_manager.enemy[i].parts[4].used) {
                // The square turns purple while the enemy is thrown and is red otherwise.
                DrawQuadUI(curr.position, curr.size, curr.size, curr.thrown ? C_purple : C_red, 1.0f, 55);
                DrawQuadUIRotated(curr.position, curr.size*0.5f, curr.size*0.5f, curr.rotation, C_red_dark, 1.0f, 11);
                if (curr.turret) {
                    // The barrel is pushed out half the enemy's size along rot_fire, so it sticks
                    // out from the centre toward where the turret aims.
                    Vector2 pt = RGlobal.AngleToVector(curr.rot_fire)*curr.size*0.5f;
                    DrawQuadUIRotated(curr.position+pt, curr.size*0.25f, curr.size*0.5f, curr.rot_fire, C_yellow, 1.0f, 11);
                }
                DrawStringAlignCenter("" + curr.type, curr.position, 0.7f, C_yellow, -1f);
            }
            DrawStringAlignCenter(curr.debug_text1, curr.position + Vector2.up*2f, 0.5f, C_yellow, -1f);
            DrawStringAlignCenter(curr.debug_text2, curr.position + Vector2.up*3f, 0.5f, C_yellow, -1f);
            DrawStringAlignCenter(curr.debug_text3, curr.position + Vector2.up*4f, 0.5f, C_yellow, -1f);
            
        }
        
    }
    
    /// <summary>
    /// Draws the back particle pool using DrawQuadRotated rather than the UI helpers used above.
    /// </summary>
    public void DrawParticlesBack() {
        
        for (int i=0; i<pm_back.MAX_PARTICLES; i++) {
            
            if (!pm_back.particle[i].alive) {
                continue;
            }
            
            // Particles using texture 38 are drawn only while invuln_alt is set; otherwise they
            // are skipped but stay alive.
            if (pm_back.particle[i].tex_index == 38 && !invuln_alt) {
                continue;
            }
            
            // For resize particles, alpha is turned into size: colour alpha is forced to 1 and the
            // scale is multiplied by alpha * 1.2. At alpha 0.5 the particle draws at 0.6 times its
            // scale, and at alpha 1 it draws at 1.2 times, so it shrinks as it fades.
            if (pm_back.particle[i].resize) {
                float alpha_boost = pm_back.particle[i].color.a * 1.2f;
                Color color_aura = pm_back.particle[i].color;
                color_aura.a = 1f;
                DrawQuadRotated(pm_back.particle[i].position, pm_back.particle[i].scale * alpha_boost, pm_back.particle[i].rotation, color_aura, pm_back.particle[i].tex_index);
            }
            else {
                DrawQuadRotated(pm_back.particle[i].position, pm_back.particle[i].scale, pm_back.particle[i].rotation, pm_back.particle[i].color, pm_back.particle[i].tex_index);
            }
                
        }
        
    }
    
    /// <summary>
    /// Draws all live rings first, then the front particle pool, so particles queue after rings.
    /// The particle loop handles resize the same way as the back pool.
    /// </summary>
    public void DrawParticlesFront() {
        
        for (int i=0; i<pm_ring.MAX_RINGS; i++) {
            
            if (!pm_ring.ring[i].alive) {
                continue;
            }
            
            if (pm_ring.ring[i].flash) {
                // Thickness is capped at the radius, so a ring's band never reaches past its
                // centre. A flashing ring uses color_flash for both colour ends instead of its
                // color1 to color2 blend.
                DrawRingArc(pm_ring.ring[i].position, pm_ring.ring[i].rotation, pm_ring.ring[i].radius, Mathf.Min(pm_ring.ring[i].thickness, pm_ring.ring[i].radius), pm_ring.ring[i].pinch, pm_ring.ring[i].segments, pm_ring.ring[i].color_flash, pm_ring.ring[i].color_flash, pm_ring.ring[i].tex_index);
            }
            else {
                DrawRingArc(pm_ring.ring[i].position, pm_ring.ring[i].rotation, pm_ring.ring[i].radius, Mathf.Min(pm_ring.ring[i].thickness, pm_ring.ring[i].radius), pm_ring.ring[i].pinch, pm_ring.ring[i].segments, pm_ring.ring[i].color1, pm_ring.ring[i].color2, pm_ring.ring[i].tex_index);
            }
            
        }
        
        // Unlike the back pool, the front pool has no texture filter, so every live particle is
        // drawn.
        for (int i=0; i<pm_front.MAX_PARTICLES; i++) {
            
            if (!pm_front.particle[i].alive) {
                continue;
            }
            
            if (pm_front.particle[i].resize) {
                float alpha_boost = pm_front.particle[i].color.a * 1.2f;
                Color color_aura = pm_front.particle[i].color;
                color_aura.a = 1f;
                DrawQuadRotated(pm_front.particle[i].position, pm_front.particle[i].scale * alpha_boost, pm_front.particle[i].rotation, color_aura, pm_front.particle[i].tex_index);
            }
            else {
                DrawQuadRotated(pm_front.particle[i].position, pm_front.particle[i].scale, pm_front.particle[i].rotation, pm_front.particle[i].color, pm_front.particle[i].tex_index);
            }
                
        }
        
    }
    
    public void ShowDebugDetails() {
    }
    
}

}
