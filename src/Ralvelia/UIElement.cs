/*
 * Runs one reusable on-screen element: a menu page, popup, HUD bar, pause panel or background. A
 * caller activates it with Create, advances it once per frame with Update and renders it with
 * Draw. Create stores position, type and strings, then calls Initialize, which resets every
 * animation field and picks a per-type fade speed, start delay and expiry time. Update moves alpha
 * toward 1 or 0 and derives the staggered af/ai ramps from it, so each Draw method can slide its
 * parts in by squared or cubed ai values. When death_timer runs out, FadeAndDie sends alpha back
 * to 0, after which alive turns false. The Select helpers hit-test items against the first pointer
 * position and write game.mouse_menu_selection, while highlighting is read back from
 * game.menu_selection.
 */
using System;
using System.Linq;
using UnityEngine;

namespace Ralvelia
{
    /// <summary>
    /// One flat set of fields serves every UIElementType, so several fields change meaning with the
    /// type. For example, DIALOG_POPUP reads anim_state2 and anim_state3 as time thresholds,
    /// COMMAND_PROMPT and the collectible popups read counter1, and GOT_BOOSTER draws tex_index as
    /// its icon.
    /// </summary>
    public class UIElement
    {
        /// <summary>
        /// Screen metrics shared by every element. SCR_W and SCR_H size the full-screen layers and
        /// bands, and SCR_W is also how far the HUD bars sit off screen when their ai value is 1.
        /// These are static fields that nothing in this class assigns, so they stay 0 until other
        /// code sets them. At 0, bands have no width and slide-ins do not move.
        /// </summary>
        public static float SCR_W;
        public static float SCR_H;
        /// <summary>
        /// Horizontal distance that most items sit away from their resting place while hidden. Draw
        /// code applies it as ai squared times SCR_SLIDE, or ai cubed for the backgrounds, so an
        /// item whose ai is 0.5 sits a quarter of the distance away (0.5 squared is 0.25).
        /// </summary>
        public static float SCR_SLIDE;

        /// <summary>
        /// Extra horizontal shift that DrawHelpWords adds after the leader dots, moving the label
        /// box toward the side its x step points to.
        /// </summary>
        public const float HELP_SZ = 124f;
        public const float VOL_SPC = 6;
        /// <summary>
        /// Half-extents for the boxed menu items. TestMouseInRect widens CN_ITEM_W by 20 percent,
        /// so the hit box reaches 240 each side of centre and CN_ITEM_H (40) above and below.
        /// DrawCNItem also uses CN_ITEM_W as the icon's left offset and CN_ITEM_H as the filled bar
        /// height.
        /// </summary>
        public const float CN_ITEM_W = 200f;
        public const float CN_ITEM_H = 40f;
        /// <summary>
        /// Flat-item variants used by SelectAndDrawCNFlat, whose hit box is CN_ITEM_W2 + 18 = 208
        /// wide each side and CN_ITEM_H2 = 18 tall each side, matching the thinner bars drawn in
        /// DrawCNFlat.
        /// </summary>
        public const float CN_ITEM_W2 = 190f;
        public const float CN_ITEM_H2 = 18f;
        public const float BOSS_METER_SZ = 240f;
        public const float CMBA = 0.5f;
        /// <summary>
        /// Height passed for the dark border bands and for the small cap bars at the left end of
        /// the HUD meters.
        /// </summary>
        public const float BC_W = 32f;
        /// <summary>
        /// Horizontal spacing of the pause menu's three tabs, and how far the back icon and quest
        /// key counter sit from centre.
        /// </summary>
        public const float COL_WIDTH = 320f;
        /// <summary>
        /// Vertical drop from a command prompt's key icon to the action label beneath it.
        /// </summary>
        public const float CP_DOWN = 28f;
        /// <summary>
        /// Each main-menu trail quad is drawn TRAIL_X to the left of its flying sprite, with
        /// TRAIL_W and TRAIL_H as its size, so the gradient streaks behind the sprite.
        /// </summary>
        public const float TRAIL_W = 600f;
        public const float TRAIL_H = 13f;
        public const float TRAIL_X = 605f;
        public const float POWER_SZ = 144f;
        /// <summary>
        /// Full sprite scale of a heart in DrawHeart. A partly filled heart draws its inner sprite
        /// at HEART_SZ times its fill fraction.
        /// </summary>
        public const float HEART_SZ = 0.22f;
        public const float HEART_SZ2 = 0.22f;
        public const float HEART_SPC = 50f;
        /// <summary>
        /// Popup layout offsets. Text starts POPUP_LEFT1 left of the popup centre, and the icon is
        /// centred POPUP_LEFT2 left of it, so the icon sits just before the left-aligned text.
        /// </summary>
        public const float POPUP_LEFT1 = 244f;
        public const float POPUP_LEFT2 = 300f;
        /// <summary>
        /// Base font sizes that the string helpers multiply by their scale argument. Each helper
        /// also lowers the draw point by scale times the matching offset, so a small string at
        /// scale 1 is size 15 and moves down 5.
        /// </summary>
        public const float LARGE_STRING = 25f;
        public const float SMALL_STRING = 15f;
        public const float LARGE_OFFSET = 8.7f;
        public const float SMALL_OFFSET = 5f;
        /// <summary>
        /// The shadow pass moves +1.3 on both axes and the face pass moves -1.3, so the two copies
        /// end up 2.6 apart diagonally.
        /// </summary>
        public const float SHADOW_DIST = 1.3f;

        /// <summary>
        /// Every draw call, colour, font, input reading and player value goes through this
        /// reference. The element does no drawing of its own without it.
        /// </summary>
        RGame game;

        public int element_num;
        /// <summary>
        /// The type selects three things: the per-type setup in Initialize, the per-type animation
        /// in Update, and the single draw routine that Draw dispatches to.
        /// </summary>
        public UIElementType type;
        public int sort;
        /// <summary>
        /// False from construction until Create. Update turns it false again only after FadeAndDie
        /// has been called and alpha has reached 0.
        /// </summary>
        public bool alive;
        public bool menu;
        /// <summary>
        /// The layout anchor. Draw methods offset from it; several overwrite x or y with fixed UI
        /// edges, such as the HUD's left margin or the bottom-left back button.
        /// </summary>
        public Vector2 position;
        public float rotation;
        /// <summary>
        /// Fade level from 0 to 1. Draw does nothing at 0, af and ai are derived from it every
        /// Update, and a few draws scale their own colour alpha by it.
        /// </summary>
        public float alpha;
        public int owner;
        /// <summary>
        /// Direction of the fade. True raises alpha toward 1 after any delay_timer; false lowers it
        /// toward 0.
        /// </summary>
        public bool fade_in;
        /// <summary>
        /// When set, reaching zero alpha while fading out clears alive. A plain fade-out without
        /// this flag leaves the element alive but invisible.
        /// </summary>
        public bool fade_die;
        /// <summary>
        /// Alpha change per unit of RGame.FRAMETIME_ACTUAL, so a full fade takes 1 / fade_speed of
        /// accumulated frame time. The default 4/3 takes 0.75; menu pages at 20 take 0.05.
        /// </summary>
        public float fade_speed;
        /// <summary>
        /// Type-specific animation scratch values. MAIN_BG, PAUSE_MENU_BG and DIALOG_POPUP advance
        /// them in Update, ACHIEVEMENT_ADD uses anim_state3 as a start delay, and DrawPlayerStatus
        /// eases anim_state4 inside its own draw.
        /// </summary>
        public float anim_state;        //misc things
        public float anim_state2;       //misc things
        public float anim_state3;       //misc things
        public float anim_state4;       //misc things
        public float anim_state5;       //misc things
        public float anim_state6;       //misc things
        public string display_string;   //to display dynamic strings, not meant for vars that stay unchanging throughout UI object lifetime
        public string display_string2;  //to display dynamic strings, not meant for vars that stay unchanging throughout UI object lifetime
        public string display_string3;  //to display dynamic strings, not meant for vars that stay unchanging throughout UI object lifetime
        public string display_string4;  //to display dynamic strings, not meant for vars that stay unchanging throughout UI object lifetime

        public bool unlocked;
        /// <summary>
        /// A value of -1 means the element never expires by itself. A positive value is counted
        /// down by Update, and reaching 0 calls FadeAndDie.
        /// </summary>
        public float death_timer;
        /// <summary>
        /// Holds the fade-in at its current alpha until it runs out. It is only counted down while
        /// fading in with alpha below 1.
        /// </summary>
        public float delay_timer;
        /// <summary>
        /// For ACHIEVEMENT_ADD, a one-shot request to play a sound; Update clears it the first time
        /// alpha passes 0.5.
        /// </summary>
        public bool flash;
        /// <summary>
        /// Set to -1 by both the constructor and Initialize.
        /// </summary>
        public int open_panel;
        /// <summary>
        /// Atlas index drawn as the icon by DrawGotBooster. Initialize does not reset it, so it
        /// must be assigned for each use.
        /// </summary>
        public int tex_index;
        public bool special1;
        public bool special2;
        /// <summary>
        /// General counter whose meaning depends on the type. COMMAND_PROMPT reads it as a
        /// CmdPrompt value, and the collectible popups draw it as a texture index. The
        /// eight-argument Create sets it.
        /// </summary>
        public int counter1;
        public int counter2;


        /// <summary>
        /// Staggered fade ramps, one per index 0 to 10, recomputed every Update with ai[i] = 1 -
        /// af[i]. Draw methods read ai at a_idx and often at a_idx + 1, so any a_idx passed must
        /// stay at 9 or below.
        /// </summary>
        public float[] af;
        public float[] ai;

        /// <summary>
        /// Fixed list for the second credits page. DrawCreditsMenu pairs entry i in the left column
        /// with entry i + Length / 2 in the right column.
        /// </summary>
        public string[] cn_names = {
	        "AVERY BLAKE",
	        "JORDAN PIKE",
	        "RILEY FENWICK",
	        "MORGAN HALE",
	        "CASEY DORN",
	        "TAYLOR QUINN",
	        "DREW ASHFORD",
	        "JAMIE LOCKE",
	        "ROWAN PRICE",
	        "SKYLER VANCE",
	        "EMERSON TATE",
	        "HARPER SLOANE",
	        "PARKER WYNN",
	        "REESE CALDER",
	        "LOGAN MERCER",
	        "FINLEY NASH",
	        "HAYDEN ELLERY",
	        "SAGE BRENNAN",
	        "BLAIR CORWIN",
	        "KENDALL ROSS",
	        "DAKOTA LARK",
	        "EMERY HOLT",
	        "PEYTON REID",
	        "SAWYER GALE"
        };

        /// <summary>
        /// Hit-test half-extents that TestMouseInRect uses for text, small, booster and wide items.
        /// The booster and wide items share WIDE_ITEM_H as their half-height.
        /// </summary>
        public float TEXT_ITEM_W = 120f;
        public float TEXT_ITEM_H = 15f;
        public float SMALL_ITEM_W = 150f;
        public float SMALL_ITEM_H = 32f;
        public float BOOSTER_ITEM_W = 400f;
        public float WIDE_ITEM_W = 640f;
        public float WIDE_ITEM_H = 30f;
        /// <summary>
        /// Baseline opacity of an idle touch button before the flash boost and the element's alpha
        /// are applied in DrawTouchControls.
        /// </summary>
        public float TC_ALPHA = 0.11f;

        /// <summary>
        /// The ramp arrays are allocated once here and reused for every later Create. The element
        /// stays inactive, with alive false, until Create is called.
        /// </summary>
        public UIElement(RGame g)
        {
            game = g;

            alive = false;

            af = new float[11];
            ai = new float[11];

            open_panel = -1;
        }

        /// <summary>
        /// Each string overload calls the base Create first because the base Create blanks all four
        /// display strings. Assigning the strings before that call would wipe them.
        /// </summary>
        public void Create(Vector2 pos, int e_num, int s, UIElementType ut, int o, string s1)
        {
            Create(pos, e_num, s, ut, o);
            display_string = s1;
        }

        public void Create(Vector2 pos, int e_num, int s, UIElementType ut, int o, string s1, string s2)
        {
            Create(pos, e_num, s, ut, o);
            display_string = s1;
            display_string2 = s2;
        }

        public void Create(Vector2 pos, int e_num, int s, UIElementType ut, int o, string s1, string s2, string s3)
        {
            Create(pos, e_num, s, ut, o);
            display_string = s1;
            display_string2 = s2;
            display_string3 = s3;
        }

        /// <summary>
        /// counter1 is assigned after the base Create because Initialize, reached through Create,
        /// resets counter1 to 0.
        /// </summary>
        public void Create(Vector2 pos, int e_num, int s, UIElementType ut, int o, string s1, string s2, int c)
        {
            Create(pos, e_num, s, ut, o);
            display_string = s1;
            display_string2 = s2;
            counter1 = c;
        }

        /// <summary>
        /// Base activation. It stores the identity fields and clears the strings, then initialises
        /// state for the new type.
        /// </summary>
        public void Create(Vector2 pos, int e_num, int s, UIElementType ut, int o)
        {
            position = pos;
            type = ut;
            element_num = e_num;
            sort = s;
            // Clearing the strings keeps text from an earlier use of this object from showing when
            // the new type draws fewer strings.
            display_string = string.Empty;
            display_string2 = string.Empty;
            display_string3 = string.Empty;
            display_string4 = string.Empty;
            owner = o;

            // Initialize must come after type is assigned, because its switch picks timers from
            // type.
            Initialize();
        }

        /// <summary>
        /// Resets the element to a fresh fade-in without touching type, position or strings, so
        /// calling it again restarts the entrance animation. delay_timer is only assigned for the
        /// types listed below; other types keep the field's existing value, which is 0 on a fresh
        /// object.
        /// </summary>
        public void Initialize()
        {
            alive = true;
            menu = false;
            unlocked = true;
            // Every element starts invisible and fading in, and the af/ai stagger starts fully
            // closed.
            alpha = 0f;
            fade_in = true;
            fade_die = false;
            flash = false;
            special1 = false;
            special2 = false;
            counter1 = 0;
            counter2 = 0;

            // The default fade takes 0.75 units of frame time from 0 to 1. Types below may
            // override it.
            fade_speed = 4f / 3f;

            anim_state = 0;
            anim_state2 = 0;
            anim_state3 = 0;
            anim_state4 = 0;
            anim_state5 = 0;
            anim_state6 = 0;
            rotation = 0f;
            // -1 marks no automatic expiry. Only the timed types below replace it.
            death_timer = -1f;

            open_panel = -1;

            // Per-type lifetimes. A death_timer starts counting on the first Update, in parallel
            // with any fade-in delay, so the fade-in time is part of the lifetime.
            switch (type)
            {
                case UIElementType.SKIP:
                    death_timer = 5f;
                    break;
                // Full-screen menu pages fade at 20, reaching full alpha in 0.05 units of frame
                // time. This makes page switches nearly instant while still running the stagger.
                case UIElementType.OPTIONS_MENU:
                case UIElementType.CREDITS_MENU:
                case UIElementType.SETTINGS_MENU:
                case UIElementType.GRAPHICS_MENU:
                case UIElementType.CONTROLS_MENU:
                case UIElementType.PC_OPTIONS_MENU:
                case UIElementType.PC_SETTINGS_MENU:
                case UIElementType.PC_GRAPHICS_MENU:
                case UIElementType.PC_ADVANCED_MENU:
                case UIElementType.PC_CONTROLS_MENU:
                case UIElementType.ADJUSTMENT_MENU:
                case UIElementType.ACHIEVEMENTS_MENU:
                case UIElementType.HELP_MENU:
                    fade_speed = 20f;
                    break;
                // The HUD waits 0.75 before it starts to fade in.
                case UIElementType.PLAYER_STATUS:
                    delay_timer = 0.75f;
                    break;
                case UIElementType.GOT_UPGRADE:
                    death_timer = 6f;
                    break;
                case UIElementType.GOT_BOOSTER:
                    death_timer = 7.0f;
                    break;
                case UIElementType.GOT_COLLECTIBLE:
                    death_timer = 5f;
                    break;
                case UIElementType.GOT_KEY:
                    death_timer = 5f;
                    break;
                case UIElementType.QUEST2_MESSAGE:
                    death_timer = 7f;
                    break;
                case UIElementType.GOT_COLLECTIBLE_MAJOR:
                    death_timer = 6f;
                    break;
                case UIElementType.SAVED_GAME:
                    death_timer = 3f;
                    break;
                case UIElementType.NEW_AREA:
                    death_timer = 3.0f;
                    break;
                case UIElementType.TRAP_START:
                case UIElementType.TRAP_END:
                case UIElementType.BONUS_BOOSTER_MINOR:
                    death_timer = 3f;
                    break;
                case UIElementType.COMMAND_PROMPT:
                    death_timer = 5f;
                    break;
                case UIElementType.BONUS_BOOSTER:
                    death_timer = 5f;
                    break;
                // The help popup waits 6 before fading in, but its 15-unit timer runs from
                // creation. Subtracting the 6-unit delay and the 0.75 fade-in leaves about 8.25 at
                // full alpha before it fades out.
                case UIElementType.HELP_POPUP:
                    death_timer = 15f;
                    delay_timer = 6f;
                    break;
                case UIElementType.POPUP_MESSAGE_MINOR:
                    death_timer = 4f;
                    break;
                // Dialog popups fade at 5, which takes 0.2. Their death_timer stays -1, so they
                // persist until death_timer is set after Create or FadeAndDie is called.
                case UIElementType.DIALOG_POPUP:
                    fade_speed = 5f;
                    break;
                // Touch controls stay hidden for one unit of frame time before they fade in.
                case UIElementType.TOUCH_CONTROLS:
                    delay_timer = 1f;
                    break;
            }
        }

        /// <summary>
        /// Runs once per frame, in this order: fade, then ramps, then per-type animation and
        /// expiry. The ramps computed here therefore use the alpha from this frame's fade step.
        /// </summary>
        public void Update()
        {

            // The delay only counts down while fading in and not yet opaque. An element that
            // starts fading out never consumes its remaining delay.
            if (fade_in)
            {
                if (alpha < 1f)
                {
                    // While a delay remains, alpha is frozen. The frame on which the timer crosses
                    // zero does not raise alpha; the rise starts on the next Update.
                    if (delay_timer > 0f)
                    {
                        delay_timer -= RGame.FRAMETIME_ACTUAL;
                    }
                    else
                    {
                        // The value is clamped so overshoot stops at exactly 1. The ramps rely on
                        // alpha reaching 1, because af[10] only reaches 1 at that point.
                        alpha = Mathf.Min(1f, alpha + fade_speed * RGame.FRAMETIME_ACTUAL);
                    }
                }
            }
            else
            {
                if (alpha > 0f)
                {
                    alpha = Mathf.Max(0f, alpha - fade_speed * RGame.FRAMETIME_ACTUAL);
                }
                else
                {
                    // The element dies only after it has fully faded out with fade_die set. A
                    // non-dying fade-out ends at zero alpha but stays alive.
                    if (fade_die && alive)
                    {
                        alive = false;
                    }
                }
            }

            // Builds an 11-step stagger from a single alpha: af[i] = clamp01(2 * alpha - 0.1 * i).
            // At alpha 0.3, af[0] = 0.6, af[3] = 0.3 and af[6] and above are 0. af[0] is already
            // full at alpha 0.5, while af[10] fills only as alpha goes from 0.5 to 1. Higher
            // indices therefore arrive later, and draws pick indices to order their parts.
            for (int i = 0; i < 11; i++)
            {
                af[i] = Mathf.Clamp01((alpha) * 2f - 0.1f * i);
                ai[i] = 1f - af[i];
            }

            // Per-type animation. The default branch handles timed expiry for every type without
            // its own case; MAIN_BG and PAUSE_MENU_BG have no expiry branch.
            switch (type)
            {
                case UIElementType.MAIN_BG:
                    // Three phases a third of a cycle apart, each wrapping into 0 to 1. At 0.08
                    // per unit a full cycle takes 12.5 units, so DrawMainBG's three growing hearts
                    // stay evenly spaced.
                    anim_state = (anim_state + RGame.FRAMETIME_ACTUAL * 0.08f) % 1f;
                    anim_state2 = (anim_state + 0.3333f) % 1f;
                    anim_state3 = (anim_state + 0.6667f) % 1f;

                    // anim_state4 gates the hearts' visibility. It rises at 2 per unit only once
                    // the page is fully opaque, taking 0.5 to reach 1, and drains twice as fast
                    // during any fade.
                    if (alpha >= 1f)
                    {
                        anim_state4 = Mathf.Min(1f, anim_state4 + RGame.FRAMETIME_ACTUAL * 2f);
                    }
                    else
                    {
                        anim_state4 = Mathf.Max(0f, anim_state4 - RGame.FRAMETIME_ACTUAL * 4f);
                    }
                    break;
                // anim_state keeps accumulating elapsed time with no wrap. DrawDialogPopup
                // compares it with anim_state2 and anim_state3 to decide which second line to
                // show.
                case UIElementType.DIALOG_POPUP:
                    anim_state += RGame.FRAMETIME_ACTUAL;
                    if (death_timer > -1f)
                    {
                        death_timer = Mathf.Max(0f, death_timer - RGame.FRAMETIME_ACTUAL);
                        if (death_timer == 0f)
                        {
                            FadeAndDie();
                        }
                    }
                    break;
                // anim_state3 acts as a start delay. The fade step earlier in this Update still
                // raises alpha, but this case forces it back to 0 on every frame until the delay
                // expires, so Draw skips the element during that time.
                case UIElementType.ACHIEVEMENT_ADD:
                    if (anim_state3 > 0f)
                    {
                        alpha = 0f;
                        anim_state3 = Mathf.Max(0f, anim_state3 - RGame.FRAMETIME_ACTUAL);
                    }
                    else
                    {
                        // Plays the sound once, on the first frame after the delay where alpha has
                        // passed the halfway point, by clearing flash right away.
                        if (flash && alpha > 0.5f)
                        {
                            flash = false;
                            game.audio.PlayCue(Sounds.SND_EXTEND_01, 1f, 0f, false);
                        }

                        // This type expires only from a positive timer. A death_timer of -1 or 0
                        // keeps it on screen until FadeAndDie is called.
                        if (death_timer > 0f)
                        {
                            death_timer = Mathf.Max(0f, death_timer - RGame.FRAMETIME_ACTUAL);
                            if (death_timer <= 0f)
                            {
                                FadeAndDie();
                            }
                        }
                    }
                    break;
                case UIElementType.PAUSE_MENU_BG:
                    // This phase is advanced by RGame.FRAMETIME_RATIO instead of the actual frame
                    // time and wraps at a full turn, TAU_F. anim_state2 maps the sine onto 0 to 1:
                    // 0.5 at phase 0 and 1 at a quarter turn.
                    anim_state = (anim_state + 0.05f * RGame.FRAMETIME_RATIO) % (RGame.TAU_F);
                    anim_state2 = 0.5f + Mathf.Sin(anim_state) * (0.5f);
                    break;
                default:
                    // Timed expiry shared by all other types. The timer is clamped to 0 so the
                    // equality test below can fire. Once at 0, FadeAndDie is called again on every
                    // frame, but it only sets two flags, so repeating it changes nothing.
                    if (death_timer > -1f)
                    {
                        death_timer = Mathf.Max(0f, death_timer - RGame.FRAMETIME_ACTUAL);
                        if (death_timer == 0f)
                        {
                            FadeAndDie();
                        }
                    }
                    break;
            }
            
        }

        /// <summary>
        /// The common dismissal path, used both by the timers and by outside callers. It reverses
        /// the fade at the current fade_speed, and Update clears alive once alpha reaches 0.
        /// </summary>
        public void FadeAndDie()
        {
            fade_die = true;
            fade_in = false;
        }

        public void Draw()
        {
            // When game.hide_most_ui is set, every element is suppressed except the main
            // background, which keeps drawing.
            if (game.hide_most_ui && type != UIElementType.MAIN_BG)
            {
                return;
            }

            // Fully transparent elements draw nothing. This also skips the state that
            // DrawPlayerStatus advances inside its draw.
            if (alpha > 0f)
            {
                // Each type maps to one draw method. Types not listed here, such as those handled
                // only in Update, draw nothing.
                switch (type)
                {
                    case UIElementType.PLAYER_STATUS:
                        DrawPlayerStatus();
                        break;
                    case UIElementType.GOT_UPGRADE:
                        DrawGotUpgrade();
                        break;
                    case UIElementType.GOT_BOOSTER:
                        DrawGotBooster();
                        break;
                    case UIElementType.GOT_COLLECTIBLE:
                        DrawGotCollectible();
                        break;
                    case UIElementType.GOT_COLLECTIBLE_MAJOR:
                        DrawGotCollectibleMajor();
                        break;
                    case UIElementType.GOT_KEY:
                        DrawGotKey();
                        break;
                    case UIElementType.QUEST2_MESSAGE:
                        DrawQuest2Message();
                        break;
                    case UIElementType.QUEST2_INTRO:
                        DrawQuest2Intro();
                        break;
                    case UIElementType.QUEST2_ENDING:
                        DrawQuest2Ending();
                        break;
                    case UIElementType.MAIN_MENU:
                        DrawMainMenu();
                        break;
                    case UIElementType.DIFFICULTY_SELECT:
                        DrawDifficultySelect();
                        break;
                    case UIElementType.SAVE_SLOT_SELECT:
                        DrawSaveSlotSelect();
                        break;
                    case UIElementType.QUEST_SELECT:
                        DrawQuestSelect();
                        break;
                    case UIElementType.CONFLICT_SLOT_SELECT:
                        DrawConflictSlotSelect();
                        break;
                    case UIElementType.LOAD_SLOT_SELECT:
                        DrawLoadSlotSelect();
                        break;
                    case UIElementType.MAIN_BG:
                        DrawMainBG();
                        break;
                    case UIElementType.SAVED_GAME:
                        DrawSavedGame();
                        break;
                    case UIElementType.POPUP_MESSAGE_MINOR:
                        DrawPopupMessageMinor();
                        break;
                    case UIElementType.TRAP_START:
                        DrawTrapStart();
                        break;
                    case UIElementType.TRAP_END:
                        DrawTrapEnd();
                        break;
                    case UIElementType.BONUS_BOOSTER:
                        DrawBonusBooster();
                        break;
                    case UIElementType.BONUS_BOOSTER_MINOR:
                        DrawBonusBoosterMinor();
                        break;
                    case UIElementType.TOUCH_CONTROLS:
                        DrawTouchControls(false);
                        break;
                    case UIElementType.PAUSE_MENU_BG:
                        DrawPauseMenuBG();
                        break;
                    case UIElementType.PAUSE_BOOSTS:
                        DrawPauseBoosts();
                        break;
                    case UIElementType.PAUSE_CONFIRM:
                        DrawPauseConfirm();
                        break;
                    case UIElementType.QUIT_CONFIRM:
                        DrawQuitConfirm();
                        break;
                    case UIElementType.PAUSE_STATUS:
                        DrawPauseStatus();
                        break;
                    case UIElementType.DEATH_MENU:
                        DrawDeathMenu();
                        break;
                    case UIElementType.SAVE_SLOT_CONFIRM:
                        DrawSaveSlotConfirm();
                        break;
                    case UIElementType.ACHIEVEMENT_ADD:
                        DrawAchievementAdd();
                        break;
                    case UIElementType.HELP_POPUP:
                        DrawHelpPopup();
                        break;
                    case UIElementType.DIALOG_POPUP:
                        DrawDialogPopup();
                        break;
                    case UIElementType.NEW_AREA:
                        DrawNewArea();
                        break;
                    case UIElementType.BOSS_METER:
                        DrawBossMeter();
                        break;
                    case UIElementType.OPTIONS_MENU:
                        DrawOptionsMenu();
                        break;
                    case UIElementType.ACHIEVEMENTS_MENU:
                        DrawAchievementsMenu();
                        break;
                    case UIElementType.SETTINGS_MENU:
                        DrawSettingsMenu();
                        break;
                    case UIElementType.CONTROLS_MENU:
                        DrawControlsMenu();
                        break;
                    case UIElementType.GRAPHICS_MENU:
                        DrawGraphicsMenu();
                        break;
                    case UIElementType.CREDITS_MENU:
                        DrawCreditsMenu();
                        break;
                    case UIElementType.HELP_MENU:
                        DrawHelpMenu();
                        break;
                    case UIElementType.ADJUSTMENT_MENU:
                        DrawAdjustmentMenu();
                        break;
                    case UIElementType.SKIP:
                        DrawSkip();
                        break;
                    case UIElementType.PC_OPTIONS_MENU:
                        DrawPCOptionsMenu();
                        break;
                    case UIElementType.PC_SETTINGS_MENU:
                        DrawPCSettingsMenu();
                        break;
                    case UIElementType.PC_CONTROLS_MENU:
                        DrawPCControlsMenu();
                        break;
                    case UIElementType.PC_GRAPHICS_MENU:
                        DrawPCGraphicsMenu();
                        break;
                    case UIElementType.PC_ADVANCED_MENU:
                        DrawPCAdvancedMenu();
                        break;
                    case UIElementType.COMMAND_PROMPT:
                        DrawCommandPrompt();
                        break;
                }
                
            }
            

        }

        /// <summary>
        /// Full-screen page for repositioning touch controls. It draws every touch button with
        /// not_pause set, whatever the upgrades or gamepad use, and offers Back at selection 0 and
        /// Reset at selection 1.
        /// </summary>
        public void DrawAdjustmentMenu()
        {
            Vector2 pos = position;

            game.DrawQuadUI(pos, 640f, 480f, game.C_ui_bg0a, 1f);

            game.DrawFrameCenter(pos, 40f, 40f, RGame.UI_WIDTH - 90f, RGame.UI_HEIGHT - 90f, game.C_ui_bg0);

            // Every menu page switches to the custom font at the start and restores the default at
            // the end. Code added between the two must not return early, or the custom font stays
            // active for later text.
            game.cur_font = game.font[1];        //use custom fonts

            //LARGE TITLE
            pos.y -= 290;
            DrawSmallCNTitle(pos, game.LS("MENU_ADJUST_POS"));

            DrawTouchControls(true);

            // A flickering marker follows the single active touch, but only while no menu item is
            // selected. A second finger or a hovered button hides it.
            if (game.menu_selection < 0 && game.controller.touch_frames_any > 0 && Input.touchCount == 1)
            {
                game.DrawQuadUI(game.controller.unity_touch_pos[0], 55f, 55f, game.C_ui_bg1, UnityEngine.Random.Range(0.5f, 1f), (int)AtlasIndex0.VC_MED);
            }

            // Back sits 220 above the page centre and Reset sits 88 below Back, keeping both clear
            // of the touch buttons drawn in the lower area.
            pos.y = position.y - 220;
            SelectAndDrawCNItem(game.LS("MENU_BACK"), -1, pos, 0, false, string.Empty);
            pos.y += 88;
            SelectAndDrawCNItem(game.LS("MENU_RESET"), -1, pos, 1, false, string.Empty);

            game.cur_font = game.font[0];        //use default fonts
        }

        /// <summary>
        /// Two-page credits driven by game.credits_stage. Page 0 lists roles with a heading above
        /// each name, and page 1 lists cn_names in two columns. One button advances or closes the
        /// credits.
        /// </summary>
        public void DrawCreditsMenu()
        {
            Vector2 pos = position;

            game.DrawQuadUI(pos, 640f, 480f, game.C_ui_bg0a, 1f);

            game.cur_font = game.font[1];        //use custom fonts

            //LARGE TITLE
            pos.y -= 290;
            DrawSmallCNTitle(pos, game.LS("MENU_CREDITS"));

            switch (game.credits_stage)
            {
                case 0:
                    pos.y += 44;
                    DrawMajorCNTitle(pos, "RALVELIA");

                    pos.y += 94;
                    DrawMinorCNTitle(pos, game.LS("CR_CODE_ETC"));
                    pos.y += 36;
                    DrawCNLine(pos, "SAM RIVERS");
                    pos.y += 54;
                    DrawMinorCNTitle(pos, game.LS("CR_ANIMATION"));
                    pos.y += 36;
                    DrawCNLine(pos, "DANA OKAFOR");
                    pos.y += 54;
                    DrawMinorCNTitle(pos, game.LS("CR_MUSIC_AND_SOUND"));
                    pos.y += 36;
                    DrawCNLine(pos, "SAM RIVERS");
                    pos.y += 54;
                    DrawMinorCNTitle(pos, game.LS("CR_SPECIAL_THANKS"));
                    pos.y += 36;
                    DrawCNLine(pos, "THE WHOLE FAMILY");
                    break;
                case 1:
                    pos.y += 44;
                    DrawMajorCNTitle(pos, "PUBLISHER TEAM");

                    pos.y += 64;

                    // Integer halving sets the row count. With 24 names, split is 12: row i shows
                    // entry i on the left, 220 left of centre, and entry i + 12 on the right, 220
                    // right of it, with rows 33 apart. With an odd count, the final name gets no
                    // row.
                    int split = cn_names.Length / 2;
                    for (int i = 0; i < split; i++)
                    {
                        DrawCNLine(pos - Vector2.right * 220, cn_names[i]);
                        DrawCNLine(pos + Vector2.right * 220, cn_names[i + split]);
                        pos.y += 33;
                    }
                    break;
            }

            pos.x = position.x;
            pos.y = position.y + 266;
            // The button reads CR_NEXT while on page 0 and CR_DONE afterwards. Both use the same
            // selection value, so the page change is handled by whatever reacts to that selection.
            SelectAndDrawCNItem(game.credits_stage < 1 ? game.LS("CR_NEXT") : game.LS("CR_DONE"), -1, pos, (int)MenuOption.M_OPTION0, false, string.Empty);

            game.cur_font = game.font[0];        //use default fonts
        }

        /// <summary>
        /// Controller help page. Fixed dot offsets around a centred outline sprite mark each
        /// control, and DrawHelpWords draws a leader and a label box from each dot toward the side
        /// given by its x step.
        /// </summary>
        public void DrawHelpMenu()
        {
            Vector2 pos = position;

            game.DrawQuadUI(pos, 640f, 480f, game.C_ui_bg0a, 1f);

            game.cur_font = game.font[1];        //use custom fonts

            //LARGE TITLE
            pos.y -= 290;
            DrawSmallCNTitle(pos, game.LS("MENU_HELP"));

            pos.y = position.y;
            // The outline is drawn twice, first a dark copy offset 2 down and right, then the
            // light copy, giving a drop shadow.
            game.DrawSpriteUI(pos + Vector2.one * 2, 0.5f, 0.5f, game.C_ui_bg0d, 1f, (int)AtlasIndex0.OUTLINE_360);
            game.DrawSpriteUI(pos, 0.5f, 0.5f, game.C_ui_bg1, 1f, (int)AtlasIndex0.OUTLINE_360);

            Vector2 dot_offset = Vector2.zero;
            dot_offset.x = -178;
            dot_offset.y = -91;
            DrawHelpDot(pos + dot_offset);                                                        //left
            DrawHelpWords(pos + dot_offset, -14, 0, game.LS("AX_MOVE"));

            dot_offset.x = 175;
            dot_offset.y = -135;
            DrawHelpDot(pos + dot_offset);                                                        //weapon
            DrawHelpWords(pos + dot_offset, 14, 0, game.LS("AX_WEAPON"));

            dot_offset.x = 129;
            dot_offset.y = -88;
            DrawHelpDot(pos + dot_offset);                                                        //punch l
            DrawHelpWords(pos + dot_offset, -6, -12, game.LS("AX_PUNCH_LEFT"));

            dot_offset.x = 223;
            dot_offset.y = -88;
            DrawHelpDot(pos + dot_offset);                                                        //punch r
            DrawHelpWords(pos + dot_offset, 14, 0, game.LS("AX_PUNCH_RIGHT"));

            dot_offset.x = 175;
            dot_offset.y = -42;
            DrawHelpDot(pos + dot_offset);                                                        //dash
            DrawHelpWords(pos + dot_offset, 14, 0, game.LS("AX_DASH"));

            dot_offset.x = 64;
            dot_offset.y = -85;
            DrawHelpDot(pos + dot_offset);                                                        //pause
            DrawHelpWords(pos + dot_offset, -6, 12, game.LS("AX_PAUSE"));

            dot_offset.x = 185;
            dot_offset.y = -190;
            DrawHelpDot(pos + dot_offset);                                                        //next
            DrawHelpWords(pos + dot_offset, 6, -12, game.LS("AX_GIRL_NEXT"));

            dot_offset.x = -185;
            dot_offset.y = -190;
            DrawHelpDot(pos + dot_offset);                                                        //prev
            DrawHelpWords(pos + dot_offset, -6, -12, game.LS("AX_GIRL_PREV"));


            // Two full-width hint lines sit 90 and 124 below the page centre, under the controller
            // art.
            pos.y += 50;
            DrawHelpLine(pos + Vector2.up * 40, game.LS("AX_LOST"));
            DrawHelpLine(pos + Vector2.up * 74, game.LS("AX_LOST2"));
            
            pos.x = position.x;
            pos.y = position.y + 266;
            SelectAndDrawCNItem(game.LS("MENU_BACK"), -1, pos, 0, false, string.Empty);

            game.cur_font = game.font[0];        //use default fonts
        }

        /// <summary>
        /// A 10-size dark disc with a 6-size highlight disc on top makes a ringed dot.
        /// </summary>
        public void DrawHelpDot(Vector2 pos)
        {
            game.DrawQuadUI(pos, 10, 10, game.C_ui_bg2, 1f, (int)AtlasIndex0.CIRCLE_SOLID_TINY);
            game.DrawQuadUI(pos, 6, 6, game.C_ui_hi3, 1f, (int)AtlasIndex0.CIRCLE_SOLID_TINY);
        }

        /// <summary>
        /// Draws a two-dot leader followed by a label box. With xoff 14 and yoff 0: a 0.4 lead-in
        /// moves to 5.6, the dots land at 19.6 and 33.6, the 1.8 step adds 25.2 to reach 58.8, and
        /// HELP_SZ moves the box centre to 182.8. s2, when given, adds a second box 34 lower.
        /// </summary>
        public void DrawHelpWords(Vector2 pos, float xoff, float yoff, string s, string s2 = "")
        {
            pos.x += xoff * 0.4f;
            pos.y += yoff * 0.4f;
            for (int i = 0; i < 2; i++)
            {
                pos.x += xoff;
                pos.y += yoff;
                game.DrawQuadUI(pos, 6, 6, game.C_ui_bg3, 1f, (int)AtlasIndex0.CIRCLE_SOLID_TINY);
            }
            pos.x += xoff * 1.8f;
            pos.y += yoff * 1.8f;
            // Only the sign of xoff picks the box side. An xoff of 0 leaves the box centred on the
            // end of the leader, as for purely vertical leaders.
            if (xoff > 0)
            {
                pos.x += HELP_SZ;
            }
            else if (xoff < 0)
            {
                pos.x -= HELP_SZ;
            }

            game.DrawQuadBarHorizontal(pos, 15, 15, 248, game.C_ui_bg3, (int)AtlasIndex0.BOX2_CORNER);
            game.DrawQuadBarHorizontal(pos, 12, 12, 248, game.C_ui_bg0, (int)AtlasIndex0.BOX2_CORNER);
            DrawStringSmall(s, pos - Vector2.up * 2, 0.7f, StringOffset.CENTER, game.C_ui_hi3, 268f);

            // The default empty s2 skips the second box. Comparison is by value, so any empty
            // string counts as no second line.
            if (s2 != string.Empty)
            {
                pos.y += 34;

                game.DrawQuadBarHorizontal(pos, 15, 15, 248, game.C_ui_bg3, (int)AtlasIndex0.BOX2_CORNER);
                game.DrawQuadBarHorizontal(pos, 12, 12, 248, game.C_ui_bg0, (int)AtlasIndex0.BOX2_CORNER);

                DrawStringSmall(s2, pos - Vector2.up * 2, 0.7f, StringOffset.CENTER, game.C_ui_hi3, 268f);
            }
        }

        /// <summary>
        /// A single wide box for full sentences. Its 392 width limit is larger than the 268 limit
        /// of the label boxes.
        /// </summary>
        public void DrawHelpLine(Vector2 pos, string s)
        {
            game.DrawQuadBarHorizontal(pos, 15, 15, 372f, game.C_ui_bg3, (int)AtlasIndex0.BOX2_CORNER);
            game.DrawQuadBarHorizontal(pos, 12, 12, 372f, game.C_ui_bg0, (int)AtlasIndex0.BOX2_CORNER);

            DrawStringSmall(s, pos - Vector2.up * 2, 0.7f, StringOffset.CENTER, game.C_ui_hi3, 392);
        }

        /// <summary>
        /// Lists every achievement, one line each, 25 apart and starting 42 below the title. Back
        /// is at selection 0, and on the Steam build an extra button at selection 1 opens the
        /// external achievements list.
        /// </summary>
        public void DrawAchievementsMenu()
        {
            Vector2 pos = position;

            game.DrawQuadUI(pos, 640f, 480f, game.C_ui_bg0a, 1f);

            game.cur_font = game.font[1];        //use custom fonts

            //LARGE TITLE
            pos.y -= 290;
            DrawSmallCNTitle(pos, game.LS("ACHIEVEMENTS"));

            pos.y += 42;
            for (int i = 0; i < (int)AchieveType.NUM_ACHIEVEMENTS; i++)
            {
                DrawAchievementLine(pos, i);
                pos.y += 25;
            }

            // The frame is placed 250 above the y reached after the last line, so its centre moves
            // with the number of achievements.
            game.DrawFrameCenter(pos - Vector2.up * (140 + 110), 15f, 15f, 1000f, 450f, game.C_ui_bg5);

            pos.y = position.y + 266;
            if (game.steam_version)
            {
                pos.x = position.x - 250;
                SelectAndDrawCNItem(game.LS("MENU_BACK"), -1, pos, 0, false, string.Empty);
                pos.x = position.x + 250;
                SelectAndDrawCNItem(game.LS("MENU_STEAM_ACHIEVEMENTS"), -1, pos, 1, false, string.Empty);
            }
            else
            {
                pos.x = position.x;
                SelectAndDrawCNItem(game.LS("MENU_BACK"), -1, pos, 0, false, string.Empty);
            }

            game.cur_font = game.font[0];        //use default fonts
        }

        /// <summary>
        /// Draws one achievement row. A completed row gets a solid bar with dark text; an
        /// unfinished row gets a faint stripe on even rows only, so unfinished rows alternate. The
        /// right side shows a completion word, a count, or progress against the goal.
        /// </summary>
        public void DrawAchievementLine(Vector2 pos, int i)
        {
            bool completed = game.achieve_manager.achieve_complete[i];

            if (completed)
            {
                if (i % 2 == 0)
                {
                    game.DrawQuadBarHorizontal(pos, 11.5f, 11.5f, 1004f, game.C_ui_bg4, (int)AtlasIndex0.BOX_SOLID);
                }
                else
                {
                    game.DrawQuadBarHorizontal(pos, 11.5f, 11.5f, 1004f, game.C_ui_bg4, (int)AtlasIndex0.BOX_SOLID);
                }

                pos.x -= 500;
                DrawStringSmall(game.achieve_manager.achieve_desc[i].ToUpper(), pos - Vector2.up * 1.5f, 0.7f, StringOffset.LEFT, game.C_ui_bg0, 800f);

                pos.x += 1000;
                // A completed entry shows the completion word when it is a one-step goal or when
                // achieve_c_stat is false for it. Otherwise it shows its stored value.
                if (game.achieve_manager.achieve_goal[i] == 1 || !game.achieve_manager.achieve_c_stat[i])
                {
                    DrawStringSmall(game.LS("ACH_COMPLETE"), pos - Vector2.up * 1.5f, 0.7f, StringOffset.RIGHT, game.C_ui_bg0);
                }
                else
                {
                    DrawStringSmall(RGlobal.ConvertToScore(game.achieve_manager.achieve_value[i]), pos - Vector2.up * 1.5f, 0.7f, StringOffset.RIGHT, game.C_ui_bg0);
                }
            }
            else
            {
                if (i % 2 == 0)
                {
                    Color stripe = game.C_ui_bg0b;
                    stripe.a = 0.5f;
                    game.DrawQuadBarHorizontal(pos, 12.5f, 12.5f, 1002f, stripe, (int)AtlasIndex0.BOX_SOLID);
                }

                pos.x -= 500;
                DrawStringSmall(game.achieve_manager.achieve_desc[i].ToUpper(), pos - Vector2.up * 1.5f, 0.7f, StringOffset.LEFT, game.C_ui_bg4, 800f);

                pos.x += 1000;
                // For unfinished entries: a one-step goal shows a not-yet word; the listed special
                // entry shows its value over a fixed 5; any other entry shows value over goal,
                // both formatted by ConvertToScore.
                if (game.achieve_manager.achieve_goal[i] == 1)
                {
                    DrawStringSmall(game.LS("ACH_NOT_YET"), pos - Vector2.up * 1.5f, 0.7f, StringOffset.RIGHT, game.C_ui_bg4);
                }
                else if (i == (int)AchieveType.VAR_X_ROBOTS_ALL_WEAPONS)
                {
                    DrawStringSmall(RGlobal.ConvertToScore(game.achieve_manager.achieve_value[i]) + " / 5", pos - Vector2.up * 1.5f, 0.7f, StringOffset.RIGHT, game.C_ui_bg4);
                }
                else
                {
                    DrawStringSmall(RGlobal.ConvertToScore(game.achieve_manager.achieve_value[i]) + " / " + RGlobal.ConvertToScore(game.achieve_manager.achieve_goal[i]), pos - Vector2.up * 1.5f, 0.7f, StringOffset.RIGHT, game.C_ui_bg4);
                }
            }
        }

        /// <summary>
        /// The heading helpers below share one pattern, a horizontal bar with centred text, and
        /// differ only in bar width and colours. Minor is 400, major 500, small 300 and large 500
        /// on the dark colour. DrawCNLine draws the text alone.
        /// </summary>
        public void DrawCNLine(Vector2 pos, string s)
        {
            DrawStringSmall(s, pos - Vector2.up * 2, 0.85f, StringOffset.CENTER, game.C_ui_bg3);
        }

        public void DrawMinorCNTitle(Vector2 pos, string s)
        {
            game.DrawQuadBarHorizontal(pos, 20, 20, 400, game.C_ui_bg1, (int)AtlasIndex0.BOX2_CORNER);
            DrawStringSmall(s, pos - Vector2.up * 2, 0.85f, StringOffset.CENTER, game.C_ui_bg0b);
        }

        public void DrawMajorCNTitle(Vector2 pos, string s)
        {
            game.DrawQuadBarHorizontal(pos, 20, 20, 500, game.C_ui_bg3, (int)AtlasIndex0.BOX2_CORNER);
            DrawStringSmall(s, pos - Vector2.up * 2, 1f, StringOffset.CENTER, game.C_ui_hi3);
        }

        public void DrawSmallCNTitle(Vector2 pos, string s)
        {
            game.DrawQuadBarHorizontal(pos, 20, 20, 300, game.C_ui_bg0, (int)AtlasIndex0.BOX2_CORNER);
            DrawStringSmall(s, pos - Vector2.up * 2, 1f, StringOffset.CENTER, game.C_ui_bg2);
        }

        public void DrawLargeCNTitle(Vector2 pos, string s)
        {
            game.DrawQuadBarHorizontal(pos, 20, 20, 500, game.C_ui_bg0, (int)AtlasIndex0.BOX2_CORNER);
            DrawStringSmall(s, pos - Vector2.up * 2, 1f, StringOffset.CENTER, game.C_ui_bg2);
        }

        /// <summary>
        /// Key-binding page for keyboard or gamepad. Selection 0 toggles which device is listed, 1
        /// to 12 are the bindings (odd numbers in the left column, even in the right), 13 is Reset
        /// and 14 is Back. Up and down therefore step between the two columns.
        /// </summary>
        public void DrawPCControlsMenu()
        {
            Vector2 pos = position;

            game.DrawQuadUI(pos, 640f, 480f, game.C_ui_bg0a, 1f);

            game.cur_font = game.font[1];        //use custom fonts

            //LARGE TITLE
            pos.y -= 290;
            DrawSmallCNTitle(pos, game.LS("MENU_CONTROLS"));

            pos.y = position.y - 242;
            SelectAndDrawCNFlat(game.LS("MENU_SHOW_KB_GP"), pos - Vector2.right * 212, 0, false);
            DrawSimpleOptionFlat(pos + Vector2.right * 212, game.ShowKBGPName(), game.menu_selection == 0);

            // Vertical step between binding rows. Each column holds six rows starting 64 below the
            // toggle.
            float gap = 73;

            pos.x = position.x - 250;
            pos.y += 64;
            if (game.show_kb)
            {
                DrawControlOption(pos, game.LS("AX_MOVE_UP"), 1, game.controller.kc_kb_up, false, true);
                pos.y += gap;
                DrawControlOption(pos, game.LS("AX_MOVE_LEFT"), 3, game.controller.kc_kb_left, false, true);
                pos.y += gap;
                DrawControlOption(pos, game.LS("AX_EXIT"), 5, game.controller.kc_kb_exit, false, true);
                pos.y += gap;
                DrawControlOption(pos, game.LS("AX_PUNCH_LEFT"), 7, game.controller.kc_kb_fire_left, false, true);
                pos.y += gap;
                DrawControlOption(pos, game.LS("AX_DASH"), 9, game.controller.kc_kb_dash, false, true);
                pos.y += gap;
                DrawControlOption(pos, game.LS("AX_GIRL_PREV"), 11, game.controller.kc_kb_girl_prev, false, true);


                pos.y = position.y - 242;
                pos.x = position.x + 250;
                pos.y += 64;
                DrawControlOption(pos, game.LS("AX_MOVE_DOWN"), 2, game.controller.kc_kb_down, false, true);
                pos.y += gap;
                DrawControlOption(pos, game.LS("AX_MOVE_RIGHT"), 4, game.controller.kc_kb_right, false, true);
                pos.y += gap;
                // On keyboard the Pause binding is drawn faded with no hit test, so it cannot be
                // selected with the pointer. Its gamepad counterpart stays selectable.
                DrawControlOption(pos, game.LS("AX_PAUSE"), 6, game.controller.kc_kb_pause, true, true);
                pos.y += gap;
                DrawControlOption(pos, game.LS("AX_PUNCH_RIGHT"), 8, game.controller.kc_kb_fire_right, false, true);
                pos.y += gap;
                DrawControlOption(pos, game.LS("AX_WEAPON"), 10, game.controller.kc_kb_weapon, false, true);
                pos.y += gap;
                DrawControlOption(pos, game.LS("AX_GIRL_NEXT"), 12, game.controller.kc_kb_girl_next, false, true);
            }
            else
            {
                DrawControlOption(pos, game.LS("AX_MOVE_UP"), 1, game.controller.kc_gp_up);
                pos.y += gap;
                DrawControlOption(pos, game.LS("AX_MOVE_LEFT"), 3, game.controller.kc_gp_left);
                pos.y += gap;
                DrawControlOption(pos, game.LS("AX_EXIT"), 5, game.controller.kc_gp_exit);
                pos.y += gap;
                DrawControlOption(pos, game.LS("AX_PUNCH_LEFT"), 7, game.controller.kc_gp_fire_left);
                pos.y += gap;
                DrawControlOption(pos, game.LS("AX_DASH"), 9, game.controller.kc_gp_dash);
                pos.y += gap;
                DrawControlOption(pos, game.LS("AX_GIRL_PREV"), 11, game.controller.kc_gp_girl_prev);


                pos.y = position.y - 242;
                pos.x = position.x + 250;
                pos.y += 64;
                DrawControlOption(pos, game.LS("AX_MOVE_DOWN"), 2, game.controller.kc_gp_down);
                pos.y += gap;
                DrawControlOption(pos, game.LS("AX_MOVE_RIGHT"), 4, game.controller.kc_gp_right);
                pos.y += gap;
                DrawControlOption(pos, game.LS("AX_PAUSE"), 6, game.controller.kc_gp_pause);
                pos.y += gap;
                DrawControlOption(pos, game.LS("AX_PUNCH_RIGHT"), 8, game.controller.kc_gp_fire_right);
                pos.y += gap;
                DrawControlOption(pos, game.LS("AX_WEAPON"), 10, game.controller.kc_gp_weapon);
                pos.y += gap;
                DrawControlOption(pos, game.LS("AX_GIRL_NEXT"), 12, game.controller.kc_gp_girl_next);
            }


            pos.x = position.x;
            pos.y = position.y + 266 + 26;
            SelectAndDrawCNFlat(game.LS("MENU_BACK"), pos, 14);
            pos.y -= 44;
            SelectAndDrawCNFlat(game.LS("MENU_RESET"), pos, 13);

            // While game.sub_state is above 1 the page waits for a key. A dim overlay and a
            // press-a-button title cover the list, and only the title quads are scaled up.
            if (game.sub_state > 1)
            {
                game.DrawQuadUI(position, 640f, 480f, game.C_ui_bg0c, 0.8f);
                // The quad index is taken after the overlay and before the title, so
                // PreviousQuadsScale enlarges just the title by 1.5 around the page centre.
                int q_index = game.quadIndex;
                DrawLargeCNTitle(position, game.LS("MENU_PRESS_BUTTON"));
                game.PreviousQuadsScale(q_index, position, 1.5f);
            }

            game.cur_font = game.font[0];        //use default fonts
        }

        /// <summary>
        /// One binding row. The outline bar and key icon sit 15 below the given point, and the
        /// selectable label sits 17 above it, so a row spans the 73 row gap.
        /// </summary>
        public void DrawControlOption(Vector2 pos, string label, int selection, KeyCode kc, bool locked = false, bool kb = false)
        {
            pos.y += 15f;
            bool hi = selection == game.menu_selection;
            game.DrawQuadBarHorizontal(pos, 19, 19, 370.5f, hi ? game.C_ui_bg3 : game.C_ui_bg1, (int)AtlasIndex0.BOX2_OUTLINE);

            // The kb flag picks keyboard or gamepad key art inside DrawKeyButton.
            DrawKeyButton(pos, kc, kb);

            pos.y -= 32;

            SelectAndDrawCNFlat(label, pos, selection, locked);
        }

        /// <summary>
        /// Draws a key or button name as an icon and returns half its drawn width plus a 15 margin.
        /// It temporarily switches to the custom font and restores the caller's font on every path,
        /// including the early return.
        /// </summary>
        public float DrawKeyButton(Vector2 pos, KeyCode kc, bool kb, bool backdrop = false)
        {
            FontInfo tempFont = game.cur_font;
            game.cur_font = game.font[1];

            string key_name = game.KeyCodeName(kc);
            // The bar width grows with the name length: "SPACE" has 5 characters, giving a width
            // of (5 - 1) * 13 = 52 and a return value of 52 / 2 + 15 = 41. A one-character name
            // takes the square path and returns 15.
            float len = key_name.Length;

            // The first texture is the key face and the second is the darker outline drawn behind
            // it when backdrop is set.
            int tex_1 = kb ? (int)AtlasIndex0.CP_KEYBOARD : (int)AtlasIndex0.CP_GAMEPAD;
            int tex_back = kb ? (int)AtlasIndex0.CP_KEYBOARD2 : (int)AtlasIndex0.CP_GAMEPAD2;

            float key_width = 0;
            if (len > 1)
            {
                key_width = (len - 1) * 13;


                if (backdrop)
                {
                    game.DrawQuadBarHorizontal(pos, 15, 15, key_width, game.C_ui_bg0, tex_back);
                }

                game.DrawQuadBarHorizontal(pos, 13, 13, key_width, game.C_ui_hi2, tex_1);

                DrawStringSmall(key_name, pos - Vector2.up * 2, 0.55f, StringOffset.CENTER, game.C_ui_hi3);
            }
            else
            {
                // "-" appears to mark an unbound key. With backdrop it draws nothing and returns
                // 0; without it, the dash is drawn as plain text with no key art. An empty name
                // takes the square path below.
                if (key_name != "-")
                {
                    if (backdrop)
                    {
                        game.DrawQuadUI(pos, 15, 15, game.C_ui_bg0, 1f, tex_back);
                    }

                    game.DrawQuadUI(pos, 13, 13, game.C_ui_hi2, 1f, tex_1);
                    DrawStringSmall(key_name, pos - Vector2.up * 2, 0.6f, StringOffset.CENTER, game.C_ui_hi2);
                }
                else
                {
                    if (backdrop)
                    {
                        game.cur_font = tempFont;
                        return 0;
                    }

                    DrawStringSmall(key_name, pos - Vector2.up * 2, 0.6f, StringOffset.CENTER, game.C_ui_hi3);
                }
            }

            game.cur_font = tempFont;

            return key_width / 2f + 15f;
        }

        /// <summary>
        /// Touch-control settings page: stick sensitivity, control flip and gamepad permission at
        /// selections 0 to 2, the adjust-positions page at 3, and Back at 4. Each value box sits
        /// 500 right of its label.
        /// </summary>
        public void DrawControlsMenu()
        {
            Vector2 pos = position;

            game.DrawQuadUI(pos, 640f, 480f, game.C_ui_bg0a, 1f);

            game.cur_font = game.font[1];        //use custom fonts

            //LARGE TITLE
            pos.y -= 290;
            DrawSmallCNTitle(pos, game.LS("MENU_CONTROLS"));

            pos.x = position.x - 250;
            pos.y = position.y - 204;
            pos.y += 44;
            SelectAndDrawCNItem(game.LS("MENU_VC_SENSITIVITY"), -1, pos, 0, false);
            DrawSimpleOption(pos + Vector2.right * 500, game.LS(game.StickSizeName(-1)), game.menu_selection == 0);
            pos.y += 88;
            SelectAndDrawCNItem(game.LS("MENU_CONTROL_FLIP"), -1, pos, 1, false);
            DrawSimpleOption(pos + Vector2.right * 500, game.opt_vc_flip ? game.LS("MENU_ON") : game.LS("MENU_OFF"), game.menu_selection == 1);
            pos.y += 88;
            SelectAndDrawCNItem(game.LS("MENU_CONTROL_GAMEPAD"), -1, pos, 2, false);
            DrawSimpleOption(pos + Vector2.right * 500, game.opt_allow_gamepad ? game.LS("MENU_ON") : game.LS("MENU_OFF"), game.menu_selection == 2);
            pos.y += 88;

            pos.x = position.x;

            SelectAndDrawCNItem(game.LS("MENU_ADJUST_POS"), -1, pos, 3, false);

            pos.y = position.y + 266;
            SelectAndDrawCNItem(game.LS("MENU_BACK"), -1, pos, 4, false);

            game.cur_font = game.font[0];        //use default fonts
        }

        /// <summary>
        /// Mobile graphics page with four quality settings at selections 0 to 3, named through HMO
        /// or HML, and Back at 4.
        /// </summary>
        public void DrawGraphicsMenu()
        {
            Vector2 pos = position;

            game.DrawQuadUI(pos, 640f, 480f, game.C_ui_bg0a, 1f);

            game.cur_font = game.font[1];        //use custom fonts

            //LARGE TITLE
            pos.y -= 290;
            DrawSmallCNTitle(pos, game.LS("MENU_GRAPHICS"));

            pos.x = position.x - 250;
            pos.y = position.y - 204;
            pos.y += 44;
            SelectAndDrawCNItem(game.LS("MENU_DETAIL_TEXTURES"), -1, pos, 0, false);
            DrawSimpleOption(pos + Vector2.right * 500, game.HMO(game.opt_gfx_detail), game.menu_selection == 0);
            pos.y += 88;
            SelectAndDrawCNItem(game.LS("MENU_PARTICLES"), -1, pos, 1, false);
            DrawSimpleOption(pos + Vector2.right * 500, game.HML(game.opt_gfx_particles), game.menu_selection == 1);
            pos.y += 88;
            SelectAndDrawCNItem(game.LS("MENU_GAME_TEXTURES"), -1, pos, 2, false);
            DrawSimpleOption(pos + Vector2.right * 500, game.HML(game.opt_gfx_tex), game.menu_selection == 2);
            pos.y += 88;
            SelectAndDrawCNItem(game.LS("MENU_UI_TEXTURES"), -1, pos, 3, false);
            DrawSimpleOption(pos + Vector2.right * 500, game.HML(game.opt_gfx_texui), game.menu_selection == 3);

            pos.x = position.x;
            pos.y = position.y + 266;
            SelectAndDrawCNItem(game.LS("MENU_BACK"), -1, pos, 4, false);

            game.cur_font = game.font[0];        //use default fonts
        }

        /// <summary>
        /// Desktop graphics page. Selections 0 to 3 are preset, resolution, fullscreen and vsync; 4
        /// applies the chosen settings, 5 closes or goes back, and 6 opens the advanced page.
        /// </summary>
        public void DrawPCGraphicsMenu()
        {
            Vector2 pos = position;

            game.DrawQuadUI(pos, 640f, 480f, game.C_ui_bg0a, 1f);

            game.cur_font = game.font[1];        //use custom fonts

            //LARGE TITLE
            pos.y -= 290;
            DrawSmallCNTitle(pos, game.LS("MENU_GRAPHICS"));

            pos.x = position.x - 250;
            pos.y = position.y - 204;

            SelectAndDrawCNItem(game.LS("GFX_CUSTOM_LIST"), -1, pos, 0, false);
            DrawSimpleOption(pos + Vector2.right * 500, game.GFXCustomName(), game.menu_selection == 0);
            pos.y += 88;
            SelectAndDrawCNItem(game.LS("GFX_RESOLUTION"), -1, pos, 1, false);
            DrawSimpleOption(pos + Vector2.right * 500, game.GFXResolutionName(), game.menu_selection == 1);
            pos.y += 88;
            // Fullscreen is drawn faded and cannot be hovered when game.opt_gfx_res_custom is set.
            SelectAndDrawCNItem(game.LS("GFX_FULLSCREEN"), -1, pos, 2, game.opt_gfx_res_custom);
            DrawSimpleOption(pos + Vector2.right * 500, game.opt_gfx_fullscreen ? game.LS("MENU_ON") : game.LS("MENU_OFF"), game.menu_selection == 2);
            pos.y += 88;
            SelectAndDrawCNItem(game.LS("GFX_VSYNC"), -1, pos, 3, false);
            DrawSimpleOption(pos + Vector2.right * 500, game.opt_gfx_vsync ? game.LS("MENU_ON") : game.LS("MENU_OFF"), game.menu_selection == 3);

            pos.x = position.x;
            pos.y += 88;
            // Apply is faded until CanApplyRes reports that the chosen settings can be applied.
            SelectAndDrawCNItem(game.LS("GFX_APPLY"), -1, pos, 4, !game.CanApplyRes());

            pos.x = position.x + 250;
            pos.y = position.y + 266;
            SelectAndDrawCNItem(game.LS("GFX_ADVANCED"), -1, pos, 6, false);

            pos.x = position.x - 250;
            // On the first visit the exit button is labelled Close and stays faded until settings
            // have been applied once. Later visits show an always-active Back.
            if (game.gfx_first_time)
            {
                SelectAndDrawCNItem(game.LS("MENU_CLOSE"), -1, pos, 5, !game.gfx_applied);
            }
            else
            {
                SelectAndDrawCNItem(game.LS("MENU_BACK"), -1, pos, 5, false);
            }

            game.cur_font = game.font[0];        //use default fonts
        }

        public void DrawPCAdvancedMenu()
        {
            Vector2 pos = position;

            game.DrawQuadUI(pos, 640f, 480f, game.C_ui_bg0a, 1f);

            game.cur_font = game.font[1];        //use custom fonts

            //LARGE TITLE
            pos.y -= 290;
            DrawLargeCNTitle(pos, game.LS("GFX_ADVANCED"));


            pos.x = position.x - 250;
            pos.y = position.y - 204;
            SelectAndDrawCNItem(game.LS("MENU_PARTICLES"), -1, pos, 0, false);
            DrawSimpleOption(pos + Vector2.right * 500, game.HML(game.opt_gfx_particles), game.menu_selection == 0);
            pos.y += 88;
            // The second argument string becomes a faded subtitle under the label, noting which
            // visual style the option applies to.
            SelectAndDrawCNItem(game.LS("GFX_PIXELATE"), -1, pos, 1, false, game.LS("GFX_CLASSIC_ONLY"));
            DrawSimpleOption(pos + Vector2.right * 500, game.HMO(game.opt_gfx_pixel), game.menu_selection == 1);
            pos.y += 88;
            SelectAndDrawCNItem(game.LS("GFX_BLOOM"), -1, pos, 2, false, game.LS("GFX_MODERN_ONLY"));
            DrawSimpleOption(pos + Vector2.right * 500, game.opt_gfx_bloom ? game.LS("MENU_ON") : game.LS("MENU_OFF"), game.menu_selection == 2);
            pos.y += 88;
            SelectAndDrawCNItem(game.LS("GFX_CONTRAST"), -1, pos, 3, false, game.LS("GFX_MODERN_ONLY"));
            DrawSimpleOption(pos + Vector2.right * 500, game.opt_gfx_contrast ? game.LS("MENU_ON") : game.LS("MENU_OFF"), game.menu_selection == 3);
            pos.y += 88;
            SelectAndDrawCNItem(game.LS("GFX_BLUR"), -1, pos, 4, false, game.LS("GFX_MODERN_ONLY"));
            DrawSimpleOption(pos + Vector2.right * 500, game.opt_gfx_blur ? game.LS("MENU_ON") : game.LS("MENU_OFF"), game.menu_selection == 4);

            pos.x = position.x;
            pos.y = position.y + 266;
            SelectAndDrawCNItem(game.LS("MENU_BACK"), -1, pos, 5, false);

            game.cur_font = game.font[0];        //use default fonts
        }

        /// <summary>
        /// Mobile settings page: effect and music volume, language, cloud sync, then Controls and
        /// Graphics side by side at 4 and 5, with Back at 6.
        /// </summary>
        public void DrawSettingsMenu()
        {
            Vector2 pos = position;

            game.DrawQuadUI(pos, 640f, 480f, game.C_ui_bg0a, 1f);

            game.cur_font = game.font[1];        //use custom fonts

            //LARGE TITLE
            pos.y -= 290;
            DrawSmallCNTitle(pos, game.LS("MENU_SETTINGS"));

            pos.x = position.x - 250;
            pos.y = position.y - 204;
            
            SelectAndDrawCNItem(game.LS("OPT_SFX"), -1, pos, 0, false);
            DrawVolumeOption(pos + Vector2.right * 500, game.opt_volume_sfx, game.menu_selection == 0);
            pos.y += 88;
            SelectAndDrawCNItem(game.LS("OPT_MUSIC"), -1, pos, 1, false);
            DrawVolumeOption(pos + Vector2.right * 500, game.opt_volume_music, game.menu_selection == 1);
            pos.y += 88;
            SelectAndDrawCNItem(game.LS("OPT_LANGUAGE"), -1, pos, 2, false);
            DrawSimpleOption(pos + Vector2.right * 500, game.LS(game.LanguageName(-1)), game.menu_selection == 2);
            pos.y += 88;
            SelectAndDrawCNItem(game.LS("OPT_ICLOUD"), -1, pos, 3, false);
            DrawSimpleOption(pos + Vector2.right * 500, game.LS(game.opt_icloud ? "MENU_ON" : "MENU_OFF"), game.menu_selection == 3);
            pos.y += 88;
            pos.x = position.x - 250;

            SelectAndDrawCNItem(game.LS("MENU_CONTROLS"), -1, pos, 4, false);

            pos.x = position.x + 250;
            SelectAndDrawCNItem(game.LS("MENU_GRAPHICS"), -1, pos, 5, false);

            pos.x = position.x;
            pos.y = position.y + 266;
            
            SelectAndDrawCNItem(game.LS("MENU_BACK"), -1, pos, 6, false);

            game.cur_font = game.font[0];        //use default fonts
        }

        public void DrawPCSettingsMenu()
        {
            Vector2 pos = position;

            game.DrawQuadUI(pos, 640f, 480f, game.C_ui_bg0a, 1f);

            game.cur_font = game.font[1];        //use custom fonts

            //LARGE TITLE
            pos.y -= 290;
            DrawSmallCNTitle(pos, game.LS("MENU_SETTINGS"));

            pos.x = position.x - 250;
            pos.y = position.y - 204;

            pos.y += 44;

            // The desktop settings page adds the visual style at selection 0, which pushes the
            // volume and language rows down one position compared with the mobile page.
            SelectAndDrawCNItem(game.LS("OPT_STYLE"), -1, pos, 0, false);
            DrawSimpleOption(pos + Vector2.right * 500, game.VisualStyle(), game.menu_selection == 0);
            pos.y += 88;
            SelectAndDrawCNItem(game.LS("OPT_SFX"), -1, pos, 1, false);
            DrawVolumeOption(pos + Vector2.right * 500, game.opt_volume_sfx, game.menu_selection == 1);
            pos.y += 88;
            SelectAndDrawCNItem(game.LS("OPT_MUSIC"), -1, pos, 2, false);
            DrawVolumeOption(pos + Vector2.right * 500, game.opt_volume_music, game.menu_selection == 2);
            pos.y += 88;
            SelectAndDrawCNItem(game.LS("OPT_LANGUAGE"), -1, pos, 3, false);
            DrawSimpleOption(pos + Vector2.right * 500, game.LS(game.LanguageName(-1)), game.menu_selection == 3);



            pos.x = position.x;
            pos.y = position.y + 266;

            SelectAndDrawCNItem(game.LS("MENU_BACK"), -1, pos, 4, false);

            game.cur_font = game.font[0];        //use default fonts
        }

        public void DrawSimpleOption(Vector2 pos, string s, bool highlight)
        {
            Color light = game.C_ui_bg1;
            Color txt_hi = game.C_ui_hi3;

            // The outline uses the same 41 height and 400 width as a boxed menu item, so a value
            // box lines up with its label. It is brighter when its row is selected.
            game.DrawQuadBarHorizontal(pos, 41, 41, 400, highlight ? game.C_ui_bg3 : light, (int)AtlasIndex0.BOX2_OUTLINE);

            DrawStringSmall(s, pos - Vector2.up * 2, 0.8f, StringOffset.CENTER, txt_hi);
        }

        public void DrawSimpleOptionFlat(Vector2 pos, string s, bool highlight)
        {
            Color light = game.C_ui_bg1;
            Color txt_hi = game.C_ui_hi3;

            game.DrawQuadBarHorizontal(pos, 17, 17, 380, highlight ? game.C_ui_bg3 : light, (int)AtlasIndex0.BOX2_OUTLINE);

            DrawStringSmall(s, pos - Vector2.up * 2, 0.8f, StringOffset.CENTER, txt_hi);
        }

        /// <summary>
        /// Four rising bars light up while vol exceeds their index: vol 0 lights none, vol 2 lights
        /// the two shortest, and vol 4 or more lights all.
        /// </summary>
        public void DrawVolumeOption(Vector2 pos, int vol, bool highlight)
        {
            Color light = game.C_ui_bg1;
            Color dark = game.C_ui_bg2;
            Color volhi = game.C_ui_hi3;

            game.DrawQuadBarHorizontal(pos, 41, 41, 400, highlight ? game.C_ui_bg3 : light, (int)AtlasIndex0.BOX2_OUTLINE);

            // Bars sit 18 apart starting 27 left of centre, landing at -27, -9, 9 and 27, so the
            // group is centred on the value box.
            pos.x -= 27;
            for (int i = 0; i < 4; i++)
            {
                // Bar i has size 6 * (i + 1) and its centre moves down by (3 - i) * 6. The two add
                // to 24 for every bar, which gives them a shared bottom edge when sizes are
                // half-extents, as in TestMouseInRect's rectangle.
                game.DrawQuadUI(pos + Vector2.up * (((3 - i) * 6)), 6, 6 * (i + 1), vol > i ? volhi : dark);
                pos.x += 18;
            }
        }

        /// <summary>
        /// Desktop options hub. Five icon buttons, keyed by OptionsPCOption, open subpages, plus
        /// Close and a small Credits text button. The page also sets the title logo and draws a
        /// fixed build label at the lower left.
        /// </summary>
        public void DrawPCOptionsMenu()
        {
            Vector2 pos = position;

            game.DrawQuadUI(pos, 640f, 480f, game.C_ui_bg0a, 1f);

            pos.y -= 198;
            DrawTitleSimple(pos, 0.725f);

            // A small sprite is pinned 115 right of and 70 below the top-left UI corner,
            // independent of the page position.
            pos.x = RGame.UI_LEFT + 115;
            pos.y = RGame.UI_TOP + 70;
            game.DrawSpriteUI(pos, 0.35f, 0.35f, game.C_white, 1f, (int)AtlasIndex0.SPLIT_CN);

            game.cur_font = game.font[1];        //use custom fonts

            pos.x = position.x - 250;
            pos.y = position.y - 28;
            SelectAndDrawCNItem(game.LS("MENU_HELP"), (int)AtlasIndex0.SPLIT_ICON4, pos, (int)OptionsPCOption.OPTPC_HELP, false);
            pos.y += 88;
            SelectAndDrawCNItem(game.LS("ACHIEVEMENTS"), (int)AtlasIndex0.SPLIT_ICON5, pos, (int)OptionsPCOption.OPTPC_ACHIEVEMENTS, false);

            pos.x = position.x + 250;
            pos.y = position.y - 28;
            SelectAndDrawCNItem(game.LS("MENU_SETTINGS"), (int)AtlasIndex0.SPLIT_ICON3, pos, (int)OptionsPCOption.OPTPC_SETTINGS, false);
            pos.y += 88;
            SelectAndDrawCNItem(game.LS("MENU_CONTROLS"), (int)AtlasIndex0.SPLIT_ICON1, pos, (int)OptionsPCOption.OPTPC_CONTROLS, false);
            pos.x = position.x;
            pos.y += 88;
            SelectAndDrawCNItem(game.LS("MENU_GRAPHICS"), (int)AtlasIndex0.SPLIT_ICON6, pos, (int)OptionsPCOption.OPTPC_GRAPHICS, false);

            pos.x = position.x;
            pos.y = position.y + 266;
            SelectAndDrawCNItem(game.LS("MENU_CLOSE"), -1, pos, (int)OptionsPCOption.OPTPC_QUIT, false);
            pos.x += 408;
            SelectAndDrawTextItem(game.LS("MENU_CREDITS"), pos, (int)OptionsPCOption.OPTPC_CREDITS, false, -1, 300);
            pos.x = position.x - 408;
            DrawStringSmall("1.0.2", pos, 0.8f, StringOffset.CENTER, game.C_ui_bg1);

            // When game.opt_flash_allowed is false, a MENU_OFF word is drawn 35 above the build
            // label.
            if (!game.opt_flash_allowed)
            {
                pos.y -= 35;
                DrawStringSmall(game.LS("MENU_OFF"), pos, 0.8f, StringOffset.CENTER, game.C_ui_bg1);
            }

            game.cur_font = game.font[0];        //use default fonts
        }

        /// <summary>
        /// Mobile options hub, keyed by OptionsOption. It has the same two-column icon layout as
        /// the desktop hub, with different entries, plus terms and privacy text buttons stacked at
        /// the lower left.
        /// </summary>
        public void DrawOptionsMenu()
        {
            Vector2 pos = position;

            game.DrawQuadUI(pos, 640f, 480f, game.C_ui_bg0a, 1f);

            pos.y -= 198;
            DrawTitleSimple(pos, 0.725f);

            pos.x = RGame.UI_LEFT + 115;
            pos.y = RGame.UI_TOP + 70;
            game.DrawSpriteUI(pos, 0.35f, 0.35f, game.C_white, 1f, (int)AtlasIndex0.SPLIT_CN);

            game.cur_font = game.font[1];        //use custom fonts

            pos.x = position.x - 250;
            pos.y = position.y - 28;
            SelectAndDrawCNItem(game.LS("MENU_HELP"), (int)AtlasIndex0.SPLIT_ICON4, pos, (int)OptionsOption.OPT_HELP, false);
            pos.y += 88;
            SelectAndDrawCNItem(game.LS("MENU_SETTINGS"), (int)AtlasIndex0.SPLIT_ICON3, pos, (int)OptionsOption.OPT_SETTINGS, false);

            pos.x = position.x + 250;
            pos.y = position.y - 28;
            SelectAndDrawCNItem(game.LS("MORE_CN"), (int)AtlasIndex0.SPLIT_ICON1, pos, (int)OptionsOption.OPT_LEADERBOARD, false);
            pos.y += 88;
            SelectAndDrawCNItem(game.LS("RATE_GAME"), (int)AtlasIndex0.SPLIT_ICON2, pos, (int)OptionsOption.OPT_RATE, false);
            pos.x = position.x;
            pos.y += 88;
            SelectAndDrawCNItem(game.LS("ACHIEVEMENTS"), (int)AtlasIndex0.SPLIT_ICON5, pos, (int)OptionsOption.OPT_ACHIEVEMENTS, false);

            pos.x = position.x;
            pos.y = position.y + 266;
            SelectAndDrawCNItem(game.LS("MENU_CLOSE"), -1, pos, (int)OptionsOption.OPT_QUIT, false);
            pos.x += 408;
            SelectAndDrawTextItem(game.LS("MENU_CREDITS"), pos, (int)OptionsOption.OPT_CREDITS, false, -1, 300);
            pos.x = position.x - 408;
            // The two legal links sit 20 above and 20 below the bottom row, 408 left of centre.
            pos.y -= 20;
            SelectAndDrawTextItem(game.LS("TERMS_OF_USE"), pos, (int)OptionsOption.OPT_TERMS, false, -1, 300);
            pos.y += 40f;
            SelectAndDrawTextItem(game.LS("PRIVACY_POLICY"), pos, (int)OptionsOption.OPT_PRIVACY, false, -1, 300);

            game.cur_font = game.font[0];        //use default fonts
        }

        #region HELPER_FUNCTIONS

        /// <summary>
        /// Boxed menu item with optional icon and subtitle. It registers a pointer hit first, then
        /// draws, and a faded item is neither hit-tested nor highlighted. A fading-out element
        /// stops taking pointer input for all its items.
        /// </summary>
        public void SelectAndDrawCNItem(string s, int tex, Vector2 pos, int selection, bool fade = false, string s2 = "")
        {
            if (!fade_die && !fade)
            {
                TestMouseInRect(pos, CN_ITEM_W + CN_ITEM_W * 0.2f, CN_ITEM_H, selection);
            }

            // Highlight comes from game.menu_selection, which the hit test feeds indirectly
            // through game.mouse_menu_selection.
            bool hi = game.menu_selection == selection && !fade;

            // The quad count is recorded before drawing, so PreviousQuadsAlpha can dim only the
            // quads this item added: 0.5 when it is the current selection and 0.3 otherwise.
            int t = game.quadIndex;
            DrawCNItem(s, tex, pos, hi, s2);
            if (fade)
            {
                game.PreviousQuadsAlpha(t, game.menu_selection == selection ? 0.5f : 0.3f);
            }
        }

        /// <summary>
        /// Same flow as SelectAndDrawCNItem for the thinner flat bar, with a hit box of 208 by 18
        /// half-extents.
        /// </summary>
        public void SelectAndDrawCNFlat(string s, Vector2 pos, int selection, bool fade = false)
        {
            if (!fade_die && !fade)
            {
                TestMouseInRect(pos, CN_ITEM_W2 + 18, CN_ITEM_H2, selection);
            }

            bool hi = game.menu_selection == selection && !fade;

            int t = game.quadIndex;
            DrawCNFlat(s, pos, hi);
            if (fade)
            {
                game.PreviousQuadsAlpha(t, game.menu_selection == selection ? 0.5f : 0.3f);
            }
        }

        /// <summary>
        /// Draws a dark filled bar and then a light outline. Highlighting swaps to the bright pair
        /// and inverts the text colour to dark, so the selected item reads as dark text on a bright
        /// bar.
        /// </summary>
        public void DrawCNItem(string s, int tex, Vector2 pos, bool highlight, string s2 = "")
        {
            Color light, dark, hightxt;
            if (highlight)
            {
                light = game.C_ui_hi3;
                dark = game.C_ui_hi4;
                hightxt = game.C_ui_bg2;
            }
            else
            {
                light = game.C_ui_bg1;
                dark = game.C_ui_bg2;
                hightxt = game.C_ui_hi3;
            }

            game.DrawQuadBarHorizontal(pos, CN_ITEM_H, CN_ITEM_H, 400, dark, (int)AtlasIndex0.BOX2_CORNER);
            game.DrawQuadBarHorizontal(pos, 41, 41, 400, light, (int)AtlasIndex0.BOX2_OUTLINE);

            // A tex of -1 means text only. With a subtitle, the two lines sit 16 above and 16
            // below centre and the subtitle is drawn at half alpha and 0.6 scale.
            if (tex == -1)
            {
                if (s2 != string.Empty)
                {
                    DrawStringSmall(s, pos - Vector2.up * 16, 0.8f, StringOffset.CENTER, hightxt);
                    hightxt.a = 0.5f;
                    DrawStringSmall(s2, pos + Vector2.up * 16, 0.6f, StringOffset.CENTER, hightxt);
                }
                else
                {
                    DrawStringSmall(s, pos - Vector2.up * 2, 0.8f, StringOffset.CENTER, hightxt);
                }
            }
            else
            {
                // With an icon, the sprite sits CN_ITEM_W left of centre and the label starts
                // left-aligned 156 left of centre, just to its right.
                game.DrawSpriteUI(pos - Vector2.right * CN_ITEM_W, 0.22f, 0.22f, hightxt, 1f, tex);
                DrawStringSmall(s, pos - Vector2.right * 156 - Vector2.up * 2, 0.8f, StringOffset.LEFT, hightxt);
            }
        }

        public void DrawCNFlat(string s, Vector2 pos, bool highlight)
        {
            Color light, dark, hightxt;
            if (highlight)
            {
                light = game.C_ui_hi3;
                dark = game.C_ui_hi4;
                hightxt = game.C_ui_bg2;
            }
            else
            {
                light = game.C_ui_bg1;
                dark = game.C_ui_bg2;
                hightxt = game.C_ui_hi3;
            }

            // Flat version of DrawCNItem with no icon or subtitle: an 18 fill, a 19 outline and a
            // 380 width.
            game.DrawQuadBarHorizontal(pos, CN_ITEM_H2, CN_ITEM_H2, 380, dark, (int)AtlasIndex0.BOX2_CORNER);
            game.DrawQuadBarHorizontal(pos, 19, 19, 380, light, (int)AtlasIndex0.BOX2_OUTLINE);

            DrawStringSmall(s, pos - Vector2.up * 2, 0.8f, StringOffset.CENTER, hightxt);
        }
    
        #endregion

        /// <summary>
        /// A skip button with a play icon sits 280 above and 430 right of position, at selection 0.
        /// Its border slides with ai[1] and its icon with ai[2].
        /// </summary>
        public void DrawSkip()
        {
            Vector2 pos = position;

            pos.y -= 40 * 7;
            pos.x += 430;
            SelectAndDrawSmallItemIcon((int)AtlasIndex0.UI_PLAY, pos, 0, false, 1, true);
        }

        /// <summary>
        /// Boss health meter anchored 110 left of the right UI edge. Positive offsets slide its
        /// parts off the right side, and the fill flickers because its colour is lerped at a random
        /// point each frame.
        /// </summary>
        public void DrawBossMeter()
        {
            Vector2 pos = position;
            Vector2 offset = Vector2.zero;

            pos.x = RGame.UI_RIGHT - 110;
            // The outline slides with ai[6], while the fill and label slide with the later ai[8],
            // so the frame arrives before its contents.
            offset.x = ai[6] * ai[6] * SCR_W;
            float scale = 120f;
            Color light_color = game.C_ui_fg2;
            Color dark_color = Color.Lerp(game.C_ui_fg2, game.C_ui_fg4, UnityEngine.Random.Range(0f, 1f));

            DrawSlantBarOutline(pos + offset, scale * 2, 13f, light_color, 1f, (int)AtlasIndex0.SLANT_OUTLINE2R);

            offset.x = ai[8] * ai[8] * SCR_W;
            // The fill width scales with game.boss_pct. At 0.5 the 120 base becomes 60, and the
            // bar width passed is 60 * 2 - 1 = 119, against 240 for the outline.
            scale *= game.boss_pct;

            DrawSlantBar(pos + offset, scale * 2 - 1, 8, dark_color, 1f, (int)AtlasIndex0.SLANT2R);
            DrawSlantBar(pos + offset + Vector2.right * 60, 60, 13f, light_color, 1f, (int)AtlasIndex0.SLANT2R);

            DrawStringSmall(game.LS("BOSS_METER"), pos + offset + Vector2.right * 50f - Vector2.up * 1, 0.75f, StringOffset.CENTER, game.C_ui_fg0);
        }

        /// <summary>
        /// Subtitle-style dialog band at the game-provided line positions. The first line gets a
        /// shadow 2 down and right; the second line is chosen by elapsed time.
        /// </summary>
        public void DrawDialogPopup()
        {
            float a = alpha;
            // The starting quad index lets PreviousQuadsOffset move the whole band, text included,
            // while the popup fades.
            int t = game.quadIndex;
            game.DrawQuadUI(game.line_posbg, 640, 23, game.C_ui_bg0d);
            game.DrawQuadUI(game.line_posbg, 640, 21, game.C_ui_bg0b);

            game.DrawStringAlignLeft(display_string, game.line_pos1 + Vector2.one * 2, game.line_scl1, game.C_ui_fg0);
            game.DrawStringAlignLeft(display_string, game.line_pos1, game.line_scl1, game.C_ui_hi3);

            // anim_state3 is checked first. With anim_state2 = 2 and anim_state3 = 4: at time 1
            // the second line is display_string2, at 3 it is display_string3, and at 5 it is
            // display_string4. If both thresholds stay at Initialize's zero, display_string4 shows
            // from the first updated frame.
            string second_line = display_string2;
            if (anim_state3 < anim_state)
            {
                second_line = display_string4;
            }
            else if (anim_state2 < anim_state)
            {
                second_line = display_string3;
            }

            game.DrawStringAlignLeft(second_line, game.line_pos2, game.line_scl2, game.C_ui_hi3);

            // The band rises from 110 above its place. At alpha 0.5 the offset is (1 - 0.5)
            // squared times -110 = -27.5, and at alpha 1 no offset is applied.
            if (a < 1)
            {
                game.PreviousQuadsOffset(t, Vector2.up * (((1 - a) * (1 - a) * -110)));
            }
        }

        /// <summary>
        /// Pointer area with no drawing, 640 by 80 half-extents, that maps touches in a region onto
        /// a selection value.
        /// </summary>
        public void SelectInvisButton(Vector2 pos, int selection)
        {
            if (!fade_die)
            {
                TestMouseInRect(pos, 640, 80, selection);
            }
        }

        /// <summary>
        /// Round icon button, such as the pause X. The highlight follows menu_selection even when
        /// fade is set; fade only changes colours and blocks hit testing.
        /// </summary>
        public void SelectAndDrawXItem(int tex, Vector2 pos, int selection, bool fade, int a_idx)
        {
            if (!fade && !fade_die)
            {
                TestMouseInRect(pos, 30 * 1.5f, 30 * 1.5f, selection);
            }

            bool hi = game.menu_selection == selection;

            DrawXItem(tex, pos, hi, fade, a_idx);
        }

        public void DrawXItem(int tex, Vector2 pos, bool highlight, bool fade, int a_idx)
        {
            Vector2 offset = Vector2.zero;
            // The icon slides in from the left by ai squared times SCR_SLIDE.
            offset.x = ai[a_idx] * ai[a_idx] * -SCR_SLIDE;

            game.DrawQuadUI(pos + offset, 30, 30, game.C_ui_bg2, 1f, (int)AtlasIndex0.CIRCLE_SOLID);

            Color light, dark;
            if (fade)
            {
                light = game.C_ui_fg1;
                dark = game.C_ui_fg0;
            }
            else
            {
                if (highlight)
                {
                    light = Color.Lerp(game.C_ui_hi2, game.C_ui_hi3, UnityEngine.Random.Range(0.5f, 1f));
                    dark = game.C_ui_bg3;
                }
                else
                {
                    light = game.C_ui_fg3;
                    dark = game.C_ui_fg1;
                }
            }

            game.DrawQuadUI(pos + offset, 27, 27, game.C_ui_fg0, 1f, (int)AtlasIndex0.CIRCLE_SOLID);

            // The icon is drawn twice, a shadow 1 down and right and the face 1 up and left.
            // Classic style replaces the dark colour with half-alpha black; the same pattern
            // recurs in the other icon draws.
            game.DrawQuadUI(pos + Vector2.one + offset, 22, 22, game.opt_classic ? game.C_black : dark, game.opt_classic ? 0.5f : 1f, tex);
            game.DrawQuadUI(pos - Vector2.one + offset, 22, 22, light, 1f, tex);
        }

        /// <summary>
        /// Plain text button. Its hit box is TEXT_ITEM_W by TEXT_ITEM_H half-extents, and text
        /// longer than width_limit is constrained by the string helper.
        /// </summary>
        public void SelectAndDrawTextItem(string s, Vector2 pos, int selection, bool fade, int a_idx, float width_limit = -1)
        {
            if (!fade && !fade_die)
            {
                TestMouseInRect(pos, TEXT_ITEM_W, TEXT_ITEM_H, selection);
            }

            bool hi = game.menu_selection == selection;

            DrawTextItem(s, pos, hi, fade, a_idx, width_limit);

        }

        public void DrawTextItem(string s, Vector2 pos, bool highlight, bool fade, int a_idx, float width_limit)
        {
            Vector2 offset = Vector2.zero;
            // An a_idx of -1 skips the slide entirely. This is the only item drawer here that
            // accepts a negative index.
            if (a_idx > -1)
            {
                offset.x = ai[a_idx] * ai[a_idx] * -SCR_SLIDE;
            }

            Color light;
            if (fade)
            {
                light = game.C_ui_fg1;
            }
            else
            {
                if (highlight)
                {
                    light = Color.Lerp(game.C_ui_hi2, game.C_ui_hi3, UnityEngine.Random.Range(0.5f, 1f));
                }
                else
                {
                    light = game.C_ui_bg3;
                }
            }

            DrawStringSmall(s, pos + offset, 0.8f, StringOffset.CENTER, light, width_limit);
        }

        public void SelectAndDrawSmallItem(string s, Vector2 pos, int selection, bool fade, int a_idx, bool outline = false)
        {
            if (!fade && !fade_die)
            {
                // The 188 half-width hit box matches the 188 border that DrawSmallItem draws.
                TestMouseInRect(pos, SMALL_ITEM_W + 38, SMALL_ITEM_H, selection);
            }

            bool hi = game.menu_selection == selection;

            DrawSmallItem(s, pos, hi, fade, a_idx, outline);
        }

        /// <summary>
        /// Small pill button made of a border, two side caps, an outline and shadowed text. The
        /// border slides with ai[a_idx] and the rest with ai[a_idx + 1], so the frame arrives a
        /// step before its contents.
        /// </summary>
        public void DrawSmallItem(string s, Vector2 pos, bool highlight, bool fade, int a_idx, bool outline)
        {
            Vector2 offset = Vector2.zero;
            offset.x = ai[a_idx] * ai[a_idx] * -SCR_SLIDE;

            DrawSlantBorder(pos + offset, 188, BC_W, 4, game.C_ui_fg0, game.C_ui_fg1, 1f);

            //outline
            Color light;
            // The outline flag marks the currently active choice, for example the chosen visual
            // style. It draws a flickering bright ring and switches the text to a second colour.
            if (outline)
            {
                light = Color.Lerp(game.C_ui_hi2, game.C_ui_hi3, UnityEngine.Random.Range(0.5f, 1f));
                DrawSlantBarOutline(pos + offset, 190f, 42, light, 1f);
            }

            offset.x = ai[a_idx+1] * ai[a_idx+1] * -SCR_SLIDE;

            float mid_w = 164;
            float side_w = 4f + 4f;

            Color light2, dark;
            if (fade)
            {
                light = game.C_ui_fg1;
                dark = game.C_ui_fg0;
                light2 = light;
            }
            else
            {
                if (highlight)
                {
                    light = Color.Lerp(game.C_ui_hi2, game.C_ui_hi3, UnityEngine.Random.Range(0.5f, 1f));
                    if (outline)
                    {
                        light2 = Color.Lerp(game.C_ui_hi3, game.C_ui_hi4, UnityEngine.Random.Range(0.5f, 1f));
                    }
                    else
                    {
                        light2 = light;
                    }
                    dark = game.C_ui_bg3;
                }
                else
                {
                    light = game.C_ui_fg3;
                    if (outline)
                    {
                        light2 = game.C_ui_fg5;
                    }
                    else
                    {
                        light2 = light;
                    }
                    dark = game.C_ui_fg1;
                }
            }

            // The caps are centred at plus and minus (164 + 8) = 172 from centre, leaving the
            // middle free for the outline and text.
            DrawSlantSplit(pos + offset, mid_w, side_w, side_w, 28f, light, 1f);
            DrawSlantBarOutline(pos + offset, mid_w - 44, 28f, light, 1f);

            // Text wider than mid_w * 1.7, about 279, is constrained by the string helper.
            DrawStringSmallShadow(s, pos + offset, 1f, StringOffset.CENTER, light2, dark, mid_w*1.7f);
        }

        public void SelectAndDrawSmallItemIcon(int tex_index, Vector2 pos, int selection, bool fade, int a_idx, bool bg = false)
        {
            if (!fade && !fade_die)
            {
                // Icon buttons use the SMALL_ITEM_W and SMALL_ITEM_H half-extents without the
                // extra 38 that text buttons get.
                TestMouseInRect(pos, SMALL_ITEM_W, SMALL_ITEM_H, selection);
            }

            bool hi = game.menu_selection == selection;

            DrawSmallItemIcon(tex_index, pos, hi, fade, a_idx, bg);
        }

        public void SelectAndDrawSmallItemTab(int tex_index, Vector2 pos, int selection, bool fade, int a_idx, bool choice = false)
        {
            if (!fade && !fade_die)
            {
                TestMouseInRect(pos, SMALL_ITEM_W, SMALL_ITEM_H, selection);
            }

            // Tab selections start at 1, so tab n is shown as the open submenu when
            // game.pause_submenu is n - 1.
            bool selected = game.pause_submenu == selection - 1;
            bool hi = game.menu_selection == selection;

            DrawSmallItemTab(tex_index, pos, selected, fade, a_idx, choice, hi);
        }

        /// <summary>
        /// Pause submenu tab. The open tab uses a steady bright colour, a hovered tab flickers, and
        /// the tab flagged as next choice gets a raised backing plus shoulder-key icons 150 to each
        /// side.
        /// </summary>
        public void DrawSmallItemTab(int tex_index, Vector2 pos, bool highlight, bool fade, int a_idx, bool choice, bool mouse_hi)
        {
            Vector2 offset = Vector2.zero;
            offset.x = ai[a_idx] * ai[a_idx] * -SCR_SLIDE;

            float mid_w = 76;
            float side_w = 8;

            Color light, dark;
            if (fade)
            {
                light = game.C_ui_fg1;
                dark = game.C_ui_fg0;
            }
            else
            {
                if (highlight)
                {
                    light = game.C_ui_hi2;
                    dark = game.C_ui_bg3;
                }
                else
                {
                    if (mouse_hi)
                    {
                        light = Color.Lerp(game.C_ui_hi2, game.C_ui_hi3, UnityEngine.Random.Range(0.5f, 1f));
                    }
                    else
                    {
                        light = game.C_ui_fg3;
                    }

                    dark = game.C_ui_fg1;
                }
            }


            if (choice)
            {
                DrawSlantBar(pos + offset + Vector2.up * 4, mid_w + side_w + 16, 40f, game.C_ui_hi3, 1f, (int)AtlasIndex0.SLANT_BOTH1); 
                DrawSlantBar(pos + offset + Vector2.up * 6, mid_w + side_w + 14, 38f, game.C_ui_bg1, 1f, (int)AtlasIndex0.SLANT_BOTH1); 


                float button_x = 150f;
                // Shoulder keys come from the keyboard or gamepad bindings according to
                // game.show_kb, each drawn with its darker backdrop.
                DrawKeyButton(pos + offset - Vector2.right * button_x, game.show_kb ? game.controller.kc_kb_lb : game.controller.kc_gp_lb, game.show_kb, true);
                DrawKeyButton(pos + offset + Vector2.right * button_x, game.show_kb ? game.controller.kc_kb_rb : game.controller.kc_gp_rb, game.show_kb, true);                
            }
            else
            {
                DrawSlantBar(pos + offset, mid_w + side_w + 16, 36, game.C_ui_fg2, 1f, (int)AtlasIndex0.SLANT_BOTH1);
            }

            DrawSlantSplitTab(pos + offset, mid_w, side_w, side_w, 28f, light, 1f);
            DrawSlantBarOutline(pos + offset, mid_w - 44, 28f, light, 1f, (int)AtlasIndex0.SLANT_OUTLINE1);

            float scl = 0.45f;
            // The next-choice tab keeps a bright icon even when it is not the open tab.
            if (choice && !highlight)
            {
                light = game.C_ui_hi2;
                dark = game.C_ui_bg0;
            }
            game.DrawSpriteUI(pos + offset + Vector2.one, scl, scl, game.opt_classic ? game.C_black : dark, game.opt_classic ? 0.5f : 1f, tex_index);
            game.DrawSpriteUI(pos + offset - Vector2.one, scl, scl, light, 1f, tex_index);
        }

        public void DrawSmallItemIcon(int tex_index, Vector2 pos, bool highlight, bool fade, int a_idx, bool bg)
        {
            Vector2 offset = Vector2.zero;

            // The border, and the ai[a_idx] read for it, appear only with bg. The icon always
            // slides with ai[a_idx + 1], so a_idx must stay at 9 or below either way.
            if (bg)
            {
                offset.x = ai[a_idx] * ai[a_idx] * -SCR_SLIDE;

                DrawSlantBorder(pos + offset, 100, BC_W, 4, game.C_ui_fg0, game.C_ui_fg1, 1f);
            }
            offset.x = ai[a_idx+1] * ai[a_idx+1] * -SCR_SLIDE;

            float mid_w = 76;
            float side_w = 8;

            Color light, dark;
            if (fade)
            {
                light = game.C_ui_fg1;
                dark = game.C_ui_fg0;
            }
            else
            {
                if (highlight)
                {
                    light = Color.Lerp(game.C_ui_hi2, game.C_ui_hi3, UnityEngine.Random.Range(0.5f, 1f));
                    dark = game.C_ui_bg3;
                }
                else
                {
                    light = game.C_ui_fg3;
                    dark = game.C_ui_fg1;
                }
            }

            DrawSlantSplit(pos + offset, mid_w, side_w, side_w, 28f, light, 1f);
            DrawSlantBarOutline(pos + offset, mid_w - 44, 28f, light, 1f);

            float scl = 0.45f;
            game.DrawSpriteUI(pos + offset + Vector2.one, scl, scl, game.opt_classic ? game.C_black : dark, game.opt_classic ? 0.5f : 1f, tex_index);
            game.DrawSpriteUI(pos + offset - Vector2.one, scl, scl, light, 1f, tex_index);
        }

        /// <summary>
        /// Booster row button. It has no fade option, so it is hit-tested unless the element is
        /// dying, and it returns its highlight so the caller can colour the row contents to match.
        /// </summary>
        public bool SelectAndDrawBoosterItem(Vector2 pos, int selection, int a_idx, bool active)
        {
            if (!fade_die)
            {
                TestMouseInRect(pos, BOOSTER_ITEM_W, WIDE_ITEM_H, selection);
            }

            bool hi = game.menu_selection == selection;

            DrawBoosterItem(pos, hi, a_idx, active);

            return hi;
        }

        /// <summary>
        /// Full-width menu row. A faded row is not hit-tested but can still be highlighted, and
        /// DrawWideItem then uses a muted highlight pair.
        /// </summary>
        public void SelectAndDrawWideItem(string s, Vector2 pos, int selection, bool fade, int a_idx)
        {
            if (!fade && !fade_die)
            {
                TestMouseInRect(pos, WIDE_ITEM_W, WIDE_ITEM_H, selection);
            }

            bool hi = game.menu_selection == selection;

            DrawWideItem(s, pos, hi, fade, a_idx);
        }

        public void DrawWideItem(string s, Vector2 pos, bool highlight, bool fade, int a_idx)
        {
            // The border slides with ai[a_idx] and the caps and text with ai[a_idx + 1]. Save slot
            // 2 passes a_idx 6, which reads up to ai[7].
            Vector2 offset = Vector2.right * (ai[a_idx] * ai[a_idx] * -SCR_SLIDE);

            DrawSlantBorder(pos + offset, SCR_W , BC_W, 4, game.C_ui_fg0, game.C_ui_fg1, 1f);
            
            offset.x = ai[a_idx+1] * ai[a_idx+1] * -SCR_SLIDE;

            float mid_w = 240f;
            // The side caps fill whatever screen width is left around the 240 centre: if SCR_W
            // were 1280, each cap would be (1280 - 240) / 2 = 520.
            float side_w = (SCR_W - mid_w) * 0.5f;

            Color light, dark;
            if (fade)
            {
                // A faded row that is selected still shows a softer highlight pair, so keyboard
                // navigation onto a disabled row stays visible.
                light = highlight ? game.C_ui_hi1 : game.C_ui_fg1;
                dark = highlight ? game.C_ui_bg2 : game.C_ui_fg0;
            }
            else
            {
                if (highlight)
                {
                    light = Color.Lerp(game.C_ui_hi2, game.C_ui_hi3, UnityEngine.Random.Range(0.5f, 1f));
                    dark = game.C_ui_bg3;
                }
                else
                {
                    light = game.C_ui_fg3;
                    dark = game.C_ui_fg1;
                }
            }

            DrawSlantSplit(pos + offset, mid_w, side_w, side_w, 28f, light, 1f);
            DrawSlantBarOutline(pos + offset, mid_w - 44, 28f, light, 1f);

            DrawStringSmallShadow(s, pos + offset, 1.2f, StringOffset.CENTER, light, dark, mid_w*1.7f);
        }

        public void DrawBoosterItem(Vector2 pos, bool highlight, int a_idx, bool active)
        {
            // The border slides with ai[a_idx] and the left swatch and right outline with ai[a_idx
            // + 1].
            Vector2 offset = Vector2.right * (ai[a_idx] * ai[a_idx] * -SCR_SLIDE);

            Color light;
            if (highlight)
            {
                light = Color.Lerp(game.C_ui_hi1, game.C_ui_hi2, UnityEngine.Random.Range(0.5f, 1f));
            }
            else
            {
                // Active boosters get brighter idle colours and a border that switches to the
                // highlight colour.
                light = active ? game.C_ui_fg4 : game.C_ui_fg3;
            }

            DrawSlantBorder(pos + offset, BOOSTER_ITEM_W, BC_W, 4, active ? game.C_ui_fg3 : game.C_ui_fg0, active ? game.C_ui_hi3 : game.C_ui_fg1, 1f);

            offset.x = ai[a_idx+1] * ai[a_idx+1] * -SCR_SLIDE;

            //left
            DrawSlantBar(pos + offset - Vector2.right * (300f), 96, 28f, light, 1f);

            DrawSlantBarOutline(pos + offset + Vector2.right * 152, 244f, 28f, light, 1f);
        }

        /// <summary>
        /// Draws the on-screen touch buttons from controller.touch_button. Normal play hides them
        /// while a gamepad is in use and hides buttons for abilities not yet unlocked; with
        /// not_pause set, as on the adjust page, all movable buttons are shown and the pause and
        /// girl-switch buttons are left out.
        /// </summary>
        public void DrawTouchControls(bool not_pause = false)
        {
            if (game.controller.use_gamepad && !not_pause)
            {
                return;
            }

            TouchButton tb;
            Color hi_a;
            for (int i = 0; i < Controller.NUM_TOUCH_BUTTONS; i++)
            {
                tb = game.controller.touch_button[i];

                hi_a = Color.Lerp(game.C_ui_bg2, game.C_ui_bg3, tb.flash);
                // Opacity is (TC_ALPHA + 0.1 * flash) * alpha. Idle at full alpha this gives 0.11,
                // and a button with flash 1 reaches 0.21.
                hi_a.a = (TC_ALPHA + 0.1f * tb.flash) * alpha;

                if (not_pause)
                {
                    // The adjust page brightens the buttons. An idle button at alpha 1 becomes 0.1
                    // + 0.11 * 2 = 0.32, so they are easy to see while being positioned.
                    hi_a.a = 0.1f * alpha + hi_a.a * 2;
                }
                // Button 2 shows only after the punch upgrade. With the fly upgrade it becomes a
                // wide bar with arrows 50 to each side, one rotated by pi; without fly it is a
                // single round button with one arrow.
                if (i == 2)
                {
                    if (game.player.upgrade_level[PPGUpgrade.ABILITY_PUNCH] > 0 || not_pause)
                    {
                        if (game.player.upgrade_level[PPGUpgrade.ABILITY_FLY] > 0 || not_pause)
                        {
                            game.DrawQuadBarHorizontal(tb.pos, tb.y_clip - 15f, tb.y_clip - 15f, 100, hi_a, (int)AtlasIndex0.VC_MED);
                            game.DrawQuadUIRotated(tb.pos + Vector2.right * 50f, 35, 35, 0f, hi_a, hi_a.a, (int)AtlasIndex0.VC_FIRE);
                            game.DrawQuadUIRotated(tb.pos - Vector2.right * 50f, 35, 35, Mathf.PI, hi_a, hi_a.a, (int)AtlasIndex0.VC_FIRE);
                        }
                        else
                        {
                            game.DrawQuadUI(tb.pos, 55f, 55f, hi_a, hi_a.a, (int)AtlasIndex0.VC_MED);
                            game.DrawQuadUIRotated(tb.pos, 35, 35, 0f, hi_a, hi_a.a, (int)AtlasIndex0.VC_FIRE);
                        }
                    }
                }
                else if (i == 0)
                {
                    // Button 0 is the virtual stick. A knob at 35 percent of the button opacity is
                    // drawn at the base plus controller.vj_pos * 30.
                    game.DrawQuadUI(tb.pos, 95, 95, hi_a, hi_a.a, tb.tex_index);
                    game.DrawQuadUI(tb.pos + game.controller.vj_pos * 30, 30, 30, hi_a, hi_a.a * 0.35f, (int)AtlasIndex0.CIRCLE_SOLID);
                }
                else if (i == 3)
                {
                    if (game.player.upgrade_level[PPGUpgrade.ABILITY_DASH] > 0 || not_pause)
                    {
                        game.DrawQuadUI(tb.pos, tb.size - 15f, tb.size - 15f, hi_a, hi_a.a, tb.tex_index);
                    }
                }
                else if (i == 4)
                {
                    // Button 4, pause, is skipped on the adjust page.
                    if (!not_pause)
                    {
                        game.DrawQuadUI(tb.pos, tb.size - 15f, tb.size - 15f, hi_a, hi_a.a, tb.tex_index);
                        game.DrawQuadUI(tb.pos, 35, 35, hi_a, hi_a.a, (int)AtlasIndex0.VC_PAUSE);
                    }
                }
                else if (i == 1)
                {
                    // Button 1 appears after the laser weapon is acquired, or on the adjust page.
                    if (game.player.weapon_level[PPGWeapon.LASER] > 0 || not_pause)
                    {
                        game.DrawQuadUI(tb.pos, tb.size - 15f, tb.size - 15f, hi_a, hi_a.a, tb.tex_index);

                        game.DrawQuadUI(tb.pos, 35, 35, hi_a, hi_a.a, (int)AtlasIndex0.VC_SWITCH);
                    }
                }
                else if (i == 5)
                {
                    // Button 5 needs Blossom unlocked and is never drawn on the adjust page. Its
                    // sprite uses a stronger opacity of hi_a.a * 2 + 0.4 * alpha so the character
                    // icon stays readable.
                    if (game.player.blossom_unlocked && !not_pause)
                    {
                        game.DrawQuadUI(tb.pos, tb.size - 15f, tb.size - 15f, hi_a, hi_a.a, tb.tex_index);

                        game.DrawSpriteUI(tb.pos, 0.25f, 0.25f, game.C_white, hi_a.a * 2f + 0.4f * alpha, game.NextGirlIcon());
                    }
                }
            }
        }

        /// <summary>
        /// Pause backdrop: thin bands 280 above and below centre and a tall centre band edged with
        /// highlight lines. Layers slide in from the right by ai cubed times SCR_SLIDE, and the
        /// extra under-layers are drawn only while alpha is below 1.
        /// </summary>
        public void DrawPauseBG()
        {
            Vector2 pos = position;
            Vector2 offset = Vector2.zero;

            pos.y -= 280;

            // Each band is a stack that steps idx through ai[2], ai[3] and ai[4]. The lower layers
            // lead, so the colours arrive in sequence and the top layer settles last.
            int idx = 2;
            float hgt = 40f;
            if (alpha < 1f)
            {
                offset.x = ai[idx] * ai[idx] * ai[idx] * SCR_SLIDE;
                game.DrawQuadUI(pos + offset, SCR_W, hgt, game.C_ui_bg0);
                idx++;
                offset.x = ai[idx] * ai[idx] * ai[idx] * SCR_SLIDE;
                game.DrawQuadUI(pos + offset, SCR_W, hgt, game.C_ui_bg1);
            }
            idx++;
            offset.x = ai[idx] * ai[idx] * ai[idx] * SCR_SLIDE;
            game.DrawQuadUI(pos + offset, SCR_W, hgt, game.C_ui_bg2);


            pos.y = position.y + 280;

            idx = 2;
            if (alpha < 1f)
            {
                offset.x = ai[idx] * ai[idx] * ai[idx] * SCR_SLIDE;
                game.DrawQuadUI(pos + offset, SCR_W, hgt, game.C_ui_bg0);
                idx++;
                offset.x = ai[idx] * ai[idx] * ai[idx] * SCR_SLIDE;
                game.DrawQuadUI(pos + offset, SCR_W, hgt, game.C_ui_bg1);
            }
            idx++;
            offset.x = ai[idx] * ai[idx] * ai[idx] * SCR_SLIDE;
            game.DrawQuadUI(pos + offset, SCR_W, hgt, game.C_ui_bg2);

            pos.y = position.y;

            // The centre band steps through ai[0], ai[2] and ai[4]. Its under-layers are 4 taller
            // than the final 236 layer, so they show as a rim during the slide.
            idx = 0;
            hgt = 236;
            if (alpha < 1f)
            {
                offset.x = ai[idx] * ai[idx] * ai[idx] * SCR_SLIDE;
                game.DrawQuadUI(pos + offset, SCR_W, hgt + 4, game.C_ui_bg2);
                idx += 2;
                offset.x = ai[idx] * ai[idx] * ai[idx] * SCR_SLIDE;
                game.DrawQuadUI(pos + offset, SCR_W, hgt + 4, game.C_ui_bg1);
            }
            idx += 2;
            offset.x = ai[idx] * ai[idx] * ai[idx] * SCR_SLIDE;
            game.DrawQuadUI(pos + offset, SCR_W, hgt, game.C_ui_bg0);
            // Two-unit highlight lines sit just outside the centre band, at plus and minus (236 +
            // 2) from its middle.
            game.DrawQuadUI(pos + offset - Vector2.up * (hgt + 2), SCR_W, 2, game.C_ui_hi3);
            game.DrawQuadUI(pos + offset + Vector2.up * (hgt + 2), SCR_W, 2, game.C_ui_hi3);
        }

        /// <summary>
        /// Exit-to-menu confirmation. Yes and No use selections 99 and 98, unlike the 0 and 1 used
        /// by the quit and save confirmations, so the pause menu can tell them apart from its other
        /// choices.
        /// </summary>
        public void DrawPauseConfirm()
        {
            Vector2 pos = position;
            Vector2 offset = Vector2.right * (ai[5] * ai[5] * -SCR_SLIDE);

            pos.y -= 100;

            DrawSlantBarOutline(pos + offset, 154, 28f, game.C_ui_bg3, 1f);
            DrawStringSmall(game.LS("PAUSE_EXIT"), pos + offset - Vector2.up, 1f, StringOffset.CENTER, game.C_ui_bg3);

            pos.y += 100;
            // Yes sits at the element centre and No 100 below, sliding in with ai[6] and ai[7]
            // after the heading's ai[5].
            SelectAndDrawWideItem(game.LS("MENU_YES"), pos, 99, false, 6);
            pos.y += 100;
            SelectAndDrawWideItem(game.LS("MENU_NO"), pos, 98, false, 7);
        }

        public void DrawQuitConfirm()
        {
            Vector2 pos = position;
            Vector2 offset = Vector2.right * (ai[5] * ai[5] * -SCR_SLIDE);

            pos.y -= 100;

            DrawSlantBarOutline(pos + offset, 154, 28f, game.C_ui_bg3, 1f);
            DrawStringSmall(game.LS("MENU_EXIT_CONFIRM"), pos + offset - Vector2.up, 1f, StringOffset.CENTER, game.C_ui_bg3);

            pos.y += 100;
            SelectAndDrawWideItem(game.LS("MENU_YES"), pos, 0, false, 6);
            pos.y += 100;
            SelectAndDrawWideItem(game.LS("MENU_NO"), pos, 1, false, 7);
        }

        public void DrawSaveSlotConfirm()
        {
            Vector2 pos = position;
            Vector2 offset = Vector2.right * (ai[5] * ai[5] * -SCR_SLIDE);

            pos.y -= 100;

            DrawSlantBarOutline(pos + offset, 154, 28f, game.C_ui_bg3, 1f);
            DrawStringSmall(game.LS("SAVE_SLOT_CONFIRM"), pos + offset - Vector2.up, 1f, StringOffset.CENTER, game.C_ui_bg3);

            pos.y += 100;
            SelectAndDrawWideItem(game.LS("MENU_YES"), pos, 0, false, 6);
            pos.y += 100;
            SelectAndDrawWideItem(game.LS("MENU_NO"), pos, 1, false, 7);
        }

        /// <summary>
        /// Death screen: a 160 band sliding in by the cube of ai[0], a heading 100 above centre,
        /// then last save and main menu choices at selections 0 and 1.
        /// </summary>
        public void DrawDeathMenu()
        {
            Vector2 pos = position;
            Vector2 offset = Vector2.zero;

            float hgt = 160f;

            offset.x = ai[0] * ai[0] * ai[0] * SCR_SLIDE;
            game.DrawQuadUI(pos + offset, SCR_W, hgt, game.C_ui_bg0);

            game.DrawQuadUI(pos + offset - Vector2.up * (hgt + 2), SCR_W, 2, game.C_ui_hi3);
            game.DrawQuadUI(pos + offset + Vector2.up * (hgt + 2), SCR_W, 2, game.C_ui_hi3);

            offset = Vector2.right * (ai[5] * ai[5] * -SCR_SLIDE);
            pos.y -= 100;

            DrawSlantBarOutline(pos + offset, 154, 28f, game.C_ui_bg3, 1f);
            DrawStringSmall(game.LS("YOU_DIED"), pos + offset - Vector2.up, 1f, StringOffset.CENTER, game.C_ui_bg3);

            pos.y += 100;
            SelectAndDrawWideItem(game.LS("MENU_LAST_SAVE"), pos, 0, false, 6);
            pos.y += 100;
            SelectAndDrawWideItem(game.LS("MENU_GOTO_MAIN"), pos, 1, false, 7);
        }

        /// <summary>
        /// Booster page of the pause menu. It shows how many boosters can be equipped, a counter of
        /// collected boosters out of a fixed 20 on the right, three capacity rows below that
        /// counter, and five booster rows on the left at selections 10 to 14.
        /// </summary>
        public void DrawPauseBoosts()
        {
            Vector2 pos = position;
            Vector2 offset = Vector2.right * (ai[6] * ai[6] * SCR_SLIDE);

            pos.y -= 216;
            // The equip limit game.player.booster_max is inserted between two localised halves of
            // the sentence.
            DrawStringSmallShadow(game.LS("BOOST_EQUIP1") + " " + game.player.booster_max + " " + game.LS("BOOST_EQUIP2"), pos + offset, 1f, StringOffset.CENTER, game.C_ui_hi4, game.C_ui_bg2);

            offset = Vector2.right * (ai[8] * ai[8] * SCR_SLIDE);
            pos.y = position.y - 156;
            pos.x = position.x + 400;
            game.DrawQuadUI(pos + offset, 40, 40, game.C_ui_hi2, 1f, (int)AtlasIndex0.UI_COLL_BOOSTER);
            pos.y += 56;
            offset = Vector2.right * (ai[8] * ai[8] * SCR_SLIDE);
            DrawStringSmall(game.LS("BOOSTER_BONUS_COUNT"), pos + offset, 0.8f, StringOffset.CENTER, game.C_ui_hi2);
            pos.y += 44;
            offset = Vector2.right * (ai[9] * ai[9] * SCR_SLIDE);
            DrawSlantBarOutline(pos + offset, 56, 24, game.C_ui_bg2, 1f);
            DrawStringSmallShadow(game.player.BoosterCollected() + " / 20", pos + offset - Vector2.up, 1.2f, StringOffset.CENTER, game.C_ui_hi4, game.C_ui_fg1);

            pos.y += 88;
            // Capacity rows are 64 apart; DrawBoosterCheck picks their slide ramps, so the bottom
            // row arrives first.
            for (int i = 0; i < 3; i++)
            {
                DrawBoosterCheck(pos, i);
                pos.y += 64;
            }

            pos.y = position.y - 160;
            pos.x = position.x - 200f;
            for (int i = 0; i < 5; i++)
            {
                DrawBoosterSelectItem(pos, i);
                pos.y += 80;
            }
        }

        /// <summary>
        /// One capacity row, idx 0 to 2. Rows below booster_max show a filled circle and a clear
        /// mark; later rows show the number idx * 10 in place of the mark. idx selects ai[8 - idx],
        /// so row 0 uses the latest ramp.
        /// </summary>
        public void DrawBoosterCheck(Vector2 pos, int idx)
        {
            Vector2 offset = Vector2.right * (ai[8 - idx] * ai[8 - idx] * SCR_SLIDE);
            game.DrawQuadBarHorizontal(pos + offset, 30, 30, 64, game.C_ui_bg2, (int)AtlasIndex0.RING_THIN);
            Color dark, light;
            // idx is zero-based: with booster_max 2, rows 0 and 1 are lit and row 2 shows 20.
            if (idx < game.player.booster_max)
            {
                dark = game.C_ui_hi2;
                light = game.C_ui_hi4;
            }
            else
            {
                dark = game.C_ui_fg2;
                light = game.C_ui_fg1;
            }

            game.DrawQuadUI(pos + offset - Vector2.right * 32f, 25f, 25f, light, 1f, (int)AtlasIndex0.CIRCLE_SOLID);
            game.DrawQuadUI(pos + offset - Vector2.right * 32f, 21, 21, dark, 1f, (int)AtlasIndex0.BOOSTER2);

            // The multiplier label is one-based, x1 to x3, and sits 7 right of and 7 below the
            // left circle.
            DrawStringSmallShadow("x" + (idx + 1), pos + offset - Vector2.right * 32f + Vector2.one * 7, 1f, StringOffset.CENTER, game.C_ui_fg4, game.C_ui_fg0);

            game.DrawQuadUI(pos + offset + Vector2.right * 32f, 25f, 25f, light, 1f, (int)AtlasIndex0.RING_THIN);

            if (idx < game.player.booster_max)
            {
                game.DrawQuadUI(pos + offset + Vector2.right * 32f, 21, 21, dark, 1f, (int)AtlasIndex0.CIRCLE_SOLID_SML);
                game.DrawQuadUI(pos + offset + Vector2.right * 32f, 20, 20, light, 1f, (int)AtlasIndex0.MAP_CLEAR);
            }
            else
            {
                DrawStringSmallShadow((idx * 10).ToString(), pos + offset + Vector2.right * 32f - Vector2.up * 1, 1f, StringOffset.CENTER, game.C_ui_hi3, game.C_ui_bg2);
            }
        }


        /// <summary>
        /// Status page of the pause menu: three character portraits, two columns of upgrade labels,
        /// health and power fragment counters, and four progress counters. Left-side parts slide
        /// from the left and right-side parts from the right, each with its own ai step.
        /// </summary>
        public void DrawPauseStatus()
        {
            Vector2 pos = position;
            Vector2 offset = Vector2.right * (ai[7] * ai[7] * -SCR_SLIDE);

            pos.x -= 420;
            pos.y -= 166;
            // Portraits are 150 apart from 420 left and 166 above centre. They slide with ai[7],
            // ai[6] and ai[5], so the rightmost arrives first.
            DrawGirlPortrait(pos + offset, PPGirl.BUTTERCUP);

            pos.x += 150;
            offset = Vector2.right * (ai[6] * ai[6] * -SCR_SLIDE);
            DrawGirlPortrait(pos + offset, PPGirl.BLOSSOM);

            pos.x += 150;
            offset = Vector2.right * (ai[5] * ai[5] * -SCR_SLIDE);
            DrawGirlPortrait(pos + offset, PPGirl.BUBBLES);

            pos.y = position.y - 80;
            pos.x = position.x - 270;

            offset = Vector2.right * (ai[5] * ai[5] * -SCR_SLIDE);
            DrawStringSmallShadow(game.LS("UPGRADE_HEADER"), pos + offset, 1f, StringOffset.CENTER, game.C_ui_hi3, game.C_ui_bg2);

            pos.x -= 137;
            pos.y += 38;
            float upline_y = 39;
            // Products of neighbouring ramps such as ai[5] * ai[6] give a slide timing between two
            // steps, so successive labels ease in smoothly.
            offset = Vector2.right * (ai[5] * ai[6] * -SCR_SLIDE);
            DrawUpgradeLabel(pos + offset, game.player.upgrade_level[PPGUpgrade.ABILITY_PUNCH] > 0, UpgradeSubType.ABILITY_PUNCH);
            pos.y += upline_y;
            offset = Vector2.right * (ai[6] * ai[6] * -SCR_SLIDE);
            DrawUpgradeLabel(pos + offset, game.player.upgrade_level[PPGUpgrade.ABILITY_MAP] > 0, UpgradeSubType.ABILITY_MAP);
            pos.y += upline_y;
            offset = Vector2.right * (ai[6] * ai[7] * -SCR_SLIDE);
            DrawUpgradeLabel(pos + offset, game.player.upgrade_level[PPGUpgrade.ABILITY_FLY] > 0, UpgradeSubType.ABILITY_FLY);
            pos.y += upline_y;
            offset = Vector2.right * (ai[7] * ai[7] * -SCR_SLIDE);
            DrawUpgradeLabel(pos + offset, game.player.weapon_level[PPGWeapon.ENERGY] > 0, UpgradeSubType.WEAPON_ENERGY);
            pos.y += upline_y;
            offset = Vector2.right * (ai[7] * ai[8] * -SCR_SLIDE);
            DrawUpgradeLabel(pos + offset, game.player.upgrade_level[PPGUpgrade.ABILITY_DASH] > 0, UpgradeSubType.ABILITY_DASH);
            pos.y += upline_y;
            offset = Vector2.right * (ai[8] * ai[8] * -SCR_SLIDE);
            DrawUpgradeLabel(pos + offset, game.player.weapon_level[PPGWeapon.LASER] > 0, UpgradeSubType.WEAPON_LASER);
            pos.y += upline_y;
            offset = Vector2.right * (ai[8] * ai[9] * -SCR_SLIDE);
            DrawUpgradeLabel(pos + offset, game.player.weapon_level[PPGWeapon.GIRL] > 0, UpgradeSubType.WEAPON_GIRL);

            pos.x += 274;
            pos.y = position.y - 42;

            offset = Vector2.right * (ai[4] * ai[5] * -SCR_SLIDE);
            DrawUpgradeLabel(pos + offset, game.player.upgrade_level[PPGUpgrade.ABILITY_CHARGE] > 0, UpgradeSubType.ABILITY_CHARGE);
            pos.y += upline_y;
            offset = Vector2.right * (ai[5] * ai[5] * -SCR_SLIDE);
            DrawUpgradeLabel(pos + offset, game.player.upgrade_level[PPGUpgrade.ABILITY_BASH] > 0, UpgradeSubType.ABILITY_BASH);
            pos.y += upline_y;
            offset = Vector2.right * (ai[5] * ai[6] * -SCR_SLIDE);
            // The second-tier entries test for level above 1 on the same upgrade slot whose level
            // above 0 unlocks the first tier.
            DrawUpgradeLabel(pos + offset, game.player.upgrade_level[PPGUpgrade.ABILITY_PUNCH] > 1, UpgradeSubType.ABILITY_PUNCH2);
            pos.y += upline_y;
            offset = Vector2.right * (ai[6] * ai[6] * -SCR_SLIDE);
            DrawUpgradeLabel(pos + offset, game.player.upgrade_level[PPGUpgrade.ABILITY_EXPLODE_ROBOTS] > 0, UpgradeSubType.ABILITY_EXPLODE_ROBOTS);
            pos.y += upline_y;
            offset = Vector2.right * (ai[6] * ai[7] * -SCR_SLIDE);
            DrawUpgradeLabel(pos + offset, game.player.upgrade_level[PPGUpgrade.ABILITY_MAP] > 1, UpgradeSubType.ABILITY_MAP2);
            pos.y += upline_y;
            offset = Vector2.right * (ai[7] * ai[7] * -SCR_SLIDE);
            DrawUpgradeLabel(pos + offset, game.player.upgrade_level[PPGUpgrade.ABILITY_DASH_DEFLECT] > 0, UpgradeSubType.ABILITY_DASH_DEFLECT);
            pos.y += upline_y;
            offset = Vector2.right * (ai[7] * ai[8] * -SCR_SLIDE);
            DrawUpgradeLabel(pos + offset, game.player.upgrade_level[PPGUpgrade.ABILITY_PUNCH_DEFLECT] > 0, UpgradeSubType.ABILITY_PUNCH_DEFLECT);

            pos.x = position.x + 182;
            pos.y = position.y - 180;
            offset = Vector2.right * (ai[4] * ai[4] * SCR_SLIDE);
            // Fragment counters sit 182 and 372 right of centre, each showing its count over a
            // fixed 16.
            DrawFragmentCounter(pos + offset, game.player.HealthCollected(), (int)AtlasIndex0.UI_COLL_HEALTH);
            pos.x = position.x + 372;
            offset = Vector2.right * (ai[5] * ai[5] * SCR_SLIDE);
            DrawFragmentCounter(pos + offset, game.player.PowerCollected(), (int)AtlasIndex0.UI_COLL_POWER);

            pos.x = position.x + 52;
            pos.y = position.y - 32f;
            offset = Vector2.right * (ai[6] * ai[6] * SCR_SLIDE);
            // Progress counters are 72 apart starting 32 above centre and slide in one ramp step
            // apart.
            DrawProgressCounter(pos + offset, game.LS("STATUS_VISITED"), game.map_visit_count);
            pos.y += 72;
            offset = Vector2.right * (ai[7] * ai[7] * SCR_SLIDE);
            DrawProgressCounter(pos + offset, game.LS("STATUS_CLEARED"), game.map_clear_count);
            pos.y += 72;
            offset = Vector2.right * (ai[8] * ai[8] * SCR_SLIDE);
            DrawProgressCounter(pos + offset, game.LS("STATUS_DESTROYED"), game.robots_destroyed);
            pos.y += 72;
            offset = Vector2.right * (ai[9] * ai[9] * SCR_SLIDE);
            // The saves counter shows game.num_saves minus one.
            DrawProgressCounter(pos + offset, game.LS("STATUS_SAVES"), game.num_saves - 1);
        }

        /// <summary>
        /// Label row: a dark backing bar shifted 232 right, left-aligned text at the given point,
        /// and a boxed number 400 further right.
        /// </summary>
        public void DrawProgressCounter(Vector2 pos, string s, int count)
        {
            DrawSlantBar(pos + Vector2.right * 232, 232, 28f, game.C_ui_bg0a, 1f);

            DrawStringSmallShadow(s, pos - Vector2.up, 1f, StringOffset.LEFT, game.C_ui_hi3, game.C_ui_bg1);
            pos.x += 400f;
            
            DrawSlantBarOutline(pos, 56, 24, game.C_ui_bg2, 1f);
            DrawStringSmallShadow(RGlobal.ConvertToScore(count), pos - Vector2.up, 1f, StringOffset.CENTER, game.C_ui_hi4, game.C_ui_fg1);
        }

        /// <summary>
        /// Icon with a boxed count over a fixed 16, 72 below it.
        /// </summary>
        public void DrawFragmentCounter(Vector2 pos, int count, int tex)
        {
            game.DrawQuadUI(pos, 40f, 40f, game.C_ui_hi2, 1f, tex);
            pos.y += 72;
            DrawSlantBarOutline(pos, 56, 24, game.C_ui_bg2, 1f);
            DrawStringSmallShadow(count + " / 16", pos - Vector2.up, 1.2f, StringOffset.CENTER, game.C_ui_hi4, game.C_ui_fg1);
        }

        /// <summary>
        /// One upgrade slot. A locked slot shows a dim dot and a blank label; an unlocked slot
        /// switches to the foreground colours, adds the upgrade icon and shows the upgrade's name.
        /// </summary>
        public void DrawUpgradeLabel(Vector2 pos, bool unlocked, UpgradeSubType sub_type)
        {
            float w = 124f;

            Color light, dark;

            if (!unlocked)
            {
                light = game.C_ui_bg1;
                dark = game.C_ui_bg2;
            }
            else
            {
                light = game.C_ui_fg2;
                dark = game.C_ui_fg5;
            }

            DrawSlantBorder(pos, w, 16, 2, light, dark, 1f);

            // Content starts 12 inside the left end of the border, which is 124 long to each side,
            // and the text begins 22 right of the dot.
            pos.x -= w - 12;

            if (!unlocked)
            {
                game.DrawQuadUI(pos, 14, 14, game.C_ui_bg3, 1f, (int)AtlasIndex0.CIRCLE_SOLID_TINY);
                pos.x += 22;
                DrawStringSmall(game.LS("UPGRADE_BLANK"), pos, 0.8f, StringOffset.LEFT, game.C_ui_bg3, 216);
            }
            else
            {
                game.DrawQuadUI(pos, 14, 14, game.C_ui_fg1, 1f, (int)AtlasIndex0.CIRCLE_SOLID_TINY);
                game.DrawQuadUI(pos, 15f, 15f, game.C_ui_fg4, 1f, (int)AtlasIndex0.UI_UPGRADE);
                pos.x += 22;
                DrawStringSmallShadow(game.UpgradeName(sub_type), pos, 0.8f, StringOffset.LEFT, game.C_ui_hi4, game.C_ui_fg1, 216);
            }
        }

        /// <summary>
        /// Portrait ring and character sprite. Only BLOSSOM and BUBBLES can be locked; any other
        /// value, BUTTERCUP included, always counts as unlocked. Locked characters get a dim ring
        /// and a half-alpha black silhouette.
        /// </summary>
        public void DrawGirlPortrait(Vector2 pos, PPGirl girl)
        {
            game.DrawQuadUI(pos, 64, 64, game.C_ui_bg1, 1f, (int)AtlasIndex0.RING_THICK);
            bool girl_locked = false;
            switch (girl)
            {
                case PPGirl.BLOSSOM:
                    girl_locked = !game.player.blossom_unlocked;
                    break;
                case PPGirl.BUBBLES:
                    girl_locked = !game.player.bubbles_unlocked;
                    break;
            }

            game.DrawQuadUI(pos, 64, 64, girl_locked ? game.C_ui_bg3 : game.C_ui_hi2, 1f, (int)AtlasIndex0.RING_THIN);
            game.DrawSpriteUI(pos, 0.45f, 0.45f, girl_locked ? game.C_black : game.C_white, girl_locked ? 0.5f : 1f, game.GirlIcon(girl));
        }

        /// <summary>
        /// Pause frame drawn over DrawPauseBG: the bottom band holds the back icon and its key, the
        /// current submenu name, and the quest key count; the top band holds the three tabs and a
        /// close X. Invisible buttons 400 above and below centre share selection 0 with the X.
        /// </summary>
        public void DrawPauseMenuBG()
        {
            DrawPauseBG();

            Vector2 pos = position;
            Vector2 offset = Vector2.right * (ai[5] * ai[5] * -SCR_SLIDE);

            pos.y += 280;
            
            DrawSlantBorder(pos + offset, SCR_W, BC_W, 4, game.C_ui_fg0, game.C_ui_fg1, 1f);

            pos.x -= COL_WIDTH;
            // Back is selection 9 and sits COL_WIDTH left of centre on the bottom band. With a_idx
            // 8 and no background, it slides only with ai[9].
            SelectAndDrawSmallItemIcon((int)AtlasIndex0.UI_BACK, pos, 9, false, 8, false);
            pos.x = RGame.UI_LEFT + (game.show_kb ? 96f : 114f);
            offset.x = ai[9] * ai[9] * -SCR_SLIDE;
            // The key hint sits closer to the left edge for keyboard art, at 96 in, than for
            // gamepad art, at 114 in.
            DrawKeyButton(pos + offset, game.show_kb ? game.controller.kc_kb_exit : game.controller.kc_gp_exit, game.show_kb, true);

            pos.x = position.x;
            offset.x = ai[7] * ai[7] * -SCR_SLIDE;
            DrawSlantBar(pos + offset, 160, BC_W, game.C_ui_hi2, 1f);
            DrawSlantBarOutline(pos + offset, 154, 28f, game.C_ui_bg3, 1f);

            DrawStringSmall(game.GetPauseSubMenuString(), pos + offset, 1f, StringOffset.CENTER, game.C_ui_bg3);

            // In quest 2, a key icon and the Quest2KeyCount text sit in a small border COL_WIDTH
            // right of centre.
            if (game.quest2)
            {
                offset.x = ai[5] * ai[5] * -SCR_SLIDE;
                pos.x = position.x + COL_WIDTH;

                DrawSlantBorder(pos + offset, 70, 25f, 3, game.C_ui_fg2, game.C_ui_fg1, 1f);

                pos.x -= 50f;

                game.DrawQuadUI(pos + offset, 20, 20, game.C_lightning4, 1f, (int)AtlasIndex0.CIRCLE_SOLID_SML);
                game.DrawQuadUI(pos + offset, 17, 17, game.C_lightning0, 1f, (int)AtlasIndex0.KEY1);

                pos.x += 28f;
                DrawStringSmallShadow(game.Quest2KeyCount(), pos + offset - Vector2.up * 1f, 1f, StringOffset.LEFT, game.C_lightning4, game.C_lightning0);
            }

            
            pos.y = position.y - 280;
            pos.x = position.x;
            offset = Vector2.right * (ai[5] * ai[5] * -SCR_SLIDE);

            DrawSlantBorder(pos + offset, SCR_W, BC_W, 4, game.C_ui_fg0, game.C_ui_fg1, 1f);

            pos.x -= COL_WIDTH;

            // Tabs 1 to 3 sit at -COL_WIDTH, 0 and +COL_WIDTH. They use ramps 8, 7 and 6, so the
            // rightmost tab arrives first, and game.pause_next_submenu 0 to 2 marks which one gets
            // the next-choice treatment.
            SelectAndDrawSmallItemTab((int)AtlasIndex0.UI_SUB_MAP, pos, 1, false, 8, game.pause_next_submenu == 0);
            
            pos.x += COL_WIDTH;
            SelectAndDrawSmallItemTab((int)AtlasIndex0.UI_SUB_STATUS, pos, 2, false, 7, game.pause_next_submenu == 1);
            
            pos.x += COL_WIDTH;
            SelectAndDrawSmallItemTab((int)AtlasIndex0.UI_SUB_BOOSTER, pos, 3, false, 6, game.pause_next_submenu == 2);

            // When game.highlight_boost is set, a flickering marker with a pulsing ring is drawn
            // on the booster tab, the last one drawn.
            if (game.highlight_boost)
            {
                offset = Vector2.right * (ai[6] * ai[6] * -SCR_SLIDE);
                game.DrawQuadUI(pos + offset, 22, 22, game.C_ui_bg3, 1f, (int)AtlasIndex0.CIRCLE_SOLID_SML);
                Color hi = Color.Lerp(game.C_ui_hi2, game.C_ui_hi4, UnityEngine.Random.Range(0f, 1f));
                game.DrawQuadUI(pos + offset, 20, 20, hi, 1f, (int)AtlasIndex0.MAP_ITEM);
                // The ring grows as game.map_pulse rises while its alpha falls: at a pulse of 0.5
                // it is 20 * 1.35 = 27 across at alpha 0.75.
                float sz = 20f * (1f + game.map_pulse * 0.7f);
                game.DrawQuadUI(pos + offset, sz, sz, hi, 1f - (game.map_pulse*game.map_pulse), (int)AtlasIndex0.RING_THIN);
            }

            // The X sits 40 in from the right UI edge and shares selection 0 with the invisible
            // outer buttons drawn next.
            pos.x = RGame.UI_RIGHT - 40;
            SelectAndDrawXItem((int)AtlasIndex0.X_BUTTON, pos, 0, false, 5);

            pos.x = position.x;
            pos.y = position.y - 400;
            SelectInvisButton(pos, 0);

            pos.y = position.y + 400;
            SelectInvisButton(pos, 0);
        }

        /// <summary>
        /// One booster row at selection i + 10. A missing booster shows a blank icon and
        /// placeholder text; a present one shows its icon, name and description, and an active one
        /// adds a glowing halo. The icon slides with ai[i + 1], matching the row's inner ramp.
        /// </summary>
        public void DrawBoosterSelectItem(Vector2 pos, int i)
        {
            Vector2 offset = Vector2.zero;
            Color color;
            offset.x = ai[i + 1] * ai[i + 1] * -SCR_SLIDE;
            // The highlight returned by the row decides the bright or idle colour of every piece
            // drawn after it.
            bool hi = SelectAndDrawBoosterItem(pos, i + 10, i, game.player.booster_active[i]);
            pos.x -= 148;
            if (!game.player.booster_got[i])
            {
                game.DrawQuadUI(pos + offset, 28f, 28f, hi ? game.C_ui_hi2 : game.C_ui_fg3, 1f, (int)AtlasIndex0.BOOST_BLANK);
                pos.x += 50f;
                DrawStringSmall(game.LS("BOOSTER_BLANK"), pos + offset, 1f, StringOffset.LEFT, hi ? game.C_ui_hi2 : game.C_ui_fg2);
            }
            else
            {
                if (game.player.booster_active[i])
                {
                    if (hi)
                    {
                        color = Color.Lerp(game.C_ui_hi3, game.C_ui_hi4, UnityEngine.Random.Range(0f, 1f));
                    }
                    else
                    {
                        color = Color.Lerp(game.C_ui_fg4, game.C_ui_fg5, UnityEngine.Random.Range(0f, 1f));
                    }

                    // Active boosters get a halo whose size is picked at random between 34 and 36
                    // each frame, plus a colour lerped at random, giving a shimmer.
                    float sz = UnityEngine.Random.Range(34f, 36f);
                    game.DrawQuadUI(pos + offset, sz, sz, color, 1f, (int)AtlasIndex0.CIRCLE_GRADIENT3);
                    game.DrawQuadUI(pos + offset, 28f, 28f, hi ? game.C_ui_hi2 : game.C_ui_fg3, 1f, (int)AtlasIndex0.CIRCLE_SOLID);
                    game.DrawQuadUI(pos + offset, 28f, 28f, hi ? game.C_ui_hi4 : game.C_ui_fg5, 1f, game.GetBoosterTexture0(i));
                }
                else
                {
                    game.DrawQuadUI(pos + offset, 28f, 28f, hi ? game.C_ui_hi3 : game.C_ui_fg4, 1f, game.GetBoosterTexture0(i));
                }
                // The name sits 50 right of the icon and 12 higher; the description is 23 lower
                // and 16 further right, at 0.75 scale.
                pos.x += 50f;
                pos.y -= 12f;
                if (game.player.booster_active[i])
                {
                    DrawStringSmallShadow(game.BoosterName((PPGBooster)i), pos + offset, 1f, StringOffset.LEFT, hi ? game.C_ui_hi4 : game.C_ui_fg5, game.C_ui_fg2);
                }
                else
                {
                    DrawStringSmallShadow(game.BoosterName((PPGBooster)i), pos + offset, 1f, StringOffset.LEFT, hi ? game.C_ui_hi2 : game.C_ui_fg3, game.C_ui_fg1);
                }
                pos.y += 23;
                pos.x += 16;
                DrawStringSmall(game.BoosterDesc((PPGBooster)i), pos + offset, 0.75f, StringOffset.LEFT, hi ? game.C_ui_hi2 : game.C_ui_fg2);
            }
        }
 
        /// <summary>
        /// Two-line banner: the border slides from the left with ai[0], while the title (ai[4]) and
        /// body (ai[8]) slide from the right, so the text crosses the frame as it arrives.
        /// </summary>
        public void DrawPopup2Line(Vector2 pos, string s1, string s2)
        {
            Vector2 offset = Vector2.zero;
            offset.x = ai[0] * ai[0] * -SCR_SLIDE;
            DrawSlantBorder(pos + offset, 600f, 40f, 4, game.C_ui_bg0, game.C_ui_bg2, 1f);
            offset.x = ai[4] * ai[4] * SCR_SLIDE;
            DrawStringSmallShadow(s1, pos + offset - Vector2.up * 18f, 1.2f, StringOffset.CENTER, game.C_ui_hi2, game.C_ui_bg1);
            offset.x = ai[8] * ai[8] * SCR_SLIDE;
            // Body text wider than 1090 is constrained by the string helper.
            DrawStringSmall(s2, pos + offset + Vector2.up * 18f, 1f, StringOffset.CENTER, game.C_ui_hi3, 1090);
        }

        public void DrawPopup2LineAlt(Vector2 pos, string s1, string s2)
        {
            Vector2 offset = Vector2.zero;
            offset.x = ai[0] * ai[0] * -SCR_SLIDE;
            DrawSlantBorder(pos + offset, 600f, 40f, 4, game.C_ui_fg0, game.C_ui_fg2, 1f);
            offset.x = ai[4] * ai[4] * SCR_SLIDE;
            DrawStringSmallShadow(s1, pos + offset - Vector2.up * 18f, 1.2f, StringOffset.CENTER, game.C_ui_hi2, game.C_ui_bg1);
            offset.x = ai[8] * ai[8] * SCR_SLIDE;
            DrawStringSmall(s2, pos + offset + Vector2.up * 18f, 1f, StringOffset.CENTER, game.C_ui_fg4, 1090);
        }

        /// <summary>
        /// Banner with an attention pulse. A larger outline grows by game.pulse4 * 3 while its
        /// alpha falls as 1 - pulse4 / TAU_F, reaching 0 when pulse4 equals TAU_F.
        /// </summary>
        public void DrawPopup2LineFlashyYellow(Vector2 pos, string s1, string s2)
        {
            Vector2 offset = Vector2.zero;
            offset.x = ai[0] * ai[0] * -SCR_SLIDE;
            Color c = Color.Lerp(game.C_lightning3, game.C_lightning4, UnityEngine.Random.Range(0f, 1f));
            DrawSlantBarOutline(pos + offset, 600f, 44 + game.pulse4 * 3, c, 1f - game.pulse4/RGame.TAU_F);
            DrawSlantBorder(pos + offset, 600f, 40f, 4, game.C_ui_bg0, c, 1f);
            offset.x = ai[4] * ai[4] * SCR_SLIDE;
            DrawStringSmallShadow(s1, pos + offset - Vector2.up * 18f, 1.2f, StringOffset.CENTER, game.C_lightning5, game.C_lightning0);
            offset.x = ai[8] * ai[8] * SCR_SLIDE;
            DrawStringSmall(s2, pos + offset + Vector2.up * 18f, 1f, StringOffset.CENTER, game.C_lightning4, 1090);
        }

        /// <summary>
        /// One-line banner with an optional caption 48 above. The caption slides with ai[1], so it
        /// lands well before the main text on ai[4].
        /// </summary>
        public void DrawPopup1Line(Vector2 pos, string s1, string s2 = "")
        {
            Vector2 offset = Vector2.zero;
            offset.x = ai[0] * ai[0] * -SCR_SLIDE;
            float hgt = 26f;
            DrawSlantBorder(pos + offset, 600f, hgt, 4, game.C_ui_bg0, game.C_ui_bg2, 1f);
            offset.x = ai[4] * ai[4] * SCR_SLIDE;
            DrawStringSmallShadow(s1, pos + offset, 1.2f , StringOffset.CENTER, game.C_ui_hi3, game.C_ui_bg1);
            if (s2 != string.Empty)
            {
                offset.x = ai[1] * ai[1] * SCR_SLIDE;
                DrawStringSmallShadow(s2, pos + offset - Vector2.up * 48, 1, StringOffset.CENTER, game.C_ui_hi2, game.C_ui_bg0);
            }
        }

        /// <summary>
        /// Alternate colours with the slide directions reversed: the border comes from the right
        /// and the main text from the left.
        /// </summary>
        public void DrawPopup1LineAlt(Vector2 pos, string s1, string s2 = "")
        {
            Vector2 offset = Vector2.zero;
            offset.x = ai[0] * ai[0] * SCR_SLIDE;
            float hgt = 26f;
            DrawSlantBorder(pos + offset, 600f, hgt, 4, game.C_ui_fg0, game.C_ui_fg2, 1f);
            offset.x = ai[4] * ai[4] * -SCR_SLIDE;
            DrawStringSmallShadow(s1, pos + offset, 1.2f, StringOffset.CENTER, game.C_ui_hi3, game.C_ui_fg1);
            if (s2 != string.Empty)
            {
                offset.x = ai[1] * ai[1] * SCR_SLIDE;
                DrawStringSmallShadow(s2, pos + offset - Vector2.up * 48, 1, StringOffset.CENTER, game.C_ui_fg4, game.C_ui_fg0);
            }
        }

        /// <summary>
        /// The enemies-cleared banner with a flashing frame; display_string is its second line.
        /// </summary>
        public void DrawBonusBooster()
        {
            DrawPopup2LineFlashyYellow(position, game.LS("ENEMIES_CLEARED"), display_string);
        }

        public void DrawBonusBoosterMinor()
        {
            DrawPopup1Line(position, game.LS("ENEMIES_CLEARED"), string.Empty);
        }

        public void DrawTrapStart()
        {
            DrawPopup2Line(position, game.LS("TRAP_START_NAME"), game.LS("TRAP_START_DESC"));
        }

        /// <summary>
        /// Help popups take both lines from the strings given to Create.
        /// </summary>
        public void DrawHelpPopup()
        {
            DrawPopup2LineAlt(position, display_string, display_string2);
        }

        public void DrawTrapEnd()
        {
            DrawPopup2Line(position, game.LS("TRAP_END_NAME"), game.LS("TRAP_END_DESC"));
        }

        public void DrawSavedGame()
        {
            DrawPopup1LineAlt(position, game.LS("GAME_SAVED"), string.Empty);
        }

        public void DrawPopupMessageMinor()
        {
            DrawPopup1Line(position, display_string, string.Empty);
        }

        /// <summary>
        /// display_string holds the area title, with a fixed new-area caption above it.
        /// </summary>
        public void DrawNewArea()
        {
            DrawPopup1Line(position, display_string, game.LS("AREA_NEW"));
        }

        /// <summary>
        /// Key hint for one action, selected by counter1. It shows one or two key icons with an
        /// action label beneath, inside a border that doubles to 220 for the two-action prompts.
        /// </summary>
        public void DrawCommandPrompt()
        {
            Vector2 pos = position;
            Vector2 offset = Vector2.zero;

            // The whole prompt slides from the right with ai[2].
            offset.x = ai[2] * ai[2] * SCR_SLIDE;

            float w = 110;
            if (counter1 == (int)CmdPrompt.PUNCH_LR || counter1 == (int)CmdPrompt.GIRL)
            {
                w *= 2;
            }

            DrawSlantBorder(pos + offset + Vector2.up * 14, w, 29, 3, game.C_ui_bg0, game.C_ui_bg2, 1f);

            // A c2 left at None means a single key. Prompts that fill both c1 and c2 show two keys
            // 40 either side of centre over one label.
            KeyCode c1 = KeyCode.None, c2 = KeyCode.None;
            string s = string.Empty;
            switch (counter1)
            {
                case (int)CmdPrompt.DASH:
                    c1 = game.show_kb ? game.controller.kc_kb_dash : game.controller.kc_gp_dash;
                    s = game.LS("AX_DASH");
                    break;
                case (int)CmdPrompt.PUNCH:
                    c1 = game.show_kb ? game.controller.kc_kb_fire_left : game.controller.kc_gp_fire_left;
                    c2 = game.show_kb ? game.controller.kc_kb_fire_right : game.controller.kc_gp_fire_right;
                    s = game.LS("AX_PUNCH_SHORT");
                    break;
                case (int)CmdPrompt.CHARGE:
                    c1 = game.show_kb ? game.controller.kc_kb_fire_left : game.controller.kc_gp_fire_left;
                    c2 = game.show_kb ? game.controller.kc_kb_fire_right : game.controller.kc_gp_fire_right;
                    s = game.LS("AX_CHARGE");
                    break;
                case (int)CmdPrompt.PUNCH_LR:
                    // Two-action prompts draw their left key and label here, 100 left of centre,
                    // then move 200 right so the shared code after the switch draws the right-hand
                    // action at +100.
                    pos.x -= 100;
                    c1 = game.show_kb ? game.controller.kc_kb_fire_left : game.controller.kc_gp_fire_left;
                    s = game.LS("AX_PUNCH_LEFT");
                    DrawKeyButton(pos + offset, c1, game.show_kb);
                    pos.y += CP_DOWN;
                    DrawStringSmallShadow(s, pos + offset, 0.8f, StringOffset.CENTER, game.C_ui_hi3, game.C_ui_bg3, 190f);
                    pos.y -= CP_DOWN;
                    pos.x += 200f;
                    c1 = game.show_kb ? game.controller.kc_kb_fire_right : game.controller.kc_gp_fire_right;
                    s = game.LS("AX_PUNCH_RIGHT");
                    break;
                case (int)CmdPrompt.WEAPON:
                    c1 = game.show_kb ? game.controller.kc_kb_weapon : game.controller.kc_gp_weapon;
                    s = game.LS("AX_WEAPON");
                    break;
                case (int)CmdPrompt.GIRL:
                    pos.x -= 100;
                    c1 = game.show_kb ? game.controller.kc_kb_girl_prev : game.controller.kc_gp_girl_prev;
                    s = game.LS("AX_GIRL_PREV");
                    DrawKeyButton(pos + offset, c1, game.show_kb);
                    pos.y += CP_DOWN;
                    DrawStringSmallShadow(s, pos + offset, 0.8f, StringOffset.CENTER, game.C_ui_hi3, game.C_ui_bg3, 190f);
                    pos.y -= CP_DOWN;
                    pos.x += 200f;
                    c1 = game.show_kb ? game.controller.kc_kb_girl_next : game.controller.kc_gp_girl_next;
                    s = game.LS("AX_GIRL_NEXT");
                    break;
                case (int)CmdPrompt.PAUSE:
                    c1 = game.show_kb ? game.controller.kc_kb_pause : game.controller.kc_gp_pause;
                    s = game.LS("AX_PAUSE");
                    break;
            }

            if (c2 != KeyCode.None)
            {
                // Both bindings for the same action share one label centred under them.
                DrawKeyButton(pos + offset - Vector2.right * 40f, c1, game.show_kb);
                DrawKeyButton(pos + offset + Vector2.right * 40f, c2, game.show_kb);
            }
            else
            {
                DrawKeyButton(pos + offset, c1, game.show_kb);
            }
            // The label always sits CP_DOWN below the key row.
            pos.y += CP_DOWN;
            DrawStringSmallShadow(s, pos + offset, 0.8f, StringOffset.CENTER, game.C_ui_hi3, game.C_ui_bg3, 190f);
        }

        /// <summary>
        /// Achievement unlock banner: a pulsing outline, a header 62 above centre, then the
        /// achievement name and description from display_string and display_string2.
        /// </summary>
        public void DrawAchievementAdd()
        {
            Vector2 pos = position;
            Vector2 offset = Vector2.zero;
            
            offset.x = ai[0] * ai[0] * -SCR_SLIDE;

            Color hi = Color.Lerp(game.C_ui_hi3, game.C_ui_hi2, UnityEngine.Random.Range(0f, 1f));

            DrawSlantBarOutline(pos + offset, 600f, 44 + game.pulse4 * 3, game.C_ui_hi3, 1f - game.pulse4/RGame.TAU_F);
            DrawSlantBorder(pos + offset, 600f, 40f, 4, game.C_ui_fg2, hi, 1f);
            offset.x = ai[1] * ai[1] * SCR_SLIDE;
            DrawStringSmallShadow(game.LS("GOT_ACHIEVEMENT"), pos + offset - Vector2.up * 62, 1f , StringOffset.CENTER, game.C_ui_hi3, game.C_ui_bg0);
            
            offset.x = ai[4] * ai[4] * SCR_SLIDE;
            DrawStringSmallShadow(display_string, pos + offset - Vector2.up * 18f, 1.2f, StringOffset.CENTER, game.C_ui_hi4, game.C_ui_fg0);
            offset.x = ai[8] * ai[8] * SCR_SLIDE;
            DrawStringSmall(display_string2, pos + offset + Vector2.up * 18f, 1, StringOffset.CENTER, game.C_ui_fg5);
        }

        /// <summary>
        /// Main menu background: full-screen layers sliding in by ai cubed, then heart shapes.
        /// Classic style shows two fixed hearts scaled by game.pulse_out; the other style shows
        /// three hearts that grow and fade on the phases Update advances.
        /// </summary>
        public void DrawMainBG()
        {
            Vector2 pos = position;
            Vector2 offset = Vector2.zero;

            // The two under-layers are only needed while the top layer, on the later ai[4], has
            // not yet covered them.
            if (alpha < 1f)
            {
                offset.x = ai[0] * ai[0] * ai[0] * SCR_SLIDE;
                game.DrawQuadUI(pos + offset, SCR_W, SCR_H, game.C_ui_bg2);
                offset.x = ai[2] * ai[2] * ai[2] * SCR_SLIDE;
                game.DrawQuadUI(pos + offset, SCR_W, SCR_H, game.C_ui_bg1);
            }

            offset.x = ai[4] * ai[4] * ai[4] * SCR_SLIDE;
            game.DrawQuadUI(pos + offset, SCR_W, SCR_H, game.C_ui_bg0);

            if (anim_state4 >= 0f)
            {
                if (game.opt_classic)
                {
                    // Classic hearts breathe with game.pulse_out: at a pulse of 1 they measure 220
                    // and 190.
                    float sz1 = 200f + game.pulse_out * 20;
                    float sz2 = 170f + game.pulse_out * 20;
                    game.DrawQuadUI(pos + offset, sz1, sz1, game.C_ui_bg0c, anim_state4, (int)AtlasIndex0.GIANT_HEART);
                    game.DrawQuadUI(pos + offset, sz2, sz2, game.C_ui_bg0, 1f, (int)AtlasIndex0.GIANT_HEART);
                }
                else
                {
                    // Each heart's size is its phase times 500 and its alpha is one minus the
                    // phase, scaled by anim_state4. At phase 0.25 it is 125 across at 0.75 of the
                    // gate's alpha, and at 0.9 it is 450 across and nearly gone.
                    float sz1 = anim_state * 500;
                    float sz2 = anim_state2 * 500;
                    float sz3 = anim_state3 * 500;
                    game.DrawQuadUI(pos + offset, sz1, sz1, game.C_ui_bg0b, (1f - anim_state) * anim_state4, (int)AtlasIndex0.GIANT_HEART);
                    game.DrawQuadUI(pos + offset, sz2, sz2, game.C_ui_bg0b, (1f - anim_state2) * anim_state4, (int)AtlasIndex0.GIANT_HEART);
                    game.DrawQuadUI(pos + offset, sz3, sz3, game.C_ui_bg0b, (1f - anim_state3) * anim_state4, (int)AtlasIndex0.GIANT_HEART);
                }
            }
        }

        /// <summary>
        /// Draws nothing directly. It records position and scale on the game (0.33 times scl) and
        /// raises a flag, so the title logo is drawn later by other code.
        /// </summary>
        public void DrawTitleSimple(Vector2 pos, float scl)
        {
            game.title_pos = pos;
            game.title_scl = 0.33f * scl;
            game.title_draw = true;            
        }

        /// <summary>
        /// Title screen: three flying character sprites with randomly tinted trails, the title
        /// logo, Load and New as wide rows, and Options and Exit as small buttons.
        /// </summary>
        public void DrawMainMenu()
        {
            // The pointer selection is saved before any hit tests because the items below write
            // game.mouse_menu_selection.
            int tempmouse = game.mouse_menu_selection;
            
            Vector2 pos = position;
            Vector2 offset = Vector2.zero;

            pos.y -= 178;
            pos.x += 365;

            Color hi;
            if (game.opt_classic)
            {
                offset.x = ai[4] * ai[4] * -SCR_SLIDE;
                // Each frame picks a trail colour at random inside a narrow hue, saturation and
                // brightness band, so the trails shimmer without changing hue. The sprites slide
                // in on ramps 4, 2 and 6.
                hi = HSBColor.ConvertToColor(UnityEngine.Random.Range(0.56f, 0.58f), UnityEngine.Random.Range(0.65f, 0.75f), UnityEngine.Random.Range(0.97f, 1f));
                game.DrawQuadUI(pos + offset - Vector2.right * TRAIL_X + Vector2.up * 7, TRAIL_W, TRAIL_H, hi, 1f, (int)AtlasIndex0.GRADIENT_02);
                game.DrawSpriteUI(pos + offset, 0.3f, 0.3f, game.C_white, 1, (int)AtlasIndex0.FLY_BUBBLES_CLASSIC);
                pos.y += 45;
                pos.x += 65;
                offset.x = ai[2] * ai[2] * -SCR_SLIDE;
                hi = HSBColor.ConvertToColor(UnityEngine.Random.Range(0.96f, 0.97f), UnityEngine.Random.Range(0.58f, 0.6f), UnityEngine.Random.Range(0.98f, 1f));
                game.DrawQuadUI(pos + offset - Vector2.right * TRAIL_X + Vector2.up * 16, TRAIL_W, TRAIL_H, hi, 1f, (int)AtlasIndex0.GRADIENT_02);
                game.DrawSpriteUI(pos + offset, 0.3f, 0.3f, game.C_white, 1, (int)AtlasIndex0.FLY_BLOSSOM_CLASSIC);
                pos.y += 61;
                pos.x -= 60;
                offset.x = ai[6] * ai[6] * -SCR_SLIDE;
                hi = HSBColor.ConvertToColor(UnityEngine.Random.Range(0.33f, 0.35f), UnityEngine.Random.Range(0.55f, 0.65f), UnityEngine.Random.Range(0.95f, 1f));
                game.DrawQuadUI(pos + offset - Vector2.right * TRAIL_X + Vector2.up * 6, TRAIL_W, TRAIL_H, hi, 1f, (int)AtlasIndex0.GRADIENT_02);
                game.DrawSpriteUI(pos + offset, 0.3f, 0.3f, game.C_white, 1, (int)AtlasIndex0.FLY_BUTTERCUP_CLASSIC);
            }
            else
            {
                offset.x = ai[4] * ai[4] * -SCR_SLIDE;
                hi = HSBColor.ConvertToColor(UnityEngine.Random.Range(0.63f, 0.64f), UnityEngine.Random.Range(0.5f, 0.6f), UnityEngine.Random.Range(0.97f, 1f));
                game.DrawQuadUI(pos + offset - Vector2.right * TRAIL_X + Vector2.up * 15, TRAIL_W, TRAIL_H, hi, 1f, (int)AtlasIndex0.GRADIENT_02);
                game.DrawSpriteUI(pos + offset, 0.3f, 0.3f, game.C_white, 1, (int)AtlasIndex0.FLY_BUBBLES);
                pos.y += 45;
                pos.x += 75;
                offset.x = ai[2] * ai[2] * -SCR_SLIDE;
                hi = HSBColor.ConvertToColor(UnityEngine.Random.Range(0.96f, 0.97f), UnityEngine.Random.Range(0.5f, 0.55f), UnityEngine.Random.Range(0.95f, 1f));
                game.DrawQuadUI(pos + offset - Vector2.right * TRAIL_X + Vector2.up * 20, TRAIL_W, TRAIL_H, hi, 1f, (int)AtlasIndex0.GRADIENT_02);
                game.DrawSpriteUI(pos + offset, 0.3f, 0.3f, game.C_white, 1, (int)AtlasIndex0.FLY_BLOSSOM);
                pos.y += 61;
                pos.x -= 50f;
                offset.x = ai[6] * ai[6] * -SCR_SLIDE;
                hi = HSBColor.ConvertToColor(UnityEngine.Random.Range(0.33f, 0.34f), UnityEngine.Random.Range(0.4f, 0.5f), UnityEngine.Random.Range(0.95f, 1f));
                game.DrawQuadUI(pos + offset - Vector2.right * TRAIL_X + Vector2.up * 9, TRAIL_W, TRAIL_H, hi, 1f, (int)AtlasIndex0.GRADIENT_02);
                game.DrawSpriteUI(pos + offset, 0.3f, 0.3f, game.C_white, 1, (int)AtlasIndex0.FLY_BUTTERCUP);
            }

            pos.y = position.y - 160;
            pos.x = position.x;
            offset.x = ai[3] * ai[3] * ai[3] * SCR_SLIDE;


            // The logo request is made only while the game state is earlier in the enum than
            // GS_MAIN_SELECT_SLOT_COVERING, so it stops once slot selection covers the screen.
            if ((int)game.game_state < (int)RGame.GameState.GS_MAIN_SELECT_SLOT_COVERING)
            {
                game.title_pos = pos + offset;
                game.title_scl = 0.315f;
                game.title_draw = true;
            }

            pos.y += 45;
            pos.x = position.x;

            offset.x = ai[2] * ai[2] * SCR_SLIDE;
            pos.y += 120f;
            DrawSlantBar(pos + offset, SCR_W, 4, game.C_ui_bg2, 1f);

            pos.y += 56f;
            // Load is faded, and so not hit-tested, while game.any_slots_used is false.
            SelectAndDrawWideItem(game.LS("MENU_LOAD_GAME"), pos, 0, !game.any_slots_used, 4);
            pos.y += 88;
            SelectAndDrawWideItem(game.LS("MENU_NEW_GAME"), pos, 1, false, 5);
            pos.y += 56;

            offset.x = ai[3] * ai[3] * SCR_SLIDE;
            DrawSlantBar(pos + offset, SCR_W, 4, game.C_ui_bg2, 1f);

            pos.y += 56;

            // Options and Exit sit 240 either side of centre at selections 2 and 3.
            SelectAndDrawSmallItem(game.LS("MENU_OPTIONS"), pos + Vector2.right * -240, 2, false, 7);
            SelectAndDrawSmallItem(game.LS("MENU_EXIT"), pos + Vector2.right * (240f), 3, false, 6);

            // Outside GS_MAIN_MENU the saved selection is restored, so this page's hit tests do
            // not change the pointer selection while it is only drawn in another state.
            if(game.game_state != RGame.GameState.GS_MAIN_MENU)
            {
                game.mouse_menu_selection = tempmouse;
            }
        }

        /// <summary>
        /// Difficulty list of three wide rows at selections 0 to 2 between divider bars, with a
        /// back icon at selection 3 in the bottom-left corner.
        /// </summary>
        public void DrawDifficultySelect()
        {
            Vector2 pos = position;
            Vector2 offset = Vector2.zero;

            pos.y -= 188;

            offset.x = ai[1] * ai[1] * SCR_SLIDE;
            DrawStringSmallShadow(game.LS("DIFF_SELECT_TITLE"), pos + offset, 1f, StringOffset.CENTER, game.C_ui_hi2, game.C_ui_bg2);
            offset.x = ai[2] * ai[2] * SCR_SLIDE;
            pos.y += 44;
            DrawSlantBar(pos + offset, SCR_W, 4, game.C_ui_bg2, 1f);
            pos.y += 56;
            // In quest 2, the first difficulty is drawn faded and cannot be hovered.
            SelectAndDrawWideItem(game.LS(game.diff_string[0]), pos, 0, game.quest2, 4);
            pos.y += 88;

            SelectAndDrawWideItem(game.LS(game.diff_string[1]), pos, 1, false, 5);
            pos.y += 88;
            SelectAndDrawWideItem(game.LS(game.diff_string[2]), pos, 2, false, 6);
            pos.y += 56;
            
            offset.x = ai[3] * ai[3] * SCR_SLIDE;
            DrawSlantBar(pos + offset, SCR_W, 4, game.C_ui_bg2, 1f);

            pos.y = RGame.UI_BOTTOM - 44;
            pos.x = RGame.UI_LEFT + 72 * 2;
            SelectAndDrawSmallItemIcon((int)AtlasIndex0.UI_BACK, pos, 3, false, 8, true);
        }

        /// <summary>
        /// Quest choice at selections 0 and 1, then the visual style at 2 and 3, then Back at 4.
        /// The style button that matches game.opt_classic gets the active outline.
        /// </summary>
        public void DrawQuestSelect()
        {
            Vector2 pos = position;
            Vector2 offset = Vector2.zero;

            pos.y -= 214;

            offset.x = ai[1] * ai[1] * SCR_SLIDE;
            DrawStringSmallShadow(game.LS("QUEST_SELECT_TITLE"), pos + offset, 1f, StringOffset.CENTER, game.C_ui_hi2, game.C_ui_bg2);
            offset.x = ai[2] * ai[2] * SCR_SLIDE;
            pos.y += 44;
            DrawSlantBar(pos + offset, SCR_W, 4, game.C_ui_bg2, 1f);
            pos.y += 56;
            SelectAndDrawWideItem(game.LS("QUEST1_NAME"), pos, 0, false, 4);
            pos.y += 88;

            // Quest 2 stays faded until game.q2_unlocked is set.
            SelectAndDrawWideItem(game.LS("QUEST2_NAME"), pos, 1, !game.q2_unlocked, 5);
            pos.y += 56;

            offset.x = ai[3] * ai[3] * SCR_SLIDE;
            DrawSlantBar(pos + offset, SCR_W, 4, game.C_ui_bg2, 1f);

            offset.x = ai[2] * ai[2] * SCR_SLIDE;
            pos.y += 40f;
            DrawStringSmallShadow(game.LS("OPT_STYLE"), pos + offset, 1f, StringOffset.CENTER, game.C_ui_hi2, game.C_ui_bg2);
            pos.y += 76;

            SelectAndDrawSmallItem(game.LS("STYLE_MODERN"), pos - Vector2.right * 250, 2, false, 6, !game.opt_classic);
            SelectAndDrawSmallItem(game.LS("STYLE_CLASSIC"), pos + Vector2.right * 250, 3, false, 5, game.opt_classic);

            
            pos.y = RGame.UI_BOTTOM - 44;
            pos.x = RGame.UI_LEFT + 144f;
            SelectAndDrawSmallItemIcon((int)AtlasIndex0.UI_BACK, pos, 4, false, 8, true);
        }

        /// <summary>
        /// Three save slots 116 apart between dividers, with Back at selection 3. The slot row
        /// index is also its selection value.
        /// </summary>
        public void DrawSaveSlotSelect()
        {
            Vector2 pos = position;
            Vector2 offset = Vector2.zero;

            pos.y -= 240f;

            offset.x = ai[1] * ai[1] * SCR_SLIDE;
            DrawStringSmallShadow(game.LS("SAVE_SLOT_TITLE"), pos + offset, 1f, StringOffset.CENTER, game.C_ui_hi2, game.C_ui_bg2);
            offset.x = ai[2] * ai[2] * SCR_SLIDE;
            pos.y += 44;

            DrawSlantBar(pos + offset, SCR_W, 4, game.C_ui_bg2, 1f);

            pos.y += 56;
            DrawSaveSlot(pos, 0);
            pos.y += 116;

            DrawSaveSlot(pos, 1);
            pos.y += 116;

            DrawSaveSlot(pos, 2);
            pos.y += 96;
                        
            offset.x = ai[3] * ai[3] * SCR_SLIDE;
            DrawSlantBar(pos + offset, SCR_W, 4, game.C_ui_bg2, 1f);

            pos.y = RGame.UI_BOTTOM - 44;
            pos.x = RGame.UI_LEFT + 144f;
            SelectAndDrawSmallItemIcon((int)AtlasIndex0.UI_BACK, pos, 3, false, 8, true);
        }

        /// <summary>
        /// Slot row plus an info strip 54 below: area, percentage and difficulty at the left,
        /// centre and right, or an empty marker. The strip brightens when this slot is the current
        /// selection.
        /// </summary>
        public void DrawSaveSlot(Vector2 pos, int slot)
        {
            Vector2 offset = Vector2.zero;

            SelectAndDrawWideItem(game.LS("SAVE_SLOT_NAME") + " " + (slot + 1), pos, slot, false, slot + 4);
            
            Color hi = (game.menu_selection == slot ? game.C_ui_hi2 : game.C_ui_bg3);
            pos.y += 54;
            // The strip slides on ai[slot + 6], two steps after the row's own ramps, slot + 4 and
            // slot + 5. Slot 2 reads ai[8].
            offset.x = ai[slot + 6] * ai[slot + 6] * -SCR_SLIDE;
            DrawSlantBarOutline(pos + offset + Vector2.up * 1, 412, 15.5f, game.C_ui_bg1, 1f, (int)AtlasIndex0.SLANT_OUTLINE2);
            if (game.SlotUsed(slot))
            {
                DrawStringSmall(game.GetSaveSlotArea(slot), pos + offset - Vector2.right * 400, 0.88f, StringOffset.LEFT, hi);
                DrawStringSmall(game.GetSaveSlotPercent(slot), pos + offset, 0.88f, StringOffset.CENTER, hi);
                DrawStringSmall(game.GetSaveSlotDifficulty(slot), pos + offset + Vector2.right * 400, 0.88f, StringOffset.RIGHT, hi);
            }
            else
            {
                DrawStringSmall(game.LS("SAVE_EMPTY"), pos + offset, 0.88f, StringOffset.CENTER, hi);
            }
        }

        /// <summary>
        /// Same layout as the save list, but empty slots are faded and cannot be chosen.
        /// </summary>
        public void DrawLoadSlotSelect()
        {
            Vector2 pos = position;
            Vector2 offset = Vector2.zero;

            pos.y -= 240f;

            offset.x = ai[1] * ai[1] * SCR_SLIDE;
            DrawStringSmallShadow(game.LS("LOAD_SLOT_TITLE"), pos + offset, 1f, StringOffset.CENTER, game.C_ui_hi2, game.C_ui_bg2);

            offset.x = ai[2] * ai[2] * SCR_SLIDE;
            pos.y += 44;

            DrawSlantBar(pos + offset, SCR_W, 4, game.C_ui_bg2, 1f);

            pos.y += 56;
            DrawLoadSlot(pos, 0);
            pos.y += 116;

            DrawLoadSlot(pos, 1);
            pos.y += 116;

            DrawLoadSlot(pos, 2);
            pos.y += 96;

            offset.x = ai[3] * ai[3] * SCR_SLIDE;
            DrawSlantBar(pos + offset, SCR_W, 4, game.C_ui_bg2, 1f);

            pos.y = RGame.UI_BOTTOM - 44;
            pos.x = RGame.UI_LEFT + 144f;
            SelectAndDrawSmallItemIcon((int)AtlasIndex0.UI_BACK, pos, 3, false, 8, true);
        }

        public void DrawLoadSlot(Vector2 pos, int slot)
        {
            Vector2 offset = Vector2.zero;

            SelectAndDrawWideItem(game.LS("SAVE_SLOT_NAME") + " " + (slot + 1), pos, slot, !game.SlotUsed(slot), slot + 4);

            Color hi = (game.menu_selection == slot ? game.C_ui_hi2 : game.C_ui_bg3);
            pos.y += 54;
            offset.x = ai[slot + 6] * ai[slot + 6] * -SCR_SLIDE;
            DrawSlantBarOutline(pos + offset + Vector2.up * 1, 412, 15.5f, game.C_ui_bg1, 1f, (int)AtlasIndex0.SLANT_OUTLINE2);
            if (game.SlotUsed(slot))
            {
                DrawStringSmall(game.GetSaveSlotArea(slot), pos + offset - Vector2.right * 400, 0.88f, StringOffset.LEFT, hi);
                DrawStringSmall(game.GetSaveSlotPercent(slot), pos + offset, 0.88f, StringOffset.CENTER, hi);
                DrawStringSmall(game.GetSaveSlotDifficulty(slot), pos + offset + Vector2.right * 400, 0.88f, StringOffset.RIGHT, hi);
            }
            else
            {
                DrawStringSmall(game.LS("SAVE_EMPTY"), pos + offset, 0.88f, StringOffset.CENTER, hi);
            }
        }

        /// <summary>
        /// Conflict chooser: each slot shows the local copy on the left and the cloud copy on the
        /// right, 250 from centre. The two choose buttons at selections 0 and 1 pick the left or
        /// right source as a whole.
        /// </summary>
        public void DrawConflictSlotSelect()
        {
            Vector2 pos = position;
            Vector2 offset = Vector2.zero;

            pos.y -= 240f;

            offset.x = ai[1] * ai[1] * SCR_SLIDE;
            DrawStringSmallShadow(game.LS("ICLOUD_CONFLICT_NAME"), pos + offset, 1f, StringOffset.CENTER, game.C_ui_hi2, game.C_ui_bg2);

            pos.y += 44;

            offset.x = ai[2] * ai[2] * SCR_SLIDE;
            DrawStringSmall(game.LS("MENU_LOCAL"), pos - Vector2.right * 250 + offset, 1f, StringOffset.CENTER, game.C_ui_hi3);
            DrawStringSmall(game.LS("MENU_ICLOUD"), pos + Vector2.right * 250 + offset, 1f, StringOffset.CENTER, game.C_ui_hi3);

            pos.y += 40f;
            DrawSlantBar(pos + offset, SCR_W, 4, game.C_ui_bg2, 1f);

            pos.y += 56;
            DrawConflictSlot(pos, 0);
            pos.y += 88;

            DrawConflictSlot(pos, 1);
            pos.y += 88;

            DrawConflictSlot(pos, 2);
            pos.y += 66;

            offset.x = ai[3] * ai[3] * SCR_SLIDE;
            DrawSlantBar(pos + offset, SCR_W, 4, game.C_ui_bg2, 1f);
            pos.y += 88;

            SelectAndDrawSmallItem(game.LS("MENU_CHOOSE"), pos - Vector2.right * 250, 0, false, 6);
            SelectAndDrawSmallItem(game.LS("MENU_CHOOSE"), pos + Vector2.right * 250, 1, false, 4);
        }

        /// <summary>
        /// One slot's comparison line. The name sits 40 above a dark bar, and the left and right
        /// summaries come from SlotUsed and GetSaveSlot* without and with the second-source flag.
        /// </summary>
        public void DrawConflictSlot(Vector2 pos, int slot)
        {
            Vector2 offset = Vector2.zero;
            offset.x = ai[slot] * ai[slot] * -SCR_SLIDE;

            pos.y += 20;

            DrawSlantBar(pos + offset, 640, 20, game.C_ui_bg0c, 1f);

            DrawStringSmallShadow(game.LS("SAVE_SLOT_NAME") + " " + (slot + 1), pos + offset - Vector2.up * 40f, 0.88f, StringOffset.CENTER, game.C_ui_hi3, game.C_ui_bg1);
            
            // The x position steps to 250 left of centre for the first copy, then 500 right, to
            // 250 right of centre, for the second.
            pos.x -= 500 * 0.5f;
            if (game.SlotUsed(slot))
            {
                DrawStringSmall(game.GetSaveSlotPercent(slot) + " - " + game.GetSaveSlotDifficulty(slot), pos + offset, 1f , StringOffset.CENTER, game.C_ui_hi2);
            }
            else
            {
                DrawStringSmall(game.LS("SAVE_EMPTY"), pos + offset, 1f, StringOffset.CENTER, game.C_ui_hi2);
            }

            pos.x += 500;
            if (game.SlotUsed(slot, true))
            {
                DrawStringSmall(game.GetSaveSlotPercent(slot, true) + " - " + game.GetSaveSlotDifficulty(slot, true), pos + offset, 1f, StringOffset.CENTER, game.C_ui_hi2);
            }
            else
            {
                DrawStringSmall(game.LS("SAVE_EMPTY"), pos + offset, 1f, StringOffset.CENTER, game.C_ui_hi2);
            }
        }


        /// <summary>
        /// Gameplay HUD in the top-left corner: a health bar and a power bar whose lengths grow
        /// with restore upgrades, an optional room-cleared row, a weapon row that slides in when
        /// the weapon changes, and editor-only debug text.
        /// </summary>
        public void DrawPlayerStatus()
        {
            Vector2 pos = position;
            Vector2 offset = Vector2.zero;

            pos.x = RGame.UI_LEFT + 44;

            // HUD parts slide from the left edge by a full screen width, SCR_W, and not by
            // SCR_SLIDE, so they start fully off screen.
            offset.x = ai[2] * ai[2] * -SCR_W;
            // The bar length grows by a quarter per restore upgrade level: level 0 gives 72, level
            // 2 gives 72 * 6 * 0.25 = 108, and level 4 gives 144. The outline is drawn at twice
            // this length.
            float scale = 72 * ((((game.player.upgrade_level[PPGUpgrade.RESTORE_HP] + 4)) * 0.25f));
            float light;

            Color dark = game.C_ui_bg0;
            Color light2 = Color.Lerp(game.C_ui_bg3, game.C_ui_hi2, UnityEngine.Random.Range(0f, 1f));

            // While the player's health_flash is positive, a glow bar is drawn behind the outline
            // and the outline tints toward the glow. At a flash of 0.1, the strength is
            // clamp01(0.5) = 0.5.
            if (game.player.health_flash > 0)
            {
                light = Mathf.Clamp01(game.player.health_flash * 5);
                dark = Color.Lerp(dark, light2, light);

                DrawSlantBar(pos + offset, scale * 2 + 1, 22, light2, light * UnityEngine.Random.Range(0.7f, 1f));
            }

            DrawSlantBarOutline(pos + offset, scale * 2, 20, dark, 1f);

            offset.x = ai[4] * ai[4] * -SCR_W;
            // The fill is the current fraction of maximum, computed from player.hit_points and
            // player.hp_max.
            scale *= game.player.hit_points / game.player.hp_max;

            light2 = Color.Lerp(game.C_ui_bg3, game.C_ui_hi2, UnityEngine.Random.Range(0.35f, 0.65f));
            // Shifting the fill right by its own length minus one keeps its left end fixed, so the
            // bar shrinks toward the left as health drops.
            DrawSlantBar(pos + offset + Vector2.right * (scale - 1), scale, 15f, light2, 1f, (int)AtlasIndex0.SLANT2);

            // A cap 34 left of the bar start holds the heart icon, whose colour moves toward the
            // highlight as health_flash rises.
            DrawSlantBar(pos + offset - Vector2.right * 34, BC_W, 20, dark, 1f, (int)AtlasIndex0.SLANT2);

            dark = Color.Lerp(game.C_ui_bg2, game.C_ui_hi4, game.player.health_flash);
            game.DrawQuadUI(pos + offset - Vector2.right * 16 - Vector2.up * 1, 21, 21, dark, 1f, (int)AtlasIndex0.HEART_SML1);
            game.DrawQuadUI(pos + offset - Vector2.right * 16 - Vector2.up * 1, 21, 21, game.C_ui_bg4, 1f, (int)AtlasIndex0.HEART_SML2);

            pos.y += 40f;

            offset.x = ai[6] * ai[6] * -SCR_W;
            // The power bar repeats the health bar pattern 40 lower, using the power restore
            // level, player.power_points and player.pp_max, and the lightning colours.
            scale = 72 * ((((game.player.upgrade_level[PPGUpgrade.RESTORE_POWER] + 4)) * 0.25f));
            dark = game.C_lightning0;
            light2 = Color.Lerp(game.C_lightning1, game.C_lightning3, UnityEngine.Random.Range(0f, 1f));
            if (game.player.power_flash > 0)
            {
                light = Mathf.Clamp01(game.player.power_flash * 5);
                dark = Color.Lerp(dark, light2, light);
                DrawSlantBar(pos + offset, scale * 2 + 1, 15f, light2, light * UnityEngine.Random.Range(0.5f, 1f));
            }
            DrawSlantBarOutline(pos + offset, scale * 2, 13f, dark, 1f, (int)AtlasIndex0.SLANT_OUTLINE2);

            offset.x = ai[8] * ai[8] * -SCR_W;
            scale *= game.player.power_points / game.player.pp_max;

            light2 = Color.Lerp(game.C_lightning1, game.C_lightning3, UnityEngine.Random.Range(0.4f, 0.8f));
            DrawSlantBar(pos + offset + Vector2.right * (scale - 1), scale, 8, light2, 1f, (int)AtlasIndex0.SLANT2);

            DrawSlantBar(pos + offset - Vector2.right * 34, BC_W, 13f, dark, 1f, (int)AtlasIndex0.SLANT2);

            dark = Color.Lerp(game.C_lightning1, game.C_lightning5, game.player.power_flash);

            game.DrawQuadUI(pos + offset - Vector2.right * 16, 13.5f, 13.5f, dark, 1f, (int)AtlasIndex0.STAR_SML1);
            game.DrawQuadUI(pos + offset - Vector2.right * 16, 13.5f, 13.5f, game.C_lightning2, 1f, (int)AtlasIndex0.STAR_SML2);

            scale = 216;
            // The cleared-room row exists only after game.beat_mojo or in quest 2, and only while
            // the current map room is marked cleared. It takes the next 32-unit row.
            if (game.beat_mojo || game.quest2)
            {
                if (game.map_room[game.room_num].cleared)
                {
                    pos.y += 32f;
                    offset.x = ai[6] * ai[6] * -SCR_W;
                    dark = game.C_ui_fg0;
                    DrawSlantBarOutline(pos + offset, scale, 13f, dark, 1f, (int)AtlasIndex0.SLANT_OUTLINE2);
                    DrawSlantBar(pos + offset - Vector2.right * 34, BC_W, 13f, dark, 1f, (int)AtlasIndex0.SLANT2);

                    game.DrawQuadUI(pos + offset - Vector2.right * 16, 11.8f, 11.8f, game.C_ui_fg3, 1f, (int)AtlasIndex0.CIRCLE_SOLID_SML);
                    game.DrawQuadUI(pos + offset - Vector2.right * 16, 11.5f, 11.5f, game.C_ui_fg1, 1f, (int)AtlasIndex0.MAP_CLEAR);
                    DrawStringSmall(game.LS("ENEMIES_CLEARED"), pos + offset + Vector2.right * 12 - Vector2.up * 1, 0.7f, StringOffset.LEFT, game.C_ui_fg3);
                }
            }
            
            // anim_state4 is advanced here, inside Draw, so it only moves while the HUD is drawn.
            // It reaches 1 in 0.2 units of frame time while weapon_flash is positive and drains at
            // the same rate afterwards.
            if (game.player.weapon_flash > 0)
            {
                anim_state4 = Mathf.Min(1f, anim_state4 + RGame.FRAMETIME_ACTUAL * 5f);
            }
            else
            {
                anim_state4 = Mathf.Max(0f, anim_state4 - RGame.FRAMETIME_ACTUAL * 5f);
            }

            if (anim_state4 > 0f)
            {
                pos.y += 32f;
                // The weapon row slides in from the left by (1 - anim_state4) squared times SCR_W.
                offset.x = (1 - anim_state4) * (1 - anim_state4) * -SCR_W;
                dark = game.C_ui_bg0;
                DrawSlantBarOutline(pos + offset, scale, 13f, dark, 1f, (int)AtlasIndex0.SLANT_OUTLINE2);
                DrawSlantBar(pos + offset - Vector2.right * 34, BC_W, 13f, dark, 1f, (int)AtlasIndex0.SLANT2);

                // The icon ring brightens only during the last part of weapon_flash: a flash of 3
                // gives (3 - 2.5) * 2 = 1, and anything at 2.5 or below keeps the base colour.
                dark = Color.Lerp(game.C_ui_bg3, game.C_ui_hi3, Mathf.Max(0f, game.player.weapon_flash - 2.5f) * 2);
                game.DrawQuadUI(pos + offset - Vector2.right * 16, 11.8f, 11.8f, dark, 1f, (int)AtlasIndex0.CIRCLE_SOLID_SML);
                game.DrawQuadUI(pos + offset - Vector2.right * 16, 10.3f, 10.3f, game.C_ui_bg1, 1f, game.GetWeaponIcon());
                DrawStringSmall(game.GetWeaponName(), pos + offset + Vector2.right * 12 - Vector2.up * 1, 0.7f, StringOffset.LEFT, dark);
            }

            // Debug readouts of the room and layer indices appear only when running in the Unity
            // editor.
            if (Application.isEditor)
            {
                pos.y = RGame.UI_TOP + 40;
                pos.x = RGame.UI_RIGHT - 180;

                DrawStringSmallShadow("ROOM: " + game.room_num, pos, 0.75f, StringOffset.CENTER, game.C_gray6, game.C_black);

                pos.y += 25f;
                DrawStringSmallShadow("FG: " + game.level_fg_idx + " OFF: " + game.level_fg_offset, pos, 0.6f, StringOffset.CENTER, game.C_gray6, game.C_black);

                pos.y += 25f;
                DrawStringSmallShadow("BG: " + game.level_bg_idx + " OFF: " + game.level_bg_offset, pos, 0.6f, StringOffset.CENTER, game.C_gray6, game.C_black);

                pos.y += 25f;
                DrawStringSmallShadow("BG2: " + game.level_bg2_idx + " OFF: " + game.level_bg2_offset, pos, 0.6f, StringOffset.CENTER, game.C_gray6, game.C_black);
            }            
        }

        /// <summary>
        /// Heart idx of a row of hearts worth 25 hit points each. With 60 hit points, hearts 0 and
        /// 1 are full (clamped from 2.4 and 1.4), heart 2 is 0.4 full, and heart 3 is empty.
        /// </summary>
        public void DrawHeart(Vector2 pos, int idx)
        {
            float status = game.player.hit_points / 25f;
            status = Mathf.Clamp01(status - idx);

            if (status > 0f)
            {
                game.DrawSpriteUI(pos + Vector2.one, HEART_SZ, HEART_SZ, game.C_ui_bg1, 1f, 8);
                game.DrawSpriteUI(pos - Vector2.one, HEART_SZ, HEART_SZ, game.C_ui_bg3, 1f, 8);

                Color hi;

                // A damaged first heart flickers over the full colour range, while other hearts
                // only flicker between 20 and 100 percent, so low health on the last heart stands
                // out.
                if (idx == 0 && status < 0.99f)
                {
                    hi = Color.Lerp(game.C_ui_bg3, game.C_ui_hi2, UnityEngine.Random.Range(0f, 1f));
                }
                else
                {
                    hi = Color.Lerp(game.C_ui_bg3, game.C_ui_hi2, UnityEngine.Random.Range(0.2f, 1f));
                }

                game.DrawSpriteUI(pos - Vector2.up * 1, HEART_SZ * status, HEART_SZ * status, hi, 1f, 8);
            }
            else
            {
                game.DrawSpriteUI(pos + Vector2.one, HEART_SZ, HEART_SZ, game.C_ui_bg0, 1f, 8);
                game.DrawSpriteUI(pos - Vector2.one, HEART_SZ, HEART_SZ, game.C_ui_bg2, 1f, 8);
            }
        }

        /// <summary>
        /// Upgrade banner with a pulsing outline. display_string3 sits above the frame,
        /// display_string is the title and display_string2 the description, with the upgrade icon
        /// left of the text.
        /// </summary>
        public void DrawGotUpgrade()
        {
            Vector2 pos = position;
            Vector2 offset = Vector2.zero;

            Color hi = Color.Lerp(game.C_upgrade2, game.C_upgrade4, UnityEngine.Random.Range(0f, 1f));

            offset.x = ai[0] * ai[0] * -SCR_SLIDE;
            DrawSlantBarOutline(pos + offset, 600f, 44 + game.pulse4 * 3, hi, 1f - game.pulse4 / RGame.TAU_F);
            DrawSlantBorder(pos + offset, 600f, 40f, 4, game.C_upgrade0, hi, 1f);
            
            DrawStringSmallShadow(display_string3, pos - Vector2.up * 57 + offset, 0.8f, StringOffset.CENTER, game.C_upgrade2, game.C_upgrade0);
            
            offset.x = ai[4] * ai[4] * SCR_SLIDE;
            DrawStringSmallShadow(display_string, pos + offset - Vector2.up * 18f - Vector2.right * POPUP_LEFT1, 1.2f, StringOffset.LEFT, game.C_upgrade3, game.C_upgrade1);
            
            offset.x = ai[7] * ai[7] * SCR_SLIDE;
            DrawStringSmall(display_string2, pos + offset + Vector2.up * 18f - Vector2.right * POPUP_LEFT1, 1f, StringOffset.LEFT, hi, 800);
            
            offset.x = ai[8] * ai[8] * -SCR_SLIDE;
            game.DrawQuadUI(pos + offset - Vector2.right * POPUP_LEFT2, 36, 36, hi, 1f, (int)AtlasIndex0.UI_UPGRADE);
        }

        /// <summary>
        /// Key pickup banner: a fixed title, Quest2KeyCount as the second line, and a key icon in a
        /// ring.
        /// </summary>
        public void DrawGotKey()
        {
            Vector2 pos = position;
            Vector2 offset = Vector2.zero;

            Color hi = Color.Lerp(game.C_lightning0, game.C_lightning1, UnityEngine.Random.Range(0f, 1f));

            offset.x = ai[0] * ai[0] * -SCR_SLIDE;
            DrawSlantBarOutline(pos + offset, 600f, 44 + game.pulse4 * 3, hi, 1f - game.pulse4 / RGame.TAU_F);
            DrawSlantBorder(pos + offset, 600f, 40f, 4, game.C_lightning4, hi, 1f);

            offset.x = ai[4] * ai[4] * SCR_SLIDE;
            DrawStringSmallShadow(game.LS("KEY_ACQUIRED"), pos + offset - Vector2.up * 18f - Vector2.right * POPUP_LEFT1, 1.2f, StringOffset.LEFT, game.C_lightning1, game.C_lightning3);

            offset.x = ai[7] * ai[7] * SCR_SLIDE;
            DrawStringSmall(game.Quest2KeyCount(), pos + offset + Vector2.up * 18f - Vector2.right * POPUP_LEFT1, 1f, StringOffset.LEFT, hi);

            offset.x = ai[8] * ai[8] * -SCR_SLIDE;
            game.DrawQuadUI(pos + offset - Vector2.right * POPUP_LEFT2, 34, 34, game.C_lightning1, 1f, (int)AtlasIndex0.RING_THICK);
            game.DrawQuadUI(pos + offset - Vector2.right * POPUP_LEFT2, 24, 24, hi, 1f, (int)AtlasIndex0.KEY1);
        }

        /// <summary>
        /// Full-screen quest 2 intro: a black dim at 80 percent of alpha, a stacked panel whose
        /// coloured layers slide in on ramps 0 to 3, then the title, objective, three description
        /// lines and a prompt.
        /// </summary>
        public void DrawQuest2Intro()
        {
            Vector2 pos = position;
            Vector2 offset = Vector2.zero;

            Color hi = Color.Lerp(game.C_lightning0, game.C_lightning1, UnityEngine.Random.Range(0f, 1f));
            // The dim is scaled by the element's own alpha, so it fades with the panel.
            game.DrawQuadUI(position, 640, 480, game.C_black, alpha * 0.8f);

            offset.x = ai[0] * ai[0] * -SCR_SLIDE;
            game.DrawQuadUI(pos + offset, 600f, 124f, hi);

            // The middle layers exist only while fading, because the final layer on ai[3] covers
            // them once it is in place.
            if (alpha < 1f)
            {
                offset.x = ai[1] * ai[1] * -SCR_SLIDE;
                game.DrawQuadUI(pos + offset, 600f, 120f, game.C_lightning2);
                offset.x = ai[2] * ai[2] * -SCR_SLIDE;
                game.DrawQuadUI(pos + offset, 600f, 120f, game.C_lightning3);
            }


            offset.x = ai[3] * ai[3] * -SCR_SLIDE;
            game.DrawQuadUI(pos + offset, 600f, 120f, game.C_lightning4);

            offset.x = ai[2] * ai[2] * SCR_SLIDE;
            pos.y -= 100;
            DrawStringSmallShadow(game.LS("QUEST2_NAME"), pos + offset, 1.2f, StringOffset.CENTER, game.C_lightning0, game.C_lightning2);

            pos.y += 44;
            offset.x = ai[4] * ai[4] * SCR_SLIDE;
            DrawSlantBar(pos + offset, SCR_W, 22, game.C_lightning0, 1f);
            DrawStringSmall(game.LS("QUEST2_OBJECTIVE"), pos + offset - Vector2.up * 1.5f, 1.2f, StringOffset.CENTER, game.C_lightning5, 540 * 2);

            pos.y += 36;
            offset.x = ai[5] * ai[5] * -SCR_SLIDE;
            DrawSlantBar(pos + offset, SCR_W, 4, game.C_lightning2, 1f);

            Color color = game.C_lightning0;
            pos.y += 28f;
            pos.x -= 400;
            offset.x = ai[6] * ai[6] * SCR_SLIDE;
            DrawStringSmall(game.LS("QUEST2_DESC1"), pos + offset, 1f, StringOffset.LEFT, color, 940);

            pos.y += 36;
            offset.x = ai[7] * ai[7] * SCR_SLIDE;
            DrawStringSmall(game.LS("QUEST2_DESC2"), pos + offset, 1f, StringOffset.LEFT, color, 940);

            pos.y += 36;
            offset.x = ai[8] * ai[8] * SCR_SLIDE;
            DrawStringSmall(game.LS("QUEST2_DESC3"), pos + offset, 1f, StringOffset.LEFT, color, 940);

            pos.x = position.x;
            pos.y += 28f;
            offset.x = ai[3] * ai[3] * -SCR_SLIDE;
            DrawSlantBar(pos + offset, SCR_W, 4, game.C_lightning2, 1f);

            pos.y = position.y + 140;
            offset.x = ai[1] * ai[1] * -SCR_SLIDE;
            DrawStringSmallShadow(game.LS("PRESS_SOMETHING"), pos + offset, 0.88f, StringOffset.CENTER, game.C_lightning4, game.C_lightning0);
        }

        /// <summary>
        /// Quest 2 ending: the same panel as the intro, with a defeat heading and a large
        /// congratulation line in place of the description lines.
        /// </summary>
        public void DrawQuest2Ending()
        {
            Vector2 pos = position;
            Vector2 offset = Vector2.zero;

            Color hi = Color.Lerp(game.C_lightning0, game.C_lightning1, UnityEngine.Random.Range(0f, 1f));

            game.DrawQuadUI(position, 640, 480, game.C_black, alpha * 0.8f);
            offset.x = ai[0] * ai[0] * -SCR_SLIDE;
            game.DrawQuadUI(pos + offset, 600f, 124f, hi);

            if (alpha < 1f)
            {
                offset.x = ai[1] * ai[1] * -SCR_SLIDE;
                game.DrawQuadUI(pos + offset, 600f, 120f, game.C_lightning2);
                offset.x = ai[2] * ai[2] * -SCR_SLIDE;
                game.DrawQuadUI(pos + offset, 600f, 120f, game.C_lightning3);
            }


            offset.x = ai[3] * ai[3] * -SCR_SLIDE;
            game.DrawQuadUI(pos + offset, 600f, 120f, game.C_lightning4);

            offset.x = ai[2] * ai[2] * SCR_SLIDE;
            pos.y -= 100;
            DrawStringSmallShadow(game.LS("QUEST2_NAME"), pos + offset, 1.2f, StringOffset.CENTER, game.C_lightning0, game.C_lightning2);

            pos.y += 44;
            offset.x = ai[4] * ai[4] * SCR_SLIDE;
            DrawSlantBar(pos + offset, SCR_W, 22, game.C_lightning0, 1f);
            DrawStringSmall(game.LS("QUEST2_DEFEATED"), pos + offset - Vector2.up * 1.5f, 1.2f, StringOffset.CENTER, game.C_lightning5, 540 * 2);

            pos.y += 40f;
            offset.x = ai[5] * ai[5] * -SCR_SLIDE;
            DrawSlantBar(pos + offset, SCR_W, 4, game.C_lightning2, 1f);

            
            // The congratulation line slides with the ai[5] offset still held from the divider
            // above it, and uses the large shadowed font.
            pos.y += 58;
            DrawStringLargeShadow(game.LS("QUEST2_CONGRATS"), pos + offset, 1.2f, StringOffset.CENTER, game.C_lightning0, game.C_lightning3, 540 * 2);

            pos.x = position.x;
            pos.y += 60;
            offset.x = ai[3] * ai[3] * -SCR_SLIDE;
            DrawSlantBar(pos + offset, SCR_W, 4, game.C_lightning2, 1f);
            pos.y = position.y + 140;
            offset.x = ai[1] * ai[1] * -SCR_SLIDE;
            DrawStringSmallShadow(game.LS("PRESS_SOMETHING"), pos + offset, 0.88f, StringOffset.CENTER, game.C_lightning4, game.C_lightning0);
        }

        /// <summary>
        /// Quest 2 progress banner: the quest name over display_string, centred, with a pulsing
        /// outline.
        /// </summary>
        public void DrawQuest2Message()
        {
            Vector2 pos = position;
            Vector2 offset = Vector2.zero;

            Color hi = Color.Lerp(game.C_lightning0, game.C_lightning1, UnityEngine.Random.Range(0f, 1f));

            offset.x = ai[0] * ai[0] * -SCR_SLIDE;
            DrawSlantBarOutline(pos + offset, 600f, 44 + game.pulse4 * 3, hi, 1f - game.pulse4 / RGame.TAU_F);
            DrawSlantBorder(pos + offset, 600f, 40f, 4, game.C_lightning4, hi, 1f);

            offset.x = ai[4] * ai[4] * SCR_SLIDE;
            DrawStringSmallShadow(game.LS("QUEST2_NAME"), pos + offset - Vector2.up * 18f, 1.2f, StringOffset.CENTER, game.C_lightning1, game.C_lightning3);

            offset.x = ai[7] * ai[7] * SCR_SLIDE;
            DrawStringSmall(display_string, pos + offset + Vector2.up * 18f, 1f, StringOffset.CENTER, hi, 540 * 2);
        }

        /// <summary>
        /// Booster pickup banner: a fixed title, display_string as the description, and tex_index
        /// as the icon.
        /// </summary>
        public void DrawGotBooster()
        {
            Vector2 pos = position;
            Vector2 offset = Vector2.zero;

            Color hi = Color.Lerp(game.C_lightning2, game.C_lightning4, UnityEngine.Random.Range(0f, 1f));

            offset.x = ai[0] * ai[0] * -SCR_SLIDE;
            DrawSlantBarOutline(pos + offset, 600f, 44 + game.pulse4*3, hi, 1f - game.pulse4/RGame.TAU_F);
            DrawSlantBorder(pos + offset, 600f, 40f, 4, game.C_lightning0, hi, 1f);

            offset.x = ai[4] * ai[4] * SCR_SLIDE;
            DrawStringSmallShadow(game.LS("GOT_BOOSTER"), pos + offset - Vector2.up * 18f - Vector2.right * POPUP_LEFT1, 1.2f, StringOffset.LEFT, game.C_lightning3, game.C_lightning1);
            
            offset.x = ai[7] * ai[7] * SCR_SLIDE;
            DrawStringSmall(display_string, pos + offset + Vector2.up * 18f - Vector2.right * POPUP_LEFT1, 1f, StringOffset.LEFT, hi, 800);
            offset.x = ai[8] * ai[8] * -SCR_SLIDE;
            game.DrawQuadUI(pos + offset - Vector2.right * POPUP_LEFT2, 36, 36, hi, 1f, tex_index);
        }

        /// <summary>
        /// Plain collectible banner with no pulse: display_string is the title, display_string2 the
        /// description, and counter1 the icon.
        /// </summary>
        public void DrawGotCollectible()
        {
            Vector2 pos = position;
            Vector2 offset = Vector2.zero;

            offset.x = ai[0] * ai[0] * -SCR_SLIDE;
            DrawSlantBorder(pos + offset, 600f, 40f, 4, game.C_ui_fg0, game.C_ui_fg2, 1f);
            offset.x = ai[4] * ai[4] * SCR_SLIDE;
            DrawStringSmallShadow(display_string, pos + offset - Vector2.up * 18f - Vector2.right * POPUP_LEFT1, 1.2f, StringOffset.LEFT, game.C_ui_hi3, game.C_ui_fg1);
            offset.x = ai[7] * ai[7] * SCR_SLIDE;
            DrawStringSmall(display_string2, pos + offset + Vector2.up * 18f - Vector2.right * POPUP_LEFT1, 1, StringOffset.LEFT, game.C_ui_fg3, 800);
            offset.x = ai[8] * ai[8] * -SCR_SLIDE;
            game.DrawQuadUI(pos + offset - Vector2.right * POPUP_LEFT2, 36, 36, game.C_ui_fg3, 1f, counter1);
        }

        /// <summary>
        /// Major collectible banner with a pulsing outline. An empty display_string switches to a
        /// single-line layout with display_string2 alone, nudged 2 down.
        /// </summary>
        public void DrawGotCollectibleMajor()
        {
            Vector2 pos = position;
            Vector2 offset = Vector2.zero;
            
            Color hi = Color.Lerp(game.C_ui_hi1, game.C_ui_hi2, UnityEngine.Random.Range(0f, 1f));

            offset.x = ai[0] * ai[0] * -SCR_SLIDE;
            DrawSlantBarOutline(pos + offset, 600f, 44 + game.pulse4 * 3, hi, 1f - game.pulse4 / RGame.TAU_F);
            DrawSlantBorder(pos + offset, 600f, 40f, 4, game.C_ui_bg2, hi, 1f);

            if (display_string == string.Empty)
            {
                offset.x = ai[4] * ai[4] * SCR_SLIDE;
                DrawStringSmallShadow(display_string2, pos + offset + Vector2.up * 2 - Vector2.right * POPUP_LEFT1, 1.2f, StringOffset.LEFT, game.C_ui_hi3, game.C_ui_fg1);
            }
            else
            {
                offset.x = ai[4] * ai[4] * SCR_SLIDE;
                DrawStringSmallShadow(display_string, pos + offset - Vector2.up * 18f - Vector2.right * POPUP_LEFT1, 1.2f, StringOffset.LEFT, game.C_ui_hi3, game.C_ui_fg1);

                offset.x = ai[7] * ai[7] * SCR_SLIDE;
                DrawStringSmall(display_string2, pos + offset + Vector2.up * 18f - Vector2.right * POPUP_LEFT1, 1, StringOffset.LEFT, hi, 800);
            }
            

            offset.x = ai[8] * ai[8] * -SCR_SLIDE;
            game.DrawQuadUI(pos + offset - Vector2.right * POPUP_LEFT2, 36, 36, hi, 1f, counter1);
        }

        /// <summary>
        /// Makes pos the centre of a rectangle with half-extents x and y, grown by a touch margin
        /// and, for the current selection, by an extra select margin. If the first pointer position
        /// is inside, selection is written to game.mouse_menu_selection.
        /// </summary>
        public void TestMouseInRect(Vector2 pos, float x, float y, int selection)
        {
            // The already-selected item gets a larger box, so the selection does not flicker
            // between neighbours when the pointer rests near an edge.
            if (selection == game.menu_selection)
            {
                x += RGame.UI_SELECT_BUFFER;
                y += RGame.UI_SELECT_BUFFER;
            }

            x += RGame.UI_TOUCH_BUFFER;
            y += RGame.UI_TOUCH_BUFFER;

            // Corner at pos minus the half-extents and size twice them. A CN item with
            // half-extents 240 and 40 (plus margins) covers 480 by 80 before margins.
            Rect r = new Rect(pos.x - x, pos.y - y, x * 2f, y * 2f);
            if (r.Contains(game.controller.unity_touch_pos[0]))
            {
                // On touch input, only a touch active in this frame counts; when touch is not in
                // use, hovering alone selects.
                if (game.controller.touch_frames_any > 0 || !game.controller.use_touch)
                {
                    game.mouse_menu_selection = selection;
                }
            }
        }


        /// <summary>
        /// These slant helpers take a half-width: the width passed on is w * 2, and the colour's
        /// alpha is replaced by a.
        /// </summary>
        public void DrawSlantBarOutline(Vector2 pos, float w, float h, Color c, float a, int tex = (int)AtlasIndex0.SLANT_OUTLINE1)
        {
            c.a = a;
            game.DrawQuadBarHorizontal(pos, h, h, w * 2, c, tex);
        }
        
        public void DrawSlantBar(Vector2 pos, float w, float h, Color c, float a, int tex = (int)AtlasIndex0.SLANT2)
        {
            c.a = a;
            game.DrawQuadBarHorizontal(pos, h, h, w*2, c, tex);
        }

        /// <summary>
        /// Draws the outer bar first in c2, taller by oh and wider by oh * 0.5, then the inner bar
        /// in c on top, leaving a rim of c2 around it.
        /// </summary>
        public void DrawSlantBorder(Vector2 pos, float w, float h, float oh, Color c, Color c2, float a, int tex = (int)AtlasIndex0.SLANT2)
        {
            c2.a = a;
            game.DrawQuadBarHorizontal(pos, h + oh, h + oh, (w * 2) + oh*0.5f, c2, tex);
            c.a = a;
            game.DrawQuadBarHorizontal(pos, h, h, w * 2, c, tex);
        }

        /// <summary>
        /// Two caps centred at plus and minus (gap + side width), leaving the centre open. The tab
        /// variant gives the right cap a different texture.
        /// </summary>
        public void DrawSlantSplit(Vector2 pos, float gap, float lw, float rw, float h, Color c, float a, int tex = (int)AtlasIndex0.SLANT2)
        {
            DrawSlantBar(pos - Vector2.right * (gap + lw), lw, h, c, a, tex);
            DrawSlantBar(pos + Vector2.right * (gap + rw), rw, h, c, a, tex);
        }

        public void DrawSlantSplitTab(Vector2 pos, float gap, float lw, float rw, float h, Color c, float a)
        {
            DrawSlantBar(pos - Vector2.right * (gap + lw), lw, h, c, a, (int)AtlasIndex0.SLANT2);
            DrawSlantBar(pos + Vector2.right * (gap + rw), rw, h, c, a, (int)AtlasIndex0.SLANT_BOTH1);
        }

        /// <summary>
        /// Large text with a shadow 2 lower, drawn first so the face covers it. Classic style
        /// forces the shadow to half-alpha black.
        /// </summary>
        public void DrawStringLargeShadow(string s, Vector2 pos, float scale, StringOffset so, Color c1, Color c2, float width_limit = -1f, float y_scale = 0.8f)
        {

            // The baseline moves down by scale * 8.7, 10.44 at scale 1.2, and the font size is 25
            // times scale.
            pos.y += scale * LARGE_OFFSET;
            if (game.opt_classic)
            {
                c2 = game.C_black;
                c2.a = 0.5f;
            }

            switch (so)
            {
                case StringOffset.CENTER:
                    game.DrawStringAlignCenter(s, pos + Vector2.up * 2, LARGE_STRING * scale, c2, width_limit, y_scale);
                    game.DrawStringAlignCenter(s, pos, LARGE_STRING * scale, c1, width_limit, y_scale);
                    break;
                case StringOffset.RIGHT:
                    game.DrawStringAlignRight(s, pos + Vector2.up * 2, LARGE_STRING * scale, c2, width_limit, y_scale);
                    game.DrawStringAlignRight(s, pos, LARGE_STRING * scale, c1, width_limit, y_scale);
                    break;
                case StringOffset.LEFT:
                    game.DrawStringAlignLeft(s, pos + Vector2.up * 2, LARGE_STRING * scale, c2, width_limit, y_scale);
                    game.DrawStringAlignLeft(s, pos, LARGE_STRING * scale, c1, width_limit, y_scale);
                    break;
            }
        }

        public void DrawStringLarge(string s, Vector2 pos, float scale, StringOffset so, Color c1, float width_limit = -1f, float y_scale = 0.8f)
        {
            pos.y += scale * LARGE_OFFSET;
            switch (so)
            {
                case StringOffset.CENTER:
                    game.DrawStringAlignCenter(s, pos, LARGE_STRING * scale, c1, width_limit, y_scale);
                    break;
                case StringOffset.RIGHT:
                    game.DrawStringAlignRight(s, pos, LARGE_STRING * scale, c1, width_limit, y_scale);
                    break;
                case StringOffset.LEFT:
                    game.DrawStringAlignLeft(s, pos, LARGE_STRING * scale, c1, width_limit, y_scale);
                    break;
            }
        }

        /// <summary>
        /// Alpha variants replace the colour's alpha and take no width limit or vertical scale, so
        /// those two values fall back to the string drawer's defaults.
        /// </summary>
        public void DrawStringLargeAlpha(string s, Vector2 pos, float scale, StringOffset so, Color c1, float a)
        {
            pos.y += scale * LARGE_OFFSET;
            c1.a = a;
            switch (so)
            {
                case StringOffset.CENTER:
                    game.DrawStringAlignCenter(s, pos, LARGE_STRING * scale, c1);
                    break;
                case StringOffset.RIGHT:
                    game.DrawStringAlignRight(s, pos, LARGE_STRING * scale, c1);
                    break;
                case StringOffset.LEFT:
                    game.DrawStringAlignLeft(s, pos, LARGE_STRING * scale, c1);
                    break;
            }
        }

        /// <summary>
        /// Small text at size 15 times scale, lowered by 5 times scale. Width_limit -1 and y_scale
        /// 0.8 are passed through to game.DrawStringAlign*.
        /// </summary>
        public void DrawStringSmall(string s, Vector2 pos, float scale, StringOffset so, Color c1, float width_limit = -1f, float y_scale = 0.8f)
        {
            pos.y += scale * SMALL_OFFSET;
            switch (so)
            {
                case StringOffset.CENTER:
                    game.DrawStringAlignCenter(s, pos, SMALL_STRING * scale, c1, width_limit, y_scale);
                    break;
                case StringOffset.RIGHT:
                    game.DrawStringAlignRight(s, pos, SMALL_STRING * scale, c1, width_limit, y_scale);
                    break;
                case StringOffset.LEFT:
                    game.DrawStringAlignLeft(s, pos, SMALL_STRING * scale, c1, width_limit, y_scale);
                    break;
            }
        }

        public void DrawStringSmallAlpha(string s, Vector2 pos, float scale, StringOffset so, Color c1, float a)
        {
            pos.y += scale * SMALL_OFFSET;
            c1.a = a;
            switch (so)
            {
                case StringOffset.CENTER:
                    game.DrawStringAlignCenter(s, pos, SMALL_STRING * scale, c1);
                    break;
                case StringOffset.RIGHT:
                    game.DrawStringAlignRight(s, pos, SMALL_STRING * scale, c1);
                    break;
                case StringOffset.LEFT:
                    game.DrawStringAlignLeft(s, pos, SMALL_STRING * scale, c1);
                    break;
            }
        }

        /// <summary>
        /// Small text with a diagonal drop shadow: the shadow is drawn first at +SHADOW_DIST and
        /// the face on top at -SHADOW_DIST.
        /// </summary>
        public void DrawStringSmallShadow(string s, Vector2 pos, float scale, StringOffset so, Color c1, Color c2, float width_limit = -1f, float y_scale = 0.8f)
        {
            // Classic style overrides the caller's shadow colour with half-alpha black, so every
            // shadowed string in that style shares one look.
            if (game.opt_classic)
            {
                c2 = game.C_black;
                c2.a = 0.5f;
            }

            pos.y += scale * SMALL_OFFSET;

            switch (so)
            {
                case StringOffset.CENTER:
                    game.DrawStringAlignCenter(s, pos + Vector2.one * SHADOW_DIST, SMALL_STRING * scale, c2, width_limit, y_scale);
                    game.DrawStringAlignCenter(s, pos - Vector2.one * SHADOW_DIST, SMALL_STRING * scale, c1, width_limit, y_scale);
                    break;
                case StringOffset.RIGHT:
                    game.DrawStringAlignRight(s, pos + Vector2.one * SHADOW_DIST, SMALL_STRING * scale, c2, width_limit, y_scale);
                    game.DrawStringAlignRight(s, pos - Vector2.one * SHADOW_DIST, SMALL_STRING * scale, c1, width_limit, y_scale);
                    break;
                case StringOffset.LEFT:
                    game.DrawStringAlignLeft(s, pos + Vector2.one * SHADOW_DIST, SMALL_STRING * scale, c2, width_limit, y_scale);
                    game.DrawStringAlignLeft(s, pos - Vector2.one * SHADOW_DIST, SMALL_STRING * scale, c1, width_limit, y_scale);
                    break;
            }

        }

    }
}
