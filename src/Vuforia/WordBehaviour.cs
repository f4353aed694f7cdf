/*
 * Concrete word component; all of its behaviour comes from WordAbstractBehaviour.
 */
using Vuforia;

namespace Vuforia
{
    public class WordBehaviour : WordAbstractBehaviour
    {
    }
}
