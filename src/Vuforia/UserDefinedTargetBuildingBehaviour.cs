/*
 * Concrete user-defined target builder; all of its behaviour comes from the abstract base.
 */
using Vuforia;

namespace Vuforia
{
    public class UserDefinedTargetBuildingBehaviour : UserDefinedTargetBuildingAbstractBehaviour
    {
    }
}
