// Stands in for the Unity engine: particles, animation, sound and asset bundles; nothing is drawn or heard.
namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public bool useWorldSpace;
		public float minEmission, maxEmission;
	}

	public class ParticleSystem : Component { }
	public class Animator : Behaviour { }
	public class Animation : Behaviour { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip) { Debug.Log("Sound: " + clip.name); }
	}

	// Nothing ships in a bundle.
	public class AssetBundle : Object
	{
		public Object mainAsset { get; }
	}
}
