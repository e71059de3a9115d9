/*
 * Updates a renderer's mesh from a CombinedMeshBuffer.
 */
namespace LWF.CombinedMeshRenderer
{
    public interface IMeshRenderer
    {
        void UpdateMesh(CombinedMeshBuffer buffer);
    }
}
