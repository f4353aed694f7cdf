/*
 * Concrete component; all of its behaviour comes from ReconstructionFromTargetAbstractBehaviour.
 */
using Vuforia;

namespace Vuforia
{
    public class ReconstructionFromTargetBehaviour : ReconstructionFromTargetAbstractBehaviour
    {
    }
}
