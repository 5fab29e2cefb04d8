using UnityEngine;

public class GuideBgTigger : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Runs the onClick handler on press-down instead of release. onClick must be assigned or the
    /// call throws.
    /// </summary>
    void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            UIEventListener.VoidDelegate al = UIEventListener.Get(gameObject).onClick;
            al(gameObject);
        }
    }
}
