// Stand-in for the Post Processing package (UnityEngine.Rendering.PostProcessing): a volume holding a
// profile, a profile holding effect settings, and the settings' parameters. They keep what the code
// sets; nothing is drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Rendering.PostProcessing
{
    public class PostProcessVolume : MonoBehaviour
    {
        public PostProcessProfile profile { get; set; }
    }

    public class PostProcessProfile : ScriptableObject
    {
        public List<PostProcessEffectSettings> settings = new List<PostProcessEffectSettings>();

        /// <summary>Adds an effect to the profile, as the profile's editor does.</summary>
        public T AddSettings<T>() where T : PostProcessEffectSettings
        {
            var effect = CreateInstance<T>();
            settings.Add(effect);
            return effect;
        }

        public bool TryGetSettings<T>(out T outSetting) where T : PostProcessEffectSettings
        {
            outSetting = settings.OfType<T>().FirstOrDefault();
            return outSetting != null;
        }
    }

    public class PostProcessEffectSettings : ScriptableObject
    {
        public BoolParameter enabled = new BoolParameter { value = true };
    }

    public class ParameterOverride<T>
    {
        public T value;
    }

    public class BoolParameter : ParameterOverride<bool> { }

    public sealed class Bloom : PostProcessEffectSettings { }
    public sealed class Vignette : PostProcessEffectSettings { }
    public sealed class ChromaticAberration : PostProcessEffectSettings { }
    public sealed class ColorGrading : PostProcessEffectSettings { }
    public sealed class DepthOfField : PostProcessEffectSettings { }
    public sealed class Grain : PostProcessEffectSettings { }
}
