/*
 * Holds two inspector-editable strings, a local file path and a web address, and no behaviour.
 */
using hiar;
using hiscene;
using UnityEngine;

public class VideoPlayerMonoBehaviour : MonoBehaviour
{
    public string m_localPath = "video.mp4";
    public string m_webUrl = "Http://";
}
