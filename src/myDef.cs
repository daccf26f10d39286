/*
 * Declares data holders whose state lives entirely in public fields, for a ball, a rigid body,
 * pitching rotation and debug values. The types have no update logic of their own. Whatever code
 * reads or writes these fields has to keep them consistent with one another.
 */
using UnityEngine;
using System.Collections.Generic;



public class ballData
{
	public int m_state;
	public EnumList.CASTBALLTYPE m_type;
	public int m_frame;
	public int m_maxframe;
	public int m_boundframe;
	public int m_catchframe;
	public int m_fenceframe;

	public int m_divingCatchframe;
	public int m_divingCatch_BoundCnt;

	public bool m_bdivingCheck;
	public int m_fenceover;

	public float m_speed;
	public float m_moveToTime;
	public Vector3 m_pos;
	public Vector3 m_shadow;
	public Vector3 vStartPos;


	public float _vx, _vy, _vz;
	public float _before_y;


	public List<Vector3> m_posT;

	//投げる力
	public float _gravity;
	public float _air_resistance;
	public Vector3 _saveForce;

	//風
	public float _windx;
	public float _windy;
	public float _windtype;
	public float _windpower;


	public float m_curTime;
	public float m_RunTime;
	public float m_BoundTime;
	public float m_fenceTime;

	public bool m_bThrowing;
	public int haveplayer;
	//捕球したプレーヤー
	public EnumList.DEF_TYPE m_catchplayer;

	public int m_ThrowingRelayer;
	public int m_ThrowingPlayer;
	public float m_CatchDelayTime;
	public float m_ThrowTime;
	public int m_LimitMaxframe;

	public bool m_bHit;

	public bool m_bFoul;
	public bool m_bFence;

	public bool m_bBound;
	public bool m_bBunt;


	public ballData()
	{
		// Only the position list is allocated here, so m_posT is never null after construction.
		// The numeric and Vector3 fields start at zero, and the enum fields start at their zero
		// value.
		m_posT = new List<Vector3>();
		
	}

	public void Clear()
	{
		
	}

};

//剛体
public class _RigidBody
{
	//Value of variable
	public float dMass;  //kg 質量
	public Vector3 vPosition;  //m 位置
	public Vector3 vVelocity;   //キネマティック速度
	public Vector3 vVelocityBody;  //Body velocity
	public Vector3 vAngularVelocity;
	public float dSpeed; //速度
	public Vector3 vForces;   //物体に加わる力
	public Vector3 vMoment;  //モーメント
	public bool bColl;	//衝突しているか？
	public bool bColl2;
	public bool bSimul;

	public _RigidBody()
	{

	}

	public void Clear()
	{

	}
};


//ボールの回転角度 
public class PichingPathData
{
	/// <summary>
	/// The constructor does not allocate this array, so it stays null until a caller assigns one.
	/// </summary>
	public Vector3[] data;
	public float maxAngularVelocity;
	public Vector3 torque;

	public PichingPathData()
	{

	}
}


/// <summary>
/// Serializable lets Unity show and save these fields when an instance is a serialized field of a
/// component.
/// </summary>
[System.Serializable]
public class BallDebugData
{
	public bool bDebug;

	public float power_rand;
	public float angleX_rand;
	public float angleY_rand;
}
