using UnityEngine;

public class CowAnimation : MonoBehaviour
{
	private Animator anim;

	public CowAnimation()
	{
	}

	/// <summary>
	/// Any trigger contact starts the jump; only setJumpingFalse clears it.
	/// </summary>
	private void OnTriggerEnter(Collider other)
	{
		this.anim.SetBool("jumping", true);
	}

	public void setJumpingFalse()
	{
		this.anim.SetBool("jumping", false);
	}

	private void Start()
	{
		this.anim = base.GetComponentInChildren<Animator>();
	}

	private void Update()
	{
	}
}
