// Stand-in for the post-processing package: the behaviour and profile the game points at (the
// profile's vignette switch) and GraphicsUtils.Destroy. Nothing is rendered.
namespace UnityEngine.PostProcessing
{
    public class PostProcessingBehaviour : MonoBehaviour
    {
    }

    public class VignetteModel
    {
        public bool enabled { get; set; }
    }

    public class PostProcessingProfile : ScriptableObject
    {
        public VignetteModel vignette { get; } = new VignetteModel();
    }

    public static class GraphicsUtils
    {
        public static void Destroy(Object obj) => Object.Destroy(obj);
    }
}
