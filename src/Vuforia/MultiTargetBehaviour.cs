/*
 * Concrete multi-target component; all of its behaviour comes from MultiTargetAbstractBehaviour.
 */
using Vuforia;

namespace Vuforia
{
    public class MultiTargetBehaviour : MultiTargetAbstractBehaviour
    {
    }
}
