/*
 * Concrete prop component; all of its behaviour comes from PropAbstractBehaviour.
 */
using Vuforia;

namespace Vuforia
{
    public class PropBehaviour : PropAbstractBehaviour
    {
    }
}
