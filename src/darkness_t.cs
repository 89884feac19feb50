/*
 * Draws a screen-space vignette: a ring mesh that is transparent at its inner edge and 70% black
 * at its outer edge. The mesh is built once in the constructor as one triangle strip and drawn
 * each frame with the colored shader. As the angle steps around, the vertices alternate between
 * the inner and outer radius, so consecutive triangles form the zigzag band sketched below. The
 * first two vertices are appended again to close the loop.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using System;

namespace game
{
    public class darkness_t : renderable_t
    {
        private const int section_num = 80; //sections around circle
        /// <summary>
        /// 80 sections is an even count, so the two repeated vertices keep the inner/outer
        /// alternation: slot 80 is inner and slot 81 is outer, like slots 0 and 1.
        /// </summary>
        private const int vert_num = section_num + 2; //first 2 verts repeated to close the loop

        private VertexBuffer vert_buf;

        public darkness_t( depth_base_t depth_base, int depth_group, int depth_item, pos_space_t pos_space, int mod_width )
        {
            init( depth_base, depth_group, depth_item, pos_space, mod_width );            

            Vector2 inner_ofs = new Vector2( 640, 300 );

            float inner_radius = 300f;
            float outer_radius = 650f;

            float x_adjust = 1.77f; //else a circle is not round ellipse due to screen aspect ratio

            Vector4 inner_colour = new Vector4( 0, 0, 0, 0 );
            Vector4 outer_colour = new Vector4( 0, 0, 0, 0.7f );

            float[] vert_dat = new float[3 * vert_num]; //3 components per vert (x,y,z)
            int vert_idx = 0;

            float[] colour_dat = new float[4 * vert_num]; //4 components per colour (r,g,b,a)

            int colour_idx = 0;

            //   even edge   odd edge
            //                  _
            //        /|\ >    /#|\
            //       /#|#\    /##|#\
            //       |#|#|    |#|#|
            //       |#|#|    |#|#|
            //       \#|#/    \##|/
            //        \|/      

            for( int i=0; i<section_num; i++ )
            {
                float theta = (float)i / section_num * 2 * mh.pi;
            
                // Even indices sit on the inner circle with zero alpha and odd ones on the outer
                // circle with 0.7 alpha, so the colour blends across the band into a soft
                // darkening.
                float radius = ( i & 1 ) == 0 ? inner_radius : outer_radius;
                Vector4 colour = ( i & 1 ) == 0 ? inner_colour : outer_colour;

                Vector2 vert = inner_ofs;
                // Example: i=20 gives theta = pi/2 on the inner radius, so x = 640 + 300*1.77 ≈
                // 1171 and y = 300; i=0 gives (640, 0).
                vert.X += (float)( Math.Sin( theta ) * radius ) * x_adjust;
                vert.Y -= (float)( Math.Cos( theta ) * radius );

                vert_dat[vert_idx++] = vert.X;
                vert_dat[vert_idx++] = vert.Y;
                vert_dat[vert_idx++] = 1;

                colour_dat[colour_idx++] = colour.R;
                colour_dat[colour_idx++] = colour.G;
                colour_dat[colour_idx++] = colour.B;
                colour_dat[colour_idx++] = colour.A;
            }

            //... and edge loop = finish where started off
            for( int i=0; i<6; i++ )
            {
                // These six floats are the x,y,z of vertices 0 and 1; the colour loop below copies
                // their eight RGBA floats.
                vert_dat[vert_idx++] = vert_dat[i];
            }
            
            for( int i=0; i<2*4; i++ )
            {
                colour_dat[colour_idx++] = colour_dat[i];
            }

            vert_buf = new VertexBuffer( vert_num, VertexFormat.Float3, VertexFormat.Float4 );
            vert_buf.SetVertices( (int)vattr_t.position, vert_dat );
            vert_buf.SetVertices( (int)vattr_t.col, colour_dat );
        }

        public override void dispose()
        {
            vert_buf.Dispose();
            base.dispose();
        }

        public override bool need_render()
        {
            return true;
        }

        public override void render()
        {
            sprite_t.render_flush();
            renderer_t.g.set_shader_program( shader_program_id_t.colored );
            GraphicsContext gfx = renderer_t.g.get_graphics();
            gfx.SetVertexBuffer( 0, vert_buf );
            gfx.DrawArrays( DrawMode.TriangleStrip, 0, vert_num ); //render all verts as 1 strip
        }
    }
}
