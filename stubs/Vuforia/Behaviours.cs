// Stand-in for the Vuforia SDK library (namespace Vuforia): the abstract behaviours that the
// project's concrete scripts derive from, the runtime utilities, the Unity player kinds and the
// behaviour component factory. They hold what the scripts hand them and do nothing on a device.
using System;
using UnityEngine;

namespace Vuforia
{
    public interface IUnityPlayer { }
    public class NullUnityPlayer : IUnityPlayer { }
    public class AndroidUnityPlayer : IUnityPlayer { }
    public class IOSUnityPlayer : IUnityPlayer { }
    public class PlayModeUnityPlayer : IUnityPlayer { }

    public static class VuforiaRuntimeUtilities
    {
        /// <summary>The tracker stand-in is always on.</summary>
        public static bool IsVuforiaEnabled() => true;

        /// <summary>True only inside the editor's play mode; this is a standalone player.</summary>
        public static bool IsPlayMode() =>
            Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor;
    }

    public abstract class VuforiaAbstractBehaviour : MonoBehaviour
    {
        public IUnityPlayer UnityPlayer { get; private set; }

        public void SetUnityPlayerImplementation(IUnityPlayer implementation)
        {
            UnityPlayer = implementation;
        }
    }

    public interface IBehaviourComponentFactory { }

    public static class BehaviourComponentFactory
    {
        public static IBehaviourComponentFactory Instance { get; set; }
    }

    public class VuforiaBehaviourComponentFactory : IBehaviourComponentFactory { }

    [AttributeUsage(AttributeTargets.Method)]
    public class FactorySetter : Attribute { }

    public class WireframeBehaviour : MonoBehaviour { }

    public abstract class MaskOutAbstractBehaviour : MonoBehaviour
    {
        public Material maskMaterial;
    }

    public abstract class TurnOffAbstractBehaviour : MonoBehaviour { }
    public abstract class KeepAliveAbstractBehaviour : MonoBehaviour { }
    public abstract class ReconstructionAbstractBehaviour : MonoBehaviour { }
    public abstract class ReconstructionFromTargetAbstractBehaviour : MonoBehaviour { }
    public abstract class SmartTerrainTrackerAbstractBehaviour : MonoBehaviour { }
    public abstract class TextRecoAbstractBehaviour : MonoBehaviour { }
    public abstract class UserDefinedTargetBuildingAbstractBehaviour : MonoBehaviour { }
    public abstract class VideoBackgroundAbstractBehaviour : MonoBehaviour { }
    public abstract class VideoTextureRendererAbstractBehaviour : MonoBehaviour { }
    public abstract class WebCamAbstractBehaviour : MonoBehaviour { }
}
