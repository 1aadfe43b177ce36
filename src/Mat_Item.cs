/*
 * Combines the meshes of its mesh filters into one skinned mesh on this object, with a material
 * picked by index from GameAttributes. Each source mesh becomes one bone: its vertices are
 * weighted fully to that bone under an identity bind pose, so the merged pieces follow their
 * original transforms. The source renderers are then disabled so that only the merged mesh draws.
 */
using UnityEngine;

public class Mat_Item : MonoBehaviour
{
    public int Mat_Index;
    public MeshFilter[] meshFilters;
    public Material material;
    
    void Start()
    {
        MergeMesh();
    }

    void MergeMesh()
    {
        //Set Material
        material = GameAttributes.Instance.GetMaterial(Mat_Index);

        //Get the meshfilters
        if (meshFilters.Length == 0)
        {
            // With no filters assigned, collects them from this object and its children;
            // GetComponentsInChildren includes this object itself.
            Component[] comp = GetComponentsInChildren(typeof(MeshFilter));
            meshFilters = new MeshFilter[comp.Length];

            int x = 0;
            foreach (MeshFilter c in comp)
            {
                meshFilters[x] = c;
                x++;
            }

        }

        // Totals are taken first so that each merged array is allocated once at full size.
        int vertexCount = 0;
        int normalCount = 0;
        int trianglesCount = 0;
        int uvCount = 0;

        foreach (MeshFilter meshFilter in meshFilters)
        {
            vertexCount += meshFilter.mesh.vertices.Length;
            normalCount += meshFilter.mesh.normals.Length;
            trianglesCount += meshFilter.mesh.triangles.Length;
            uvCount += meshFilter.mesh.uv.Length;
        }

        Vector3[] verticies = new Vector3[vertexCount];
        Vector3[] normals = new Vector3[normalCount];
        Transform[] bones = new Transform[meshFilters.Length];
        Matrix4x4[] bindPoses = new Matrix4x4[meshFilters.Length];
        BoneWeight[] boneweights = new BoneWeight[vertexCount];

        int[] mainTriangles = new int[trianglesCount];
        Vector2[] uvs = new Vector2[uvCount];

        int vertexOffset = 0;
        int normalOffset = 0;

        int trianglesOffsets = 0;
        int uvOffset = 0;

        int b = 0;
        foreach (MeshFilter meshFilter in meshFilters)
        {
            foreach (int triangle in meshFilter.mesh.triangles)
            {
                // Indices are shifted by the number of vertices already copied. If the first mesh
                // has 4 vertices, the second mesh's index 0 becomes 4.
                mainTriangles[trianglesOffsets++] = triangle + vertexOffset;
            }

            bones[b] = meshFilter.transform;
            // With an identity bind pose, skinning applies only the bone's world matrix, so each
            // vertex ends up where it was drawn under its own transform.
            bindPoses[b] = Matrix4x4.identity;

            foreach (Vector3 vert in meshFilter.mesh.vertices)
            {
                // Full weight on one bone means the vertex moves rigidly with its source
                // transform.
                boneweights[vertexOffset].weight0 = 1;
                boneweights[vertexOffset].boneIndex0 = b;

                verticies[vertexOffset] = vert;

                vertexOffset++;
            }

            foreach (Vector3 normal in meshFilter.mesh.normals)
            {
                normals[normalOffset] = normal;
                normalOffset++;
            }

            foreach (Vector2 uv in meshFilter.mesh.uv)
            {
                uvs[uvOffset] = uv;
                uvOffset++;
            }

            //Disable original mesh
            b++;
            // Hiding the source renderers keeps the pieces from drawing a second time alongside
            // the merged mesh.
            MeshRenderer r = meshFilter.gameObject.GetComponent(typeof(MeshRenderer)) as MeshRenderer;
            if (r)
            {
                r.enabled = false;
            }
        }

        Mesh newMesh = new Mesh();
        newMesh.name = gameObject.name;
        newMesh.vertices = verticies;
        newMesh.normals = normals;
        newMesh.boneWeights = boneweights;
        newMesh.uv = uvs;
        newMesh.triangles = mainTriangles;
        newMesh.bindposes = bindPoses;

        SkinnedMeshRenderer skinMesh = gameObject.AddComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;

        if (skinMesh != null)
        {
            skinMesh.sharedMesh = newMesh;
            skinMesh.bones = bones;
        }
        
        //Set material
        if (renderer)
        {
            // The material goes to whichever renderer this object reports, if it has one.
            renderer.material = material;
        }
    }
}
