/*
 * A draggable slider sets the game-time option in PlayerPrefs under "GameTime". OnMouseDown turns
 * on tracking and stores the bar width in originalX, and OnMouseUp turns it off, so Update reads
 * the mouse only between a press and its release. Each frame the mouse x becomes a 0-100 track
 * value that snaps to one of six stops. Each stop stores its setting, writes its label into
 * myValueImiter and moves the widget to that stop.
 */
using UnityEngine;

[System.Serializable]
public class LinePointer2 : MonoBehaviour {
 public GUITexture sliderBar;
 public GUITexture sliderWidget;
 public float minValue;
 public float maxValue = 100f;
 public float currentValue;
 public GameObject myValueImiter;
 private bool connectedToMouse;
 private float originalX;
 private float originalMouseX;
 private float currentX;
 private float halfWidgetWidth;
 
 void Start(){
  // Each Start writes GameTime 0, shown as "X".
  PlayerPrefs.SetInt("GameTime", 0);
 }
 
void OnMouseDown(){
connectedToMouse=true;
originalMouseX=Input.mousePosition.x;
originalX= sliderBar.transform.localScale.x/2 + sliderBar.transform.localScale.x/2;
}

void OnMouseUp(){
 connectedToMouse=false;
}

void Update(){
 if(connectedToMouse){
  currentValue = maxValue * ((Input.mousePosition.x / Screen.width)-((sliderBar.transform.position.x - sliderBar.transform.localScale.x/2)))/originalX;
  currentValue -= 50;
  // With the default minValue 0 and maxValue 100, this keeps currentValue within -50..50, so
  // trackValue below stays within 0..100.
  currentValue = Mathf.Clamp(currentValue,minValue - 50,maxValue - 50);
 
// Rounded to the nearest ten first, e.g. 57 becomes 60, and only multiples of 20 update, so odd
// tens like 50 leave the setting unchanged.
int trackValue=System.Convert.ToInt32((currentValue+50)/10)*10;
 if(trackValue%20==0){
  // Stops map unevenly to stored values: 20 stores 5, 80 stores 30 and 100 stores 60.
  switch(trackValue){
   case 0:
    PlayerPrefs.SetInt("GameTime", 0);
    myValueImiter.GetComponent<GUIText>().text="X";
    break; 
   case 20:
    PlayerPrefs.SetInt("GameTime", 5);
    myValueImiter.GetComponent<GUIText>().text="5";
    break;
   case 40:
    PlayerPrefs.SetInt("GameTime", 10);
    myValueImiter.GetComponent<GUIText>().text="10";
    break;
   case 60:
    PlayerPrefs.SetInt("GameTime", 15);
    myValueImiter.GetComponent<GUIText>().text="15";
    break;
   case 80:
    PlayerPrefs.SetInt("GameTime", 30);
    myValueImiter.GetComponent<GUIText>().text="30";
    break;
   case 100:
    PlayerPrefs.SetInt("GameTime", 60);
    myValueImiter.GetComponent<GUIText>().text="60";
    break;
   }
 Vector3 widgetPosition=sliderWidget.transform.localPosition;
 // Ends are pulled in by half the widget width, e.g. 0 maps to -0.5 plus that half width.
 if(trackValue==0)widgetPosition.x=(trackValue-50) / maxValue + sliderWidget.transform.localScale.x/2;
 else if(trackValue==100)widgetPosition.x=(trackValue-50) / maxValue - sliderWidget.transform.localScale.x/2;
 else widgetPosition.x=(trackValue-50) / maxValue ;
 sliderWidget.transform.localPosition=widgetPosition;
}
 }
}
}
