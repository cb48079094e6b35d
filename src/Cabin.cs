using UnityEngine;

public class Cabin : MonoBehaviour {
	
	// Hidden by scale rather than deactivated, so it stays findable by its tag.
	public void Show()
	{
		transform.localScale = new Vector3(1,1,1);
	}
	
	public void Hide()
	{
		transform.localScale = new Vector3(0,0,0);
	}
}
