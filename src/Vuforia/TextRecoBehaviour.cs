/*
 * Concrete text recognition component; all of its behaviour comes from TextRecoAbstractBehaviour.
 */
using Vuforia;

namespace Vuforia
{
    public class TextRecoBehaviour : TextRecoAbstractBehaviour
    {
    }
}
