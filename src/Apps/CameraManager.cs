/*
 * Pans, drags and zooms the camera on this object each frame, then keeps it inside a fixed area.
 * Start caches the Camera that Update and resetPosition both use.
 */
using UnityEngine;

public class cameraManager : MonoBehaviour
{

    Camera theCamera;
    int maxView = 90;
    int minView = 30;
    float mouseCenter;
    float slideSpeed = 20;
    int panSpeed = 5;
    float dragspeed = 10;

    private bool isDragging;
    private Vector3 mousePos, oriScreenPos;


    // Start is called before the first frame update
    void Start()
    {
        theCamera = GetComponent<Camera>();
    }

    /// <summary>
    /// Returns to the start view at z -22 with an 80 degree field of view.
    /// </summary>
    public void resetPosition()
    {
        this.transform.position = new Vector3(0, 0, -22);
        theCamera.fieldOfView = 80;
    }

    // Update is called once per frame
    void Update()
    {
        
        // Each held arrow key adds panSpeed × 0.01 = 0.05 units along the camera's own up or right
        // axis, and opposite keys cancel each other.
        Vector3 moveto = new Vector3(0, 0, 0);
        
        if (Input.GetKey(KeyCode.UpArrow))
        {
            moveto += transform.up * panSpeed * 0.01f;
        }

        if (Input.GetKey(KeyCode.DownArrow))
        {
            moveto -= transform.up * panSpeed * 0.01f;
        }        


        if (Input.GetKey(KeyCode.RightArrow))
        {
            moveto += transform.right * panSpeed * 0.01f;
        }        

        if (Input.GetKey(KeyCode.LeftArrow))
        {
            moveto -= transform.right * panSpeed * 0.01f;
        }

        if (Input.GetMouseButtonDown(2))
        {
            isDragging = true;
            mousePos = Input.mousePosition;
        }

        if (Input.GetMouseButtonUp(2))
        {
            isDragging = false;
        }
        
        // Dragging moves against the mouse: a 20 pixel move right adds 20 × 0.01 × 10 × -1 = -2
        // units on x. mousePos is reset so only each frame's new delta counts.
        if (isDragging)
        {
            Vector3 changePos = Input.mousePosition - mousePos;
            moveto += changePos*0.01f*dragspeed*-1;
            mousePos = Input.mousePosition;
        }
        
        // Zeroed so input never changes depth.
        moveto.z = 0;

        
        this.transform.Translate(moveto, Space.Self);
        
        float scroll = Input.GetAxis("Mouse ScrollWheel");
        if (scroll < 0)
        {
            // zoom out
            if (theCamera.fieldOfView <= maxView)
            {
                // Each scrolling frame changes the view by 10 × 20 × 0.01 = 2 degrees, clamped
                // here to 90 and to 30 when zooming in.
                theCamera.fieldOfView += 10*slideSpeed * 0.01f;
                if (theCamera.fieldOfView >= maxView)
                {
                    theCamera.fieldOfView = maxView;
                }
            }
        }

        else if (scroll > 0)
        {
            // zoom in
            if (theCamera.fieldOfView >= minView)
            {
                theCamera.fieldOfView -= 10*slideSpeed * 0.01f;
                if (theCamera.fieldOfView <= minView)
                {
                    theCamera.fieldOfView = minView;
                }
            }
        }

        // Clamping runs in world space after the move, keeping x within ±30 and y within ±25.
        if (transform.position.x > 30)
        {
            transform.position = new Vector3(30, this.transform.position.y, this.transform.position.z);
        }

        if (transform.position.x < -30)
        {
            transform.position = new Vector3(-30, this.transform.position.y, this.transform.position.z);
        }

        if (transform.position.y > 25)
        {
            transform.position = new Vector3(this.transform.position.x, 25, this.transform.position.z);
        }

        if (transform.position.y < -25)
        {
            transform.position = new Vector3(this.transform.position.x, -25, this.transform.position.z);
        }


    }
}
