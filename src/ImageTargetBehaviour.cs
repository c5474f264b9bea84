/*
 * The project's image target. The recogniser reports it found or lost: a find is taken only while
 * StatScan is set, and then shows the target's content and arms each CheckIcon in it; a loss hides
 * the content.
 */
using hiar;
using UnityEngine;

public class ImageTargetBehaviour : Target
{
    public bool StatScan;

    public void OnTargetFound()
    {
        if (!StatScan)
        {
            return;
        }
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(true);
            CheckIcon icon = transform.GetChild(i).GetComponent<CheckIcon>();
            if (icon != null)
            {
                icon.ShootRay = true;
            }
        }
    }

    public void OnTargetLost()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }
}
