/*
 * Locks or unlocks a set of UI controls together. Hide picks the method: when it is set, Lock
 * deactivates each listed object and Unlock reactivates it. When it is clear, both only switch the
 * interactable flag, so the controls stay visible. Unlock undoes Lock only if Hide has the same
 * value for both calls.
 */
using UnityEngine;
using UnityEngine.UI;

public class Inactivator : MonoBehaviour {
	public Selectable[] InterActiveObjects; 
	
	public CanvasGroup[] GroupObjects;
	
	public bool Hide;
	
	
	public void Lock ()
	{
		for (int i = 0 ; i < InterActiveObjects.Length ; i++)
		{
			if (!Hide)
			{
				InterActiveObjects[i].interactable = false;
			}
			else
			{
				InterActiveObjects[i].gameObject.SetActive(false);
			}
		}
		
		for (int i = 0 ; i < GroupObjects.Length ; i++)
		{
			if (Hide)
			{
				GroupObjects[i].gameObject.SetActive(false);
			}
			else
			{
				GroupObjects[i].interactable = false;
			}
		}
	}
	
	public void Unlock ()
	{
		for (int i = 0; i < InterActiveObjects.Length; i++)
		{
			if (Hide)
			{
				InterActiveObjects[i].gameObject.SetActive(true);
			}
			else
			{
				InterActiveObjects[i].interactable = true;
			}
		}
		
		for (int i = 0; i < GroupObjects.Length; i++)
		{
			if (Hide)
			{
				GroupObjects[i].gameObject.SetActive(true);
			}
			else
			{
				GroupObjects[i].interactable = true;
			}
		}
	}
}
