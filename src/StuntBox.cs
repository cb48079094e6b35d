using UnityEngine;

public class StuntBox : MonoBehaviour {

	static int ID = 0;
	
	private void Start ()
	{
		// Each box takes the next number; only the "StuntBox" prefix matters to Stunt.
		name = "StuntBox_" + ID++;
	}
	
	private void Update ()
	{
	
	}
	
	private void OnCollisionEnter (Collision col)
	{
		if (col.gameObject.name == "GamePlane")
		{
			Stunt s = col.gameObject.GetComponent<Stunt>();
			// A new stunt starts clean.
			if (s && !s.Initiated)
			{
				s.Initiated = true;
				s.Failed = false;
			}
		}
	}
	
	private void OnCollisionExit (Collision col)
	{
		if (col.gameObject.name == "GamePlane")
		{
			Stunt s = col.gameObject.GetComponent<Stunt>();
			if (s)
			{
				if (s.Failed)
				{
					Debug.Log("Yolo failed");
				}
				else
				{
					Debug.Log("Yolo Success");
				}
				// Resetting Initiated on leaving the box stops collisions after the stunt from
				// counting toward the result.
				s.Initiated = false;
			}
		}
	}
}
