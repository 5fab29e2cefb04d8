/*
 * Popup whose close button hides the whole object; the click handler is attached on enable and
 * detached on disable, so repeated activations do not stack it.
 */
using UnityEngine;

public class UIDisplayItem : MonoBehaviour {

    private GameObject btnClose;
    void Awake()
    {
        btnClose = transform.Find("btnClose").gameObject;
    }

    void OnEnable()
    {
        UIEventListener.Get(btnClose).onClick += CloseSelf;
    }

    void OnDisable()
    {
        UIEventListener.Get(btnClose).onClick -= CloseSelf;
    }
    void CloseSelf(GameObject go)
    {
        gameObject.SetActive(false);
    }

}
