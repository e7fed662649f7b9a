using UnityEngine;

public class PFX_ProjectileParticlesWeapon : MonoBehaviour
{
    public ParticleSystem[] ParticleSystems;
    public float FireRate = 0.15f;
    bool isButtonHold;
    float time;

    void LateUpdate()            
    {
        if (Input.GetMouseButtonDown(0)) isButtonHold = true; 
        else if (Input.GetMouseButtonUp(0)) isButtonHold = false;

        // When the mouse ray hits nothing, the method returns after reading the buttons but before
        // advancing the timer.
        var isHit = Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit hit);
        if (!isHit) return;
        Quaternion direction = Quaternion.LookRotation(hit.point - transform.position);
        transform.rotation = direction;	
	

        // The timer keeps growing while the button is up, so a new press fires at once. At 60 fps,
        // 0.15 is about 9 frames per shot.
        time += Time.deltaTime;
        if (!isButtonHold) return;
        if (time < FireRate) return; 
	    
        // Each shot emits one particle from every listed system.
        foreach (var ps in ParticleSystems) ps.Emit(1);
        time = 0f;	
    }
}
