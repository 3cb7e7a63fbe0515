/*
 * Runs one object around a waypoint list with a looping DOTween sequence after an optional start
 * delay; MonsterPath supplies the waypoints, the delay and the lap time.
 */
using DG.Tweening;
using UnityEngine;

public class MovingObject : MonoBehaviour
{
   [SerializeField]
   private Vector3[] waypoints;
   [SerializeField]
   private bool isClosed;
   public int nextPoint;
   private Sequence sequence;
   public float delayTime;

   /// <summary>
   /// Copies orgPath rotated to begin at np, or at nextPoint when np is negative, so np must be a
   /// valid index: points A, B, C with np 1 give B, C, A. A closed path also ends at the object's
   /// current local position, so each lap finishes where it began.
   /// </summary>
   public void SetWayPoints(Vector3[] orgPath, bool isClosed, int np = -1) {
      this.isClosed = isClosed;
      if (0 > np)
         np = nextPoint;
      if (isClosed) {
         waypoints = new Vector3[orgPath.Length + 1];
         waypoints [waypoints.Length - 1] = this.transform.localPosition;
      } 
      else {
         waypoints = new Vector3[orgPath.Length];
      }
      int i = np;
      for (int s = 0; s < orgPath.Length; s++) {
         this.waypoints [s] = orgPath [i];
         i = (i + 1) % orgPath.Length;
      }
   }

   public void StartAnim(float time, bool isPathSmooth) {
      StartCoroutine (StartAnimDelayed (isPathSmooth, time));
   }

   private System.Collections.IEnumerator StartAnimDelayed(bool isPathSmooth, float time) {
      yield return new WaitForSeconds (delayTime);
      RunAnim (isPathSmooth, time);
   }

	private void RunAnim(bool isPathSmooth, float time)
   {
      if (sequence == null) {
          CreateSequence (isPathSmooth, time);
      }
      else {
          sequence.Restart();
      }
      sequence.Play();
   }

   private void CreateSequence(bool isPathSmooth, float time) {
      PathType pt = isPathSmooth ? PathType.CatmullRom : PathType.Linear;
      sequence = DOTween.Sequence();
      sequence.Append(transform.DOLocalPath(waypoints, time, pt, PathMode.TopDown2D, 5, Color.grey).SetEase(Ease.Linear));
      // The sequence loops forever and is kept after it finishes, so RunAnim can restart it
      // instead of building a new one.
      sequence.SetLoops(-1);
      sequence.SetAutoKill(false);
   }

   public void PositionToWaipoint() {
     Transform t = transform.parent.parent.GetChild(0).GetChild(nextPoint);
     transform.position = t.position;
   }
}
