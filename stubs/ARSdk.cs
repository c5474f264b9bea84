/*
 * Stand-in for the AR SDK (namespaces hiar and hiscene): the types that the scripts name. Its camera
 * and recogniser are a device and a service and are not rebuilt: the start program plays their
 * part, reporting image targets found or lost and calling OnDynamicReco with a dynamic key.
 */
using System.Collections.Generic;
using UnityEngine;

namespace hiscene
{
    public class TargetManager : MonoBehaviour
    {
    }
}

namespace hiar
{
    public enum KeyType
    {
        TYPE_IMAGE
    }

    public class RecoResult
    {
        public KeyType keyType;
        public string KeyId;
        public int Width, Height;
    }

    public class Target : MonoBehaviour
    {
        public float PixelWidth, PixelHeight;
    }

    public class TartgetDynamic : MonoBehaviour
    {
        /// <summary>Which object stands for each recognised key id.</summary>
        public Dictionary<string, GameObject> Bindings = new Dictionary<string, GameObject>();

        public virtual void OnDynamicReco(RecoResult recoResult)
        {
        }

        public void bindingGameObject(GameObject target, string keyId) => Bindings[keyId] = target;
    }
}
