//https://unity3d.com/learn/tutorials/topics/interface-essentials/ui-mesh-effects-distort?playlist=25409

namespace UnityEngine.UI.Extensions
{
    /// <summary>
    /// A mesh effect that mirrors its graphic's vertices across the centre of its RectTransform,
    /// horizontally, vertically or both.
    /// </summary>
    [AddComponentMenu("UI/Effects/Extensions/Flippable")]
    [RequireComponent(typeof(RectTransform), typeof(Graphic)), DisallowMultipleComponent]
    public class UIFlippable : BaseMeshEffect
    {
        /// <summary>
        /// Serialized flags read by ModifyMesh; the vertical flag is stored in m_Veritical.
        /// </summary>
        [SerializeField] private bool m_Horizontal = false;
        [SerializeField] private bool m_Veritical = false;

        public bool horizontal { get { return m_Horizontal; } set { m_Horizontal = value; } }
        public bool vertical { get { return m_Veritical; } set { m_Veritical = value; } }

        #region implemented abstract members of BaseMeshEffect

        /// <summary>
        /// Runs when the graphic rebuilds its mesh; each vertex is read, moved and written back at
        /// the same index, so the triangles stay as they were.
        /// </summary>
        public override void ModifyMesh(VertexHelper verts)
        {
            RectTransform rt = this.transform as RectTransform;

            for (int i = 0; i < verts.currentVertCount; i++)
            {
                // A flipped coordinate is reflected about the rect centre: with centre x 10 and
                // vertex x 30 it becomes 30 + (10 - 30) * 2 = -10, and z is kept.
                UIVertex v = new UIVertex();
                verts.PopulateUIVertex(ref v, i);
                // Modify positions
                v.position = new Vector3(m_Horizontal ? (v.position.x + (rt.rect.center.x - v.position.x) * 2) : v.position.x,
                    m_Veritical ? (v.position.y + (rt.rect.center.y - v.position.y) * 2) : v.position.y,
                    v.position.z);

                verts.SetUIVertex(v, i);
            }
        }

        #endregion
    }
}
