/*
 * Collects steering and throttle from on-screen buttons, W/A/S/D keys and a touch joystick, and
 * exposes them as the public steerInput, motorInput and moveDirection fields for other code to
 * read. Button and key handlers only set held flags, or zero an axis on release. Update then eases
 * each held axis toward -1 or 1 and runs the touch joystick pass. In that pass one finger at a
 * time owns the Joystick component, and its fingerId is recorded until that finger ends or is
 * canceled.
 */
using UnityEngine; 
using UnityEngine.UI; 

public class MobileController : MonoBehaviour 
{ 
    #region Variables. 

    [SerializeField] 
    private GameObject equipmentBackpackMenuGO; 
    [SerializeField] 
    private GameObject suppliesShopMenuGO; 

    [SerializeField] 
    private int defaultControllerTypeIndex = 0; 
     
    // Mobile Controller type exists #1, #2, #3. 
    // The index used to load mobile controller. 
    [SerializeField] 
    private GameObject mobileControllerUIsRoot; 

    [SerializeField] 
    private GameObject mobileControllerUIs_Type1; 
    [SerializeField] 
    private GameObject mobileControllerUIs_Type2; 
    [SerializeField] 
    private GameObject mobileControllerUIs_Type3; 

    [SerializeField] 
    private GameObject mobileControllerUIs_Type1_PauseMenu; 

    [SerializeField] 
    private GameObject mobileControllerUIs_Type2_PauseMenu; 

    [SerializeField] 
    private GameObject mobileControllerUIs_Type3_PauseMenu; 


    public float steerInput = 0.0f; 
    public float motorInput = 0.0f; 

    [SerializeField] 
    private float steerInputSpeed = 2.0f; 
    [SerializeField] 
    private float motorInputSpeed = 2.0f; 


    private bool isLeft = false; 
    private bool isRight = false; 
    private bool isUp = false; 
    private bool isDown = false; 

    private int nowControllerTypeIndex = 0; 

    // used to convert screen coordinates to NGUI camera coordinates 
    [SerializeField] 
    private Camera nguiCamera; 
    public Vector3 moveDirection;       // Joystick parameter. 
    [SerializeField] 
    private Joystick joystick; 
    public bool isTouchingJoystick = false;  //Joystick allow para. 
    /// <summary>
    /// 99 marks that no finger owns the joystick; Joystick() only lets a new touch take it while
    /// the value is 99.
    /// </summary>
    public int touchingJoystickID = 99;      //Joystick ID. 
     
    #endregion 

    // Use this for initialization 
    void Awake () 
    { 
        // Init mobile controller type. 
        nowControllerTypeIndex = defaultControllerTypeIndex; 
        PlayerInformation.UsingControllerType = nowControllerTypeIndex; 

        if (GameManager.gameState == GameState.WaittingRoom)
		{ 
            // Invoke finds ActiveJoystick by its name string, so renaming that method stops the
            // call without a compile error. The joystick is shown only in the waiting room state,
            // 0.1 seconds after Awake.
            this.Invoke("ActiveJoystick", 0.1f); 
        }
    } 

    private void ActiveJoystick()
    {
        joystick.gameObject.SetActive(true);
    }

    /// <summary>
    /// Clears the same state as HideUI without hiding the UI. Unity also calls a method named Reset
    /// on a MonoBehaviour in the editor when the component is added or reset.
    /// </summary>
    public void Reset()
    {
        isLeft = false;
        isRight = false;
        isUp = false;
        isDown = false;

        steerInput = 0;
        motorInput = 0;
    }

    public void ShowUI()          //Show mobile controller. 
    { 
        mobileControllerUIsRoot.SetActive(true); 
    } 

    // Use this for hideing mobile controller. 
    public void HideUI() 
    { 
        mobileControllerUIsRoot.SetActive(false); 
         
        // Init Mobile Controller state value. 
        isLeft = false; 
        isRight = false; 
        isUp = false; 
        isDown = false; 
        steerInput = 0.0f; 
        motorInput = 0.0f; 
    } 

    public void ButtonDown_Left() 
    { 
        isLeft = true; 
    } 

    /// <summary>
    /// Releasing either steering button zeroes steerInput even if the opposite button is still
    /// held; that side then eases up again from 0 on the next Update. The other release handlers
    /// and the key-up checks in Update work the same way.
    /// </summary>
    public void ButtonUp_Left() 
    { 
       isLeft = false; 
       steerInput = 0.0f; 
    } 

    public void ButtonDown_Right() 
    { 
        isRight = true; 
    } 

    public void ButtonUp_Right() 
    { 
        isRight = false; 
        steerInput = 0.0f; 
    } 

    public void ButtonDown_Up() 
    { 
        isUp = true; 
    } 

    public void ButtonUp_Up() 
    {
        isUp = false; 
        motorInput = 0.0f; 
    } 

    public void ButtonDown_Down() 
    { 
        isDown = true; 
    } 

    public void ButtonUp_Down() 
    { 
        isDown = false; 
        motorInput = 0.0f; 
    } 

    // Update is called once per frame 
    void Update () 
    { 
        // handling keyboard input
        if (Input.GetKeyDown(KeyCode.A)) 
        { 
            isLeft = true; 
        } 
        if (Input.GetKeyUp(KeyCode.A)) 
        { 
            isLeft = false; 
            steerInput = 0.0f; 
        } 
        if (Input.GetKeyDown(KeyCode.D)) 
        { 
            isRight = true; 
        } 
        if (Input.GetKeyUp(KeyCode.D)) 
        { 
            isRight = false; 
            steerInput = 0.0f; 
        } 
        if (Input.GetKeyDown(KeyCode.W)) 
        { 
            isUp = true; 
        } 
        if (Input.GetKeyUp(KeyCode.W)) 
        { 
            isUp = false; 
            motorInput = 0.0f; 
        } 
        if (Input.GetKeyDown(KeyCode.S)) 
        { 
            isDown = true; 
        } 
        if (Input.GetKeyUp(KeyCode.S)) 
        { 
            isDown = false; 
            motorInput = 0.0f; 
        } 
  
        this.Joystick(); 
        if (isLeft) 
        { 
            // Mathf.Lerp moves a fixed fraction of the remaining gap each frame, so the axis
            // approaches the target without overshooting. Example: speed 2 at 0.016 s per frame
            // gives a fraction of 0.032, so from 0 the first frame reaches -0.032 and the next
            // -0.063. Lerp clamps the fraction to 1, so a long frame snaps to the target.
            steerInput = Mathf.Lerp(steerInput, -1.0f, Time.deltaTime * steerInputSpeed); 
        } 
        // With both flags held, both lerps run in the same frame, left first, then right pulling
        // the result back toward 1.
        if (isRight) 
        { 
            steerInput = Mathf.Lerp(steerInput, 1.0f, Time.deltaTime * steerInputSpeed); 
        } 
        if (isUp) 
        { 
            motorInput = Mathf.Lerp(motorInput, 1.0f, Time.deltaTime * motorInputSpeed); 
        } 
        if (isDown) 
        { 
            motorInput = Mathf.Lerp(motorInput, -1.0f, Time.deltaTime * motorInputSpeed); 
        } 
    } 


    private void Joystick()            //Joystick control.  
    { 
        // The pass is skipped only when nobody is touching and the joystick object is inactive;
        // moveDirection is zeroed so an old value does not keep driving.
        if ((isTouchingJoystick == false) && (joystick.gameObject.activeSelf == false))                   //if not touching or setactive. 
        {
            this.moveDirection = Vector3.zero;
            return;
        }

        // Done lazily on the first pass, so the joystick's resting position is read from where its
        // background sits at that moment.
        if (joystick.isInitialized == false) 
            joystick.Initialized(); 
  
        int tTouchCount = Input.touchCount; 
  
        for (int i = 0; i < tTouchCount; i++) 
        { 
             if(Input.GetTouch(i).phase == TouchPhase.Began)                        //Begin touch       
            { 
                // A new touch claims the joystick only in the bottom-left quarter of the screen,
                // and only while no finger owns it.
                if (Input.GetTouch(i).position.x < Screen.width * 0.5)                  //left screen 
                { 
                    if(Input.GetTouch(i).position.y < Screen.height * 0.5)              //bottom screen 
                    { 
                        if (touchingJoystickID == 99)                                   //Joystick not moved. 
                        { 
                            isTouchingJoystick = true; 
                            touchingJoystickID = Input.GetTouch(i).fingerId;            //Joystick control by fingerID. 
  
                            // The touch position is a Vector2, so it reaches ScreenToWorldPoint
                            // with z 0.
                            this.moveDirection =                                        //Joystick direction calculated.(UpdateJoystick_Began) 
                                joystick.UpdateJoystick_Began(nguiCamera.ScreenToWorldPoint(Input.GetTouch(i).position)); 
                        } 
                    } 
                } 
            } 
            else if (Input.GetTouch(i).phase == TouchPhase.Moved)                   //Moved touch 
            { 
                  // Stationary touches match no branch, so moveDirection keeps the value from the
                  // last Began or Moved.
                  if (Input.GetTouch(i).fingerId == touchingJoystickID)             //when finger Index match. 
                    { 
                        this.moveDirection =                                        //Joystick direction calculated.(UpdateJoystick_Moved) 
                           joystick.UpdateJoystick_Moved(nguiCamera.ScreenToWorldPoint(Input.GetTouch(i).position)); 
                    } 
            } 
            else if (Input.GetTouch(i).phase == TouchPhase.Ended || Input.GetTouch(i).phase == TouchPhase.Canceled)   //Ended touch   
            { 
                if (Input.GetTouch(i).fingerId == touchingJoystickID)               //when finger Index match. 
                { 
                    // Both the Ended and Canceled phases free the stick, so a new touch can take
                    // it afterwards.
                    isTouchingJoystick = false;                                     //Joystick setting. 
                    touchingJoystickID = 99; 
                    // ResetPosition snaps both textures back to the origin, but moveDirection is
                    // not cleared here and keeps its last value until another branch or the early
                    // return changes it.
                    joystick.ResetPosition(); 
                }                
            } 
        } 
    }

    /// <summary>
    /// Mouse version of the joystick pass. On the press frame GetMouseButtonDown and GetMouseButton
    /// are both true, so Began and then Moved run in the same frame. Press and hold count only over
    /// the left half of the screen, while a release anywhere resets the stick. touchingJoystickID
    /// is not used here.
    /// </summary>
    private void Joystick_PCTest() 
    { 
        if (Input.mousePosition.x < Screen.width * 0.5f) 
        { 
            if (Input.GetMouseButtonDown(0)) 
            { 
                isTouchingJoystick = true; 
                this.moveDirection =  
                    joystick.UpdateJoystick_Began(nguiCamera.ScreenToWorldPoint(Input.mousePosition)); 
            } 
  
            if (Input.GetMouseButton(0)) 
            { 
                this.moveDirection =  
                    joystick.UpdateJoystick_Moved(nguiCamera.ScreenToWorldPoint(Input.mousePosition)); 
            } 
        } 
  
        if (Input.GetMouseButtonUp(0)) 
        { 
            isTouchingJoystick = false; 
            joystick.ResetPosition();             
        } 
    }     
} 
