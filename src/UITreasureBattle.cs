/*
 * Battle HUD showing a treasure count and a progress bar. When the object is active,
 * SetTreasureCount starts a coroutine that shows the chest effect, waits, swaps in the treasure
 * effect, writes the count and replays the label animation. The progress bar is toggled, queried
 * and filled through separate setters.
 */
using System.Collections;
using UnityEngine;
using ConstData;

public class UITreasureBattle : UIBase
{
	private UILabel lblTreasure;
	private UnityEngine.Animation animLabelTreasure;

	private GameObject readlineGo;
	private UISlider sldReadline;

	private GameObject treasureEffect;
	private GameObject baoxiangEffect;

	private Transform caechTr;
	private GameObject caechGo;

	private WaitForSeconds waitPointTwoSecond;

	void Awake()
	{
		base.Awake();

		caechTr = transform;
		caechGo = gameObject;

		lblTreasure = caechTr.Find ("sprTreasure/Label").GetComponent<UILabel>();

		animLabelTreasure = lblTreasure.cachedTransform.GetComponent<UnityEngine.Animation>();

		readlineGo = caechTr.Find ("sprReadline").gameObject;
		sldReadline = caechTr.Find ("sprReadline/Slider").GetComponent<UISlider>();

		treasureEffect = caechTr.Find("sprTreasure/effect").gameObject;
		baoxiangEffect = caechTr.Find("baoxiang").gameObject;

		treasureEffect.SetActive(false);
		baoxiangEffect.SetActive(false);

		// A single WaitForSeconds of 0.7 seconds is created once and reused by every coroutine
		// run.
		waitPointTwoSecond = new WaitForSeconds (0.7f);
		
	}

	public void SetTreasureCount(int count){
		// Unity cannot start a coroutine on an inactive object, so the update is dropped in that
		// case.
		if(!caechGo.activeSelf) return;

		treasureEffect.SetActive(false);

		StartCoroutine(SetTreasureAnimation(count));
	}

	IEnumerator SetTreasureAnimation(int count){
		baoxiangEffect.SetActive(true);

		yield return waitPointTwoSecond;

		// If the object was deactivated during the wait, the coroutine ends before it touches the
		// effects or the label.
		if(!caechGo.activeSelf) yield break;

		baoxiangEffect.SetActive(false);
		
		treasureEffect.SetActive(true);

		lblTreasure.text = "X" + ConstStringTable.GetNumIntern(count);
		
		// Stopping first makes Play restart the clip from the beginning even if the previous
		// count's animation is still running.
		animLabelTreasure.Stop();
		animLabelTreasure.Play("suzi_tiaodong");

	}

	public void SetReadlineActive(bool active){
		readlineGo.SetActive (active);
	}

	public bool GetReadlineActive(){
		return readlineGo.activeSelf;
	}

	public void SetReadlineNum(float num){
		sldReadline.value = num;
	}
}
