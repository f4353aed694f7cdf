/*
 * Concrete webcam component; all of its behaviour comes from WebCamAbstractBehaviour.
 */
using Vuforia;

namespace Vuforia
{
    public class WebCamBehaviour : WebCamAbstractBehaviour
    {
    }
}
