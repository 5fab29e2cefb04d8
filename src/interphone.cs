/*
 * Fades the object in by restarting its alpha tween on start; fading out only deactivates it, with
 * no tween.
 */
using UnityEngine;

public class interphone : MonoBehaviour
{
    private TweenAlpha interphone_ta;

    void Start()
    {
        interphone_ta = this.transform.GetComponent<TweenAlpha>();
        OnFadeIn();
    }

    void OnFadeIn()
    {
        this.gameObject.SetActive(true);
        interphone_ta.enabled = true;
        interphone_ta.ResetToBeginning();
    }

    public void OnFadeOut()
    {
        this.gameObject.SetActive(false);
    }
}
