/*
 * On start, takes the PostProcessVolume on the same GameObject, replacing any Inspector value, and
 * switches its profile's chromatic aberration override off.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

public class DisableChromaticAberration : MonoBehaviour
{
    public PostProcessVolume volume;
    
    Bloom bloom;
    ColorGrading colorgrading;
    DepthOfField dof;
    Vignette vignette;
    Grain grain;
    ChromaticAberration chromatic;
    // Start is called before the first frame update
    void Start()
    {
        volume = GetComponent<PostProcessVolume>();

        volume.profile.TryGetSettings(out chromatic);

        chromatic.enabled.value = false;


    }

    
}
