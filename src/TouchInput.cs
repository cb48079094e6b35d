/*
 * Drives an on-screen joystick and exposes the result in delta. Start records the knob's position
 * as the centre. Pointer down and drag move the knob through SetPos, which feeds CalcDelta. While
 * no pointer is held, Update pulls the knob back toward the centre and recomputes delta from
 * there. Pressing fades the parent CanvasGroup to half alpha, and releasing restores it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;


public class TouchInput : MonoBehaviour , IPointerDownHandler , IPointerUpHandler , IDragHandler {	
	
	public bool BoxMode;
	
	/// <summary>
	/// Orientation
	/// </summary>
	public bool Vertical=true;
	public bool Horizontal=true;
	
	public float Limit=50;
	
	/// <summary>
	/// The control knob image.
	/// </summary>
	public Image ControlKnobImage;
	
	private RectTransform knobTrans;
	
	public Image DeadZoneImg;
	
	private bool isDown;
	
	Vector2 diff = new Vector2();
	
	[Range(0,1)]
	public float DeadZoneX;
	
	[Range(0,1)]
	public float DeadZoneY;
	
	Vector2 initialPosition;
	
	public Vector2 delta;
	
	Vector2 pos;
	
	public bool Interpolate=true;
	
	public float InterpolateDelta=1;
	
	CanvasGroup parent;
		
	public bool SyncCurve;
	
	public AnimationCurve CurveX;
	
	public AnimationCurve CurveY;
	
	private void Start ()
	{
		knobTrans = ControlKnobImage.GetComponent<RectTransform>();
		initialPosition = knobTrans.position;
		parent = transform.parent.GetComponent<CanvasGroup>();
		
		if (DeadZoneImg)
		{
			DeadZoneImg.gameObject.SetActive(false);
		}
	}
	
	private void OnValidate ()
	{
		if (DeadZoneImg) 
		{
			// Example: DeadZoneX 0.2 with Limit 50 gives a width of 10.
			DeadZoneImg.rectTransform.sizeDelta = new Vector2(DeadZoneX*Limit , DeadZoneY*Limit);
		}
		
		if (SyncCurve) CurveY.keys = CurveX.keys;
	}
	
	private void Update ()
	{
		if (!isDown)
		{
			// The knob moves at most 5 units per frame, and with Interpolate set, delta eases back
			// to zero as well.
			pos.x = Mathf.MoveTowards(knobTrans.position.x , initialPosition.x , 5);
			pos.y = Mathf.MoveTowards(knobTrans.position.y , initialPosition.y , 5);
			knobTrans.position = pos;
			CalcDelta(pos);
		}
	}
	
	
	public void OnPointerDown (PointerEventData eventData)
	{
		DOTween.To(()=>parent.alpha , x=> parent.alpha = x , 0.5f , 0.5f);
		isDown = true;
		SetPos(eventData.position.x , eventData.position.y);
	}
	
	public void OnPointerUp (PointerEventData eventData)
	{
		DOTween.To(()=>parent.alpha , x=> parent.alpha = x , 1 , 0.5f);
		isDown = false;
	}
	
	public void OnDrag (PointerEventData eventData)
	{
		SetPos(eventData.position.x , eventData.position.y);
	}
	
	public void SetPos (float x , float y)
	{		
		// A disabled axis keeps its last value, which Update has been pulling toward the centre.
		if (Horizontal)
		{
			pos.x = Mathf.Clamp(x , initialPosition.x - Limit , initialPosition.x + Limit);
		}
		
		if (Vertical)
		{
			pos.y = Mathf.Clamp(y , initialPosition.y - Limit , initialPosition.y + Limit);
		}
		
		if (!BoxMode)
		{
			diff.x = x;
			diff.y = y;
			
			diff -= initialPosition;
			
			// Outside the circle of radius Limit, the offset is cut to that radius. With Limit 50,
			// centre (100,100) and pointer (160,160), the clamp gives (150,150), and normalising
			// then gives about (135.4,135.4).
			if (diff.sqrMagnitude > Limit * Limit)
			{
				diff.Normalize();			
				
				if (Horizontal)
				{
					pos.x = diff.x * Limit;
					pos.x += initialPosition.x;
				}
				
				if (Vertical)
				{
					pos.y = diff.y * Limit;
					pos.y += initialPosition.y;
				}
			}
		}
		
		CalcDelta(pos);
		knobTrans.position = pos;
	}
	
	private void CalcDelta (Vector2 knobPos)
	{
		// Offsets become fractions of Limit, so they lie within -1 to 1 after the clamping in
		// SetPos.
		float deltaX = (knobPos.x - initialPosition.x) / Limit;
		
		float deltaY = (knobPos.y - initialPosition.y) / Limit;		
		
		if (Interpolate)
		{
			// The curve gets the size of the offset, and the sign is put back. delta then moves
			// toward that target by at most InterpolateDelta/10 per call, so with the default of 1
			// it takes ten calls to go from 0 to 1. While the knob is held, calls come only from
			// pointer events.
			delta.x = Mathf.Abs(deltaX) > DeadZoneX ? Mathf.MoveTowards(delta.x , deltaX < 0 ? -CurveX.Evaluate(Mathf.Abs(deltaX)) : CurveX.Evaluate(Mathf.Abs(deltaX)) , InterpolateDelta/10) :  Mathf.MoveTowards(delta.x , 0 , InterpolateDelta/10);
			delta.y = Mathf.Abs(deltaY) > DeadZoneY ? Mathf.MoveTowards(delta.y , deltaY < 0 ? -CurveY.Evaluate(Mathf.Abs(deltaY)) : CurveY.Evaluate(Mathf.Abs(deltaY)) , InterpolateDelta/10) :  Mathf.MoveTowards(delta.y , 0 , InterpolateDelta/10);			
		}
		
		else
		{
			// Inside the dead zone the axis reads 0. Beyond it, the curve value is used directly
			// with the offset's sign.
			delta.x = Mathf.Abs(deltaX) > DeadZoneX ? CurveX.Evaluate(Mathf.Abs(deltaX)) : 0;
			delta.y = Mathf.Abs(deltaY) > DeadZoneY ? CurveY.Evaluate(Mathf.Abs(deltaY)) : 0;
			delta.x = deltaX < 0 ? -delta.x : delta.x;
			delta.y = deltaY < 0 ? -delta.y : delta.y;
		}
	}
	
}
