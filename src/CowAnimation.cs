/*
 * Sets the child Animator's jumping flag when any collider enters this trigger; setJumpingFalse
 * clears it again.
 */
using UnityEngine;

public class CowAnimation : MonoBehaviour
{
	private Animator anim;

	private void OnTriggerEnter(Collider other)
	{
		anim.SetBool("jumping", true);
	}

	public void setJumpingFalse()
	{
		anim.SetBool("jumping", false);
	}

	private void Start()
	{
		anim = GetComponentInChildren<Animator>();
	}

	private void Update()
	{
	}
}
