/*
 * Runs a pooled bomb. Creating it spawns rings of cluster sprites that fly outward from a point
 * and slow down; after a staggered delay each one turns into an explosion sprite with a collider
 * that hits enemies and enemy bullets. update drives every cluster through that
 * flight-then-explode life, drops finished ones, and marks the bomb inactive once the list is
 * empty. dispose releases the remaining clusters and returns the object to the pool.
 */
using Sce.PlayStation.Core;
using System;
using System.Collections.Generic;

namespace game
{
    public class super_bomb_t : entity_t
    {
        private const int ring_num = 4;
        private const float cluster_radius_a = 400;
        private const float cluster_radius_b = 200;

        private static free_list_t<super_bomb_t> elems = new free_list_t<super_bomb_t>(8);

        private List<cluster_t> clusters = new List<cluster_t>(64);
    
        public static super_bomb_t create( Vector2 i_pos )
        {
            super_bomb_t elem = elems.alloc();
            elem.init( i_pos );
            return elem;
        }

        private void init( Vector2 i_pos )
        {
            init();

            clusters.Clear();

            // cluster_cnt is raised before each ring, so the rings hold 12, 18, 24 and 30
            // clusters, 84 in all.
            int cluster_cnt = 6;
            for( int i=0; i<ring_num; i++ )
            {
                cluster_cnt += 6;

                for( int j=0; j<cluster_cnt; j++ )
                {
                    float rot = j * mh.two_pi / cluster_cnt;

                    cluster_t cluster = cluster_t.create();
                    // Offsets lie on an ellipse whose semi-axes grow by 100 in x and 50 in y per
                    // ring. Example: ring 0 with j=0 gives rot 0, an offset of (0, 50) and a
                    // starting velocity of (0, 50)/60*1.5 = (0, 1.25).
                    float t_x = (i+1) * cluster_radius_a/ring_num * (float)Math.Sin(rot);
                    float t_y = (i+1) * cluster_radius_b/ring_num * (float)Math.Cos(rot);
                    cluster.tpos = new Vector2( t_x, t_y );
                    // Velocity is in units per step. update multiplies it by 60*frame_dt,
                    // so movement does not depend on the frame rate.
                    cluster.vel = cluster.tpos / 60.0f; //how to set vel, but then HAVE to scale by time when moving
                    cluster.vel *= 1.5f;
                    cluster.tpos += i_pos;
                    cluster.spr = sprite_t.create( "effects/superbomb_cluster", depth_base_t.explosion, -1, 0, pos_space_t.world, 0 );
                    cluster.spr.set_pos( i_pos );
                    cluster.spr.set_rot( mh.pi - rot );
                    // Outer rings explode later: ring 0 waits 0.25 to 0.70 seconds, and ring 3
                    // waits 0.625 to 1.075 seconds.
                    cluster.explode_delay = 0.25f + 0.5f * i/ring_num + mh.rand_range_f( 0f, 0.45f );
                    clusters.Add( cluster );
                }
            }
        }

        public override void dispose()
        {
            for( int i=0; i<clusters.Count; i++ )
            {
                clusters[i].dispose();
            }

            clusters.Clear();

            elems.free( this );
        }

        public override void update()
        {
            for( int i=0; i<clusters.Count; i++ )
            {
                cluster_t cluster = clusters[i];

                cluster.spr.update();

                Vector2 pos = cluster.spr.get_pos();

                if( cluster.explode_delay > 0 )
                {
                    // Two 0.98 factors give 0.9604 per update, so a cluster coasts almost to a
                    // stop before it explodes.
                    cluster.vel *= 0.98f;
                    cluster.vel *= 0.98f;

                    pos += cluster.vel * 60.0f * game_t.frame_dt;

                    level_t.g.norm_x( ref pos ); //clusters out of this fall to water
                    cluster.spr.set_pos( pos );

                    cluster.explode_delay -= game_t.frame_dt;

                    if( cluster.explode_delay <= 0 )
                    {
                        cluster.spr.dispose();
                        cluster.spr = sprite_t.create( "effects/cluster_kaboom", depth_base_t.additive_explosion, -1, 0, pos_space_t.world, 0 );
                        cluster.spr.set_scale( 2f );
                        cluster.spr.set_pos( pos );
                        cluster.coll = coll_t.create(
                            this,
                            null,
                            "coll",
                            coll_t.group_t.explosion,
                            coll_t.group_t.enemy | coll_t.group_t.enemy_bullet,
                            cluster.spr, pos
                        );
                    }
                }
                else
                {
                    if( cluster.spr.is_seq_finished() )
                    {
                        cluster.dispose();
                    }
                }
            }

            // Only clusters whose spr is null are removed here; a cluster that is still flying, or
            // whose explosion sequence is still playing, stays in the list.
            clusters.RemoveAll( (cluster_t cluster) => { return cluster.spr == null; } );

            // An empty list ends the bomb by clearing active.
            active = ( clusters.Count > 0 );
        }

        public override void on_hit( coll_t coll, coll_t ocoll )
        {
        }
    } // class super_bomb_t
} // namespace game
