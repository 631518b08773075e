/*
 * Marker component with no members; BallPathRenderer moves the objects that carry it to draw the
 * predicted path.
 */
using UnityEngine;

namespace Ball
{
	public class PathPoint : MonoBehaviour {
	}
}
