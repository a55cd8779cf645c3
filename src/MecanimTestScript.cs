/*
 * Drives an Animator from the keyboard to test animation states, and aims head look-at IK. Awake
 * computes the parameter-name hashes once into static fields that all instances share. Each Update
 * first clears the one-shot bools and Direction, then sets whichever parameters this frame's keys
 * ask for. OnAnimatorIK aims the look-at at lookAtObject or turns it off.
 */
using UnityEngine;

public class MecanimTestScript : MonoBehaviour {

	/// <summary>
	/// Each field holds an Animator.StringToHash value and is -1 only until Awake fills it.
	/// </summary>
	static int m_Speed = -1;
	static int m_Direction = -1;
	static int m_Dodge = -1;
	static int m_Jump = -1;
	static int m_Slide = -1;
	static int m_Death = -1;
	static int m_Slash = -1;
	static int m_ShurikenLock = -1;
	static int m_ShurikenShot = -1;
	
	public Animator anim;
	public Transform lookAtObject;
	public float lookAtWeight = 1f;
	
	void InitMecanim(ref int variable, string parameter)
	{
		variable = Animator.StringToHash(parameter);
	}
	
	void InitMecanimAll()
	{
		InitMecanim(ref m_Slash, "Slash");
		InitMecanim(ref m_ShurikenLock, "Shuriken Lock");
		InitMecanim(ref m_ShurikenShot, "Shuriken Shot");
		
		
		InitMecanim(ref m_Jump, "Jump");
		InitMecanim(ref m_Slide, "Slide");
		InitMecanim(ref m_Death, "Death");
		InitMecanim(ref m_Speed, "Speed");
		InitMecanim(ref m_Direction, "Direction");
		InitMecanim(ref m_Dodge, "Dodge");
	}
	
	void IKLookAt(Vector3 position)
	{
		// The arguments after the overall weight are the body, head, eyes and clamp weights, so
		// the eyes turn fully while the body barely follows.
		anim.SetLookAtWeight(lookAtWeight, 0.3f, 0.6f, 1f, 0.5f);
		anim.SetLookAtPosition(position);
	}

    /// <summary>
    /// Unity calls this in the IK pass only for layers with IK Pass enabled. Without a target the
    /// weight drops to 0, so the character stops looking.
    /// </summary>
    void OnAnimatorIK(int layerIndex)
    {
        if (lookAtObject != null)
        {
            IKLookAt(lookAtObject.position);
        }
        else
        {
            anim.SetLookAtWeight(0);
        }
    }

	void Awake()
	{
		InitMecanimAll();
	}
	
	/// <summary>
	/// Runs at the start of every Update, so a bool set by a key press stays true for just that
	/// frame. ShurikenLock is left out so that W can toggle it across frames.
	/// </summary>
	void ResetMecanim()
	{
		
		anim.SetBool(m_Slash, false);
		
		anim.SetBool(m_ShurikenShot, false);

		anim.SetBool(m_Slide, false);
		
		anim.SetBool(m_Jump, false);
		anim.SetBool(m_Death, false);
		
		anim.SetFloat(m_Direction, 0);
	}
	
	void ActivateState(int state)
	{
		anim.SetBool(state, true);
	}

	void ToggleState(int state)
	{
		// Reads the current bool and writes its inverse.
		anim.SetBool(state, !anim.GetBool(state));
	}
	
	void ActivateState(int state, float value)
	{
		anim.SetFloat(state, value);
	}
	
	void Update()
	{
		ResetMecanim();
		if (Input.GetKeyDown(KeyCode.Q))
		{
            ActivateState(m_Slash);
		}
		if (Input.GetKeyDown(KeyCode.W))
		{
			ToggleState(m_ShurikenLock);
		}
		if (Input.GetKeyDown(KeyCode.E))
		{
			ActivateState(m_ShurikenShot);
		}
		
		if (Input.GetKeyDown(KeyCode.T))
		{
			ActivateState(m_Slide);
		}
		if (Input.GetKeyDown(KeyCode.Y))
		{
			ActivateState(m_Jump);
		}
		if (Input.GetKeyDown(KeyCode.U))
		{
			ActivateState(m_Death);
		}
		
		if (Input.GetKeyDown(KeyCode.RightArrow))
		{
			ActivateState(m_Slide);
		}
		if (Input.GetKeyDown(KeyCode.UpArrow))
		{
			ActivateState(m_Jump);
		}
		if (Input.GetKeyDown(KeyCode.DownArrow))
		{
			ActivateState(m_Death);
		}
		if (Input.GetKeyDown(KeyCode.A))
		{
			anim.SetFloat(m_Direction, -1);
		}
		if (Input.GetKeyDown(KeyCode.S))
		{
			anim.SetFloat(m_Direction, 1);
		}
		
		if (Input.GetKey(KeyCode.Z))
		{
			anim.SetFloat(m_Direction, anim.GetFloat(m_Direction) + 0.1f);
		}
		if (Input.GetKey(KeyCode.X))
		{
			anim.SetFloat(m_Direction, anim.GetFloat(m_Direction) - 0.1f);
		}
	}
}
