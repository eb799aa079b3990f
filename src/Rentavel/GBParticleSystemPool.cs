/*
 * A GBPool of GBPooledParticleSystem items; all pooling behavior comes from GBPool.
 */
using UnityEngine;

namespace Rentavel {
public class GBParticleSystemPool : GBPool<GBPooledParticleSystem> {}
} // namespace
