/*
 * description:音效开关
 */
using UnityEngine;

public class MscSwitch : MonoBehaviour
{
	
	GameObject lblOn = null;
	GameObject lblOff = null;
	GameObject thumb;
	bool isOn = false;

	/// <summary>
	/// Chosen by object name: switch1 binds EnableMusic and switch2 binds EnableSound, each
	/// defaulting to true.
	/// </summary>
	CVar	enableMix;

	void Awake()
	{
		thumb = transform.Find("sprite_thumb").gameObject;
		UIHelper.AddClickCallbackSelf(thumb.transform,OnClickSwitch);
		UIHelper.AddClickCallbackSelf(transform,OnClickSwitch);
		lblOn = transform.Find("label_on").gameObject;
		lblOff = transform.Find("label_off").gameObject;
		if(name.Equals("switch1"))	enableMix = CVar.GetSafeCvar("EnableMusic", true);	//背景音效开关
		if(name.Equals("switch2"))	enableMix = CVar.GetSafeCvar("EnableSound", true);		//技能音效开关
		isOn = enableMix.Boolean;
		// The labels are inverted: label_on shows while the switch is off and label_off shows
		// while it is on.
		lblOn.SetActive(!isOn);
		lblOff.SetActive(isOn);

		if (isOn)
		{
			// The thumb sits at x 30 when on and -30 when off; OnClickSwitch tweens between the
			// same positions over 0.2 s.
			thumb.transform.localPosition = new Vector3(30, 0, 0);
		}
		else
		{
			thumb.transform.localPosition = new Vector3(-30, 0, 0);

		}
	}

	void OnClickSwitch(GameObject go)
	{

		isOn = !isOn;

		// Writing the flipped state straight back to the CVar keeps the stored setting in step
		// with the UI.
		enableMix.Boolean = isOn;
		
		if (isOn)
		{	
			TweenPosition.Begin(thumb, 0.2f, new Vector3(30, 0, 0));
			// Only the music switch starts or stops playback; the sound switch changes just its
			// CVar.
			if(gameObject.name.Equals("switch1"))
			{

				SoundMgr.Instance.Play("Audio/Music/BG_out_music",true);
			}


		}
		else
		{
			TweenPosition.Begin(thumb, 0.2f, new Vector3(-30,0, 0));
			if(gameObject.name.Equals("switch1"))
				SoundMgr.Instance.Stop();
		}
		
		lblOn.SetActive(!isOn);
		lblOff.SetActive(isOn);	
	}

}
