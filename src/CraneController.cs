/*
 * Slides the crane's extender arm along its local x axis while the extend flags set by the button
 * handlers are on. It also sets the main arm's y scale from the rope slider. Update moves the arm
 * at 2 units per second between about -95 and -12. It plays the extension clip only when the
 * AudioSource is idle, so the clip does not stack.
 */
using UnityEngine;
using UnityEngine.UI;

public class CraneController : MonoBehaviour
{
	public Transform mainArm;
	public Transform extenderArm;
	public bool isPlusExtend = false;
	bool isMinusExtend = false;
	public bool isUpArm = false;
	bool isDownArm = false;
	public Transform box;
	public Slider ropeLength;
	public AudioClip ropeSound;
	public AudioClip extensionSound;

	[Header("CraneMoveMoment SFX")]
	public GameObject craneButtonPressed;

	void Update()
	{
		if (isPlusExtend)
		{
			// Extending stops once x reaches -12. Retracting runs while x is at least -95, so the
			// last step can end slightly below -95.
			if (extenderArm.localPosition.x < -12)
			{
				if (!GetComponent<AudioSource>().isPlaying)
				{
					GetComponent<AudioSource>().PlayOneShot(extensionSound);
				}
				extenderArm.localPosition = new Vector3(extenderArm.localPosition.x+2*  Time.smoothDeltaTime, extenderArm.localPosition.y, extenderArm.localPosition.z);
			}
		}
		if (isMinusExtend)
		{
			if (extenderArm.localPosition.x >= -95)
			{
				if (!GetComponent<AudioSource>().isPlaying)
				{
					GetComponent<AudioSource>().PlayOneShot(extensionSound);
				}
				extenderArm.localPosition = new Vector3(extenderArm.localPosition.x - 2 * Time.smoothDeltaTime, extenderArm.localPosition.y, extenderArm.localPosition.z);
			}
		}
	}

	public void RopeLengthChange()
	{
		GetComponent<AudioSource>().PlayOneShot(ropeSound);
		// The slider value is negated, so a slider value of 3 gives a y scale of -3.
		mainArm.localScale = new Vector3(mainArm.localScale.x, (ropeLength.value * -1), mainArm.localScale.z);
	}

	public void OnExtenderUp(bool state)
	{
		if (state)
		{
			isPlusExtend = true;
		}
		else
		{
			isPlusExtend = false;
		}
	}

	public void OnExtenderDown(bool state)
	{
		if (state)
		{
			isMinusExtend = true;
			// The retract and lower-arm buttons share craneButtonPressed's AudioSource. Releasing
			// either button stops the sound even while the other is still held.
			if (!craneButtonPressed.GetComponent<AudioSource>().isPlaying)
			{
				craneButtonPressed.GetComponent<AudioSource>().Play();
			}
		}
		else
		{
			isMinusExtend = false;
			craneButtonPressed.GetComponent<AudioSource>().Stop();
		}

	}

	public void OnArmControllUp(bool state)
	{
		if (state)
		{
			isUpArm = true;
		}
		else
		{
			isUpArm = false;
		}
	}

	public void OnArmControllDown(bool state)
	{
		if (state)
		{
			isDownArm = true;
			if (!craneButtonPressed.GetComponent<AudioSource>().isPlaying)
			{
				craneButtonPressed.GetComponent<AudioSource>().Play();
				
			}
		}
		else
		{
			craneButtonPressed.GetComponent<AudioSource>().Stop();
			isDownArm = false;

		}

	}
    
}
