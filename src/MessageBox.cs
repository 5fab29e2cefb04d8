/*
 * A modal dialog with up to three buttons, keyed 1 to 3 in btns, whose parts are looked up once in
 * Awake and kept hidden until Show activates the box. Callers call Show to set the title, body and
 * callback, then SetBtnText for each button they want to reveal, and may call SetLastTime to start
 * a countdown on one button. A click, or that countdown reaching zero, passes the button's key and
 * the object from SetCustomData to the callback. Hide then resets the buttons, the timer and the
 * countdown label.
 */
using UnityEngine;
using System.Collections.Generic;


public class MessageBox : UIBase 
{
    /// <summary>
    /// btnIdx is the key, 1 to 3, of the pressed button; customObj is whatever SetCustomData last
    /// stored.
    /// </summary>
    public delegate void MsgCallBack(int btnIdx,object customObj); 
    private class BtnItem
    {
        public UILabel lblText = null;
        public UILabel lblElapse = null;
        public UITable table = null;
        public GameObject go = null;
    }

    private MsgCallBack callBack;
    private Dictionary<int,BtnItem> btns = new Dictionary<int, BtnItem>();
    /// <summary>
    /// Key of the button whose countdown is running; Hide sets it back to 0.
    /// </summary>
    private int btnElapseIdx = 0;
    private object customData = null;

    private UILabel lblElapse;

    private UILabel lblTitle;
    private UILabel lblText;
    private UIGrid grid;
    private TimeElapse timeElapse = new TimeElapse();

    public void Show(string title,string text,MsgCallBack cb=null)
    {
        if (gameObject != null)
        {
            gameObject.SetActive(true);
        }
        SetBaseInfo(title,text,cb);
    }

    public void Hide()
    {
        // Buttons are hidden again so the next caller sees only the ones it re-enables through
        // SetBtnText.
        for (int i = 1; i <= 3; ++i)
        {
            if (btns.ContainsKey(i))
            {
                btns[i].go.SetActive(false);
            }
        }

        if (gameObject != null)
        {
           gameObject.SetActive(false);
        }

        timeElapse.End();
        if (lblElapse != null)
        {
            lblElapse.gameObject.SetActive(false);
            lblElapse = null;
        }
        btnElapseIdx = 0;
    }

    public void SetCustomData(object obj)
    {
        customData = obj;
    }

    public void SetBtnText(int btnIdx,string text)
    {
       if (btns.ContainsKey(btnIdx))
       {
           btns[btnIdx].lblText.text = text;
           // The table is repositioned after the text changes so it lays out the text and time
           // labels again.
           btns[btnIdx].table.Reposition();
           btns[btnIdx].go.SetActive(true);
       }
    }

    public void SetBaseInfo(string title,string text,MsgCallBack cb)
    {
        lblTitle.text = title;
        lblText.text = text;
        callBack = cb;
    }

    public void SetLastTime(int btnIdx,int timeSec)
    {
        // Re-shows the previously tracked countdown label before switching to the new button's
        // label.
        if (lblElapse != null) 
        {
            lblElapse.gameObject.SetActive(true);
        }
        lblElapse = btns[btnIdx].lblElapse;
        btnElapseIdx = btnIdx;
        // Begin ends any running countdown first, and at zero OnTimerOver fires. The btns indexer
        // throws KeyNotFoundException if btnIdx is not 1 to 3.
        timeElapse.Begin(timeSec,lblElapse,OnTimerOver);
    }

    protected void Awake()
    {
        InitComp();
        // Starts hidden; the components are already cached, so Show only has to activate it.
        gameObject.SetActive(false);
    }

    private void InitComp()
    {
        btns.Clear();
        grid = UIHelper.SubComponentGet<UIGrid>(transform,"btns");
        for( int i=1;i<=3; i++)
        {
            BtnItem btnItem = new BtnItem();
            // Builds the paths btns/btn1, btns/btn2 and btns/btn3.
            string nodeName = string.Format("{0}{1}","btns/btn",i.ToString());
            var btn = UIHelper.SubComponentGet<UIButton>(transform,nodeName);
            var table = UIHelper.SubComponentGet<UITable>(btn.transform,"table");
            btnItem.table = table;
            btnItem.lblElapse = UIHelper.SubComponentGet<UILabel>(table.transform,"time");
            btnItem.lblText = UIHelper.SubComponentGet<UILabel>(table.transform,"text");
            btnItem.go = btn.gameObject;
            btns[i] = btnItem;
            // All three buttons share OnClickBtn, which finds the key by matching the clicked
            // GameObject.
            UIHelper.AddClickCallbackSelf(btn.transform,OnClickBtn);
            btnItem.go.SetActive(false);
        }
        grid.Reposition();
        lblTitle = UIHelper.SubComponentGet<UILabel>(transform,"title");
        lblText = UIHelper.SubComponentGet<UILabel>(transform,"text");
    }

    void OnClickBtn(GameObject go)
    {
        // A linear search over at most three entries maps the clicked object back to its key.
        var it = btns.GetEnumerator();
        while (it.MoveNext())
        {
            if (it.Current.Value.go == go)
            {
                if ( callBack != null)
                {
                    callBack(it.Current.Key,customData);
                }
                // Hide runs after the callback, so the box is still active while the callback
                // executes.
                Hide();
                break;
            }
        }
    }

    void OnTimerOver()
    {
        // Stops the timer, then simulates a click on the counted-down button, so expiry acts
        // exactly like pressing it.
        timeElapse.End();
        OnClickBtn(btns[btnElapseIdx].go);
    }

    void OnDestroy()
    {
        callBack = null;
        base.OnDestroy();
    }

}
