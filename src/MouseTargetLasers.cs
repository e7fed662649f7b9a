/*
 * Fires visual effects for a mouse-driven shooter: OnMouseButtonDown bursts two particle systems,
 * and OnMouseButtonHeld and OnMouseButtonRelease set the Animator's "Fire" bool to true and false.
 * The left-button checks in Update have empty bodies, so these three public methods act only when
 * something invokes them.
 */
using UnityEngine;

public class MouseTargetLasers : MonoBehaviour
{
    public Transform laserShotPosition;
    public ParticleSystem startWavePS;
    public ParticleSystem startParticles;
    public GameObject laserShotPrefab;
    public float speed = 1.0f;
    public int startParticlesCount = 100;

    Vector3 mouseWorldPosition;
    Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
        }

        if (Input.GetMouseButton(0))
        {
        }
    }

    private void FixedUpdate()
    {
    }

    public void OnMouseButtonDown()
    {
        // Both particle systems must be assigned; if either is missing nothing is emitted, so the
        // single wave particle never plays without the burst.
        if (startWavePS == null)
        {
            return;
        }

        if (startParticles == null)
        {
            return;
        }

        startWavePS.Emit(1);

        // startParticlesCount defaults to 100 particles per press.
        startParticles.Emit(startParticlesCount);
    }

    public void OnMouseButtonHeld()
    {
        // The Animator is looked up again here in case Start has not cached one yet; with no
        // Animator on the object the call does nothing.
        if (anim == null)
        {
            anim = GetComponent<Animator>();
            if (anim == null)
            {
                return;
            }
        }

        anim.SetBool("Fire", true);
    }

    public void OnMouseButtonRelease()
    {
        if (anim == null)
        {
            anim = GetComponent<Animator>();
            if (anim == null)
            {
                return;
            }
        }

        anim.SetBool("Fire", false);
    }
}
