// Stands in for spine-unity's SkeletonAnimation: a component whose AnimationState plays named animations in Update.
using UnityEngine;

public class SkeletonAnimation : MonoBehaviour
{
	public string initialSkinName;
	private Spine.AnimationState mState;

	public Spine.AnimationState state
	{
		get
		{
			if (mState == null) mState = new Spine.AnimationState();
			return mState;
		}
	}

	void Awake()
	{
		Initialize(false);
	}

	// As in spine-unity, overwrite makes a new AnimationState: playing animations and Event handlers are dropped.
	public void Initialize(bool overwrite)
	{
		if (overwrite || mState == null) mState = new Spine.AnimationState();
	}

	void Update()
	{
		state.Update(Time.deltaTime);
	}
}
