using Vuforia;
using UnityEngine;

namespace Vuforia
{
    public class TurnOffBehaviour : TurnOffAbstractBehaviour
    {
        /// <summary>
        /// Removes the mesh renderer and filter so the placeholder geometry is not drawn at
        /// runtime.
        /// </summary>
        void Awake()
        {
            // Should we remove the renderer component?
            if (VuforiaRuntimeUtilities.IsVuforiaEnabled())
            {
                var renderer = GetComponent<MeshRenderer>();
                Destroy(renderer);
                // Should we remove the mesh?
                var filter = GetComponent<MeshFilter>();
                Destroy(filter);
            }
        }
    }
}
