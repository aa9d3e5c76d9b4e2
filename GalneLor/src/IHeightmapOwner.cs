/*
 * Lets an implementer supply Perlin noise settings, one getter per parameter, including per-axis
 * factors.
 */
namespace GalneLor
{
	public interface IHeightmapOwner
	{
		int GetPerlinNoiseOctavesCount();
		float GetPerlinNoisePersistence();
		float GetPerlinNoiseFrequency();
		float GetPerlinNoiseAmplitude();
		float GetPerlinNoiseXFactor();
		float GetPerlinNoiseYFactor();
	}
}
