/*
 * Concrete virtual button component; all of its behaviour comes from
 * VirtualButtonAbstractBehaviour.
 */
using Vuforia;

namespace Vuforia
{
    public class VirtualButtonBehaviour : VirtualButtonAbstractBehaviour
    {
    }
}
