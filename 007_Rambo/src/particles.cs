using UnityEngine;

/// <summary>
/// Logs the position of one particle from the assigned system every frame.
/// </summary>
public class particles : MonoBehaviour
{
    public ParticleSystem p_System;
    /// <summary>
    /// The buffer holds one particle, so GetParticles fills at most one.
    /// </summary>
    ParticleSystem.Particle[] _partilce = new ParticleSystem.Particle[1];

    // Update is called once per frame
    void Update()
    {
        p_System.GetParticles(_partilce);
        Debug.Log(_partilce[0].position);
    }
}
