/*
 * Turns a held drag on this widget into per-frame deltas in the widget's local space. OnPress
 * records the touch and its starting point. While the widget is held and dragged, Update measures
 * the move since the last point and passes it to DeltaCall. Release clears everything.
 */
using UnityEngine;

public class cross_screen : MonoBehaviour
{
    public delegate  void DeltaHandleCall(GameObject go, Vector2 delta);

    public DeltaHandleCall DeltaCall;

    UICamera.MouseOrTouch touch;

    Vector3 firstVec;

    Vector3 intervalVec;

    bool isHolding;

    private void OnPress(bool isPress)
    {
        if (isPress)
        {
            isHolding = true;

            // Only the first touch is tracked; further presses during the same hold keep it.
            if (touch == null)
            {
                touch = UICamera.currentTouch;

                firstVec = UICamera.mainCamera.ScreenToWorldPoint(touch.pos);
                firstVec = transform.InverseTransformPoint(firstVec);
            }
        }
        else
        {
            isHolding = false;
            firstVec = Vector3.zero;
            intervalVec = Vector3.zero;
            touch = null;
        }
    }

    void Update()
    {
        if (!isHolding)
            return;

        if (touch != null)
        {
            if (touch.dragged)
            {
                Vector3 secondVec = UICamera.mainCamera.ScreenToWorldPoint(touch.pos);


                secondVec = transform.InverseTransformPoint(secondVec);

                float draggingDis = (secondVec - firstVec).magnitude;

                // Moves of 0.01 or less only advance the reference point, so tiny jitter never
                // reaches DeltaCall.
                if (draggingDis > 0.01f)
                {
                    intervalVec = secondVec - firstVec;
                    // Vector3.Lerp clamps t to 0..1, and t here is at least 1, so intervalVec
                    // passes through unchanged.
                    intervalVec = Vector3.Lerp(Vector3.zero, intervalVec, draggingDis >= 1 ? draggingDis : 1);
                    firstVec = secondVec;

                    if (DeltaCall != null)
                    {
                        DeltaCall(gameObject, intervalVec);
                    }
                }
                else
                {
                    firstVec = secondVec;
                }
            }
        }
    }

    public void SetHoldingState(bool state)
    {
        isHolding = state;
    }
}
