/*
 * Drives a two-part on-screen stick. The background follows the first touch but stays within 0.2
 * world units of its resting origin, and the top follows the finger but stays within 0.2 units of
 * the background. A touch start goes through UpdateJoystick_Began, drags go through
 * UpdateJoystick_Moved, and release goes through ResetPosition. Initialized is expected to run
 * once before these, since originPosition is read from the background there. Both update methods
 * turn the background-to-top offset into a ground-plane direction, with screen y mapped onto z.
 */
using UnityEngine; 
  
public class Joystick : NGUIGameObject { 
  
    [SerializeField] 
    private Camera nguiCamera; 
     
    public Transform joystick_Texture1; //Joystick BG. 
    public Transform joystick_Texture2; //Joystick BG2. 
  
    public Vector3 originPosition;  // Joystick Origin Position. 
    private Vector3 direction; 
  
    private bool lockDirection = false; // When directed, the top is locked to the direction. 
    /// <summary>
    /// Measured before the top is clamped, so it can exceed 0.2: a top dragged 0.3 from the
    /// background reports 0.3 while being drawn at 0.2. ResetPosition sets it back to 0.
    /// </summary>
    private float centerDistance = 0.0f;        //Distance between the center. 
  
    public bool isInitialized = false; //in Onetime Called the Initialized func after Touch and Allow para. 

    public void Initialized() 
    { 
        isInitialized = true; 
        originPosition = joystick_Texture1.position; 
        ResetPosition(); 
    } 
     

    public Vector3 UpdateJoystick_Began(Vector3 screenToWorldPoint) 
    { 
        Vector3 wPos = screenToWorldPoint; 
  
        //When joystick BG move on original location. 
        Vector3 originToFinger = wPos - originPosition;  
        // Example with the origin at (0,0): a touch at (0.5,0) is 0.5 away, so the background goes
        // to (0.2,0) while the top is placed at the touch itself.
        if (originToFinger.magnitude > 0.2f) 
        { 
            Vector3 distance = originToFinger.normalized * 0.2f; 
            wPos = originPosition + distance;     
        } 
  
        SetPosition(wPos, screenToWorldPoint); 
  
        centerDistance = (joystick_Texture2.position - joystick_Texture1.position).magnitude; 
  
        //When joystick top move on joystick BG range. 
        if (centerDistance > 0.2f) 
        { 
            Vector3 joyToFinger = joystick_Texture2.position - joystick_Texture1.position;  //조이스틱 배경에서 손가락까지의 벡터 
            Vector3 distance = joyToFinger.normalized * 0.2f; 
            joystick_Texture2.position = joystick_Texture1.position + distance; 
        } 
  
        // Only x and z of the stored direction are written, and y keeps its default 0. The
        // example's offset (0.2,0) returns (1,0,0). A touch exactly on the background centre gives
        // a zero offset, which normalized turns into a zero vector.
        Vector3 wPosToCenterPos = joystick_Texture2.position - joystick_Texture1.position;  
        direction.x = wPosToCenterPos.x;        
        direction.z = wPosToCenterPos.y; 
        return direction.normalized; 
    } 
  
    public Vector3 UpdateJoystick_Moved(Vector3 screenToWorldPoint)           
    { 
        Vector3 wPos = screenToWorldPoint; 
        // Only the top moves here; the background keeps the place chosen in UpdateJoystick_Began
        // until ResetPosition.
        SetPosition(wPos); 
  
        //When joystick move on a little distance. 
        if (((joystick_Texture2.position - joystick_Texture1.position).magnitude) > 0.05f) 
        { 
            lockDirection = false; 
        } 
  
        centerDistance = (joystick_Texture2.position - joystick_Texture1.position).magnitude; 
  
        //When joystick top move on joystick BG range. 
        if (centerDistance > 0.2f) 
        { 
            Vector3 joyToFinger = joystick_Texture2.position - joystick_Texture1.position; 
            Vector3 distance = joyToFinger.normalized * 0.2f; 
            joystick_Texture2.position = joystick_Texture1.position + distance; 
        }      
  
        if (lockDirection == false) 
        { 
            Vector3 wPosToCenterPos = joystick_Texture2.position - joystick_Texture1.position; 
            direction.x = wPosToCenterPos.x; 
            direction.z = wPosToCenterPos.y; 
            return direction.normalized; 
        } 
  
        // While lockDirection is true, the last stored direction is returned as is, without being
        // normalized again.
        return direction; 
    } 
  
    public float GetCenterDistance()        
    { 
        return centerDistance; 
    } 
     
     
    /// <summary>
    /// Both overloads take Vector2, so the incoming Vector3 loses its z and the textures are placed
    /// at z 0.
    /// </summary>
    void SetPosition(Vector2 startPointPosition, Vector2 nowPointPosition) 
    { 
        joystick_Texture1.position = startPointPosition; 
        joystick_Texture2.position = nowPointPosition; 
    } 
  
    void SetPosition(Vector2 nowPointPosition) 
    { 
        joystick_Texture2.position = nowPointPosition; 
    } 
     
    public void ResetPosition() 
    { 
        joystick_Texture1.position = originPosition; 
        joystick_Texture2.position = originPosition; 
        centerDistance = 0.0f; 
        lockDirection = false; 
    } 
} 
