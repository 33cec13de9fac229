using UnityEngine;

public class TiltWindow : MonoBehaviour
{
    //transform component
    Transform mTrans;

    //starting rotation
    Quaternion mStart;
    /// <summary>
    /// Maximum tilt in degrees: x scales the turn from horizontal mouse movement, y the pitch from
    /// vertical.
    /// </summary>
    public Vector2 range = new Vector2(5f, 3f);
    //rotation vector
    Vector2 mRot = Vector2.zero;

    void Start()
    {
        mTrans = transform;
        // Tilt is applied on top of this starting rotation each frame, so it never accumulates.
        mStart = mTrans.localRotation;
    }

    //Update is called once per frame 
    void Update()
    {
        //On mouse moves,the window tilts 
        Vector3 pos = Input.mousePosition;
        float halfWidth = Screen.width * 0.5f;
        float halfHeight = Screen.height * 0.5f;
        // Maps the pointer to -1..1 from screen centre; clamping caps the tilt when the pointer is
        // off screen.
        float x = Mathf.Clamp((pos.x - halfWidth) / halfWidth, -1f, 1f);
        float y = Mathf.Clamp((pos.y - halfHeight) / halfHeight, -1f, 1f);
        // Eases toward the target instead of snapping, at a rate of 5 per second.
        mRot = Vector2.Lerp(mRot, new Vector2(x, y), Time.deltaTime * 5f);

        //Rotate around the x and y axis by a set amount
        mTrans.localRotation = mStart * Quaternion.Euler(-mRot.y * range.y, mRot.x * range.x, 0f);
    }
}
