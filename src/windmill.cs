/*
 * Spins windmill wings when touched. Each touch toggles the on state and starts or stops the
 * looping wing sound. Update then eases the rotation speed toward targetSpeed, or back toward zero
 * once switched off.
 */
using UnityEngine;

public class windmill : Touchable
{

    [SerializeField]
    private GameObject wings = null;
    [SerializeField]
    private AudioClip wingsSoundClip = null;
    [SerializeField]
    private AudioSource audioSource = null;
    [SerializeField]
    private float targetSpeed;
    [SerializeField]
    private float accelerationCoef;

    private bool isOn = false;
    private float currentSpeed = 0.0f;

    void Start()
    {
        audioSource.clip = wingsSoundClip;
        audioSource.loop = true;
    }


    void Update()
    {
        if (isOn)
        {
            if (currentSpeed != targetSpeed)
            {
                // Each frame Lerp covers accelerationCoef of the remaining gap: with targetSpeed
                // 10 and coef 0.1, speed goes 0, 1, 1.9, 2.71, so the ramp depends on frame rate.
                currentSpeed = Mathf.Lerp(currentSpeed, targetSpeed, accelerationCoef);
            }
            // currentSpeed is degrees per frame about the wings' local forward axis.
            wings.transform.Rotate(Vector3.forward, currentSpeed);
        }
        else
        {
            // After switching off, the wings keep turning while the speed decays toward zero, with
            // the sound already stopped.
            if (currentSpeed > 0.0f)
            {
                wings.transform.Rotate(Vector3.forward, currentSpeed);
                currentSpeed = Mathf.Lerp(currentSpeed, 0.0f, accelerationCoef);
            }
        }
    }

    public override void OnTouch()
    {
        isOn = !isOn;
        if (isOn)
        {
            audioSource.Play();
        }
        else
        {
            audioSource.Stop();
        }

    }

    public override void OnRelease()
    {
    }

}
