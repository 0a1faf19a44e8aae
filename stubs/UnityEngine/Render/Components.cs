// Stand-ins for UnityEngine's rendering components (Renderer, MeshFilter, Camera, Canvas): they keep their values and draw nothing.
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] sharedMaterials = { new Material { name = "Default-Material" } };

        // Like Unity's, the getter hands out a copy of the array.
        public Material[] materials
        {
            get { return (Material[])sharedMaterials.Clone(); }
            set { sharedMaterials = (Material[])value.Clone(); }
        }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
    }
}
