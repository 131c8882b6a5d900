// Stand-ins for two parts of the Infinite Runner Engine (MoreMountains.InfiniteRunnerEngine). Both
// draw, a scrolling background and particles, and no renderer is rebuilt: they only hold what is set.
using UnityEngine;

namespace MoreMountains.InfiniteRunnerEngine
{
    public class ParallaxOffset : MonoBehaviour { }

    public class ParticleScaler : MonoBehaviour
    {
        public float particleScale = 1;
    }
}
