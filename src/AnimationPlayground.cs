/*
 * Fades all child Images in while this object's renderer is visible, and resets them to
 * transparent white when it becomes invisible.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class AnimationPlayground : MonoBehaviour
{
    
    void OnBecameVisible() {
        StartCoroutine("FadeIn");
    }

    void OnBecameInvisible() {
        StopCoroutine("FadeIn");
        Image[] image = transform.GetComponentsInChildren<Image>();

        foreach(Image i in image)
        {
            i.color = new Color(1,1,1,0);
        }
    }

    IEnumerator FadeIn() {
        Image[] image = transform.GetComponentsInChildren<Image>();

        // Eleven steps of 0.1 alpha, each held for 0.1 s, give a fade of about 1.1 s.
        for(float i = 0; i < 1.1f; i += 0.1f)
        {
            foreach(Image img in image)
            {
                img.color = new Color(1,1,1,i);
            }

            yield return new WaitForSeconds(0.1f);
        }
    }
}
