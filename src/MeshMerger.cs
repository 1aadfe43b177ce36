/*
 * Holds a material index, mesh filters and a material, nothing else.
 */
using UnityEngine;

public class MeshMerger : MonoBehaviour
{
    public int m_Mat_Index;
    public MeshFilter[] meshFilters;
    public Material material;
}
