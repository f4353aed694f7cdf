/*
 * On Awake, picks a Unity player implementation for the current platform and adds the component
 * that installs the behaviour factory. Instance returns a cached scene lookup of this component.
 */
using Vuforia;
using UnityEngine;

namespace Vuforia
{
    /// <summary>
    /// This MonoBehaviour provides the access point to all of the Vuforia AR functionality
    /// of a Unity scene.
    /// </summary>
    public class VuforiaBehaviour : VuforiaAbstractBehaviour 
    {
        private static VuforiaBehaviour mVuforiaBehaviour = null;

        protected void Awake()
        {
            // Android and iOS are checked first; any other platform gets the play-mode player only
            // in play mode, and otherwise keeps the null player.
            IUnityPlayer player = new NullUnityPlayer();
            if (Application.platform == RuntimePlatform.Android)
            {
                player = new AndroidUnityPlayer();
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                player = new IOSUnityPlayer();
            }
            else if (VuforiaRuntimeUtilities.IsPlayMode())
            {
                player = new PlayModeUnityPlayer();
            }

            SetUnityPlayerImplementation(player);

            // The factory installation runs in the Awake of the added
            // ComponentFactoryStarterBehaviour.
            gameObject.AddComponent<ComponentFactoryStarterBehaviour>();
        }

        public static VuforiaBehaviour Instance
        {
            get
            {
                // The scene search repeats only while the cached value is null; a null result is
                // not kept, so later calls search again.
                if (mVuforiaBehaviour == null)
                {
                    mVuforiaBehaviour = FindObjectOfType<VuforiaBehaviour>();
                }
                return mVuforiaBehaviour;
            }
        }

    }
}
