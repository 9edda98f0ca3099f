/*
 * Turns WASD key events into a flat move direction and hands it, turned by -45 degrees, to the
 * assigned HumanControl every frame.
 */
using UnityEngine;

public class HumanPlayerControl_Test : MonoBehaviour
{
    #region 权限类型

    [SerializeField]
    private HumanControl humanControl;//角色控制

    #endregion

    private Vector3 moveDirection = Vector3.zero;//移动向量

    void Start()
    {

    }

    void Update()
    {
        #region 按键W
        // A key-down sets its axis and a key-up zeroes it, so the last key pressed on an axis
        // wins, and releasing either key stops that axis even if the other is still held.
        if (Input.GetKeyDown(KeyCode.W))
        {
            Debug.Log("W!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
            moveDirection.z = 1.0f;
        }

        if (Input.GetKeyUp(KeyCode.W))
        {
            moveDirection.z = 0;
        }
        #endregion

        #region 按键S
        if (Input.GetKeyDown(KeyCode.S))
        {
            moveDirection.z = -1.0f;
        }

        if (Input.GetKeyUp(KeyCode.S))
        {
            moveDirection.z = 0;
        }
        #endregion

        #region 按键A
        if (Input.GetKeyDown(KeyCode.A))
        {
            moveDirection.x = -1.0f;
        }

        if (Input.GetKeyUp(KeyCode.A))
        {
            moveDirection.x = 0;
        }
        #endregion

        #region 按键D
        if (Input.GetKeyDown(KeyCode.D))
        {
            moveDirection.x = 1.0f;
        }

        if (Input.GetKeyUp(KeyCode.D))
        {
            moveDirection.x = 0.0f;
        }
        #endregion

        // Keeps diagonals at unit length: W plus D gives (1,0,1), which is stored as about
        // (0.71,0,0.71), while a zero vector stays zero.
        moveDirection = moveDirection.normalized;

        Debug.Log(moveDirection);

        humanControl.Move(DirectionRotate(moveDirection, -45), true);
    }



    private Vector3 DirectionRotate(Vector3 inputDirection, float rotateAngle)//向量轉向
    {
        Vector3 resultDirection = Vector3.zero;

        // Converts degrees to radians and rotates in the XZ plane; with -45, W's (0,0,1) becomes
        // about (0.71,0,0.71).
        float theta = 0.017453292f * rotateAngle;

        resultDirection.x = (inputDirection.x * Mathf.Cos(theta)) - (inputDirection.z * Mathf.Sin(theta));
        resultDirection.z = inputDirection.x * Mathf.Sin(theta) + inputDirection.z * Mathf.Cos(theta);

        return resultDirection;
    }
}
