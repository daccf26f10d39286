/*
 * Moves this object's transform each frame by constant-acceleration kinematics, with an optional
 * braking phase that lowers speed by a fixed force until it stops. Nothing calls UpdateS
 * automatically, so a caller must invoke it each frame; it dispatches on m_Physics, which
 * SetPhysics assigns. A separate routine steps the same equations in fixed 0.02 s steps to
 * estimate how long reaching a point takes.
 */
using UnityEngine;

//self
using EnumList;

public class BasePlayer : MonoBehaviour {
	Vector3 m_Vel;
	Vector3 m_Accel;

	float m_VelMax_Sq;
	float m_VelMax;

	float m_BrakeForce;

	bool m_bBrake;



	EPhysics m_Physics;

	public BasePlayer() {

	}



	public void UpdateS() {

		UpdatePhysics();

	}



	void SetPhysics(EPhysics newPhysics) {

		m_Physics		= 	newPhysics;



	}



	void UpdatePhysics() {


		// Only EPHY_Accel moves the object; every other mode leaves it still.
		switch (m_Physics) {
		case EPhysics.EPHY_None:

			break;



		case EPhysics.EPHY_Accel:



			UpdatePhysics_Accel();

			break;

		case EPhysics.EPHY_Curve:

			break;

		case EPhysics.EPHY_Anim:

			break;

		case EPhysics.EPHY_Interpolation:

			break;

		case EPhysics.EPHY_Grenade:

			break;

		case EPhysics.EPHY_CubicCurve:

			break;



		}

	}

	void BrakeMovement() {

		m_bBrake = true;
	}



	void UpdatePhysics_Accel() {



		Vector3	x;



		float tDeltaTime	=	Time.deltaTime;

		// A long frame, say 0.2 s, is advanced as if only 0.05 s passed.
		if (tDeltaTime > 0.05f) {

			tDeltaTime		=	0.05f;

		}

		// With v=(2,0,0), a=(10,0,0) and t=0.05, x = 0.1 + 0.0125 = 0.1125 along x.
		x	=	m_Vel * tDeltaTime + m_Accel * (0.5f * tDeltaTime * tDeltaTime);


		// While braking, acceleration still adds to this step's displacement but no longer raises
		// velocity.
		if (!m_bBrake) {
			m_Vel	=	m_Vel + m_Accel * tDeltaTime; 
		}



		transform.position	+=	x;



		if(m_bBrake) {

			float tVelMag	=	m_Vel.magnitude;

			tVelMag	-=	m_BrakeForce * tDeltaTime;

			if(tVelMag < 0) {

				tVelMag	=	0f;

			}







			if (tVelMag <= 0f) {

				m_bBrake	=	false;

				m_Accel		=	Vector3.zero;

				m_Vel		=	Vector3.zero;

			}

			else {

				// Keeps the direction and rescales to the reduced speed.
				m_Vel.Normalize();



				m_Vel	*=	tVelMag;

			}

		}

	}





	/// <summary>
	/// Starts from transform.position, not from pos, and stops once within 0.91 of pos, once it
	/// moves away while farther than 1.3, or once velocity reaches zero.
	/// </summary>
	float UpdatePhysics_Accel_Simul(Vector3 pos, Vector3 __vel, Vector3 __accel) {



		float	retTime	=	0;



		Vector3	vel		=	__vel;

		Vector3	accel	=	__accel;



		Vector3 s		=	transform.position;



		bool	bBrake		=	false;



		float	tStepDeltaTime	=	0.02f;



		//check if the distance became nearer point.

		float	tPrevDistance	=	Vector3.Distance (s, pos);



		while (true) {

			//simulate movement

			Vector3	x;

			float	tDeltaTime	=	tStepDeltaTime;

			x		=	vel * tDeltaTime + accel * (0.5f * tDeltaTime * tDeltaTime);







			if (!bBrake) {

				vel	+=	accel * tDeltaTime;

			}



			s		+=	x;







			if (bBrake) {



				float	tVelMag	=	vel.magnitude;

				tVelMag	-=	m_BrakeForce * tDeltaTime;

				if(tVelMag < 0) {

					tVelMag	=	0f;

				}



				if (tVelMag <= 0f) {

					bBrake	=	false;

					accel		=	Vector3.zero;

					vel		=	Vector3.zero;

				}

				else {

					vel.Normalize();

					
					vel	*=	tVelMag;

				}



			}



			retTime	+=	tStepDeltaTime;



			// Caps speed at m_VelMax and drops acceleration once the squared speed exceeds the cap
			// squared plus 1.
			if (vel.sqrMagnitude >= m_VelMax_Sq + 1.0f) {



				vel.Normalize();





				vel *= m_VelMax;



				//turn off acceleration



				accel	=	Vector3.zero;



			}



			float	tNextDistance	=	Vector3.Distance(s, pos);

			if (tNextDistance <= 1.3f) {

				bBrake	=	true;

				// Writes the field, so later live braking also uses 50.
				m_BrakeForce	=	50f;

				if (tNextDistance <= 0.91f) {

					return retTime;

				}



			}

			else {

				if (tNextDistance > tPrevDistance) {

					return retTime;

				}

			}



			tPrevDistance	=	tNextDistance;



			if (vel.magnitude == 0) {

				return retTime;

			}







		}

	}

}
