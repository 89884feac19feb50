/*
 * Moves a friendly tanker up and down inside the water at a fixed x, pausing at each end of its
 * range. It flashes when hit and carries a collider that meets players and enemies.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;

namespace game
{
    public class tanker_t : entity_t
    {
        private Vector2 pos;
        private float y_top; //top of screen
        private float y_bottom; //bottom of screen
        private float y_dir;
        private float delay;
        private sprite_t spr;
        private coll_t coll;
        private hit_flash_t hit_flash;

        public tanker_t( float x )
        {
            init();
            y_top = level_t.g.get_water_top() + 40;
            y_bottom = level_t.g.get_water_bottom() - 10;
            pos = new Vector2( x, mh.rand_range_f( y_top, y_bottom ) );
            // Starts heading toward the nearer edge of its range; for instance, a spawn 20 units
            // below y_top moves toward y_top first.
            if( pos.Y - y_top < y_bottom - pos.Y )
            {
                y_dir = -1;
            }
            else
            {
                y_dir = 1;
            }
            delay = 0;

            spr = sprite_t.create( "friends/tanker", depth_base_t.tanker, -1, 0, pos_space_t.world, 0 );
            spr.set_seq_by_idx( 0 );
            spr.set_pos( pos );

            hit_flash = new hit_flash_t();
            hit_flash.add_spr( spr );

            coll = coll_t.create(
                this,
                null,
                "coll",
                coll_t.group_t.friendly,
                coll_t.group_t.player | coll_t.group_t.enemy,
                spr, pos
            );
        }

        public override void dispose()
        {
            spr.dispose();
            spr = null;
            coll.dispose();
            coll = null;
        }

        public override void update()
        {
            if( delay > 0 )
            {
                delay -= game_t.frame_dt;
            }
            else
            {
                // Moves half a unit per step, scaled by 60*frame_dt.
                pos.Y += y_dir * 0.5f * 60.0f * game_t.frame_dt;
                // On passing either limit it reverses, steps one unit back and waits 2 to 3
                // seconds; while it waits, neither the collider nor the sprite moves.
                if( pos.Y < y_top || pos.Y > y_bottom )
                {
                     y_dir = -y_dir;
                     pos.Y += y_dir;
                     delay = mh.rand_range_f( 2, 3 );
                }
                coll.move( pos );
                spr.set_pos( pos );
            }

            // The flash and the animation keep updating during the pause.
            hit_flash.update();
            spr.update();
        }

        public override void on_hit( coll_t coll, coll_t ocoll )
        {
            hit_flash.on_hit();
        }
    }
}
