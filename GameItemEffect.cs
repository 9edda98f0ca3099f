/*
 * Gives an item a looping visual effect. Float and RotateAndFloat start a TweenPosition in Start
 * that moves the object between local y 0 and 0.3. Float alternates direction through floatState,
 * and each call retargets the tween and restarts it from the beginning. Play and Stop switch this
 * component and the tween together.
 */
using UnityEngine;

public class GameItemEffect : MonoBehaviour {

    private Transform myTransform;

    enum Effect {
        Rotate, Float, RotateAndFloat
    }
    [SerializeField]
    private Effect effect;

    private float nowFloatHeight;
    private int floatState = 0;

    [SerializeField]
    private Vector3 rotation = Vector3.up;
    [SerializeField]
    private float rotateSpeed = 1;

    void Start() {
        myTransform = transform;
        nowFloatHeight = myTransform.localPosition.y;

        switch (effect) {
            case Effect.Rotate:
                break;
            case Effect.Float:
                Float();
                break;
            case Effect.RotateAndFloat:
                Float();
                break;
        }
    }

    public void Play() {
        enabled = true;
        // tweenPosition may be unassigned here, but FloatUp and FloatDown use it without a check.
        if (tweenPosition) {
            tweenPosition.enabled = true;
        }
    }

    public void Stop() {
        enabled = false;
        if (tweenPosition) {
            tweenPosition.enabled = false;
        }
    }

    private void Rotate() {
        myTransform.Rotate(rotation * Time.deltaTime * rotateSpeed);
    }

    [SerializeField]
    private TweenPosition tweenPosition;
    /// <summary>
    /// Each call flips the direction. State 0 runs from 0 up to 0.3 and sets state 1; state 1 runs
    /// back down and sets state 0.
    /// </summary>
    public void Float() {
        if (floatState == 0) {
            FloatUp();
        }
        else {
            FloatDown();
        }
    }

    private void FloatUp() {
        floatState = 1;
        tweenPosition.from = new Vector3(0, 0, 0);
        tweenPosition.to = new Vector3(0, 0.3f, 0);
        tweenPosition.ResetToBeginning();
        tweenPosition.Play();
    }

    private void FloatDown() {
        floatState = 0;
        tweenPosition.from = new Vector3(0, 0.3f, 0);
        tweenPosition.to = new Vector3(0, 0, 0);
        tweenPosition.ResetToBeginning();
        tweenPosition.Play();
    }
}
