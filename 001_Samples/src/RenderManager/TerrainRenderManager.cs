using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using RenveBex.Torque.Core;
using RenveBex.Torque.SceneGraph;
using RenveBex.Torque.Materials;
using RenveBex.Torque.Util;
using RenveBex.Torque.MathUtil;
using RenveBex.Torque.XNA;
using RenveBex.Torque.T3D;

namespace RenveBex.Torque.RenderManager
{
    /// <summary>
    /// TerrainRenderInstance extends the RenderInstance class to include
    /// properties specific to terrains; Terrain reference, IsRepeatedChunk,
    /// and IsDetailed.
    /// </summary>
    public class TerrainRenderInstance : RenderInstance
    {
        /// <summary>
        /// The terrain object.
        /// </summary>
        public XTerrain Terrain;

        /// <summary>
        /// If true, the terrain caches this InstanceData for the same
        /// cell over and over...
        /// </summary>
        public bool IsRepeatedChunk = false;

        /// <summary>
        /// Whether this instance should be renderered in the detail pass.
        /// </summary>
        public bool IsDetailed = false;

        /// <summary>
        /// See RenderInstance.Reset().
        /// </summary>
        public override void Reset()
        {
            // Clears the terrain flags so a reused instance does not carry them into its next use.
            base.Reset();
            IsRepeatedChunk = false;
            IsDetailed = false;
        }
    }

    /// <summary>
    /// Extends the Comparer class to compare two TerrainRenderInstance objects.
    /// </summary>
    internal class TerrainInstanceComparison : Comparer<RenderInstance>
    {
        /// <summary>
        /// The terrain camera position, normally we're sorting terrain
        /// against itself.
        /// So we need to compare sort points vs. camera position.
        /// </summary>
        public Vector3 CameraPosition;

        /// <summary>
        /// See Comparer.Compare().
        /// </summary>
        public override int Compare(RenderInstance x, RenderInstance y)
        {
            // Squared distances keep the same order as true distances and avoid a square root.
            Vector3 distance = x.SortPoint - CameraPosition;
            // Ascending order: the instance closer to the camera sorts first.
            return distance.LengthSquared().CompareTo((y.SortPoint - CameraPosition).LengthSquared());
        }
    }

    /// <summary>
    /// TerrainRenderManager is the terrain specific BaseRenderManager.
    /// It sorts by distance from the camera.
    /// </summary>
    public class TerrainRenderManager : BaseRenderManager
    {
        /// <summary>
        /// This list maintains terrain cell index buffer instance data that require
        /// a subsequent details pass.
        /// </summary>
        protected List<RenderInstance> _detailInstances = new List<RenderInstance>();

        public TerrainRenderManager()
        {
            _elementList = new List<RenderInstance>();
            // Sort casts _comparer to TerrainInstanceComparison, so it must stay that type.
            _comparer = new TerrainInstanceComparison();
        }

        /// <summary>
        /// Add element to the render manager.
        /// Overrides BaseRenderManager.AddElement(RenderInstance)
        /// </summary>
        public override void AddElement(RenderInstance instance)
        {
            TerrainRenderInstance terrainInstance = instance as TerrainRenderInstance;

            // Detailed terrain instances go only to the detail list and are drawn in the
            // translucent pass. Everything else, including non-terrain instances, goes to the base
            // element list.
            if (terrainInstance != null
                && terrainInstance.IsDetailed)
            {
                _detailInstances.Add(terrainInstance);
            }
            else
            {
                base.AddElement(instance);
            }
        }


        /// <summary>
        /// If we need a special sorting order we
        /// should implement it here...
        /// </summary>
        public override void Sort(SceneRenderState srs)
        {
            (_comparer as TerrainInstanceComparison).CameraPosition = srs.CameraPosition;
            // The comparer reads CameraPosition on every comparison, so it must be set before
            // sorting.
            _elementList.Sort(_comparer);
        }

        public override void Clear()
        {
            base.Clear();
            // Both lists are emptied so detail instances do not pile up across frames.
            _detailInstances.Clear();
        }

        public override void RenderOpaquePass(SceneRenderState srs)
        {
            base.RenderOpaquePass(srs);
        }

        public override void RenderTranslucentPass(SceneRenderState srs)
        {
            // With no regular elements, neither the detail pass nor fog is drawn, even if detail
            // instances were queued.
            if (_elementList.Count == 0)
                return;

            GraphicsDevice d3d = srs.Gfx.Device;

            // Render detail pass...
            _RenderDetail(srs, d3d);

            // Render fog...
            _RenderFog(srs, d3d);
        }

        /// <summary>
        /// Renders a detail pass to add more detail to certain terrain
        /// cells.
        /// </summary>
        protected virtual void _RenderDetail(SceneRenderState srs, GraphicsDevice d3d)
        {
            // Render the detail pass...
            if (_detailInstances.Count == 0)
                return;

            // The whole detail list is drawn with the material, instance data and detail distance
            // of the first entry, so all detail instances must share them.
            TerrainRenderInstance firstInstance =
                _detailInstances[0] as TerrainRenderInstance;

            DetailMaterial detail = firstInstance.Material as DetailMaterial;
            MaterialInstanceData detailInstance = firstInstance.MaterialInstanceData;

            // If the first entry's material is not a DetailMaterial, the detail pass draws
            // nothing.
            if (detail != null)
            {
                detail.DetailDistance = firstInstance.Terrain.Data.MaxDetailDistance;
                _RenderGroup(_detailInstances, detail, detailInstance, srs, d3d);
            }
        }
    }
}
