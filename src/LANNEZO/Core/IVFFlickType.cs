/*
 * Classifies a swipe from its start and end positions into a VFFlickDirection, using a threshold.
 */
using UnityEngine;

namespace LANNEZO.Core
{
    public interface IVFFlickType
    {
        VFFlickDirection GetDirection(Vector3 startPosition, Vector3 endPosition, float threshold);
    }
}
