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
  // Each Start writes BotLevel 3, so the saved level is reset to 3 whenever this object starts.
  PlayerPrefs.SetInt("BotLevel", 3);
 }
 
void OnMouseDown(){
connectedToMouse=true;
originalMouseX=Input.mousePosition.x;
// Equals the full bar width, used as the divisor to turn the mouse offset into a 0-100 value.
originalX= sliderBar.transform.localScale.x/2 + sliderBar.transform.localScale.x/2;
}

void OnMouseUp(){
 connectedToMouse=false;
}

void Update(){
 if(connectedToMouse){
  // Offset of the mouse from the bar's left edge over the bar width, times maxValue; at the bar's
  // middle this gives 50 with maxValue 100.
  currentValue = maxValue * ((Input.mousePosition.x / Screen.width)-((sliderBar.transform.position.x - sliderBar.transform.localScale.x/2)))/originalX;
  currentValue -= 50;
  currentValue = Mathf.Clamp(currentValue,minValue - 50,maxValue - 50);
 
int temp=System.Convert.ToInt32(currentValue+50);
bool tempBool=false;
 Debug.Log(temp);

// Levels change only inside narrow windows about 14 apart (0-2, 14-16, ... 98-100); between them
// the last stored level and widget position stay.
if(temp>=0&&temp<=2){
 tempBool=true;
 temp=0;
 PlayerPrefs.SetInt("BotLevel", 0);
 myValueImiter.GetComponent<GUIText>().text="0";
}else if(temp>=14&&temp<=16){
 tempBool=true;
 temp=14;
 PlayerPrefs.SetInt("BotLevel", 1);
 myValueImiter.GetComponent<GUIText>().text="1";
}else if(temp>=28&&temp<=30){
 tempBool=true;
 temp=30;
 PlayerPrefs.SetInt("BotLevel", 2);
 myValueImiter.GetComponent<GUIText>().text="2";
}else if(temp>=42&&temp<=44){
 tempBool=true;
 temp=44;
 PlayerPrefs.SetInt("BotLevel", 3);
 myValueImiter.GetComponent<GUIText>().text="3";
}else if(temp>=56&&temp<=58){
 tempBool=true;
 temp=58;
 PlayerPrefs.SetInt("BotLevel", 4);
 myValueImiter.GetComponent<GUIText>().text="4";
}else if(temp>=70&&temp<=72){
 tempBool=true;
 temp=72;
 PlayerPrefs.SetInt("BotLevel", 5);
 myValueImiter.GetComponent<GUIText>().text="5";
}else if(temp>=84&&temp<=86){
 tempBool=true;
 temp=86;
 PlayerPrefs.SetInt("BotLevel", 6);
 myValueImiter.GetComponent<GUIText>().text="6";
}else if(temp>=98&&temp<=100){
 tempBool=true;
 temp=100;
 PlayerPrefs.SetInt("BotLevel", 7);
 myValueImiter.GetComponent<GUIText>().text="7";
}

if(tempBool){
 Vector3 widgetPosition=sliderWidget.transform.localPosition;
 // Widget x is the snapped value recentred to -0.5..0.5; at the ends it is pulled in by half the
 // widget width so it stays on the bar.
 if(temp==0)widgetPosition.x=(temp-50) / maxValue + sliderWidget.transform.localScale.x/2;
 else if(temp==100)widgetPosition.x=(temp-50) / maxValue - sliderWidget.transform.localScale.x/2;
 else widgetPosition.x=(temp-50) / maxValue ;
 sliderWidget.transform.localPosition=widgetPosition;
}
 }
}
}
