/*
 * When the recogniser reports a dynamic target, builds a new GameObject for it, gives image keys
 * an ImageTargetBehaviour, sizes it from the reported width and height, attaches a stretched cube,
 * and binds the object to the reported key id.
 */
using hiar;
using hiscene;
using UnityEngine;

public class TartgetDynamicBehaviour : TartgetDynamic
{    
    /// <summary> 
    ///  Target识别回调
    /// </summary>
    public override void OnDynamicReco(RecoResult recoResult)
    {
        GameObject mObject = new GameObject();
        //keytype = image
        if (recoResult.keyType == KeyType.TYPE_IMAGE)
        {
            //add target_behaviour
            mObject.AddComponent<ImageTargetBehaviour>();
        }
        Target mTarget_behaviour = mObject.GetComponent<Target>();
        if (mTarget_behaviour != null)
        {
            // Reported size is scaled by 0.01, so a reported width of 500 becomes 5.
            mTarget_behaviour.PixelWidth = recoResult.Width * 0.01f; //识别物体实际尺寸
            mTarget_behaviour.PixelHeight =  recoResult.Height * 0.01f;
        }
        // The new target becomes a sibling of this behaviour under the same parent.
        mObject.transform.parent = this.transform.parent;
        mObject.SetActive(true);
        //boundingbox 实心立方体
        GameObject localBoundingBox = GameObject.CreatePrimitive(PrimitiveType.Cube);
        localBoundingBox.transform.parent = mObject.transform;
        // The cube keeps unit size on x and y but is stretched 5.4 times along local z.
        localBoundingBox.transform.localScale = new Vector3(1, 1, 5.4f);

        // Binding uses the key id from the recognition result, tying this object to that
        // recognised key.
        this.bindingGameObject(mObject, recoResult.KeyId);
    }
}
