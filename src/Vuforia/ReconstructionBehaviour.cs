/*
 * Concrete reconstruction component; all of its behaviour comes from
 * ReconstructionAbstractBehaviour.
 */
using Vuforia;

namespace Vuforia
{
    public class ReconstructionBehaviour : ReconstructionAbstractBehaviour
    {
    }
}
