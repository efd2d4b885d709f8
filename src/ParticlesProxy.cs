using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays one-shot particle effects for level objects, which may be destroyed right after. Each
/// prefab gets one instance, made on first use with its emission rate scaled by
/// GraphicsQualityManager.SpawnParticlesRatio, and then moved and restarted on every call.
/// </summary>
public class ParticlesProxy : MonoBehaviour
{
	private Dictionary<ParticleSystem, ParticleSystem> instances = new Dictionary<ParticleSystem, ParticleSystem>();
	
	public void PlayParticles(ParticleSystem prefab, Vector3 position, Quaternion rotation)
	{
		ParticleSystem instance;
		if (!instances.TryGetValue(prefab, out instance))
		{
			instance = Instantiate(prefab, position, rotation) as ParticleSystem;
			instance.emissionRate *= GraphicsQualityManager.SpawnParticlesRatio;
			instances[prefab] = instance;
		}
		
		instance.transform.position = position;
		instance.transform.rotation = rotation;
		instance.Stop();
		instance.Play();
	}
}
