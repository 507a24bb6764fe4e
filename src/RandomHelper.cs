using UnityEngine;

public static class RandomHelper
{
    public static float GetRandomFloat(float min, float max)
    {
        return Random.Range(min, max);
    }
}
