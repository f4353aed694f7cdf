using UnityEngine;

namespace Vuforia
{
    public class TurnOffWordBehaviour : MonoBehaviour
    {
        void Awake()
        {
            // Should we remove the renderer component?
            if (VuforiaRuntimeUtilities.IsVuforiaEnabled())
            {
                // Disable the main word mesh renderer
                var renderer = GetComponent<MeshRenderer>();
                Destroy(renderer);

                // Remove the Text gameobject, which contains
                // the TextMesh component, responsible for rendering
                // the word letters
                var child = transform.FindChild("Text");
                if (child != null)
                {
                    Destroy(child.gameObject);
                }
            }
        }
    }
}
