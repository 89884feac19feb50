/*
 * Pooled record pairing a sprite and an optional collider with tpos, velocity and an explode
 * delay; create takes one from a 256-slot free list, and dispose releases both parts before
 * returning it.
 */
using Sce.PlayStation.Core;

namespace game
{
    internal class cluster_t
    {
        private static free_list_t<cluster_t> elems = new free_list_t<cluster_t>(256);

        public Vector2 tpos;
        public Vector2 vel;
        public sprite_t spr;
        public float explode_delay;
        public coll_t coll;

        public static cluster_t create()
        {
            return elems.alloc();
        }

        public void dispose()
        {
            spr.dispose();
            spr = null;

            if (coll != null)
            {
                coll.dispose();
                coll = null;
            }

            elems.free(this);
        }
    }
}
