/*
 * Concrete object-target component; all of its behaviour comes from ObjectTargetAbstractBehaviour.
 */
using Vuforia;

namespace Vuforia
{
    public class ObjectTargetBehaviour : ObjectTargetAbstractBehaviour
    {
    }
}
