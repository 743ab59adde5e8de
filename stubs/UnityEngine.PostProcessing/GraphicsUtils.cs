// Stand-in for the rest of Unity's post-processing package: the helper that MaterialFactory calls.
namespace UnityEngine.PostProcessing
{
    public static class GraphicsUtils
    {
        public static void Destroy(Object obj_)
        {
            Object.Destroy(obj_);
        }
    }
}
