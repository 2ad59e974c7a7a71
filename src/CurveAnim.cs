/*
 * Moves a UI Image along a precomputed quadratic Bézier path. SetPoint must fill the point list
 * first; then one of the coroutines steps the RectTransform through it every 0.03 seconds and
 * reports to the listener through EndEvent. StartAnimate fades the image across the whole path,
 * while StartAnimateStyle1 also spins coin frames and fades only near the end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CurveAnim : MonoBehaviour {
	public enum CurveAnimState{
		COIN,
		IDLE
	}
	int t;
	float speed;
	IList<Vector3> point = null;
	ActionEvent _eventListener;
	private float _reduceAlpha;
	bool isComplete;
	public CurveAnimState state;
	private RectTransform thisRectTransform;

	private void Awake() {
		thisRectTransform = GetComponent<RectTransform>();
	}

	public ActionEvent eventListener{
		set { _eventListener = value;}
	}
	public IEnumerator StartAnimate () {
		thisRectTransform.anchoredPosition3D = point[0];

		if(state == CurveAnimState.IDLE)
			transform.GetComponent<TrailRenderer>().time = 0.055f;

		t = 1;
		var renderer = transform.GetComponent<Image>();
		
		var a = renderer.color;
		
		while(t < point.Count)
		{
			// _reduceAlpha from SetPoint is alpha divided by the point count, so the Count−1 steps
			// leave a little alpha before it is reset to 0.78 for reuse.
			a.a -= _reduceAlpha;
			renderer.color = a;

			thisRectTransform.anchoredPosition = point[t];
			yield return new WaitForSeconds(speed);	
			t++;
		}
		a.a = 0.78f;
		renderer.color = a;

		_eventListener.EndEvent(this);
	}

	public IEnumerator StartAnimateStyle1 () {
		isComplete = false;
		StartCoroutine(RotateCoin());

		_reduceAlpha = 0.1f;

		thisRectTransform.anchoredPosition3D = point[0];
		transform.GetComponent<TrailRenderer>().time = 0.08f;
	
		t = 1;
		var renderer = transform.GetComponent<Image>();
				
		var a = renderer.color;
		
		while(t < point.Count)
		{
			// Only the last five steps fade, by 0.1 each.
			if(t >= point.Count - 5)
			{
				a.a -= _reduceAlpha;
				renderer.color = a;
			}

			thisRectTransform.anchoredPosition = point[t];
			yield return new WaitForSeconds(speed);	
			t++;
		}
		a.a = 0.78f;
		renderer.color = a;
		isComplete = true;
		// The spin loop in RotateCoin ends because isComplete is now true.
		StopCoroutine(RotateCoin());
		_eventListener.EndEvent(this);
	}

	private IEnumerator RotateCoin()
	{
		Sprite[] sprites = new Sprite[10];
		
		AssetsController _assetController = AssetsController.getInstance;
		
		for(int j=0;j<=9;j++)
			sprites[j]=  _assetController.getSprite("terrain","coin"+j);


		Image spr = gameObject.GetComponent<Image>();
		
		// Requires the current sprite to be named coin followed by a number, or int.Parse throws;
		// spinning continues from that frame.
		int current= int.Parse(spr.sprite.name.ToString().Replace("coin",string.Empty));
		
		while(!isComplete)
		{
			current=(current < 9)?++current : 0 ;
			spr.sprite = sprites[current];
			yield return new WaitForSeconds(0.035f);
		}
	}
	
	public void SetPoint(Vector3 p0, Vector3 p1, Vector3 p2, float speed)
	{
		this.speed = 0.03f;
		point = new List<Vector3>();
		
		// The speed parameter is the ratio step, and Vector3.Lerp clamps ratio to 1, so a step of
		// 0.25 gives ratios 0 to 1.25 and six points, the last two both equal to p2.
		for(float ratio=0;ratio <= 1+speed ; ratio+=speed ){
			var tangent1 = Vector3.Lerp(p0,p1,ratio);
			var tangent2 = Vector3.Lerp(p1,p2,ratio);
			var curve = Vector3.Lerp(tangent1,tangent2,ratio);
			
			point.Add(curve);
		}

		_reduceAlpha = transform.GetComponent<Image>().color.a/point.Count;
	}

}
