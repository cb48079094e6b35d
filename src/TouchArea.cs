/*
 * Passes the press position to TouchInput.SetPos. SetPos places the knob but doesn't mark it as
 * held.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchArea : MonoBehaviour , IPointerDownHandler
{
	public TouchInput Input;
 	public void OnPointerDown (PointerEventData eventData)
	{
		Input.SetPos(eventData.position.x , eventData.position.y);
	}
}
