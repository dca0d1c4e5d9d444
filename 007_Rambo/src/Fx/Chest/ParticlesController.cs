/*
 * Destroys every GameObject in the inspector-assigned Particles array when StopParticles is
 * called.
 */
using UnityEngine;

namespace Rambo.Fx.Chest
{
	public class ParticlesController : MonoBehaviour
	{
		public GameObject[] Particles;

		public void StopParticles()
		{
			foreach (var particle in Particles)
			{
				Destroy(particle);
			}
		}
	}
}
