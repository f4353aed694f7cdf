/*
 * Concrete surface component; all of its behaviour comes from SurfaceAbstractBehaviour.
 */
using Vuforia;

namespace Vuforia
{
    public class SurfaceBehaviour : SurfaceAbstractBehaviour
    {
    }
}
