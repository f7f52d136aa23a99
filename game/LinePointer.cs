/*
 * Turns a horizontal drag on a slider into a bot level from 0 to 7, stored under the PlayerPrefs
 * key BotLevel and shown in myValueImiter's text. OnMouseDown and OnMouseUp switch dragging on and
 * off, and Update maps the pointer to a 0–100 value, snapping the widget only when that value
 * falls in one of eight stop windows.
 */
using UnityEngine;

[System.Serializable]
public class LinePointer : MonoBehaviour {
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
  // Level 3 is stored at start, before any drag.
  PlayerPrefs.SetInt("BotLevel", 3);
 }
 
void OnMouseDown(){
connectedToMouse=true;
originalMouseX=Input.mousePosition.x;
// The two halves sum to the bar's full width, the divisor that scales pointer position to the
// value range.
originalX= sliderBar.transform.localScale.x/2 + sliderBar.transform.localScale.x/2;
}

void OnMouseUp(){
 connectedToMouse=false;
}

void Update(){
 if(connectedToMouse){
  // Pointer offset from the bar's left edge as a fraction of bar width, times maxValue, then
  // shifted to centre on zero; e.g. with left edge 0.1, width 0.5 and the pointer at 0.32 of the
  // screen, 100*0.22/0.5 gives 44, stored as -6.
  currentValue = maxValue * ((Input.mousePosition.x / Screen.width)-((sliderBar.transform.position.x - sliderBar.transform.localScale.x/2)))/originalX;
  currentValue -= 50;
  currentValue = Mathf.Clamp(currentValue,minValue - 50,maxValue - 50);
 
int trackValue=System.Convert.ToInt32(currentValue+50);
bool onStop=false;
 Debug.Log(trackValue);

// Stops are three units wide and 14 apart; a value between windows changes neither the level nor
// the widget.
if(trackValue>=0&&trackValue<=2){
 onStop=true;
 trackValue=0;
 PlayerPrefs.SetInt("BotLevel", 0);
 myValueImiter.GetComponent<GUIText>().text="0";
}else if(trackValue>=14&&trackValue<=16){
 onStop=true;
 trackValue=14;
 PlayerPrefs.SetInt("BotLevel", 1);
 myValueImiter.GetComponent<GUIText>().text="1";
}else if(trackValue>=28&&trackValue<=30){
 onStop=true;
 trackValue=30;
 PlayerPrefs.SetInt("BotLevel", 2);
 myValueImiter.GetComponent<GUIText>().text="2";
}else if(trackValue>=42&&trackValue<=44){
 onStop=true;
 trackValue=44;
 PlayerPrefs.SetInt("BotLevel", 3);
 myValueImiter.GetComponent<GUIText>().text="3";
}else if(trackValue>=56&&trackValue<=58){
 onStop=true;
 trackValue=58;
 PlayerPrefs.SetInt("BotLevel", 4);
 myValueImiter.GetComponent<GUIText>().text="4";
}else if(trackValue>=70&&trackValue<=72){
 onStop=true;
 trackValue=72;
 PlayerPrefs.SetInt("BotLevel", 5);
 myValueImiter.GetComponent<GUIText>().text="5";
}else if(trackValue>=84&&trackValue<=86){
 onStop=true;
 trackValue=86;
 PlayerPrefs.SetInt("BotLevel", 6);
 myValueImiter.GetComponent<GUIText>().text="6";
}else if(trackValue>=98&&trackValue<=100){
 onStop=true;
 trackValue=100;
 PlayerPrefs.SetInt("BotLevel", 7);
 myValueImiter.GetComponent<GUIText>().text="7";
}

if(onStop){
 // Widget x is the snapped value recentred and divided by maxValue, so 44 gives -0.06; the end
 // stops are inset by half the widget width to keep it on the bar.
 Vector3 widgetPosition=sliderWidget.transform.localPosition;
 if(trackValue==0)widgetPosition.x=(trackValue-50) / maxValue + sliderWidget.transform.localScale.x/2;
 else if(trackValue==100)widgetPosition.x=(trackValue-50) / maxValue - sliderWidget.transform.localScale.x/2;
 else widgetPosition.x=(trackValue-50) / maxValue ;
 sliderWidget.transform.localPosition=widgetPosition;
}
 }
}
}
