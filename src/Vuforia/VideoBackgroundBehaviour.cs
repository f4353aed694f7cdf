/*
 * Concrete video background component; Unity adds a Camera to the object if one is missing.
 */
using UnityEngine;
using Vuforia;

namespace Vuforia
{
    [RequireComponent(typeof(Camera))]
    public class VideoBackgroundBehaviour : VideoBackgroundAbstractBehaviour
    {

    }
}
