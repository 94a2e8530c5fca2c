/*
 * Runs a herd animal as a state machine keyed on st. The st setter runs entry and exit side
 * effects, and Update reads the status each frame to do one of these: wander along a speed curve,
 * follow a whistle target through a NavMeshAgent, dash away, hop into a vehicle, or walk to a pen
 * and stop there. Outside components change the status through GoToPosition, AttachTo,
 * EnterAspiration/ExitAspiration, Escape, Eat and OnTouch. Each frame also samples the NavMesh
 * area underfoot to toggle floor particles. It also measures horizontal displacement from
 * lastPosition to drive the animator's "speed" parameter. Start must run before the movement code
 * because it creates the agent and sets the first Waiting status.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Sheep : Touchable
{
    /// <summary>
    /// Enclos is terminal: once it is stored, the st setter drops every later assignment.
    /// </summary>
    public enum Statut
    {
        Waiting,
        Pasture,
        Follow,
        Aspiration, //En mode aspiration, ignore tout les YOLO du jeu.
        Eating,
        RunAway,
        Vehicule,
        GoToEnclos,
        Enclos,

    }

    [Tooltip("X -> Time (s); Y -> Speed (m/s)")]
    public AnimationCurve SpeedPaturage;            //définition de la vitesse en fonction du temps dans l'animal en pature.
    public float SpeedWhitle;           //définition de la vitesse de l'animal en suivis de sifflet
    /// <summary>
    /// Distance to the followed target beyond which Update turns a Follow animal back to Waiting.
    /// </summary>
    public float escapeDistance = 4f;
    /// <summary>
    /// Seconds the followed target may stay put (moving at most 0.01 units per frame) before the
    /// animal gives up following.
    /// </summary>
    public float timeBeforeLeaving = 5f;

    public float speedRefMaxEscape;
    /// <summary>
    /// Multiplier applied to every walking speed in Move; Start overwrites it with a random value
    /// in 0.8–1.2 so animals in a group walk at slightly different paces.
    /// </summary>
    public float speedCharacterCoef;
    /// <summary>
    /// Length in seconds of the RunAway dash, counted from lastTimeEscape.
    /// </summary>
    public float timeEscaping;
    public float speedOnEscape;
    private float lastTimeEscape;
    /// <summary>
    /// Horizontal speed measured on the previous frame, so the animator always receives a value one
    /// frame old.
    /// </summary>
    private float lastSpeed;
    private Statut _st;
    /// <summary>
    /// Side effects run before the value is stored. Entering Waiting schedules a new random idle
    /// delay. Leaving Follow releases the agent and the whistle. Entering Vehicule resets the hop
    /// so Update animates it from the current position. Any assignment while in Vehicule, even
    /// Vehicule again, zeroes the animator speed.
    /// </summary>
    public  Statut st
    {
        set
        {

            if (_st == Statut.Enclos) return;
            if (value == Statut.Waiting)
                InitSheepWaiting();

            if (_st == Statut.Follow && value != Statut.Follow)
                ReleaseFollow();

            if (_st == Statut.Vehicule)
            {
                animator.SetFloat("speed", 0);
            }

            if (value == Statut.Vehicule)
            {
                // Records the take-off point and rewinds the shared cursor; Update then
                // interpolates from here toward the parent as the cursor goes from 0 to 1.
                inVehicule = false;
                vehiculeOriginalPosition = transform.position;
                currentPositionInCurve = 0f;
            }

            _st = value;
        }
        get
        {
            return _st;
        }
    }

    SphereCollider _collider;
    [HideInInspector]
    public GameObject lastCollider;
    public Animator animator;
    public string[] layerMask;
    public bool isTouchable = true;
    /// <summary>
    /// NavMesh area mask that CheckFx last saw under the animal; -1 means nothing has been sampled
    /// yet, so the first sample is treated as a change.
    /// </summary>
    private int currentLayer = -1;
    /// <summary>
    /// Shared time cursor: seconds elapsed along SpeedPaturage during a pasture walk, and hop
    /// progress from 0 to 1 while entering a vehicle.
    /// </summary>
    private float currentPositionInCurve;
    private GameObject targetToFollow;
    private Whistle whistleLeader;
    private Vector3 targetToFollowLastPosition;
    private Vector3 lastPosition;
    /// <summary>
    /// Seconds the followed target has stayed still, reset whenever it moves.
    /// </summary>
    private float targetToFollowStatic;
    /// <summary>
    /// Number of aspiration zones currently holding the animal; ExitAspiration restores Waiting
    /// only when this returns to zero.
    /// </summary>
    private int nbAspiration;

    public SpriteRenderer whool;
    /// <summary>
    /// Sprite queued by ApplyNewWhoolDelay and applied by ApplyDelayWhool; null means nothing is
    /// pending.
    /// </summary>
    private Sprite tmpWhool;
    public bool displayGUI;

    public AudioClip soundWhoolChange;
    public AudioClip sheepAfraid;
    public AudioClip clipWhenEnterOnWater;

    public GameObject[] fxObj;
    public enum FxEffect
    {
        Fire, Wet
    };
    public enum SheepColor
    {
        Black, White, Other
    };
    public SheepColor sheepColor;

    public AnimationCurve jumpInVehicule;
    public Transform fxFire;

    private Rigidbody rigidbody;
    private float fxExpiration;
    /// <summary>
    /// False while the hop into the vehicle plays, true once landed; after that Update pins the
    /// animal to the parent's origin.
    /// </summary>
    private bool inVehicule;

    [HideInInspector]
    public LookAtCamera look;
    [HideInInspector]
    public Vehicule currentVehicule;
    /// <summary>
    /// SpeedReduce multiplies speed by this factor while isSpeedReduce is set, and
    /// timeEndSpeedReduce holds the remaining seconds it counts down.
    /// </summary>
    private float speedReduce;
    private float timeEndSpeedReduce;
    private bool isSpeedReduce = false;
    /// <summary>
    /// Time.time at which a Waiting animal starts its next pasture walk.
    /// </summary>
    private float nextMovement;
    /// <summary>
    /// Turns the animator object back on, since OnDisable hides it outside vehicles.
    /// </summary>
    protected override void OnEnable()
    {
        animator.gameObject.SetActive(true);
        look = GetComponentInChildren<LookAtCamera>();
        base.OnEnable();
    }
    [HideInInspector]
    public Vector3 orignalSize;

    public FX_Preharm[] fxOnFloor;  //Contient les fx preharm pour chaque layer a sensibilisé
    private NavMeshAgent agent;
    private Vector3 vehiculeOriginalPosition;
    private Vector3 goToEncloTarget;

    [Serializable]
    public class FX_Preharm
    {
        /// <summary>
        /// Compared with NavMeshHit.mask in CheckFx to pick the entry for the area underfoot.
        /// </summary>
        public int layerID;
        public ParticleSystem toEnableNow;
        /// <summary>
        /// Optional particles started for two seconds after the animal leaves this area; null skips
        /// that step.
        /// </summary>
        public ParticleSystem toEnableWhenGoOutIfWalking;
    }

    void Start()
    {
        orignalSize = transform.localScale;
        fxObj = new GameObject[2];
        // The agent is created at runtime and kept disabled. AttachTo and GoToPosition enable it,
        // and ReleaseFollow and OnDisable disable it, so that Translate-driven states are not
        // fought by the agent.
        agent = gameObject.AddComponent<NavMeshAgent>();
        agent.enabled = false;
        // The GoToEnclos arrival test in Update uses this plus 0.1, i.e. 2.1 units.
        agent.stoppingDistance = 2f;
        agent.autoRepath = false;
        agent.autoBraking = false;
        agent.autoTraverseOffMeshLink = false;
        agent.obstacleAvoidanceType = ObstacleAvoidanceType.NoObstacleAvoidance;
        agent.radius = 0.25f;
        rigidbody = GetComponent<Rigidbody>();

        currentPositionInCurve = 0;
        // Goes through the setter rather than _st so InitSheepWaiting schedules the first walk.
        st = Statut.Waiting;
        _collider = GetComponent<SphereCollider>();

        speedCharacterCoef = UnityEngine.Random.Range(0.8f, 1.2f);
        nbAspiration = 0;
        lastSpeed = 0;
        animator.SetFloat("speed", lastSpeed);
    }

    public void RemoveDelayWhool()
    {
        tmpWhool = null;
        animator.Play("Static");
    }

    public void GoToPosition(Vector2 targetPosition)
    {
        // Set before enabling the agent so leaving Follow through the setter releases the whistle
        // first.
        st = Statut.GoToEnclos;
        agent.enabled = true;
        // The 2D target maps x to world x and y to world z; height stays the animal's own.
        agent.destination = new Vector3( targetPosition.x, transform.position.y, targetPosition.y);
    }

    // Update is called once per frame
    void Update()
    {
        // A penned animal only zeroes the animator speed once and skips all other per-frame work,
        // including effects and lastPosition.
        if (st == Statut.Enclos)
        {
            if (lastSpeed != 0)
            {
                lastSpeed = 0;
                animator.SetFloat("speed", lastSpeed);
            }
            return;
        }

        float speed = 0;
        CheckFx();

        if (st == Statut.GoToEnclos)
        {
            // Arrival within 0.1 units of the agent's stopping distance locks the animal into Enclos
            // for good.
            if (agent.remainingDistance < agent.stoppingDistance + .1f)
                st = Statut.Enclos;
        }
        else if (st == Statut.Waiting)
            SheepWaiting();
        else if (st == Statut.RunAway)
        {
            // While the dash lasts the animal moves forward at speedOnEscape; afterwards it goes
            // idle.
            if (lastTimeEscape + timeEscaping > Time.time)
                transform.Translate(new Vector3(0, 0, speedOnEscape * Time.deltaTime));
            else
                st = Statut.Waiting;
        }
        else if (st != Statut.Vehicule)   //statut en vehicule ne bouge pas;
        {
            Move();
            // A pasture walk ends when the cursor passes the time of the curve's last key. For
            // example, keys ending at 3 s give about a three-second walk before Waiting.
            if (st == Statut.Pasture && currentPositionInCurve > SpeedPaturage.keys[SpeedPaturage.keys.Length - 1].time)
                st = Statut.Waiting;
            else if (st == Statut.Follow) //StatutFollow
            {
                if (Vector3.Distance(transform.position, targetToFollow.transform.position) > escapeDistance)     //Le mouton s'échape dois il est trop loins
                {
                    st = Statut.Waiting;
                }
                else if (Vector3.Distance(targetToFollowLastPosition, targetToFollow.transform.position) <= 0.01f) //Le mouton n'avance pas
                {
                    targetToFollowStatic += Time.deltaTime;
                    if (targetToFollowStatic > timeBeforeLeaving)                                              // Depuis trop longtemps -> il repart
                        st = Statut.Waiting;
                }
                else
                {
                    targetToFollowStatic = 0;
                }

                // The guard is needed because leaving Follow ran ReleaseFollow and nulled
                // targetToFollow.
                if (st == Statut.Follow)
                    targetToFollowLastPosition = targetToFollow.transform.position;
            }
        }

        if (st != Statut.Vehicule)
        {
            // Speed is derived from this frame's XZ displacement. Collision callbacks overwrite
            // lastPosition, so movement before a contact is not counted.
            speed = Vector2.Distance(new Vector2(lastPosition.x, lastPosition.z), new Vector2(transform.position.x, transform.position.z)) / Time.deltaTime;
            // Values of 10 or more are not sent, so the animator keeps its last value for that
            // frame.
            if (lastSpeed < 10)
                animator.SetFloat("speed", lastSpeed);
            lastSpeed = speed;
        }
        else // Cas du vehicule !
        {
            animator.SetFloat("speed", 0);
            if (inVehicule)
                transform.localPosition = Vector3.zero;
            else
            {
                // Requires the animal to be parented to the vehicle: the XZ position lerps from
                // take-off toward the moving parent.
                Vector2 start = new Vector2(vehiculeOriginalPosition.x, vehiculeOriginalPosition.z);
                Vector2 current = new Vector2(transform.parent.position.x, transform.parent.position.z);
                Vector2 newCalc = Vector2.Lerp(start, current, currentPositionInCurve);

                // Height rises linearly toward the parent's height, and jumpInVehicule adds an arc
                // on top. At a cursor of 0.5 the animal is halfway across and lifted by
                // jumpInVehicule.Evaluate(0.5).
                float absY = (transform.parent.position.y - vehiculeOriginalPosition.y) * currentPositionInCurve;

                transform.position = new Vector3(newCalc.x, vehiculeOriginalPosition.y + absY + jumpInVehicule.Evaluate(currentPositionInCurve), newCalc.y);

                // The cursor grows by deltaTime, so the hop lasts about one second.
                currentPositionInCurve += Time.deltaTime;

                // Landing flips inVehicule first, so the vehicle's SheepInPlace is called once per
                // hop.
                if (currentPositionInCurve >= 1f && !inVehicule)
                {
                    inVehicule = true;
                    if (currentVehicule != null)
                    {
                        currentVehicule.SheepInPlace();
                    }
                }
            }

        }

        lastPosition = transform.position;
    }

    /// <summary>
    /// Starts an effect for tim seconds; CheckFx switches it off once fxExpiration passes. Any
    /// effect already tracked in fxObj is stopped first.
    /// </summary>
    public void SetFxOn(FxEffect fx, float tim)
    {
        if (fxObj != null)  //--->Ferme l'ancien fx
            DisableFX();

        fxExpiration = Time.time + tim;

        // Fire uses the first two children of fxFire, which fill both fxObj slots.
        if (fx == FxEffect.Fire)
        {
            fxFire.GetChild(0).GetComponent<ParticleSystem>().enableEmission = true;
            fxFire.GetChild(1).GetComponent<ParticleSystem>().enableEmission = true;
            fxObj[0] = fxFire.GetChild(0).gameObject;
            fxObj[1] = fxFire.GetChild(1).gameObject;

        }
        else if (fx == FxEffect.Wet)
        {
            // Wet reuses the leave-area particles of the matching fxOnFloor entry.
            for (int i = 0; i < fxOnFloor.Length; i++)
            {
                if (fxOnFloor[i].layerID == 32)
                {
                    fxOnFloor[i].toEnableWhenGoOutIfWalking.enableEmission = true;
                    fxObj[0] = fxOnFloor[i].toEnableWhenGoOutIfWalking.gameObject;
                }
            }
        }
    }

    /// <summary>
    /// Samples the NavMesh within 3 units of the animal. When the area mask differs from
    /// currentLayer, it starts the new area's particles and stops the old area's. It also starts
    /// the old area's leave particles for two seconds. Timed effects that have expired are then
    /// turned off. Nothing changes while off the NavMesh.
    /// </summary>
    private void CheckFx()
    {
        NavMeshHit hit;
        bool onNavmesh = NavMesh.SamplePosition(transform.position, out hit, 3f, NavMesh.AllAreas);
        if (onNavmesh)
        {
            int layerOkToFX = hit.mask;
            if (layerOkToFX != currentLayer && fxOnFloor != null)
            {
                for (int i = 0; i < fxOnFloor.Length; i++)
                {
                    if (fxOnFloor[i].layerID == layerOkToFX)
                    {
                        fxOnFloor[i].toEnableNow.enableEmission = true;
                    }

                    if (fxOnFloor[i].layerID == 32 && layerOkToFX == 32)
                    {
                        AudioSource.PlayClipAtPoint(clipWhenEnterOnWater, transform.position);
                    }

                    if (fxOnFloor[i].layerID == currentLayer)
                    {
                        fxOnFloor[i].toEnableNow.enableEmission = false;
                        if (fxOnFloor[i].toEnableWhenGoOutIfWalking != null)
                        {
                            if (fxObj != null)  //--->ferme l'ancien fx
                                DisableFX();

                            fxOnFloor[i].toEnableWhenGoOutIfWalking.enableEmission = true;
                            fxObj[0] = fxOnFloor[i].toEnableWhenGoOutIfWalking.gameObject;
                            fxExpiration = Time.time + 2f;
                        }
                    }
                }
                // Stored so the same area does not retrigger its particles and sound on later
                // frames.
                currentLayer = layerOkToFX;
            }
        }

        if (fxExpiration < Time.time && fxObj != null)
        {
            DisableFX();
        }
    }

    private void DisableFX()
    {
        // fxObj always has two slots from Start; emptied slots are skipped, so calling this twice
        // is harmless.
        for (int i = 0; i < 2; i++)
        {
            if (fxObj[i] != null)
            {
                ParticleSystem[] particles = fxObj[i].GetComponents<ParticleSystem>();
                for (int j = 0; j < particles.Length; j++)
                {
                    particles[j].enableEmission = false;
                }
                fxObj[i] = null;
            }
        }
    }

    private void InitSheepWaiting()
    {
        // Idle lasts a random 0 to 10 seconds before the next walk.
        nextMovement = Time.time + UnityEngine.Random.Range(0f, 10.0f);
        if (lastCollider != null)
        {
            lastCollider = null;
        }
    }

    void SheepWaiting()
    {
        if (Time.time >= nextMovement)
        {
            // Each walk picks a fresh random heading and restarts the speed curve from its start.
            transform.rotation = Quaternion.AngleAxis(UnityEngine.Random.Range(0.0f, 360.0f), Vector3.up);
            currentPositionInCurve = 0;
            st = Statut.Pasture;
        }
    }

    /// <summary>
    /// Returns the speed unchanged unless a reduction is active. With speedReduce 0.5 and 2 s left,
    /// speed is halved for about two more seconds, then the flag clears.
    /// </summary>
    private float SpeedReduce(float originalSpeed)
    {
        if (isSpeedReduce)
        {
            originalSpeed *= speedReduce;
            timeEndSpeedReduce -= Time.deltaTime;
            if (timeEndSpeedReduce <= 0f)
            {
                isSpeedReduce = false;
            }
        }
        return originalSpeed;
    }

    /// <summary>
    /// Follow uses SpeedWhitle and steers through agent.destination plus LookAt. Other moving
    /// states read SpeedPaturage at the cursor and advance it. Either way the animal also moves
    /// forward by speed × deltaTime.
    /// </summary>
    void Move()
    {
        float speed = 0f;
        if (st == Statut.Follow)
        {
            speed = SpeedWhitle;
        }
        else
        {
            speed = SpeedPaturage.Evaluate(currentPositionInCurve);
        }

        speed = SpeedReduce(speed * speedCharacterCoef);
        if (st == Statut.Follow && targetToFollow != null)
        {
            Vector3 target = new Vector3(targetToFollow.transform.position.x, transform.position.y, targetToFollow.transform.position.z);

            float distance = Vector3.Distance(transform.position, target);

            // Within 0.5 units of the target speed drops to zero, otherwise full speed, with no
            // easing in between.
            if (distance < 0.5f)
                distance = 0;
            else
                distance = 1;

            speed *= distance;
            agent.speed = speed;

            agent.destination = target;
            transform.LookAt(target);
        }
        else if (targetToFollow == null && st == Statut.Follow)
        {
            // The followed object was destroyed; the setter's Follow exit also releases the
            // whistle.
            st = Statut.Waiting;
        }
        else
            currentPositionInCurve += Time.deltaTime;

        transform.Translate(new Vector3(0, 0, speed * Time.deltaTime));

    }

    #region FOLLOW
    /// <summary>
    /// Has no effect while aspirated. Otherwise it enables the agent, moves the animal to the
    /// SheepFollow layer and resets the still-target timer. isNewLeader adds a jump. target must be
    /// non-null because its position is read right away.
    /// </summary>
    public void AttachTo(GameObject target, Whistle leader, bool isNewLeader = true)
    {
        if (st != Statut.Aspiration)    //Le mouton se fait aspirer il ne peux pas etre attiré par un sifflet en aspiration !
        {
            targetToFollow = target;
            whistleLeader = leader;
            st = Statut.Follow;
            agent.enabled = true;
            gameObject.layer = LayerMask.NameToLayer("SheepFollow");
            targetToFollowStatic = 0;
            targetToFollowLastPosition = targetToFollow.transform.position;
            if (isNewLeader)
                Jump();
        }
    }

    /// <summary>
    /// A disabled follower falls back to Waiting, so its whistle lets it go. Animals in a vehicle
    /// keep their animator visible.
    /// </summary>
    void OnDisable()
    {
        if (st != Statut.Vehicule)  //Pour le cas de l'enclos
        {
            animator.gameObject.SetActive(false);
        }
        // Guarded because OnDisable can run before Start has created the agent.
        if (agent != null)
            agent.enabled = false;
        gameObject.layer = LayerMask.NameToLayer("Sheep");
        if (st == Statut.Follow)
        {
            st = Statut.Waiting;
        }

        base.OnDisable();
    }

    /// <summary>
    /// Called by the setter when leaving Follow and directly by trigger zones. It does not change
    /// st itself; a Follow animal left with a null target switches to Waiting in its next Move.
    /// </summary>
    public void ReleaseFollow()
    {
        agent.enabled = false;
        gameObject.layer = LayerMask.NameToLayer("Sheep");
        if (whistleLeader)
            whistleLeader.ReleaseSheep(this);     //la référence whistleLeader sera perdu par la suite;
        targetToFollow = null;
    }
    #endregion

    #region ASPIRATION
    /// <summary>
    /// Only a following or already aspirated animal is accepted. Each accepted call adds one to
    /// nbAspiration, so overlapping zones need one ExitAspiration each. A refused call returns
    /// false and counts nothing.
    /// </summary>
    public bool EnterAspiration()
    {
        if (st == Statut.Aspiration || st == Statut.Follow)
        {
            st = Statut.Aspiration;
            nbAspiration++;
            return true;
        }
        return false;
    }

    /// <summary>
    /// The count never drops below zero, and a call at zero still sets Waiting.
    /// </summary>
    public void ExitAspiration()
    {
        if (nbAspiration > 0)
            nbAspiration--;

        if (nbAspiration == 0)
            st = Statut.Waiting;
    }
    #endregion aspiration

    #region WHOOL
    /// <summary>
    /// The requested sprite is replaced by WhoolDB.FindCloser's pick from the current and requested
    /// ones, then applied at once with a hop and sound.
    /// </summary>
    public void ApplyNewWhool(Sprite _whool)
    {
        whool.sprite = WhoolDB.FindCloser(whool.sprite, _whool);
        LittleJump();

        if (soundWhoolChange != null)
            AudioSource.PlayClipAtPoint(soundWhoolChange, transform.position);
    }

    /// <summary>
    /// Only queues the sprite; nothing is visible until ApplyDelayWhool runs.
    /// </summary>
    public void ApplyNewWhoolDelay(Sprite _whool)
    {
        tmpWhool = WhoolDB.FindCloser(whool.sprite, _whool);
    }

    public void ApplyDelayWhool()
    {
        if (tmpWhool != null)
        {
            if (soundWhoolChange)
                AudioSource.PlayClipAtPoint(soundWhoolChange, transform.position);

            whool.sprite = tmpWhool;
            tmpWhool = null;
            LittleJump();
        }
    }

    public string GetCurrentWhool()
    {
        return whool.sprite.name;
    }
    #endregion

    #region CAPTURE
    /// <summary>
    /// Animals in a vehicle ignore this. Eating blocks whistles through AvailableForWhitle until
    /// something assigns another status.
    /// </summary>
    public void Eat()
    {
        if (st == Statut.Vehicule)
        {
        }
        else
        {
            st = Statut.Eating;
            animator.Play("Eating");
        }
    }
    #endregion

    /// <summary>
    /// Turns the animal away from position and starts a RunAway dash lasting timeEscaping seconds.
    /// </summary>
    public void Escape(Vector3 position, bool needJump, bool playAudio)
    {
        st = Statut.RunAway;
        if (needJump)
            Jump();

        if (playAudio && sheepAfraid)
            AudioSource.PlayClipAtPoint(sheepAfraid, this.transform.position);

        Debug.Log(Vector2.Angle(new Vector2(transform.position.x, transform.position.z), new Vector2(position.x, position.z)));

        Vector2 delta = (new Vector2(position.x, position.z) - new Vector2(transform.position.x, transform.position.z));

        // The heading comes from atan(dx/dz), minus 180° when the threat lies toward +z, so
        // forward points away from it. For a threat at dx=1, dz=1: 45 − 180 = −135°, whose forward
        // is (−0.71, 0, −0.71).
        transform.rotation = Quaternion.AngleAxis((Mathf.Atan(delta.x / delta.y) * Mathf.Rad2Deg) + ((position.z - transform.position.z) > 0 ? -180 : 0), Vector3.up);
        lastTimeEscape = Time.time;
    }

    public void Jump()
    {
        // Same upward impulse of 500 in local space as LittleJump.
        rigidbody.AddRelativeForce(Vector3.up * 500f, ForceMode.Impulse);
    }

    public void LittleJump()
    {
        rigidbody.AddRelativeForce(Vector3.up * 500f, ForceMode.Impulse);

    }

    #region MONO
    void OnGUI()
    {
        if (displayGUI)
        {
            if (GUI.Button(new Rect(5f, 5f, 150f, 25f), "JUMP"))
                Jump();
        }
    }

    /// <summary>
    /// When touched in a vehicle, the animal asks the vehicle to let it go, and on success goes
    /// idle with its collider as a trigger for a short time. Any other touch makes it jump, unless
    /// isTouchable is off.
    /// </summary>
    public override void OnTouch()
    {
        if (!isTouchable)
            return;

        if (st == Statut.Vehicule)
        {
            if (currentVehicule != null && currentVehicule.Escape(this))
            {
                currentVehicule = null;
                st = Statut.Waiting;
                _collider.isTrigger = true;
                StartCoroutine(DelayActivationCollider());
            }
        }
        else
            Jump();
    }

    //Pour que le mouton puisse re-interragir avec la camera !
    IEnumerator DelayActivationCollider()
    {
        // Three physics steps pass before the collider becomes solid again.
        yield return new WaitForFixedUpdate();
        yield return new WaitForFixedUpdate();
        yield return new WaitForFixedUpdate();
        _collider.isTrigger = false;
    }

    public override void OnRelease()
    {
    }

    /// <summary>
    /// True only for Waiting, Pasture and RunAway.
    /// </summary>
    public bool AvailableForWhitle()
    {
        if (st == Statut.Aspiration || st == Statut.Follow || st == Statut.Vehicule || st == Statut.Enclos || st == Statut.GoToEnclos || st == Statut.Eating)

        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Resetting lastPosition on contact means a physics push is not read as walking speed.
    /// </summary>
    public void OnCollisionEnter(Collision collision)
    {
        lastPosition = this.transform.position;
    }

    public void OnCollisionStay(Collision collision)
    {
        lastPosition = this.transform.position;
    }
    #endregion

    public void Burn()
    {

    }

    /// <summary>
    /// Radius in the collider's local units, without the transform's scale.
    /// </summary>
    public float boundSize
    {
        get
        {
            return _collider.radius;
        }
    }
}
