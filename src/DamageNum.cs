/*
 * Animates a floating damage number with DOTween. Awake records the text color and a fully
 * transparent copy of it. PlayDotween places the number in front of the main camera at a random
 * offset, squashes, shrinks and raises it, then fades it out and deactivates the object. Reset
 * kills these tweens and restores the color so that the instance can be played again.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;

public class DamageNum : MonoBehaviour
{
	//文本组件 保存自身的颜色和消失的颜色
	private TextMesh txtMesh;
	private Color32 initColor;
	private Color32 displayColor;
	private Tween colorTween;
	private Color32 tempColor;
	private Sequence mySquence;
	void Awake ()
	{
		txtMesh =GetComponent<TextMesh>();
		initColor = txtMesh.color;
		displayColor = new Color32(initColor.r, initColor.g, initColor.b, 0);
		// Raising the render queue by one on this renderer's material draws the text after
		// materials left in the original queue.
		GetComponent<Renderer>().material.renderQueue += 1;
	}

	public void Reset()
	{
		transform.DOKill();
		transform.DORestart(true);
		txtMesh.color = initColor;

		if (colorTween != null)
		{
			colorTween.Kill();
		}

		if (mySquence != null)
		{
			mySquence.Kill();
		}
	}


	public void PlayDotween()
	{
		float rx = UnityEngine.Random.Range(-5.0f , 5.0f);
		float ry = UnityEngine.Random.Range(3.0f , 5.0f);
		Vector3 dir = GameCamera.Instance.MainCamera.transform.forward;
		transform.forward = dir;
		// The number sits 60 units ahead of the camera, 3 to 5 units up and -5 to 5 units
		// sideways.
		transform.position = GameCamera.Instance.MainCamera.transform.position + transform.forward * 60 + transform.up * ry + transform.right * rx;
		mySquence = DOTween.Sequence();
		mySquence.Append(transform.DOScale(new Vector3(1f, 0.8f, 1.2f), 0.15f ).SetEase(Ease.InCubic)).Append(transform.DOScale(new Vector3(0.6f, 0.4f, 0.6f), 0.25f).SetEase(Ease.InCubic)).Insert(0.25f, transform.DOMove(transform.position + transform.up * 8f,0.3f, false).SetEase(Ease.InCubic)).InsertCallback(0.4f, delegate() {

			colorTween = DOTween.To(() => (Color)tempColor, delegate(Color tempColor) { txtMesh.color = tempColor; }, (Color)displayColor, 0.3f).OnComplete(delegate()	{ 
				gameObject.SetActive(false); 
			});

		});
	}
}
