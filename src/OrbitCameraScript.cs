/*
 * Orbits its object around Target while the left mouse button is held, turning around world up for
 * mouse X and tilting for mouse Y.
 */
using UnityEngine;

public class OrbitCameraScript : MonoBehaviour {

  public GameObject Target;
  public float yminLimit = -0.1f, ymaxLimit = 0.1f;
  public float RotateAmount = 15f;
	
  /// <summary>
  /// LateUpdate applies the orbit after this frame's other updates have moved the target.
  /// </summary>
  void LateUpdate() 
  {
    OrbitCamera();  
  }
 
  public void OrbitCamera()
  {
    bool down = Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl);
    if (Input.GetMouseButton(0))
    {
      
      var targetPosition = Target.transform.position;
		Debug.Log("target"+targetPosition);
      float h = Input.GetAxis("Mouse X") * RotateAmount;
      float v = Input.GetAxis("Mouse Y") * RotateAmount;

      // Horizontal mouse motion becomes the y_rotate spin and vertical motion the x_rotate tilt.
      OrbitCamera(targetPosition, h, v);
    }
  }

  public void OrbitCamera(Vector3 target, float y_rotate, float x_rotate)
  {
    var rot = transform.eulerAngles;
    // Clearing roll first stops it from building up across repeated RotateAround calls.
    rot.z = 0;
    transform.eulerAngles = rot;
    transform.RotateAround(target, Vector3.up, y_rotate);
    // Rotates around the camera's own left axis, then LookAt points the view back at the target.
    transform.RotateAround(target, -transform.right, x_rotate);
    transform.LookAt(target); // keep camera focused
  }
}
