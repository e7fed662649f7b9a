/*
 * Dims a Light on this GameObject to zero over life seconds, then removes the Light if
 * killAfterLife is set.
 */
using UnityEngine;

namespace EpicToonFX
{
    public class ETFXLightFade : MonoBehaviour
    {
        Light li;
        float initIntensity;

        [Header("Seconds to dim the light")]
        public float life = 0.2f;
        public bool killAfterLife = true;

        void Start()
        {
            if (gameObject.GetComponent<Light>())
            {
                li = gameObject.GetComponent<Light>();
                initIntensity = li.intensity;
            }
            else
            {
                print("No light object found on " + gameObject.name);
            }
        }

        void Update()
        {
            if (gameObject.GetComponent<Light>())
            {
                // Each frame subtracts initIntensity times the elapsed share of life. With
                // intensity 2, life 0.2 and deltaTime 0.02, each frame removes 0.2, so the light
                // reaches zero after about ten frames.
                li.intensity -= initIntensity * (Time.deltaTime / life);
                if (killAfterLife)
                    if (li.intensity <= 0)
                    {
                        Destroy(gameObject.GetComponent<Light>()); 
                    }
            }
        }
    }
}
