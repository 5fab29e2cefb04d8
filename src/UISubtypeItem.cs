/*
 * Shows one subtype tab: a name label on a toggle, which can be selected from code or clicked
 * through a registered callback.
 */
using UnityEngine;



public class UISubtypeItem : MonoBehaviour 
{
    UIToggle tglSelf;

    UILabel lblName;

	void Awake () 
    {
        tglSelf = GetComponent<UIToggle>();

        lblName = transform.Find("lbl_type").GetComponent<UILabel>();
	}


//----------data-----------

    public void SetName(string name)
    {
        lblName.text = name;
    }

    public void Set(bool select)
    {
        tglSelf.Set(select, true);;
    }

    public void SetClick(UIEventListener.VoidDelegate callback)
    {
        // The click callback is attached to the toggle's own object.
        UIHelper.AddClickCallbackSelf(tglSelf.transform, callback);
    }


//------------------------

}
