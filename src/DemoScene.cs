using UnityEngine;

using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DemoScene : MonoBehaviour 
{
	public AnimationClip[] anim;
	public AnimationClip Allanim;
	int currentValue  = 0;
	string animName;
	Animation animat;
	public Text DisplayText;

	// Use this for initialization
	void Start () 
	{
		animat = GetComponent<Animation>();
	}

	public void Next () 
	{
		// Past the last clip the index goes back to 0 and the first clip plays again.
		if (currentValue < anim.Length) 
		{
			print (anim.Length);
			print(currentValue);
			animName = anim[currentValue].name;

				animat.AddClip (anim [currentValue], animName);

				animat.Play (animName);
				currentValue++;

				animat.wrapMode = WrapMode.Loop;
				DisplayText.text = animName;

			
		} 
		else if (currentValue == anim.Length) 
		{
			currentValue = 0;
			animName = anim[currentValue].name;

			animat.AddClip (anim [currentValue], animName);

			animat.Play (animName);
			currentValue++;

			animat.wrapMode = WrapMode.Loop;
			DisplayText.text = animName;
	
		}
	}

	public void Back () 
	{
			
		// currentValue never falls below 0, so this check always passes.
		if (currentValue >= 0) 
		{
				// Shows the clip before the one on show (from the first clip, the last one), and
				// leaves the index after it, as Next does.
				currentValue = ((currentValue - 2) % anim.Length + anim.Length) % anim.Length;
				animName = anim[currentValue].name;

				animat.AddClip (anim [currentValue], animName);

				animat.Play (animName);
				currentValue++;
				animat.wrapMode = WrapMode.Loop;
				DisplayText.text = animName;
		}
	}
}
