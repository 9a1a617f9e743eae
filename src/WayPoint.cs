/*
 * Marks a point with an editor gizmo sphere of radius 0.1, drawn white until ChangeColor sets
 * another color.
 */
using UnityEngine;

public class WayPoint : MonoBehaviour
{
    private Transform _cachedTransform;

    private Color gizmoColor = Color.white;

	public Transform CachedTransform 
	{
		get 
		{ 
			return _cachedTransform; 
		}
	}

    void OnEnable()
    {
        // CachedTransform stays null until the first OnEnable.
        _cachedTransform = transform;
    }

	 // Gizmo display
     private void OnDrawGizmos()
     {
         // Point display
         Gizmos.color = gizmoColor;
         Gizmos.DrawSphere(transform.position, 0.1f); // default 0.1f
     }

     public void ChangeColor(Color color)
     {
         gizmoColor = color;
     }
}
