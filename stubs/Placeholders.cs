// Placeholders for packages the game only imports and never calls (EasyMobile, Spine.Unity,
// UnityStandardAssets.Utility), and a plain stand-in for Unity's image effects (the renderer):
// the fields the game sets, nothing drawn.
namespace EasyMobile { internal class Placeholder { } }
namespace Spine.Unity { internal class Placeholder { } }
namespace UnityStandardAssets.Utility { internal class Placeholder { } }

namespace UnityStandardAssets.ImageEffects
{
    public class MotionBlur : UnityEngine.Behaviour { public float blurAmount; }
    public class BloomOptimized : UnityEngine.Behaviour { public float intensity; }
    public class VignetteAndChromaticAberration : UnityEngine.Behaviour { }
}
