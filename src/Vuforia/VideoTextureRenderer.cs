/*
 * Concrete video texture renderer; all of its behaviour comes from the abstract base.
 */
using Vuforia;

namespace Vuforia
{
    public class VideoTextureRenderer : VideoTextureRendererAbstractBehaviour
    {
    }
}
