/*
 * Rules popup that hides itself when its close button is clicked, subscribing on enable and
 * unsubscribing on disable so handlers do not pile up.
 */
using UnityEngine;

public class UIModeRule : MonoBehaviour {
    public GameObject btnClose;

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
