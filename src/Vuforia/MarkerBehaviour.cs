/*
 * Concrete marker component; all of its behaviour comes from MarkerAbstractBehaviour.
 */
using Vuforia;

namespace Vuforia
{
    public class MarkerBehaviour : MarkerAbstractBehaviour
    {
    }
}
