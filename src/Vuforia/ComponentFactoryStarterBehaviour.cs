/*
 * On Awake, finds this type's own private and public instance methods that carry the FactorySetter
 * attribute and runs each one as an Action. The only such method shown installs a
 * VuforiaBehaviourComponentFactory as the BehaviourComponentFactory instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Vuforia;

namespace Vuforia
{
    public class ComponentFactoryStarterBehaviour : MonoBehaviour
    {
        void Awake()
        {
            // DeclaredOnly limits the search to methods declared on this type and leaves out
            // inherited ones.
            var methodInfos = GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly).ToList();
            methodInfos.AddRange(GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            foreach (var methodInfo in methodInfos)
            {
                var attributes = methodInfo.GetCustomAttributes(true);
                foreach (var attribute in attributes)
                {
                    if (attribute is FactorySetter)
                    {
                        // The method must be void with no parameters to match Action; this
                        // CreateDelegate overload throws on a signature mismatch.
                        var action = Delegate.CreateDelegate(typeof(Action), this, methodInfo) as Action;
                        if (action != null)
                        {
                            action.Invoke();
                        }
                    }
                }
            }
        }

        [FactorySetter]
        void SetBehaviourComponentFactory()
        {
            Debug.Log("Setting BehaviourComponentFactory");
            BehaviourComponentFactory.Instance = new VuforiaBehaviourComponentFactory();
        }
    }
}
