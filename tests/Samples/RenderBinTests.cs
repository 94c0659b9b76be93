/*
 * Subclasses four render bins so that each draw is recorded rather than drawn, together with the
 * alpha-blend and depth-bias device states at that moment. The tests feed the bins instances whose
 * sort points lie on the Y axis and run their passes. They check which pass each bin draws in, the
 * order of its draws from a camera at the origin, the material used, and the device state it
 * leaves behind.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using RenveBex.Torque.Materials;
using RenveBex.Torque.RenderManager;
using RenveBex.Torque.SceneGraph;
using RenveBex.Torque.T3D;
using Xunit;
using Assert = Xunit.Assert;

namespace Tests.Samples
{
    public class RenderBinTests : EngineTest
    {
        /// <summary>
        /// What a bin drew: the instance, its material and the device states at that moment.
        /// </summary>
        public class Draw
        {
            /// <summary>
            /// The device states are copied at draw time because the bins may change them around a
            /// draw and restore them afterwards.
            /// </summary>
            public RenderInstance Instance;
            public RenderMaterial Material;
            public bool AlphaBlend;
            public float DepthBias;

            public Draw(RenderInstance instance, RenderMaterial material, GraphicsDevice d3d)
            {
                Instance = instance;
                Material = material;
                AlphaBlend = d3d.RenderState.AlphaBlendEnable;
                DepthBias = d3d.RenderState.DepthBias;
            }
        }

        /// <summary>
        /// The list is static so the nested bins can reach it. The constructor clears it, since
        /// xUnit constructs the class anew for each test.
        /// </summary>
        private static List<Draw> _draws = new List<Draw>();

        private class Sky : SkyRenderManager
        {
            protected override void _RenderObject(RenderInstance ri, RenderMaterial m, MaterialInstanceData d, SceneRenderState srs, GraphicsDevice d3d) { _draws.Add(new Draw(ri, m, d3d)); }
        }

        private class Translucent : TranslucentRenderManager3D
        {
            protected override void _RenderObject(RenderInstance ri, RenderMaterial m, MaterialInstanceData d, SceneRenderState srs, GraphicsDevice d3d) { _draws.Add(new Draw(ri, m, d3d)); }
        }

        private class Terrain : TerrainRenderManager
        {
            protected override void _RenderObject(RenderInstance ri, RenderMaterial m, MaterialInstanceData d, SceneRenderState srs, GraphicsDevice d3d) { _draws.Add(new Draw(ri, m, d3d)); }
        }

        private class Shadow : ShadowRenderManager
        {
            protected override void _RenderObject(RenderInstance ri, RenderMaterial m, MaterialInstanceData d, SceneRenderState srs, GraphicsDevice d3d) { _draws.Add(new Draw(ri, m, d3d)); }
        }

        private SceneRenderState _srs = new SceneRenderState();

        public RenderBinTests()
        {
            _draws.Clear();
            // A 3D scene graph is set here, and the last test removes it to show that the
            // translucent bin then keeps insertion order.
            _srs.SceneGraph = new T3DSceneGraph();
            _srs.CameraPosition = new Vector3(0, 0, 0);
        }

        /// <summary>
        /// With the camera at the origin, y is each instance's distance, so this number alone
        /// decides sort order.
        /// </summary>
        private static T Instance<T>(float y) where T : RenderInstance, new()
        {
            T ri = new T();
            ri.SortPoint = new Vector3(0, y, 0);
            ri.Material = new RenderMaterial();
            return ri;
        }

        private static RenderInstance[] Drawn()
        {
            return _draws.ConvertAll(delegate(Draw d) { return d.Instance; }).ToArray();
        }

        [Fact]
        public void SkyBinPinsTheSkyToTheCameraAndBlendsTheSunsIn()
        {
            Sky sky = new Sky();
            RenderInstance box = Instance<RenderInstance>(0);
            SunRenderInstance sun = Instance<SunRenderInstance>(0);
            sky.AddElement(box);
            sky.AddElement(sun);
            _srs.CameraPosition = new Vector3(5, 6, 7);
            // Depth testing and writing are switched off first to show that the sky bin turns them
            // back on.
            _srs.Gfx.Device.RenderState.DepthBufferEnable = false;
            _srs.Gfx.Device.RenderState.DepthBufferWriteEnable = false;

            // The sky bin draws nothing in the Z and translucent passes; all of its draws happen
            // in the opaque pass.
            sky.RenderZPass(_srs);
            sky.RenderTranslucentPass(_srs);
            Assert.Empty(_draws);
            sky.RenderOpaquePass(_srs);

            // The box is drawn first without blending, then the sun with alpha blending on.
            Assert.Equal(new RenderInstance[] { box, sun }, Drawn());
            Assert.Equal(new[] { false, true }, new[] { _draws[0].AlphaBlend, _draws[1].AlphaBlend });
            // The sky box is moved to the camera position (5, 6, 7).
            Assert.Equal(new Vector3(5, 6, 7), box.ObjectTransform.Translation);
            RenderState state = _srs.Gfx.Device.RenderState;
            // After the pass, blending is off and both depth states are on again.
            Assert.Equal(new[] { false, true, true }, new[] { state.AlphaBlendEnable, state.DepthBufferEnable, state.DepthBufferWriteEnable });
        }

        [Fact]
        public void TranslucentBinDrawsFarToNearInTheTranslucentPass()
        {
            Translucent translucent = new Translucent();
            RenderInstance near = Instance<RenderInstance>(5);
            RenderInstance far = Instance<RenderInstance>(20);
            RenderInstance middle = Instance<RenderInstance>(10);
            translucent.AddElement(near);
            translucent.AddElement(far);
            translucent.AddElement(middle);

            translucent.Sort(_srs);
            translucent.RenderZPass(_srs);
            translucent.RenderOpaquePass(_srs);
            Assert.Empty(_draws);
            // The draws come far to near, 20, 10, 5, whatever the order they were added in.
            translucent.RenderTranslucentPass(_srs);

            Assert.Equal(new[] { far, middle, near }, Drawn());
        }

        [Fact]
        public void TerrainBinDrawsNearToFarThenItsDetailCellsWithTheDetailMaterial()
        {
            Terrain terrain = new Terrain();
            XTerrain xterrain = new XTerrain();
            xterrain.Data.MaxDetailDistance = 50.0f;
            DetailMaterial detail = new DetailMaterial();
            TerrainRenderInstance far = Instance<TerrainRenderInstance>(20);
            TerrainRenderInstance near = Instance<TerrainRenderInstance>(5);
            TerrainRenderInstance detailed = Instance<TerrainRenderInstance>(1);
            detailed.IsDetailed = true;
            detailed.Terrain = xterrain;
            detailed.Material = detail;
            terrain.AddElement(far);
            terrain.AddElement(near);
            terrain.AddElement(detailed);

            terrain.Sort(_srs);
            terrain.RenderOpaquePass(_srs);
            // Plain cells are drawn near to far, 5 then 20, in the opaque pass, and the detailed
            // cell at 1 is left out of that pass.
            Assert.Equal(new[] { near, far }, Drawn());

            _draws.Clear();
            terrain.RenderTranslucentPass(_srs);
            Assert.Equal(new[] { detailed }, Drawn());
            // The detailed cell draws with its DetailMaterial, whose DetailDistance is set from
            // the terrain's MaxDetailDistance of 50.
            Assert.Same(detail, _draws[0].Material);
            Assert.Equal(50.0f, detail.DetailDistance);

            // After Clear, neither pass draws anything.
            terrain.Clear();
            _draws.Clear();
            terrain.RenderOpaquePass(_srs);
            terrain.RenderTranslucentPass(_srs);
            Assert.Empty(_draws);
        }

        [Fact]
        public void ShadowBinDrawsInTheTranslucentPassWithADepthBias()
        {
            Shadow shadow = new Shadow();
            RenderInstance ri = Instance<RenderInstance>(3);
            shadow.AddElement(ri);

            shadow.RenderZPass(_srs);
            shadow.RenderOpaquePass(_srs);
            Assert.Empty(_draws);
            shadow.RenderTranslucentPass(_srs);

            Assert.Equal(new[] { ri }, Drawn());
            // The bias of -0.00005 holds only during the draw, and the device is back at 0
            // afterwards.
            Assert.Equal(-0.00005f, _draws[0].DepthBias);
            Assert.Equal(0.0f, _srs.Gfx.Device.RenderState.DepthBias);
        }

        [Fact]
        public void TranslucentBinKeepsItsOrderOutsideA3DScene()
        {
            Translucent translucent = new Translucent();
            RenderInstance near = Instance<RenderInstance>(5);
            RenderInstance far = Instance<RenderInstance>(20);
            translucent.AddElement(near);
            translucent.AddElement(far);
            _srs.SceneGraph = null;

            translucent.Sort(_srs);
            translucent.RenderTranslucentPass(_srs);

            // Without a scene graph, Sort leaves near (5) before far (20), as they were added.
            Assert.Equal(new[] { near, far }, Drawn());
        }
    }
}
