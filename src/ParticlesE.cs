/// <summary>
/// Particle kinds, whose numbers index ParticleHelper.particles in SpawParticle.
/// </summary>
public enum ParticlesE {
	CannonBallHit
}
