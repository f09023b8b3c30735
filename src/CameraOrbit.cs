using UnityEngine;


/// <summary>
/// Orbits, zooms and pans around a target. Rotation and distance are eased toward desired values
/// every frame instead of being set directly.
/// </summary>
[ AddComponentMenu( "Camera-Control/CameraOrbit" ) ]
public class CameraOrbit : MonoBehaviour
{
   public Transform target;
   public Vector3 targetOffset;
   public float distance = 5.0f;
   public float maxDistance = 50f;
   public float minDistance = 0.1f;
   public float xSpeed = 200.0f;
   public float ySpeed = 200.0f;
   public int yMinLimit = -180;
   public int yMaxLimit = 180;
   public int zoomRate = 2;
   public float minPanSpeed = 0.02f;
   public float maxPanSpeed = 0.5f;
   public float zoomDampening = 4.0f;
   private float panSpeed;
   private float xDeg = 0.0f;
   private float yDeg = 0.0f;
   private float currentDistance;
   private float desiredDistance;
   private Quaternion currentRotation;
   private Quaternion desiredRotation;
   private Quaternion rotation;
   private Vector3 position;
   
   void Start() { Init(); }
   void OnEnable() { Init(); }
   
   public void Init()
   {
      //	If there is no target, create a temporary target at the world origin
      if ( !target )
      {
         GameObject go = new GameObject("Cam Target");
         go.transform.position = Vector3.zero;
         target = go.transform;
      }
      
      // Face the target before measuring, so the starting distance and rotations all describe a
      // camera already looking at it.
      transform.LookAt(target);

      distance = Vector3.Distance(transform.position, target.position);
      currentDistance = distance;
      desiredDistance = distance;

      //be sure to grab the current rotations as starting points.
      position = transform.position;
      rotation = transform.rotation;
      currentRotation = transform.rotation;
      desiredRotation = transform.rotation;

      // The start angles are the camera's own yaw and pitch, the pitch signed (-180..180) so
      // that the limits and ClampAngle read it as the rotation does.
      xDeg = transform.eulerAngles.y;
      yDeg = transform.eulerAngles.x;
      if (yDeg > 180)
      {
         yDeg -= 360;
      }
      // Pan speed scales linearly with distance. With the defaults, a distance of 25.05 gives 0.48
      // * 0.5 + 0.02 = 0.26.
      panSpeed = ((maxPanSpeed - minPanSpeed) * ((currentDistance - minDistance) / (maxDistance - minDistance)) + minPanSpeed);
   }

   /*
    * Camera logic on LateUpdate to only update after all character movement logic has been handled.
    */
   void LateUpdate()
   {
      // Zoom
      if (((Input.GetMouseButton(2)&&Input.GetKey(KeyCode.LeftAlt)&&Input.GetKey(KeyCode.LeftControl))||(Input.GetMouseButton(0)&&Input.GetKey(KeyCode.LeftAlt))||(Input.GetMouseButton(0)&&Input.GetKey(KeyCode.RightAlt))))
      {
         // The step is proportional to the current distance. With zoomRate 2 the constant factor
         // is 2*2*2*0.125 = 1, so this subtracts MouseY * deltaTime * |distance|.
         desiredDistance -= Input.GetAxis("Mouse Y") * 2*zoomRate * Time.deltaTime * zoomRate * 0.125f * Mathf.Abs(desiredDistance);
      }
      // Rotate camera along X and Y axis
      else if (Input.GetMouseButton(1)&&!Input.GetKey(KeyCode.LeftControl)&&!Input.GetKey(KeyCode.RightControl))
      {
         xDeg += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
         yDeg -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
         yDeg = ClampAngle(yDeg, yMinLimit, yMaxLimit);
         desiredRotation = Quaternion.Euler(yDeg, xDeg, 0);
         currentRotation = transform.rotation;
         // Lerps from the actual rotation toward the desired one, so the camera eases rather than
         // snapping.
         rotation = Quaternion.Lerp(currentRotation, desiredRotation, Time.deltaTime * zoomDampening);
         transform.rotation = rotation;
      }
      // Pan
      else if (Input.GetMouseButton(2)||(Input.GetMouseButton(0)&&Input.GetKey(KeyCode.LeftControl))||(Input.GetMouseButton(0)&&Input.GetKey(KeyCode.RightControl)))
      {
         // Recomputed on every pan because the distance changes while zooming.
         panSpeed = ((maxPanSpeed - minPanSpeed) * ((currentDistance - minDistance) / (maxDistance - minDistance)) + minPanSpeed);

         // Aligns the target with the camera so that Space.Self right is the camera's right. The
         // vertical move uses the camera's up axis in world space.
         target.rotation   = transform.rotation;
         target.Translate    ( Vector3.right *      (-Input.GetAxis("Mouse X")) * (panSpeed), Space.Self);
         target.Translate    ( transform.up  * (-Input.GetAxis("Mouse Y")) * (panSpeed), Space.World);
      }
      
      // Set Distance to Desired Distance
      desiredDistance -= Input.GetAxis("Mouse ScrollWheel") * zoomRate * Mathf.Abs(desiredDistance);
      //clamp the zoom min/max
      desiredDistance = Mathf.Clamp(desiredDistance, minDistance, maxDistance);
      // For smoothing of the zoom, lerp distance
      currentDistance = Mathf.Lerp(currentDistance, desiredDistance, Time.deltaTime * zoomDampening);
      // Calculate position based on the new currentDistance
      position = target.position - (rotation * Vector3.forward * currentDistance + targetOffset);
      // Places the camera currentDistance behind the target along `rotation`, which changes only
      // while rotating. The offset is subtracted from that position.
      transform.position = position;
   }
   
   /*
    * Helper that clamps the Angle of a coordinate.
    */
   private static float ClampAngle(float angle, float min, float max)
   {
      // Only one turn is unwrapped, and only beyond ±360. The result is then pinned to the limits.
      if (angle < -360)
      {
         angle += 360;
      }
      if (angle > 360)
      {
         angle -= 360;
      }
      return Mathf.Clamp(angle, min, max);
   }
}
