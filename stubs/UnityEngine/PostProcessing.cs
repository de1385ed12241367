/* Stand-in for the Unity engine: the post-processing stack and the dynamic fog image effects, components with enabled only. */
namespace UnityEngine.PostProcessing
{
	public class PostProcessingBehaviour : MonoBehaviour { }
}

namespace DynamicFogAndMist
{
	public class DynamicFog : UnityEngine.MonoBehaviour { }
}
