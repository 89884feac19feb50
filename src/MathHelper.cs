using System;
using Sce.PlayStation.Core;

namespace game {
    static class mh
    {
        public const float pi = 3.1415927f;
        public const float two_pi = 2 * pi;

        public static float deg_to_rad(float deg)
        {
            // E.g. 90 degrees gives 0.25 * two_pi, about 1.5708.
            return (deg / 360.0f) * two_pi;
        }


        // val between vmin and vmax, inclusive
        public static int limit_i(int val, int vmin, int vmax)
        {
            if (val <= vmin) {
                return vmin;
            } else if (val >= vmax) {
                return vmax;
            } else {
                return val;
            }
        }

        // val between vmin and vmax, inclusive
        public static float limit_f(float val, float vmin, float vmax)
        {
            if (val <= vmin) {
                return vmin;
            } else if (val >= vmax) {
                return vmax;
            } else {
                return val;
            }
        }

        // val between min/-min and max/-max, inclusive
        public static float signed_limit(float val, float vmin, float vmax)
        {
            // Clamps the magnitude to [vmin, vmax] and keeps the sign; zero counts as positive.
            // E.g. with vmin 0.5 and vmax 2, -0.1 gives -0.5, 3 gives 2, and 0 gives 0.5.
            if (val >= 0.0f) {
                if (val <= vmin) {
                    return vmin;
                } else if (val >= vmax) {
                    return vmax;
                } else {
                    return val;
                }
            } else {
                if (val >= -vmin) {
                    return -vmin;
                } else if (val <= -vmax) {
                    return -vmax;
                } else {
                    return val;
                }
            }
        }

        // map a linear range to another linear range
        public static float linear(float src_start, float src_end, float src_value,
                                    float dst_start, float dst_end)
        {
            // src_start and src_end must differ. Values outside the source range extrapolate, e.g.
            // mapping 0..10 onto 100..200 turns 5 into 150 and 15 into 250.
            return dst_start + ((src_value - src_start) / (src_end - src_start)) *
                               (dst_end - dst_start);
        }

        // map a linear range to another linear range, limiting at both ends
        public static float linear_limit(float src_start, float src_end, float src_value,
                                          float dst_start, float dst_end)
        {
            if (src_value <= src_start) {
                return dst_start;
            } else if (src_value >= src_end) {
                return dst_end;
            } else {
                return linear(src_start, src_end, src_value, dst_start, dst_end);
            }
        }

        // limit movement toward a certain value
        public static float converge(float val, float target_value, float abs_step)
        {
            // Moves at most abs_step and never passes the target, e.g. val 1, target 1.3, step 0.5
            // gives 1.3.
            if (val < target_value) {
                return Math.Min(val + abs_step, target_value);
            } else if (val > target_value) {
                return Math.Max(val - abs_step, target_value);
            } else {
                return val;
            }
        }

        // Get the distance between two directions (how far you'd have to turn)
        public static float dir_dist(Vector3 src_dir, Vector3 dst_dir)
        {
            // Uses only X and Z; Y is ignored.
            var src_ang = (float)Math.Atan2(src_dir.Z, src_dir.X);
            var dst_ang = (float)Math.Atan2(dst_dir.Z, dst_dir.X);
            return angle_dist(src_ang, dst_ang);
        }

        // normalize an angle to pi and -pi
        public static float norm_angle(float ang)
        {
            // Loops, so any finite angle ends in [-pi, pi], e.g. 7 becomes about 0.717.
            while (ang < -pi) {
                ang += two_pi;
            }

            while (ang > pi) {
                ang -= two_pi;
            }

            return ang;
        }

        // get the distance between two angles
        public static float angle_dist(float src_ang, float dst_ang)
        {
            // One correction is enough when both angles lie in [-pi, pi], as atan2 results do, and
            // the result then lies in [-pi, pi]. E.g. from 3 to -3 gives -6 + two_pi, about 0.283.
            var diff_ang = dst_ang - src_ang;
            if (diff_ang > pi) {
                diff_ang -= two_pi;
            } else if (diff_ang < -pi) {
                diff_ang += two_pi;
            }

            return diff_ang;
        }

        // convert a game direction to canvasLevel angle
        public static float dir_to_rot(Vector3 dir)
        {
            return (float)Math.Atan2(dir.Z, dir.X);
        }

        // random integer range, inclusive min, exclusive max
        public static int rand_range_i(int rmin, int rmax)
        {
            // Random.Next excludes rmax. Equal bounds return rmin, and rmin above rmax throws
            // ArgumentOutOfRangeException.
            return random.Next(rmin, rmax);
        }

        // random float range, inclusive min, exclusive max
        public static float rand_range_f(float rmin, float rmax)
        {
            var cur_val = random.NextDouble();
            return rmin + (float)(cur_val * (rmax - rmin));
        }

        // pick a random value from an array
        public static float rand_choice_f(float[] values)
        {
            // NextDouble is below 1, so the index stays below values.Length. An empty array throws
            // IndexOutOfRangeException.
            var cur_val = random.NextDouble();
            var cur_idx = (int)(cur_val * values.Length);
            return values[cur_idx];
        }

        private static Random random = new Random();
    }
}
