/*
 * When Vuforia is enabled, replaces every material slot of this object's renderer with
 * maskMaterial.
 */
using Vuforia;
using UnityEngine;

namespace Vuforia
{
    public class MaskOutBehaviour : MaskOutAbstractBehaviour
    {
        void Start()
        {
            // Should we disable the mesh?
            if (VuforiaRuntimeUtilities.IsVuforiaEnabled())
            {
                var renderer = GetComponent<Renderer>();
                var numMaterials = renderer.materials.Length;
                // The slot count picks the assignment: one slot takes the material directly, while
                // n slots get an array of n references, e.g. 3 slots become 3 copies of
                // maskMaterial.
                if (numMaterials == 1)
                {
                    renderer.sharedMaterial = maskMaterial;
                }
                else
                {
                    Material[] materials = new Material[numMaterials];
                    for (int i = 0; i < numMaterials; ++i)
                        materials[i] = maskMaterial;
                    renderer.sharedMaterials = materials;
                }
            }
        }
    }
}
