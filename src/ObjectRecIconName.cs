using UnityEngine;
using DG.Tweening;

public class ObjectRecIconName : MonoBehaviour
{

    // Use this for initialization
    public string IconName;   //目标识别图的名称
    void Start()
    {
   
    }

    // Update is called once per frame
    void Update()
    {

    }

}
