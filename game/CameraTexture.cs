/*
 * Turns the "ShowCamera" object around its vertical axis when the pointer is dragged across this
 * object's screen rectangle. A press inside the rectangle starts a drag and snapshots the current
 * angles. Each drag event inside the rectangle then sets the angle from the total offset since the
 * press, and a release anywhere ends the drag. Drag events outside the rectangle are ignored, but
 * the drag stays active and resumes without a jump when the pointer returns.
 */
using UnityEngine;

public class CameraTexture : MonoBehaviour

{    public bool startMove;

        public Vector2 firstPoint;
        public Vector2 secondPoint;
        public float wi;
        public float he;



        /// <summary>
        /// Angles at the moment the drag began; the drag offset is added to these, not to the
        /// running angles.
        /// </summary>
        float startXAngle, startYAngle;
        float xAngle, yAngle;
	
void Start()
{    wi =Screen.width;
        he = Screen.height;
}
        void OnGUI()
        {
         
            // Same rectangle test as the menu buttons: mouse position divided by the cached screen
            // size, with y flipped against the object's position.
            if (Event.current.type == EventType.MouseDown)
            {
            
             
              
                   if (Event.current.mousePosition.x / wi >= this.transform.position.x - this.transform.localScale.x / 2)
                        if (Event.current.mousePosition.x / wi <= this.transform.position.x + this.transform.localScale.x / 2)
                            if (Event.current.mousePosition.y / he >= 1 - this.transform.position.y - this.transform.localScale.y / 2)
                                if (Event.current.mousePosition.y / he <= 1 - this.transform.position.y + this.transform.localScale.y / 2)
                {
                                    // A second press during a drag keeps the original start point.
                                    if (!startMove)
                                    {
                                        startMove = true;
                                        firstPoint = Event.current.mousePosition;

                                        startXAngle = xAngle;
                                        startYAngle = yAngle;
                                        


                                    }
                                }

            }
            else if (Event.current.type == EventType.MouseDrag)
            {
               
               
                
              
                    if (Event.current.mousePosition.x / wi >= this.transform.position.x - this.transform.localScale.x / 2)
                        if (Event.current.mousePosition.x / wi <= this.transform.position.x + this.transform.localScale.x / 2)
                            if (Event.current.mousePosition.y / he >= 1 - this.transform.position.y - this.transform.localScale.y / 2)
                                if (Event.current.mousePosition.y / he <= 1 - this.transform.position.y + this.transform.localScale.y / 2)
                            {
                            
                                    if (startMove)
                                {
                                        secondPoint = Event.current.mousePosition;
                                        

                                        // A drag across the full screen width adds 180 to xAngle,
                                        // and the camera turns by twice that. Example: on an 800
                                        // pixel wide screen, dragging 200 pixels right gives
                                        // xAngle = start + 45, which is a yaw of -90 degrees, or
                                        // +90 with Inverse set.
                                        xAngle = startXAngle + (secondPoint.x - firstPoint.x) * 180 / Screen.width;
                                        // A new vertical angle is kept only if it lies strictly
                                        // between -50 and 50; otherwise yAngle keeps its last
                                        // value. Example: on a 600 pixel tall screen, a 400 pixel
                                        // drag gives 60 and is rejected.
                                        if (!(startYAngle + (secondPoint.y - firstPoint.y) * 90 / Screen.height >= 50 || startYAngle + (secondPoint.y - firstPoint.y) * 90 / Screen.height <= -50))
                                            yAngle = startYAngle + (secondPoint.y - firstPoint.y) * 90 / Screen.height;


                                        
                                            // The Inverse preference only flips the sign of the
                                            // yaw.
                                            if (PlayerPrefs.GetInt("Inverse", 0) == 1)
                                            GameObject.Find("ShowCamera").transform.rotation = Quaternion.Euler(0, xAngle * 2, 0);
                                        else
                                                GameObject.Find("ShowCamera").transform.rotation = Quaternion.Euler(0, -xAngle * 2, 0);



                                    }
                                }

                  
                
              
              
                
               
            } 
            else if (Event.current.type == EventType.MouseUp)
            {
                // A release ends the drag even outside the rectangle.
                startMove = false;
                
              
            }


        }
}
