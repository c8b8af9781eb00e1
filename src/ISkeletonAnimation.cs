/*
 * Contract for a Spine skeleton component that raises an event at each bone-update stage, passing
 * itself.
 */
using UnityEngine;
using Spine;

public delegate void UpdateBonesDelegate (ISkeletonAnimation skeletonRenderer);


public interface ISkeletonAnimation
{
	event UpdateBonesDelegate UpdateLocal;
	event UpdateBonesDelegate UpdateWorld;
	event UpdateBonesDelegate UpdateComplete;
	
	void LateUpdate();
	Skeleton Skeleton {get;}
}
