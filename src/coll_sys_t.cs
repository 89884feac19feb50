/*
 * Keeps every collider in a grid of 128-unit cells that spans the level width, with six rows, and
 * runs the swept collision search whenever a collider moves. move_coll tests the mover against
 * colliders in the surrounding 3x3 cells, with columns wrapping and rows clamped. It calls
 * do_collide for the earliest hit only and then moves the collider into its new cell. While a move
 * is in progress, new colliders are held in new_colls and placed by the next update.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;

namespace game
{
    internal class coll_sys_t
    {
        private const int grid_size = 128;

        public static coll_sys_t g;

        private int grid_x_cnt;
        private int grid_y_cnt;
        private List<coll_t>[,] grid;

        private List<coll_t> new_colls;
        private bool can_add_new;

        public coll_sys_t()
        {
            g = this;
            // Integer division: a level width of 2048 gives 16 columns. The six rows cover Y up to
            // 768, and anything below that is clamped into the last row.
            grid_x_cnt = level_t.g.get_width() / grid_size;
            grid_y_cnt = 6;
            grid = new List<coll_t>[grid_x_cnt, grid_y_cnt];
            for (int gy = 0; gy < grid_y_cnt; gy++)
            {
                for (int gx = 0; gx < grid_x_cnt; gx++)
                {
                    grid[gx, gy] = new List<coll_t>(256);
                }
            }
            new_colls = new List<coll_t>(256);
            can_add_new = true;
        }

        public void dispose()
        {
            g = null;
        }

        public void update()
        {
            for (int i = 0; i < new_colls.Count; i++)
            {
                coll_t coll = new_colls[i];
                add_coll(coll, coll.get_pos());
            }
            new_colls.Clear();
        }

        /// <summary>
        /// During move_coll the collider goes to new_colls instead, so no grid list or cell
        /// assignment changes while a hit is handled. update places it later at the position it has
        /// then.
        /// </summary>
        public void add_coll(coll_t coll, Vector2 pos)
        {
            if (can_add_new)
            {
                int gx, gy;
                calc_grid_indices(ref pos, out gx, out gy);
                grid[gx, gy].Add(coll);
                coll.set_cur_grid(grid[gx, gy]);
            }
            else
            {
                new_colls.Add(coll);
            }
        }

        public void remove_coll(coll_t coll)
        {
            List<coll_t> cur_grid = coll.get_cur_grid();
            if (cur_grid != null)
            {
                cur_grid.Remove(coll);
            }
        }

        public float get_closest_dist(ref Vector2 pos, coll_t.group_t coll_group)
        {
            int gx, gy;
            calc_grid_indices(ref pos, out gx, out gy);

            // Scans the columns gx-1, gx and gx+1 with wrap-around; max_gx is exclusive. Only
            // colliders whose group is in coll_group are measured.
            int min_gx = (gx + grid_x_cnt - 1) % grid_x_cnt;
            int max_gx = (gx + 2) % grid_x_cnt;
            int min_gy = mh.limit_i(gy - 1, 0, grid_y_cnt - 1);
            int max_gy = mh.limit_i(gy + 1, 0, grid_y_cnt - 1);

            // The level width is the result when no matching collider is found nearby.
            float dist = level_t.g.get_width();

            for (gy = min_gy; gy <= max_gy; gy++)
            {
                for (gx = min_gx; gx != max_gx; gx = (gx + 1) % grid_x_cnt)
                {
                    for (int i = 0; i < grid[gx, gy].Count; i++)
                    {
                        coll_t ocoll = grid[gx, gy][i];
                        if ((ocoll.get_my_group() & coll_group) != 0)
                            dist = Math.Min(dist, ocoll.calc_dist(ref pos));
                    }
                }
            }

            return dist;
        }

        public void move_coll(coll_t coll, Vector2 opos, Vector2 npos)
        {
            // An inactive entity's collider neither tests for hits nor changes cell, although
            // coll_t.move still stores its new position.
            if (!coll.get_entity().is_active())
            {
                return;
            }

            can_add_new = false;

            int gx, gy;
            calc_grid_indices(ref npos, out gx, out gy);
            // 求めた座標を中心に、3x3 マス = 384*384 pixel 以内にある、
            // 自分以外のコリジョンとの判定を行う。

            int min_gy = mh.limit_i(gy - 1, 0, grid_y_cnt - 1);
            int max_gy = mh.limit_i(gy + 1, 0, grid_y_cnt - 1);

            // Times run from 0 at the start of the move to 1 at its end. 1 means no hit, so only a
            // strictly earlier contact is kept.
            float min_time = 1.0f;
            coll_t min_ocoll = null;

            for (int oy = min_gy; oy <= max_gy; oy++)
            {
                int ox = (gx + grid_x_cnt - 1) % grid_x_cnt;
                for (int i = 0; i < 3; i++)
                {
                    for (int j = 0; j < grid[ox, oy].Count; j++)
                    {
                        coll_t ocoll = grid[ox, oy][j];
                        if (coll == ocoll)
                        {
                            continue;
                        }
                        float time = coll.check_collide(npos, ocoll);
                        if (time < min_time)
                        {
                            min_time = time;
                            min_ocoll = ocoll;
                        }
                    }
                    ox = (ox + 1) % grid_x_cnt;
                }
            }
            // Only the earliest contact gets do_collide; other colliders touched during the same
            // move are not reported this time.
            if (min_ocoll != null)
            {
                coll.do_collide(min_ocoll);
            }

            // ヒットの結果コリジョンがケシされていることがあるのでここでそーいう判定
            // A hit may also have freed it and a new collider taken it from the pool; that one
            // waits in new_colls, and update places it.
            if (!coll.is_disposed() && !new_colls.Contains(coll))
            {
                List<coll_t> cur_grid  = coll.get_cur_grid();
                List<coll_t> next_grid = grid[gx, gy];
                // Example: moving from X 250 to X 260 crosses from column 1 into column 2, so the
                // collider leaves the old cell's list and joins the new one.
                if (cur_grid != next_grid)
                {
                    if (cur_grid != null)
                    {
                        cur_grid.Remove(coll);
                    }
                    if (next_grid != null)
                    {
                        next_grid.Add(coll);
                    }
                    coll.set_cur_grid(next_grid);
                }
            }

            can_add_new = true;
        }

        private void calc_grid_indices(ref Vector2 pos, out int gx, out int gy)
        {
            // The cast truncates toward zero, and the clamp puts out-of-range points into the edge
            // cells. Example: (300, 900) gives column 2 and row 7, which is clamped to row 5.
            gx = (int)(pos.X / grid_size);
            gy = (int)(pos.Y / grid_size);
            gx = mh.limit_i(gx, 0, grid_x_cnt - 1);
            gy = mh.limit_i(gy, 0, grid_y_cnt - 1);
        }
    }
}
