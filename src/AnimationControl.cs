using UnityEngine;

/// <summary>
/// Holds the Animator that the player classes trigger "run" and "sit_down" on.
/// </summary>
public class AnimationControl : MonoBehaviour 
{
	
	//変数
	public Animator anim;
	private bool moveFlag;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
