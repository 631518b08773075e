/*
 * An empty component type that adds no behaviour to its object.
 */
using UnityEngine;

public class HoopNet : MonoBehaviour {
}
