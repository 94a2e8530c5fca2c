/*
 * Trigger zone that gives any collider tagged Sheep the whool sprite, right away or through the
 * delayed call, then optionally plays an animation and sends named messages to the sheep and to
 * target.
 */
using UnityEngine;

public class ChangeWhool : MonoBehaviour
{
    public Sprite whool;
    public bool playAnimationOnEnter;
    public Animator animatorTarget;
    public string animationToPlay;
    public bool callMethodeOnSheepOnEnter;
    public string methodeToCallOnSheep;
    public bool callMethodeOnTargetWhenSheepOnEnter;
    public string methodeToCallOnTarget;
    public GameObject target;
    public bool isWhoolDelay;
    public bool triggerAfterSecondEnable;
    public bool preventSpamIfWhoolIsTheSame;

	void OnEnable()
	{
		// OnEnable runs before Start, so on the first enable pSphere is null and, with
		// triggerAfterSecondEnable, the sphere collider starts off; later enables switch it back
		// on.
		if(triggerAfterSecondEnable && pSphere == null)
		{
			pSphere = GetComponent<SphereCollider>();
            pSphere.enabled = false;
        }
        else if(pSphere != null)
        {
            pSphere.enabled = true;
        }
	}

	private Collider pSphere;
	// Use this for initialization
	void Start ()
    {
		// Forces trigger mode so OnTriggerEnter fires.
		pSphere = GetComponent<Collider>();
		if(pSphere){
			pSphere.isTrigger = true;		
		}

	}
	
	void OnTriggerEnter(Collider other)
    {
		if(!this.enabled) return;

        if(other.tag == "Sheep")
        {
            Sheep pSheep = other.GetComponent<Sheep>();
            // With preventSpamIfWhoolIsTheSame, a sheep already wearing a whool of this sprite's
            // name is ignored entirely, animation and messages included.
            if (!preventSpamIfWhoolIsTheSame || (preventSpamIfWhoolIsTheSame && pSheep.GetCurrentWhool() != whool.name))
            {
                if (!isWhoolDelay)
                {
                    pSheep.ApplyNewWhool(whool);
                }
                else
                {
                    pSheep.ApplyNewWhoolDelay(whool);
                }

                if (playAnimationOnEnter)
                {
                    animatorTarget.Play(animationToPlay);
                }

                if (callMethodeOnSheepOnEnter)
                {
                    other.gameObject.SendMessage(methodeToCallOnSheep);
                }

                if (callMethodeOnTargetWhenSheepOnEnter)
                {
                    target.SendMessage(methodeToCallOnTarget);
                }
            }
        }
	}
}
