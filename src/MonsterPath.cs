/*
 * Moves a set of objects, and optionally a row of guide dots, in a loop along a path drawn through
 * corner objects. Children are found by position: child 0 holds the corners, child 1 the moving
 * objects and child 2 the clue dots. At runtime Awake builds the waypoints, measures the path,
 * collects the existing dots and gives each moving object its waypoints, then Start runs them all
 * with one shared lap time. InitFromEditor instead rebuilds the corners and recreates the dots.
 */
using DG.Tweening;
using DG.Tweening.Plugins.Core.PathCore;
using UnityEngine;

public class MonsterPath : MonoBehaviour 
{
   [SerializeField]
   private bool isPathSmooth;
   [SerializeField]
   private bool isPathClosed = true;
   [SerializeField]
   private bool showClueDots = true;
   [SerializeField]
   private float clueDotsDistance = 2.0f;
   [SerializeField]
   private float speed = 2.0f;
   [SerializeField]
   private PathCorner[] corners;
   [SerializeField]
   private MovingObject[] movingObjects;
   [SerializeField]
   private Vector3[] waypoints;
   private MovingObject[] dots;
   private float pathLength;

   private void Awake()
   {
      InitWayPoints();
      CalcPathLength();
      InitClueDots();
      InitMovingObjects();
   }

   private void InitWayPoints() {
      waypoints = new Vector3[corners.Length + (isPathClosed ? 1 : 0)];
      for (int i = 0; i < corners.Length; i++) {
         waypoints[i] = corners[i].transform.localPosition;
      }
      if (isPathClosed) {
         waypoints[waypoints.Length - 1] = waypoints [0];
      }
   }

   private void InitClueDots() {
      Transform t = transform.GetChild(2);
      dots = new MovingObject[t.childCount];
      for (int i = 0; i < dots.Length; i++) {
         dots [i] = t.GetChild (i).GetComponent<MovingObject> ();
      }
   }

   public  void InitFromEditor() {
      InitCorners();
      InitWayPoints();
      CalcPathLength();
      print ("Path length: " + pathLength);
      UpdateClueDots();
   }
   
   private void InitCorners()
   {
      var t = transform.GetChild(0);
      corners = new PathCorner[t.childCount];
   
      int i = 0;
      foreach (Transform childElement in t)
      {
         corners[i++] = childElement.GetComponent<PathCorner>();
      }
   }

   private void InitMovingObjects()
   {
      var t = transform.GetChild(1);
      movingObjects = new MovingObject[t.childCount];
      for (int i = 0; i < movingObjects.Length; i++) {
         movingObjects [i] = t.GetChild (i).GetComponent<MovingObject>();
         if (isPathClosed) {
            movingObjects [i].SetWayPoints (waypoints, isPathClosed);
         } 
         else {
            // On an open path every object starts at the first waypoint and is held back by its
            // corner's distance divided by speed, so the objects are spread out in time rather
            // than in position.
            movingObjects [i].transform.localPosition = waypoints [0];
            movingObjects [i].delayTime = corners [movingObjects [i].nextPoint].startAtOffset / speed;
            movingObjects [i].SetWayPoints (waypoints, isPathClosed, 0);
         }
      }
   }

   /// <summary>
   /// Each corner from index 1 gets its distance from corner 0 along the path; corner 0's offset is
   /// not set here. Example: corners at (0,0), (3,0) and (3,4) get offsets 3 and 7, and closing the
   /// path adds 5, for a length of 12.
   /// </summary>
   private void CalcPathLength() {
      pathLength = 0.0f;
      for (int i = 1; i < corners.Length; i++) {
         pathLength += (corners [i].transform.localPosition - corners [i - 1].transform.localPosition).magnitude;
         corners [i].startAtOffset = pathLength;
      }
      if (isPathClosed) {
         pathLength += (corners [0].transform.localPosition - corners [corners.Length - 1].transform.localPosition).magnitude;
      }
   }

   private void UpdateClueDots() {
      DestroyClueDots ();
      if (showClueDots) {
         // A length of 12 with spacing 2 gives 6 dots; a count of 0 gives an empty array.
         int cnt = Mathf.RoundToInt(pathLength / clueDotsDistance);
         print ("create: " + cnt + " clue dots");
         dots = CreateClueDots (cnt);
      }
   }

   private void DestroyClueDots() {
      Transform t = transform.GetChild(2);
      for (int i = t.childCount - 1; 0 <= i; --i)
         DestroyImmediate(t.GetChild(i).gameObject);
      dots = null;
   }

   private void Start() {
      float time = pathLength / speed;
      foreach (MovingObject o in movingObjects) {
         o.StartAnim(time, isPathSmooth);
      }
      if (showClueDots && dots != null) {
         foreach (MovingObject o in dots) {
            o.StartAnim(time, isPathSmooth);
         }
      }
   }

   private MovingObject[] CreateClueDots(int count) {
      dots = new MovingObject[count];
      float spacing = pathLength / count;
      for (int i = 0; i < dots.Length; i++) {
         dots [i] = CreateClueDotForOffset(i * spacing);
      }
      return dots;
   }

   private MovingObject CreateClueDotForOffset(float offset) {
      if (isPathClosed) {
         // Example with the corners above and offset 8: no corner offset exceeds 8, so the next
         // waypoint is the closing one at (0,0) and the previous is (3,4). Delta is 8 - 7 = 1, so
         // the dot sits one unit toward the start, at (2.4, 3.2).
         int nextWaypoint = GetNextWaypointForOffset (offset);
         int prevWaypoint = nextWaypoint == 0 ? waypoints.Length - 1 : nextWaypoint - 1;
         // The closing waypoint has no corner of its own, so its index maps to the last corner for
         // the offset lookup.
         int realPrevCorner = prevWaypoint == waypoints.Length - 1 ? corners.Length - 1 : prevWaypoint;
         var segment = waypoints [nextWaypoint] - waypoints[prevWaypoint];
         float delta = offset - corners[realPrevCorner].startAtOffset;
         Vector3 newPos = waypoints [prevWaypoint] + segment.normalized * delta;
         return CreateClueDot (nextWaypoint, newPos);
      } 
      else {
         MovingObject dot = CreateClueDot (0, waypoints [0]);
         dot.delayTime = offset / speed;
         return dot;
      }
   }

   private int GetNextWaypointForOffset(float offset) {
      for (int i = 1; i < corners.Length; i++) {
         if (corners [i].startAtOffset > offset) {
            return i;
         }
      }
      // When no corner lies beyond the offset, the point is on the closing segment: the extra last
      // waypoint for a closed path, waypoint 0 otherwise.
      return corners.Length == waypoints.Length ? 0 : waypoints.Length - 1;
   }

   private MovingObject CreateClueDot(int nextWP, Vector3 pos) {
      MovingObject o = (GameObject.Instantiate(Resources.Load("ClueDot"), Vector3.zero, Quaternion.identity) as GameObject).GetComponent<MovingObject>();
      o.transform.parent = transform.GetChild(2);
      o.transform.localPosition = pos;
      o.SetWayPoints (waypoints, isPathClosed, nextWP);
      return o;
   }
}
