/*
 * Drives a sheep-stealing wolf through a cycle of Status steps. After a delay it walks to a random
 * hiding hotspot and waits there. It chases a sheep reported by its child trigger, carries it off
 * on collision, and at the escape point passes the sheep's name to BarnManager and destroys it.
 * Update moves between steps by checking arrival within 0.1 units of the NavMeshAgent destination.
 * A touch makes it flee at escape speed and drops any sheep it carries.
 */
using UnityEngine;

public class Wolf : Touchable
{
    public enum Status
    {
        Away,
        GoToHide,
        Hiding,
        GoTakeASheep,
        RunAwayWithSheep,
        RunAwayAlone,
    }
    /// <summary>
    /// Current step of the cycle; every handler below tests it to decide which behaviour applies,
    /// and most of them change it.
    /// </summary>
    private Wolf.Status _st;

    [SerializeField]
    private GameObject[] hotspotHide;
    [SerializeField]
    private Animator _animator;
    [SerializeField]
    private GameObject
        escapePosition,
        sheepHotSpotOnWolf;

    /// <summary>
    /// Sheep being carried; set only by CarrySheep and cleared when the sheep is eaten or dropped
    /// in OnTouch.
    /// </summary>
    private Sheep mySheep = null;
    /// <summary>
    /// Chase target, set by TriggerEntered and cleared by Gohide; Update reads it only while
    /// chasing.
    /// </summary>
    private Sheep target = null;

    private NavMeshAgent me;
    private float nextActivation;
    [SerializeField]
    private float normalSpeed,
        escapeSpeed,
        delayBetweenActivation;


    public AudioClip EnterInScene, Hiding, SpotingSheep, CatchSheep, isTouch, eatSheep;
    private AudioSource myAudioSource;

    protected void Start()
    {
        me = GetComponent<NavMeshAgent>();
        // Zero lets the Away branch of Update call Gohide as soon as Time.time passes zero, so the
        // first approach has no delay.
        nextActivation = 0;
        _st = Status.Away;
        myAudioSource = GetComponent<AudioSource>();
    }

    private void Gohide()
    {
        target = null;
        _animator.Play("Walk");
        // Random.Range with ints excludes the upper bound, so any hotspot can be picked; the array
        // must not be empty.
        me.destination = hotspotHide[Random.Range(0, hotspotHide.Length)].transform.position;
        // Restores walking speed, since OnTouch leaves the agent at escapeSpeed.
        me.speed = normalSpeed;
        _st = Status.GoToHide;
        PlayClip(EnterInScene);
    }

    private void PlayClip(AudioClip clip )
    {
        if (clip == null)
        {
            Debug.LogError("AudioClip not define on " + name + " !");
            return;
        }else
        {
            myAudioSource.clip = clip;
            myAudioSource.Play();
        }
    }

    void Update()
    {
        // The branches are exclusive, so each frame handles at most one transition.
        if (_st == Status.GoToHide && Vector3.Distance(me.destination, transform.position) < 0.1f)
        {
            _animator.Play("Waiting");
            _st = Status.Hiding;
            PlayClip(Hiding);

        }else if (_st == Status.GoTakeASheep)
        {
            // If the target reaches any of these states, for example Vehicule set by a wolf's
            // CarrySheep, the chase is dropped and the wolf goes back to hide.
            if (target.st == Sheep.Statut.Vehicule || target.st == Sheep.Statut.Aspiration ||
                target.st == Sheep.Statut.Enclos || target.st == Sheep.Statut.GoToEnclos)
            {
                Gohide();
            }
            else if (_st == Status.GoTakeASheep && target.transform.position != me.destination)
            {
                me.destination = target.transform.position;
            }

        } else if (_st == Status.RunAwayWithSheep && Vector3.Distance(me.destination, transform.position) < 0.1f)
        {
            BarnManager.instance.AddSheep(mySheep.name);
            Destroy(mySheep.gameObject);
            PlayClip(eatSheep);
            mySheep = null;
            // The destination is still the escape point just reached, so next frame the
            // RunAwayAlone check passes at once and the wolf goes Away.
            _st = Status.RunAwayAlone;

        }else if (_st == Status.RunAwayAlone && Vector3.Distance(me.destination, transform.position) < 0.1f)
        {
            _st = Status.Away;
            // Schedules the next approach delayBetweenActivation seconds from now.
            nextActivation = Time.time + delayBetweenActivation;

        } else if (_st == Status.Away && Time.time > nextActivation)
        {
            Gohide();
        }
    }

    public void TriggerEntered(Collider other)
    {
        if (other.tag == "Sheep" && _st == Status.Hiding)
        {
            // The spotting sound plays for any sheep entering while the wolf hides, even one that
            // is then not chased.
            PlayClip(SpotingSheep);
            Sheep.Statut st = other.GetComponent<Sheep>().st;
            // Same exclusion list as in Update, so a sheep in these states is never chosen as
            // target.
            if (st != Sheep.Statut.Vehicule && st != Sheep.Statut.Aspiration &&
                st != Sheep.Statut.Enclos && st != Sheep.Statut.GoToEnclos)
            {
                _animator.Play("Chase");
                target = other.GetComponent<Sheep>();
                _st = Status.GoTakeASheep;
            }
        }
    }

    void OnCollisionEnter(Collision oth)
    {
        // Catching needs physical contact during a chase; the sheep touched need not be the
        // target.
        if (_st == Status.GoTakeASheep && oth.gameObject.tag == "Sheep")
        {
            CarrySheep(oth.gameObject.GetComponent<Sheep>());
        }
    }

    public void CarrySheep(Sheep sheep)
    {
        if (!sheep.enabled) //HotSpot disabled mean the player grab the sheep while the wolf parsing the HotSpot 
        {
            return;
        }
        mySheep = sheep; // store the sheep
        PlayClip(CatchSheep);
        _animator.Play("Carry");
        _st = Status.RunAwayWithSheep;
        me.destination = escapePosition.transform.position;
        // Parenting to the hotspot plus a kinematic Rigidbody keeps physics from pulling the sheep
        // away while the wolf moves.
        mySheep.transform.parent = sheepHotSpotOnWolf.transform;
        mySheep.transform.localPosition = Vector3.zero;
        mySheep.transform.rotation = sheepHotSpotOnWolf.transform.rotation;
        mySheep.transform.localScale = mySheep.orignalSize;
        mySheep.GetComponent<Rigidbody>().isKinematic = true;
        mySheep.st = Sheep.Statut.Vehicule;
        // Disables every other Touchable on the sheep while the Sheep component stays enabled;
        // OnTouch later re-enables them all.
        Touchable[] compos = mySheep.GetComponents<Touchable>();
        for (var index = 0; index < compos.Length; index++)
        {
            if (!(compos[index] is Sheep))
            {
                compos[index].enabled = false;
            }
        }
        mySheep.animator.SetBool("Catch", true);
        mySheep.animator.Play("Catch");
        mySheep.look.extendItForDirectionalSprites = false;
        mySheep.look.RefreshCameraOrientation();
    }

    public override void OnTouch()
    {
        // escapeSpeed stays in effect until the next Gohide.
        me.speed = escapeSpeed;
        _animator.Play("Touch");
        PlayClip(isTouch);
        _st = Status.RunAwayAlone;
        me.destination = escapePosition.transform.position;
        // A touch also interrupts hiding or chasing, when there is no sheep to drop.
        if (mySheep != null)
        {
            mySheep.animator.SetBool("Catch", false);
            mySheep.animator.Play("Static");
            mySheep.GetComponent<Rigidbody>().isKinematic = false;
            mySheep.st = Sheep.Statut.Waiting;
            mySheep.look.extendItForDirectionalSprites = true;
            Touchable[] compos = mySheep.GetComponents<Touchable>();
            for (var index = 0; index < compos.Length; index++)
            {
                compos[index].enabled = true;
            }
            mySheep.transform.parent = null;
            // SendMessage calls OnTouch on each script of the sheep's GameObject that defines it.
            mySheep.gameObject.SendMessage("OnTouch");
            mySheep = null; // free the sheep
        }
    }

    /// <summary>
    /// Releasing the touch has no effect on the wolf.
    /// </summary>
    public override void OnRelease()
    {
    }
}
/** End of the class **/
