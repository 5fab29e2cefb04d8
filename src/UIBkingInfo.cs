/*
 * Fills two NGUI grids with one cloned item per win and one per loss, using a template item that
 * already sits inside each grid.
 */
using UnityEngine;

public class UIBkingInfo : UIBase
{
   
    private UIGrid successGrid;
    private UIGrid failGrid;
    private GameObject successItem;
    private GameObject failItem;

	// Use this for initialization
	protected override void Awake ()
    {
        base.Awake();
        successGrid = transform.Find("succGrid").GetComponent<UIGrid>();
        failGrid = transform.Find("failGrid").GetComponent<UIGrid>();
        successItem = transform.Find("succGrid/item").gameObject;
        failItem = transform.Find("failGrid/item").gameObject;
	}

    /// <summary>
    /// 根据排名个数，来实例化条码
    /// </summary>
    public void SetScore(int win,int failed)
    {
        // Clones are added on top of any existing children, so a second call adds more items
        // rather than replacing them; win 3 gives three success items.
        for (int i = 0; i < win;i++ )
        {
            NGUITools.AddChild(successGrid.gameObject, successItem); 
        }
      
        // The template is hidden only after cloning, so the clones are copied from an active
        // object while the template itself stays invisible.
        successItem.SetActive(false);
        for (int i = 0; i < failed; i++)
        {
            NGUITools.AddChild(failGrid.gameObject,failItem);
        }
       
        failItem.SetActive(false);
        successGrid.Reposition();
        failGrid.Reposition();
    }
	
}
