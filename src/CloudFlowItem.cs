/*
 * Enums for how a cloud moves, along an axis or circling in a plane, and its flow.
 */
using UnityEngine;


public enum eMoveMethod
{
	LeftRight,
	UpDown,
	CircularXY_Clockwise,
	CircularXY_CounterClockwise,
	CircularXZ_Clockwise,
	CircularXZ_CounterClockwise,
	CircularYZ_Clockwise,
	CircularYZ_CounterClockwise
}

public enum eCloudFlowBehavior
{
	SwitchLeftRight,
	FlowTheSameWay
}
