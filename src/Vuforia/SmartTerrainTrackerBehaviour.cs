/*
 * Concrete smart terrain tracker component; all of its behaviour comes from the abstract base.
 */
using Vuforia;

namespace Vuforia
{
    public class SmartTerrainTrackerBehaviour : SmartTerrainTrackerAbstractBehaviour
    {
    }
}
