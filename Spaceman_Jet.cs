/*
 * Every 0.2 s, checks the owning Human and turns on the jet sound and the first two particle
 * systems while it is airborne with its body shown, and turns them off otherwise. isJetting makes
 * each switch happen once per change, so the start clip plays only when jetting begins.
 */
using UnityEngine;

public class Spaceman_Jet : MonoBehaviour
{
	private Human human;
	
	[SerializeField] private AudioClip jet_Start;
	[SerializeField] private AudioSource jetSound;
	[SerializeField] private ParticleSystem[] particleSystems;
	
	private bool isJetting;
	
	void Start()
	{
		// The Human must sit exactly six parents up the hierarchy; if this object is moved in the
		// hierarchy, the lookup fails.
		human = transform.parent.parent.parent.parent.parent.parent.GetComponent<Human>();
		
		InvokeRepeating("CheckGrounded", 0.2f, 0.2f);
	}
	
	void CheckGrounded()
	{
		if(!human.humanControl.isGrounded && human.isShowBody)
		{
			if(!isJetting)
			{
				isJetting = true;
                AudioSource.PlayClipAtPoint(jet_Start, transform.position, 0.2f);
				
				jetSound.Play();
				// particleSystems needs at least two entries; any beyond index 1 are left
				// untouched.
				particleSystems[0].Play();
				particleSystems[1].Play();
			}
		}
        else
        {
            if(isJetting)
            {
                isJetting = false;
                
                jetSound.Stop();
                particleSystems[0].Stop();
				particleSystems[1].Stop();
            }
        }
	}
}
