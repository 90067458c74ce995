// Stand-in for the Unity engine (UnityEngine), which is a host and is not rebuilt: only what Startron's Unity scripts use.

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        // Host-set (Unity finds the camera tagged "MainCamera").
        public static Camera main { get; set; }

        public float orthographicSize { get; set; }

        // A ray from the screen position, looking along z.
        public Ray ScreenPointToRay(Vector3 pos)
        {
            return new Ray(pos, new Vector3(0, 0, 1));
        }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];

        public int[] triangles { get; set; } = new int[0];

        public Vector2[] uv { get; set; } = new Vector2[0];

        // The MeshFilter whose own copy this is.
        internal MeshFilter owner;

        public void Clear()
        {
            vertices = new Vector3[0];
            triangles = new int[0];
            uv = new Vector2[0];
        }

        public void RecalculateNormals()
        {
        }
    }

    public class MeshFilter : Component
    {
        private Mesh ownMesh;

        // As in Unity, each filter gets its own mesh: a copied filter (Instantiate) copies the mesh on first use.
        public Mesh mesh
        {
            get
            {
                if (ownMesh == null)
                {
                    ownMesh = new Mesh();
                    ownMesh.owner = this;
                }
                else if (ownMesh.owner != this)
                {
                    Mesh copy = new Mesh();
                    copy.name = ownMesh.name;
                    copy.vertices = (Vector3[])ownMesh.vertices.Clone();
                    copy.triangles = (int[])ownMesh.triangles.Clone();
                    copy.uv = (Vector2[])ownMesh.uv.Clone();
                    copy.owner = this;
                    ownMesh = copy;
                }
                return ownMesh;
            }
            set
            {
                ownMesh = value;
                if (value != null)
                {
                    value.owner = this;
                }
            }
        }
    }

    public class Collider : Component
    {
    }

    public struct RaycastHit
    {
        public RaycastHit(Vector3 point, Collider collider)
        {
            this.point = point;
            this.collider = collider;
        }

        public Vector3 point { get; set; }

        public Collider collider { get; }
    }

    // No physics here: Raycast hits only what the host put in hostHit.
    public static class Physics
    {
        // Host: the hit every Raycast reports, or null for none.
        public static RaycastHit? hostHit { get; set; }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = hostHit ?? default(RaycastHit);
            return hostHit.HasValue;
        }
    }
}
