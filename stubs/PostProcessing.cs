// Stand-in for the engine's post-processing package: a volume whose profile holds grain and chromatic aberration.
using System.Collections.Generic;

namespace UnityEngine.Rendering.PostProcessing
{
    public class FloatParameter
    {
        public float value;
    }

    public class PostProcessEffectSettings
    {
        public FloatParameter intensity = new FloatParameter();
    }

    public class Grain : PostProcessEffectSettings { }

    public class ChromaticAberration : PostProcessEffectSettings { }

    public class PostProcessProfile : Object
    {
        /// <summary>
        /// Every new profile already holds a Grain and a ChromaticAberration, so TryGetSettings
        /// finds both, while a new package profile holds none.
        /// </summary>
        public List<PostProcessEffectSettings> settings = new List<PostProcessEffectSettings> { new Grain(), new ChromaticAberration() };
        public bool TryGetSettings<T>(out T outSetting) where T : PostProcessEffectSettings
        {
            foreach (PostProcessEffectSettings s in settings)
            {
                if (s is T t)
                {
                    outSetting = t;
                    return true;
                }
            }
            outSetting = null;
            return false;
        }
    }

    public class PostProcessVolume : MonoBehaviour
    {
        public PostProcessProfile profile;
    }
}
