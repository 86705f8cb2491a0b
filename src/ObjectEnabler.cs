/*
 * Activates the assigned object on Awake, skipping it when no object is assigned.
 */
using UnityEngine;

public class ObjectEnabler : MonoBehaviour
{
    public GameObject ToEnableObject;

	// Use this for initialization
	void Awake ()
	{
	    if (ToEnableObject)
	    {
	        ToEnableObject.SetActive(true);
	    }
	}
}
