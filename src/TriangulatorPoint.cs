using UnityEngine;

/// <summary>
/// Marks a corner of the outline that CreateMesh fills; the corners go in the order they were
/// made.
/// </summary>
public class TriangulatorPoint : MonoBehaviour
{
}
