/*
 * Concrete keep-alive component; Unity adds a VuforiaBehaviour to the object if one is missing.
 */
using UnityEngine;
using Vuforia;

namespace Vuforia
{
    [RequireComponent(typeof(VuforiaBehaviour))]
    public class KeepAliveBehaviour : KeepAliveAbstractBehaviour
    {
    }
}
