/*
 * Shows or hides a UI object by moving it instead of deactivating it: Hide parks it 10000 units up
 * in world space, and Show restores the local position captured on first use.
 */
using UnityEngine;

public class NGUIGameObject : MonoBehaviour
{
    private bool isIntialized;
    private Vector3 _originPosition;

    public bool isShow;
    [SerializeField]
    private bool dontHideAtStart;

    void Start()
    {
        Initialized_NGUIGameObject();
        if (!dontHideAtStart)
        {
            Hide();
        }
        else
        {
            Show();
        }
    }

    /// <summary>
    /// Runs only once, so a Show or Hide called before Start still captures the original position
    /// first.
    /// </summary>
    private void Initialized_NGUIGameObject()
    {
        if (!isIntialized)
        {
            isIntialized = true;
            _originPosition = this.transform.localPosition;
        }
    }


    public void Show()
    {
        isShow = true;
        Initialized_NGUIGameObject();
        this.transform.localPosition = _originPosition;
    }

    public void Hide()
    {
        isShow = false;
        Initialized_NGUIGameObject();
        this.transform.position = Vector3.up * 10000;
    }
}
