/*
 * Turns presses and drags on an NGUI widget into joystick input. OnPress places the knob
 * (rockerCenter) and the background according to rockerType. OnDrag adds drag deltas to offset,
 * and UpdateCenterPos clamps the knob to the background radius. UpdateCall scales the knob
 * position to at most unit length and raises the static RockerEvent with a RockerData. With
 * Is_Continue set, Update raises the event again every frame while pressed. A drag onto another
 * collider at or above this widget's depth that covers the press point ends the press.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(UIWidget))][RequireComponent(typeof(BoxCollider))]
public class Rocker : UIWidgetContainer {

	[UnityEngine.SerializeField]
	private string rockerName;

	[UnityEngine.SerializeField]
	private ERockerType rockerType;

	[UnityEngine.SerializeField]
	private UIWidget rockerCenter;

	[UnityEngine.SerializeField]
	private UIWidget rockerBg;

	[UnityEngine.SerializeField]
	private UISprite rockerCenterSp;

    private Vector3 pressPos;

	private Vector3 offset;

	private float radius;

	[UnityEngine.SerializeField]
	private bool Is_Continue;

	private bool isActive;

	private Rocker.RockerData rockerData;


	/// <summary>
	/// Static, so every Rocker raises the same event, and any Rocker's OnDestroy clears all
	/// subscribers.
	/// </summary>
	public static Rocker.RockerDelegate RockerEvent;

	private Vector3 curHitPos;

	private Vector3 CurHitPoint
	{
		get
		{
			this.curHitPos = UICamera.mainCamera.ScreenToWorldPoint(UICamera.currentTouch.pos);
			this.curHitPos.z = 0f;
			return this.curHitPos;
		}
	}

	private int depth = -1000;

	private Bounds bounds;

	private void Awake()
	{
		// A background 200 wide gives a radius of 100, the largest distance the knob may sit from
		// centre.
		this.radius = this.rockerBg.localSize.x * 0.5f;
		this.rockerData.name = this.rockerName;
		this.depth = base.GetComponent<UIWidget>().depth;
	}

	protected virtual void OnPress(bool isPressed)
	{
		this.isActive = isPressed;
		// Free mode also moves the background under the touch on release, but the release branch
		// below then resets it to local zero.
		if (this.rockerType == ERockerType.Free && UICamera.currentTouch != null)
		{
			this.rockerBg.transform.position = this.CurHitPoint;
		}
		this.offset = Vector3.zero;
		this.rockerData.delta = Vector2.zero;
		if (isPressed)
		{
			this.pressPos = this.CurHitPoint;
			if (this.rockerType == ERockerType.Semi_free)
			{
				// Semi_free starts the knob at the touch point: the world distance is divided by
				// the x scale, so 0.3 world units at scale 0.003 gives an offset of 100.
				this.offset = (this.CurHitPoint - this.rockerCenter.transform.position) / this.rockerCenter.transform.lossyScale.x;
			}
			else if (this.rockerType == ERockerType.Semi_free_Zero)
			{
				this.offset = Vector3.zero;
			}
			this.UpdateCenterPos();
			this.rockerData.state = ERockerState.Begin;
			UICamera.currentTouch.dragStarted = true;
		}
		else
		{
			this.rockerBg.transform.localPosition = Vector3.zero;
			this.rockerCenter.transform.localPosition = Vector3.zero;
			this.pressPos = this.rockerBg.transform.position;
			this.rockerData.state = ERockerState.End;
		}
		this.UpdateCall();
	}

	protected virtual void OnDrag(Vector2 delta)
	{
		// Moving onto a covering collider that contains the press point counts as a release, and
		// that drag's delta is dropped.
		if (this.CalculateInBox())
		{
			this.OnPress(false);
			return;
		}
		Vector3 v = delta;
		this.offset += v;
		this.UpdateCenterPos();
		this.rockerData.delta = delta;
		this.rockerData.state = ERockerState.HoldOnce;
		this.UpdateCall();
	}

	private bool CalculateInBox()
	{
		if (UICamera.currentTouch.pressed != UICamera.currentTouch.current)
		{
			UIWidget component = UICamera.currentTouch.current.GetComponent<UIWidget>();
			if (component && component.depth < this.depth)
			{
				return false;
			}
			BoxCollider component2 = UICamera.currentTouch.current.GetComponent<BoxCollider>();
			if (component2 != null)
			{
				this.bounds.center = UICamera.currentTouch.current.transform.position + component2.center;
				this.bounds.size = component2.size * component2.transform.lossyScale.x;
				Vector3 v = this.pressPos;
				// The press point takes the box's z, so only x and y decide containment.
				v.z = this.bounds.center.z;
				if (this.bounds.Contains(v))
				{
					return true;
				}
			}
		}
		return false;
	}

	private void OnDrawGizmos()
	{
		Gizmos.color = new Color(1f, 0f, 0f, 0.2f);
		Gizmos.DrawCube(this.bounds.center, this.bounds.size);
	}

	private void Update()
	{
		if (this.Is_Continue && this.isActive)
		{
			// The first Holding call after a drag still carries that drag's delta; delta is
			// cleared afterwards, so later calls send zero.
			this.rockerData.state = ERockerState.Holding;
			this.UpdateCall();
			this.rockerData.delta = Vector2.zero;
		}
	}

	private void UpdateCenterPos()
	{
		this.rockerCenter.transform.localPosition = this.offset;
		// With radius 100, an offset of (120,160) has length 200 and is scaled to (60,80).
		if (this.offset.sqrMagnitude > this.radius * this.radius)
		{
			if (this.rockerType != ERockerType.Semi_free_Zero)
			{
				this.offset = this.offset.normalized * this.radius;
				this.rockerCenter.transform.localPosition = this.offset;
			}
			else
			{
				// Semi_free_Zero clamps only the drawn knob and keeps the full offset, so dragging
				// back moves nothing until the offset is inside the radius again.
				this.rockerCenter.transform.localPosition = this.offset.normalized * this.radius;
			}
		}
	}

	private void UpdateCall()
	{
		// A knob at (50,0) with radius 100 yields (0.5,0); z is dropped when the result is copied
		// into offset.
		Vector3 vector = this.rockerCenter.transform.localPosition / this.radius;
		if (vector.magnitude > 1f)
		{
			vector = vector.normalized;
		}
		this.rockerData.offset.Set(vector.x, vector.y);
		if (Rocker.RockerEvent != null)
		{
			Rocker.RockerEvent(this.rockerData);
		}
	}

	private void OnDestroy()
	{
		Rocker.RockerEvent = null;
	}

	private void OnEnable()
	{
		this.rockerBg.transform.localPosition = Vector3.zero;
		this.rockerCenter.transform.localPosition = Vector3.zero;
		this.rockerData.state = ERockerState.End;
	}

	private void OnDisable()
	{
		this.rockerData.delta = Vector2.zero;
		this.rockerData.offset = Vector2.zero;
		this.rockerData.state = ERockerState.End;
		// Only a held press in continuous mode gets a release, which also raises End; otherwise no
		// event is sent here.
		if (this.isActive && this.Is_Continue)
		{
			this.OnPress(false);
		}
	}

	public void SetCenterSp(string spName)
	{
		if (this.rockerCenterSp != null)
		{
			this.rockerCenterSp.spriteName = spName;
			this.rockerCenterSp.MakePixelPerfect();
		}
	}

	public struct RockerData
	{
		public string name;

		public ERockerState state;

		public Vector2 offset;

		public Vector2 delta;
	}

	public delegate void RockerDelegate(Rocker.RockerData data);
}
