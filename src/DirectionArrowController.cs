/*
 * Keeps an arrow at a fixed height above a followed object and turns it toward a target. Update
 * relies on the height gap that Start captures, and deactivating the arrow also hides its object.
 */
using System;
using UnityEngine;

public class DirectionArrowController : MonoBehaviour
{
    public GameObject FollowObjcet;
    public Transform TargetObject;
    private float _relativeHeight;
    public bool IsActivated = true;

	public DirectionArrowController ()
	{
	}

	// Use this for initialization
	private void Start ()
	{
        if (FollowObjcet == null)
        {
            throw new Exception("Follow object is not set.");
        }

        // The gap is captured once, so an arrow at y=3 over a follower at y=1 keeps a gap of 2.
        _relativeHeight = gameObject.transform.position.y - FollowObjcet.transform.position.y;
        setArrowActivated(IsActivated);
	}
	
	// Update is called once per frame
	private void Update ()
	{
	    if (IsActivated)
	    {
	        gameObject.transform.position = FollowObjcet.transform.position + Vector3.up*_relativeHeight;
	    }
	}

    private void FixedUpdate()
    {
        if (TargetObject != null && IsActivated)
        {
            // The turn step scales with the physics step time.
            Utils.turnAToB(gameObject.transform, TargetObject.position, 2f*Time.deltaTime);
        }
    }

    public void setArrowActivated(bool isActivated)
    {
        IsActivated = isActivated;
        gameObject.SetActive(isActivated);
    }
}
