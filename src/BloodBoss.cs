/*
 * Drives a multi-bar boss health display: SetBossBlood resets the widgets, splits MaxHP into num
 * equal bars and picks a starting layer order, then Refresh takes the current HP and updates both
 * the remaining-bar counter and the bars. Three colored bars (blue, green, orange) are stacked by
 * sprite depth and rotated so that the bar being drained sits on top. The two bars beneath it are
 * held full. When only two bars or one remain, the rotation stops and fixed layers are hidden
 * instead.
 */
using UnityEngine;

public class BloodBoss : MonoBehaviour
{

	/// <summary>
	/// Five bar transforms indexed purple 0 to red 4; InitComp leaves 0 hidden, and after that the
	/// class only switches 1 to 3, rotating them as layers.
	/// </summary>
	private Transform[] sliderColorful;
	private int CurrentColor = 5;

	/// <summary>
	/// Every UISlider on this GameObject, in GetComponents order; Refresh writes indexes 0 to 3, so
	/// at least four must exist.
	/// </summary>
	private UISlider[] bossBlood;
	private UILabel bossName;
	private UILabel bossBloodNum;
	private int bloodNum;
	/// <summary>
	/// HP held by one bar, MaxHP / num: for example 1000 / 5 = 200.
	/// </summary>
	private float perSliderValue;

	private float bossMaxHP;
	private bool first = true;

	/// <summary>
	/// (num - 1) reduced to 0, 1 or 2; together with colorfulBlood it selects which depth order
	/// Refresh applies.
	/// </summary>
	int handleType;
	/// <summary>
	/// Whole-bar count last written to the label; SetBossBlood zeroes it, so the first Refresh with
	/// at least one whole bar writes the label.
	/// </summary>
	int bloodLeftNum;

	void InitComp()
	{
		bossName = transform.Find("name").GetComponent<UILabel>();
		bossBloodNum = transform.Find("num").GetComponent<UILabel>();

		sliderColorful = new Transform[CurrentColor];
		sliderColorful[0] = transform.Find("sliderblood_purple");
		sliderColorful[1] = transform.Find("sliderblood_blue");
		sliderColorful[2] = transform.Find("sliderblood_green");
		sliderColorful[3] = transform.Find("sliderblood_orange");
		sliderColorful[4] = transform.Find("sliderblood_red");

		bossBlood = transform.GetComponents<UISlider>();
		for (int i = 0; i < bossBlood.Length; i ++)
		{
			bossBlood[i].value = 1;
		}

		for (int i = 0; i < sliderColorful.Length; i ++)
		{
			sliderColorful[i].gameObject.SetActive(true);	
		}
		bossBloodNum.gameObject.SetActive(true);
		bossName.gameObject.SetActive(true);
		// Purple is turned off after the blanket enable, so blue, green, orange and red remain
		// shown.
		sliderColorful[0].gameObject.SetActive(false);
	}

	public void SetBossBlood(string name, int num, float MaxHP)
	{
		// Must run before Refresh, which returns early while bossBloodNum is unset and relies on
		// the values stored here.
		InitComp();
		bossName.text = name;
		bossBloodNum.text = "X" + num.ToString();
		perSliderValue = MaxHP / num;
		bloodNum = num;
		bossMaxHP = MaxHP;

		handleType = num - 1;
		bloodLeftNum = 0;
		first = true;

		// Subtracts 3 until the value is below 3: num 5 gives 4, then 1.
		while(handleType >= 3)
		{
			handleType -= 3;
		}

		// Whichever sprite gets depth 8 is drawn on top: 0 puts blue first, 2 puts green first and
		// 1 puts orange first, matching the order Refresh uses for the first bar.
		if(handleType % 3 == 0)
		{
			sliderColorful[1].GetComponent<UISprite>().depth = 8;
			sliderColorful[2].GetComponent<UISprite>().depth = 7;
			sliderColorful[3].GetComponent<UISprite>().depth = 6;
		}
		else if(handleType % 3 == 2)
		{
			sliderColorful[1].GetComponent<UISprite>().depth = 6;
			sliderColorful[2].GetComponent<UISprite>().depth = 8;
			sliderColorful[3].GetComponent<UISprite>().depth = 7;
		}
		else if(handleType % 3 == 1)
		{
			sliderColorful[1].GetComponent<UISprite>().depth = 7;
			sliderColorful[2].GetComponent<UISprite>().depth = 6; 
			sliderColorful[3].GetComponent<UISprite>().depth = 8;
		}


		// With fewer than four bars, the extra layers are hidden from blue upward: num 2 hides
		// blue and green, leaving orange and red, and num 1 leaves only red.
		if(bloodNum < 4)
		{
			for(int i = 0 ; i < 4 - bloodNum;i ++)
			{
				sliderColorful[i + 1].gameObject.SetActive(false);
			}
		}

	}

	public void Refresh(float CurHP)
	{
		if (null == bossBloodNum)
			return;
		// Whole bars left: 650 HP at 200 per bar gives 3.
		int tempNum = (int)Mathf.Floor(CurHP / perSliderValue);

		// The label changes only when the count changes and first is set; reaching zero hides it
		// and clears first, so later counts are ignored until SetBossBlood runs again.
		if (bloodLeftNum != tempNum && true == first)
		{
			if(tempNum == 0)
			{
				bossBloodNum.gameObject.SetActive(false);
				first = false;
			}
			else
			{
				bossBloodNum.text = "X" + tempNum.ToString();

			}
			bloodLeftNum = tempNum;
		}

		float colorfulBlood = 0;
		// Bars lost, wrapped into the range 0 to 3: a max of 1000 and 650 HP give 1.75, so
		// colorfulBlood becomes 2, meaning the second bar of the current cycle is draining.
		float leftNum = (bossMaxHP - CurHP) / perSliderValue;
		while(leftNum >= 3)
		{
			leftNum -= 3;
		}

		if(leftNum < 1)
		{
			colorfulBlood = 1;
		}
		else if(leftNum < 2)
		{
			colorfulBlood = 2;
		}
		else if(leftNum < 3)
		{
			colorfulBlood = 3;
		}


		// Last bar: all three rotating layers go off and slider 0 shows the fraction, e.g. 150 /
		// 200 = 0.75.
		if(CurHP <= perSliderValue)
		{
			sliderColorful[1].gameObject.SetActive(false);
			sliderColorful[2].gameObject.SetActive(false);
			sliderColorful[3].gameObject.SetActive(false);
			bossBlood[0].value = TakeDecimals(CurHP / perSliderValue);
		}
		else if(CurHP <= 2 * perSliderValue)
		{
			sliderColorful[1].gameObject.SetActive(false);
			sliderColorful[2].gameObject.SetActive(false);
			if(!sliderColorful[3].gameObject.activeSelf)
			{
				sliderColorful[3].gameObject.SetActive(true);
			}

			bossBlood[0].value = 1;
			bossBlood[1].value = TakeDecimals(CurHP / perSliderValue);
		}
		else
		{
			// Three or more bars: each branch applies one of the three depth orders from
			// SetBossBlood, fills the two sliders beneath it and sets the third to the current
			// fraction. The top color steps blue, green, orange as colorfulBlood rises, starting
			// from the color handleType picked, so handleType 1 with colorfulBlood 2 puts blue on
			// top.
			if(colorfulBlood == 1)
			{
				if(handleType % 3 == 0)
				{
					sliderColorful[3].GetComponent<UISprite>().depth = 6;
					sliderColorful[2].GetComponent<UISprite>().depth = 7;
					sliderColorful[1].GetComponent<UISprite>().depth = 8;

					bossBlood[2].value = 1;
					bossBlood[1].value = 1;
					if(CurHP / perSliderValue <= 2)
					{
						sliderColorful[2].gameObject.SetActive(false);
						sliderColorful[3].gameObject.SetActive(false);
					}

					if(!sliderColorful[1].gameObject.activeSelf)
					{
						sliderColorful[1].gameObject.SetActive(true); 
					}
					
					bossBlood[3].value = TakeDecimals(CurHP / perSliderValue);

				}
				else if(handleType % 3 == 2)
				{
					sliderColorful[1].GetComponent<UISprite>().depth = 6;
					sliderColorful[2].GetComponent<UISprite>().depth = 8;
					sliderColorful[3].GetComponent<UISprite>().depth = 7;

					bossBlood[3].value = 1;
					bossBlood[1].value = 1;
					if(CurHP / perSliderValue <= 2)
					{
						sliderColorful[1].gameObject.SetActive(false);
						sliderColorful[3].gameObject.SetActive(false);
					}

					if(!sliderColorful[2].gameObject.activeSelf)
					{
						sliderColorful[2].gameObject.SetActive(true); 
					}
					
					bossBlood[2].value = TakeDecimals(CurHP / perSliderValue);
				}
				else if(handleType % 3 == 1)
				{
					sliderColorful[1].GetComponent<UISprite>().depth = 7;
					sliderColorful[2].GetComponent<UISprite>().depth = 6; 
					sliderColorful[3].GetComponent<UISprite>().depth = 8;

					bossBlood[2].value = 1;
					bossBlood[3].value = 1;
					if(CurHP / perSliderValue <= 2)
					{
						sliderColorful[1].gameObject.SetActive(false);
						sliderColorful[2].gameObject.SetActive(false);
					}

					if(!sliderColorful[3].gameObject.activeSelf)
					{
						sliderColorful[3].gameObject.SetActive(true);
					}

					bossBlood[1].value = TakeDecimals(CurHP / perSliderValue);
				}
			}
			else if(colorfulBlood == 2)
			{
				if(handleType % 3 == 0)
				{
					sliderColorful[1].GetComponent<UISprite>().depth = 6;
					sliderColorful[2].GetComponent<UISprite>().depth = 8;
					sliderColorful[3].GetComponent<UISprite>().depth = 7;

					bossBlood[3].value = 1;
					bossBlood[1].value = 1;
					if(CurHP / perSliderValue <= 2)
					{
						sliderColorful[1].gameObject.SetActive(false);
						sliderColorful[3].gameObject.SetActive(false);
					}

					if(!sliderColorful[2].gameObject.activeSelf)
					{
						sliderColorful[2].gameObject.SetActive(true);
					}
					
					bossBlood[2].value = TakeDecimals(CurHP / perSliderValue);
				}
				else if(handleType % 3 == 2)
				{
					sliderColorful[1].GetComponent<UISprite>().depth = 7;
					sliderColorful[2].GetComponent<UISprite>().depth = 6;
					sliderColorful[3].GetComponent<UISprite>().depth = 8;

					bossBlood[2].value = 1;
					bossBlood[3].value = 1;
					if(CurHP / perSliderValue <= 2)
					{
						sliderColorful[1].gameObject.SetActive(false);
						sliderColorful[2].gameObject.SetActive(false);
					}

					if(!sliderColorful[3].gameObject.activeSelf)
					{
						sliderColorful[3].gameObject.SetActive(true);

					}
					bossBlood[1].value = TakeDecimals(CurHP / perSliderValue);
				}
				else if(handleType % 3 == 1)
				{
					sliderColorful[3].GetComponent<UISprite>().depth = 6;
					sliderColorful[2].GetComponent<UISprite>().depth = 7; 
					sliderColorful[1].GetComponent<UISprite>().depth = 8;

					bossBlood[1].value = 1;
					bossBlood[2].value = 1;
					if(CurHP / perSliderValue <= 2)
					{
						sliderColorful[2].gameObject.SetActive(false);
						sliderColorful[3].gameObject.SetActive(false);
					}

					if(!sliderColorful[1].gameObject.activeSelf)
					{
						sliderColorful[1].gameObject.SetActive(true);
					}
					bossBlood[3].value = TakeDecimals(CurHP / perSliderValue);
				}
			}
			else if(colorfulBlood == 3)
			{
				if(handleType % 3 == 0)
				{
					sliderColorful[1].GetComponent<UISprite>().depth = 7;
					sliderColorful[2].GetComponent<UISprite>().depth = 6;
					sliderColorful[3].GetComponent<UISprite>().depth = 8;

					bossBlood[2].value = 1;
					bossBlood[3].value = 1;
					if(CurHP / perSliderValue <= 2)
					{
						sliderColorful[1].gameObject.SetActive(false);
						sliderColorful[2].gameObject.SetActive(false);
					}

					if(!sliderColorful[3].gameObject.activeSelf)
					{
						sliderColorful[3].gameObject.SetActive(true);
					}
					bossBlood[1].value = TakeDecimals(CurHP / perSliderValue);
				}
				else if(handleType % 3 == 2)
				{
					sliderColorful[3].GetComponent<UISprite>().depth = 6;
					sliderColorful[2].GetComponent<UISprite>().depth = 7;
					sliderColorful[1].GetComponent<UISprite>().depth = 8;

					bossBlood[1].value = 1;
					bossBlood[2].value = 1;
					if(CurHP / perSliderValue <= 2)
					{
						sliderColorful[2].gameObject.SetActive(false);
						sliderColorful[3].gameObject.SetActive(false);
					}

					if(!sliderColorful[1].gameObject.activeSelf)
					{
						sliderColorful[1].gameObject.SetActive(true);
	
					}
					bossBlood[3].value = TakeDecimals(CurHP / perSliderValue);
				}
				else if(handleType % 3 == 1)
				{
					sliderColorful[1].GetComponent<UISprite>().depth = 6;
					sliderColorful[2].GetComponent<UISprite>().depth = 8; 
					sliderColorful[3].GetComponent<UISprite>().depth = 7;

					bossBlood[3].value = 1;
					bossBlood[1].value = 1;
					if(CurHP / perSliderValue <= 2)
					{
						sliderColorful[1].gameObject.SetActive(false);
						sliderColorful[3].gameObject.SetActive(false);
					}

					if(!sliderColorful[2].gameObject.activeSelf)
					{
						sliderColorful[2].gameObject.SetActive(true);
						
					}
					bossBlood[2].value = TakeDecimals(CurHP / perSliderValue);
				}
			}
		}
		
	}

	/// <summary>
	/// Fraction of the current bar: 3.25 gives 0.25, while an exact 3.0 gives 1, so a bar that has
	/// just been reached is drawn full rather than empty; values up to 1 are returned unchanged.
	/// </summary>
	float TakeDecimals(float num)
	{
		if(num > 1)
		{
			if(num == Mathf.Floor(num))
			{
				return 1;
			}
			else
			{
				return num - Mathf.Floor(num);
			}
		}
		return num;

	}

}
