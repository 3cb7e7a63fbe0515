/*
 * Path corner with a scene icon; MonsterPath stores its distance along the path here.
 */
using UnityEngine;

public class PathCorner : MonoBehaviour {
   public float startAtOffset;

   private void OnDrawGizmos() {
      Gizmos.DrawIcon(transform.position, "path_corner.png", true);
   }
}
