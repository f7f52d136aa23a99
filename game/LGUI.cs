/*
 * Shows a scrollable list of the files in Application.persistentDataPath and lets the player
 * select, delete or load one, hiding itself on OK or Cancel. OnGUI rebuilds the rows from the
 * LoadPanel template when listBuilt is false. On every GUI event it then shows eight rows from
 * minXToSee and hit-tests the mouse against them, the Cancel and OK buttons and the Panel area.
 * Rows and files share one index, so listItems[j] shows fileInfo[j], and the list ends with one
 * extra hidden row. While shown it sets blockToChoose on the Scriptings object named Script2 and
 * clears it on close; OK passes the selected name to Load and reports the result to the parent's
 * GUIControl.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

[System.Serializable]
public class LGUI : MonoBehaviour {
 public Texture2D deleteOff;
 public Texture2D deleteOn;
 public string textFieldString;
 public Texture2D SavePanelOK;
 public Texture2D SavePanelCancel;
 public Texture2D SavePanelDefault;
 public GameObject LoadPanel;
 public GameObject Panel;
 public GameObject Cancel;
 public GameObject OK;
 public bool Show;
 public float x;
 public float y;
 public float w;
 public float h;
 public float wi;
 public float he;
 /// <summary>
 /// Files found at the last rebuild; fileInfo[j] is the file shown by listItems[j], so deleting or
 /// loading by row index relies on that shared order.
 /// </summary>
 public FileInfo[] fileInfo;
 /// <summary>
 /// Largest rounded drag ratio reached in the current drag; the list scrolls one row each time the
 /// ratio passes it, and it goes back to zero on release or a new drag.
 /// </summary>
 private int multiplier;
 /// <summary>
 /// Row index of the selected file, which OK loads; reset to 0 on each rebuild.
 /// </summary>
 public int ActiveIndex;
 /// <summary>
 /// Index of the first of the eight visible rows.
 /// </summary>
 public int minXToSee;
 public float listLastPosY;
 public GameObject lastListObj;
 public List<GameObject> listItems = new List<GameObject>();
 /// <summary>
 /// Local position the template row returns to before each rebuild, so scroll offsets from an
 /// earlier opening do not carry over.
 /// </summary>
 public Vector3 listFirstItemOrigPlace;
 /// <summary>
 /// True while a drag over the list is in progress; row clicks are ignored until the mouse is
 /// released.
 /// </summary>
 public bool holdPanel;
 public GameObject lastBorder;
 private Vector2 dragStart;
 /// <summary>
 /// True from a press on Cancel or OK until the next release; while set, drag scrolling and the
 /// default texture reset are skipped.
 /// </summary>
 private bool hold;
 private bool def;
 private bool listBuilt;
 private FileInfo file;

 void Start() {
  // Screen size is read once here and divides the mouse position in every hit test below.
  wi = Screen.width;
  he = Screen.height;
  lastBorder = LoadPanel.transform.Find("border").gameObject;
  lastBorder.GetComponent<GUITexture>().enabled = false;
  listFirstItemOrigPlace=new Vector3(-0.006f,0.415f,27);
  }

 void OnGUI() {
  if(Show){
   // listBuilt guards the rebuild so the directory is read and rows cloned once per opening, not
   // every OnGUI call; clearing it forces a rebuild.
   if(!listBuilt){
    ActiveIndex=0;
    minXToSee=0;
	lastBorder = LoadPanel.transform.Find("border").gameObject;
	GameObject.Find("Script2").GetComponent<Scriptings>().blockToChoose=true;
	DirectoryInfo saveDirectory = null;
    saveDirectory = new DirectoryInfo(Application.persistentDataPath+"/");//assign the required path
    fileInfo = saveDirectory.GetFiles("*.*");//set the extentions for the files that u want to view in my case "*.*" means all files with all extentions.
	
	// Clones from the previous build (index 1 onward) are destroyed back to front; index 0 is
	// LoadPanel itself, kept and reused as the template.
	if(listItems.Count>1){
     for(int i=listItems.Count-1;i>=1;i--)
		{
			Destroy(listItems[i]);
			listItems.RemoveAt(i);
		}		
	}
	

	listItems.Clear();

	 lastListObj=LoadPanel;
	 lastListObj.GetComponent<GUITexture>().enabled = false;
     lastListObj.transform.Find("border").gameObject.GetComponent<GUITexture>().enabled = false;
     lastListObj.transform.Find("delete").gameObject.GetComponent<GUITexture>().enabled = false;
	 lastListObj.transform.Find("Text").GetComponent<GUIText>().enabled = false;
	 lastListObj.transform.position=Vector3.zero;
	 lastListObj.transform.localPosition=listFirstItemOrigPlace;
	 listItems.Add(lastListObj);

    if(fileInfo.Length!=0)
    for(int c=0;c<fileInfo.Length;c++){
	 // Each pass moves the current row down one row height, writes the file's name into it (cut to
	 // 15 characters plus ".."), then clones it as the next row. The first file thus lands one row
	 // below listFirstItemOrigPlace, and with N files listItems ends with N+1 rows, the last never
	 // shown.
	 Vector3 newPosition=lastListObj.transform.localPosition;
	 newPosition.y=lastListObj.transform.localPosition.y-lastListObj.transform.localScale.y;
	 lastListObj.transform.localPosition=newPosition;
     if(fileInfo[c].Name.Length>15)lastListObj.transform.Find("Text").GetComponent<GUIText>().text=fileInfo[c].Name.Substring(0,15)+"..";
	 else lastListObj.transform.Find("Text").GetComponent<GUIText>().text=fileInfo[c].Name;
	 GameObject filledRow=null;
	 filledRow=lastListObj;
	 lastListObj=(GameObject)Instantiate(filledRow,filledRow.transform.position,Quaternion.identity);
	 lastListObj.transform.Find("border").gameObject.GetComponent<GUITexture>().enabled = false;
     lastListObj.transform.Find("delete").gameObject.GetComponent<GUITexture>().enabled = false;
	 lastListObj.GetComponent<GUITexture>().enabled=false;
	 lastListObj.transform.parent=transform;
	 lastListObj.transform.localScale=filledRow.transform.localScale;
	 lastListObj.transform.position=filledRow.transform.position;	 
	 lastListObj.transform.localScale=filledRow.transform.localScale;
	 lastListObj.transform.Find("Text").GetComponent<GUIText>().enabled = false;
	 listItems.Add(lastListObj);
	}
	


    listBuilt=true;
	}
	
	// Shows at most eight rows from minXToSee and skips the trailing row; only the border line
	// depends on j==ActiveIndex, while text, background and delete icon are enabled for every
	// visible row.
	for(int j=minXToSee;j<minXToSee+8;j++)
	if(listItems.Count-1>j){
     if(j==ActiveIndex)
	 listItems[j].transform.Find("border").GetComponent<GUITexture>().enabled = true;
	 listItems[j].transform.Find("Text").GetComponent<GUIText>().enabled = true;
	 listItems[j].GetComponent<GUITexture>().enabled = true;
     listItems[j].transform.Find("delete").gameObject.GetComponent<GUITexture>().enabled = true;
	 
	 // Hit tests compare the mouse position as a fraction of the screen with the GUITexture's
	 // viewport position, flipping y because GUI y grows downward; e.g. a row at position.y 0.4
	 // with scale.y 0.05 covers mouse fractions 0.575 to 0.625. A press inside both the row and
	 // its delete icon shows the pressed icon.
	 if(Event.current.type==EventType.MouseDown){
	  if(!holdPanel)
	   if(Event.current.mousePosition.x/wi>=listItems[j].transform.position.x-listItems[j].transform.localScale.x/2)
		if(Event.current.mousePosition.x/wi<=listItems[j].transform.position.x+listItems[j].transform.localScale.x/2)
		 if(Event.current.mousePosition.y/he>=1-listItems[j].transform.position.y-listItems[j].transform.localScale.y/2)
		  if(Event.current.mousePosition.y/he<=1-listItems[j].transform.position.y+listItems[j].transform.localScale.y/2)
		   if(Event.current.mousePosition.x/wi>=listItems[j].transform.Find("delete").position.x-listItems[j].transform.Find("delete").transform.localScale.x/2)
		    if(Event.current.mousePosition.x/wi<=listItems[j].transform.Find("delete").position.x+listItems[j].transform.Find("delete").transform.localScale.x/2)
		     if(Event.current.mousePosition.y/he>=1-listItems[j].transform.Find("delete").position.y-listItems[j].transform.Find("delete").transform.localScale.y/2)
		      if(Event.current.mousePosition.y/he<=1-listItems[j].transform.Find("delete").position.y+listItems[j].transform.Find("delete").transform.localScale.y/2)
			   listItems[j].transform.Find("delete").gameObject.GetComponent<GUITexture>().texture=deleteOn;
	 }

	 if(Event.current.type==EventType.MouseUp){
	   // Every visible delete icon reverts on any release, wherever it lands.
	   listItems[j].transform.Find("delete").gameObject.GetComponent<GUITexture>().texture=deleteOff;
	  if(!holdPanel)
	   if(Event.current.mousePosition.x/wi>=listItems[j].transform.position.x-listItems[j].transform.localScale.x/2)
		if(Event.current.mousePosition.x/wi<=listItems[j].transform.position.x+listItems[j].transform.localScale.x/2)
		 if(Event.current.mousePosition.y/he>=1-listItems[j].transform.position.y-listItems[j].transform.localScale.y/2)
		  if(Event.current.mousePosition.y/he<=1-listItems[j].transform.position.y+listItems[j].transform.localScale.y/2){
		   // A release on the delete icon removes that file and sets listBuilt to false so the next
		   // OnGUI rereads the directory and rebuilds the rows.
		   if(Event.current.mousePosition.x/wi>=listItems[j].transform.Find("delete").position.x-listItems[j].transform.Find("delete").transform.localScale.x/2)
		    if(Event.current.mousePosition.x/wi<=listItems[j].transform.Find("delete").position.x+listItems[j].transform.Find("delete").transform.localScale.x/2)
		     if(Event.current.mousePosition.y/he>=1-listItems[j].transform.Find("delete").position.y-listItems[j].transform.Find("delete").transform.localScale.y/2)
		      if(Event.current.mousePosition.y/he<=1-listItems[j].transform.Find("delete").position.y+listItems[j].transform.Find("delete").transform.localScale.y/2){
		       
			   string saveFilePlace=null;
               saveFilePlace=Application.persistentDataPath+"/"+fileInfo[j].Name;
               file =  new FileInfo(saveFilePlace);
               file.Delete();
			   listBuilt=false;
			   continue;
		      }
			 // A release elsewhere in the row selects it and moves the highlight border from the
			 // previous selection.
			 if(lastBorder!=null)lastBorder.GetComponent<GUITexture>().enabled=false;
			 ActiveIndex=j;
	         lastBorder=listItems[j].transform.Find("border").gameObject;
             lastBorder.GetComponent<GUITexture>().enabled = true;
		  }
	 }	    
	}
	
	 // Cancel and OK act on release only if the press also began on that button (hold, and the
	 // panel's texture names it), so dragging onto a button does not trigger it.
	 if(Event.current.mousePosition.x/wi>=Cancel.transform.position.x-Cancel.transform.localScale.x/2&&
	    Event.current.mousePosition.x/wi<=Cancel.transform.position.x+Cancel.transform.localScale.x/2&&
	    Event.current.mousePosition.y/he>=1-Cancel.transform.position.y-Cancel.transform.localScale.y/2&&
	    Event.current.mousePosition.y/he<=1-Cancel.transform.position.y+Cancel.transform.localScale.y/2){
	     if(Event.current.type==EventType.MouseDown){
		  hold=true;
		  GetComponent<GUITexture>().texture=SavePanelCancel;
		 } else if(Event.current.type==EventType.MouseUp&&hold&&GetComponent<GUITexture>().texture==SavePanelCancel){
		  hold=false;
		  GameObject.Find("Script2").GetComponent<Scriptings>().blockToChoose=false;
          listBuilt=false;
		  Show=false;
		  gameObject.SetActive(false);
		 } else if(Event.current.type==EventType.MouseUp)hold=false;
		} else
	 if(Event.current.mousePosition.x/wi>=OK.transform.position.x-OK.transform.localScale.x/2&&
	    Event.current.mousePosition.x/wi<=OK.transform.position.x+OK.transform.localScale.x/2&&
	    Event.current.mousePosition.y/he>=1-OK.transform.position.y-OK.transform.localScale.y/2&&
	    Event.current.mousePosition.y/he<=1-OK.transform.position.y+OK.transform.localScale.y/2){
	     if(Event.current.type==EventType.MouseDown){
		   hold=true;
		  GetComponent<GUITexture>().texture=SavePanelOK;
		 } else if(Event.current.type==EventType.MouseUp&&hold&&GetComponent<GUITexture>().texture==SavePanelOK){
          // The ActiveIndex bound check stops an empty directory (ActiveIndex 0, no files) from
          // indexing past fileInfo; that case and a false return from Load both set Fail.
          if(ActiveIndex<fileInfo.Length&&GameObject.Find("Script2").GetComponent<Scriptings>().Load(fileInfo[ActiveIndex].Name))transform.parent.gameObject.GetComponent<GUIControl>().Succ=true;
		  else transform.parent.gameObject.GetComponent<GUIControl>().Fail=true;
		  hold=false;
		  GameObject.Find("Script2").GetComponent<Scriptings>().blockToChoose=false;
          listBuilt=false;
		  Show=false;
          gameObject.SetActive(false);
		 } else if(Event.current.type==EventType.MouseUp)hold=false;
		} else if(Event.current.type==EventType.MouseUp)hold=false;
	
	
	if(!hold){
	   if(Event.current.type==EventType.MouseUp){
         // A release ends the drag, so the next drag starts with a new origin and multiplier.
         dragStart=Vector2.zero;
	     holdPanel=false;
		 multiplier=0;
	   }
	   else if(Event.current.type==EventType.MouseDrag)
        if(holdPanel){
           if(Event.current.mousePosition.x/wi>=Panel.transform.position.x-Panel.transform.localScale.x/2)
	        if(Event.current.mousePosition.x/wi<=Panel.transform.position.x+Panel.transform.localScale.x/2)
	         if(Event.current.mousePosition.y/he>=1-Panel.transform.position.y-Panel.transform.localScale.y/2)
	          if(Event.current.mousePosition.y/he<=1-Panel.transform.position.y+Panel.transform.localScale.y/2){
	           // The scroll step comes from the ratio of start and current y, rounded to an
	           // integer, and a row moves only when that ratio beats multiplier. Example: from a
	           // start at y 400, the first upward move gives 400/399, rounding to 1, and scrolls
	           // one row; the next step needs the ratio to round to 2, at y about 267 or less.
	           int dragRatio=0;
	           if(dragStart.y>Event.current.mousePosition.y){
		        dragRatio=System.Convert.ToInt32(dragStart.y/Event.current.mousePosition.y);
		        if(dragRatio>multiplier){
		         multiplier=dragRatio;
				 // Upward scroll stops once minXToSee passes Count-9, which keeps the eight
				 // visible rows within the list (its last row is the empty trailing one).
				 if(minXToSee+1<=listItems.Count-9){
				  minXToSee=minXToSee+1;
				  // All rows are hidden and shifted by one row height; the visible loop re-enables
				  // the new window of eight on the next OnGUI.
				  for(int k=0;k<listItems.Count;k++){
					listItems[k].GetComponent<GUITexture>().enabled=false;
					listItems[k].transform.Find("Text").GetComponent<GUIText>().enabled = false;
					listItems[k].transform.Find("border").GetComponent<GUITexture>().enabled = false;
					listItems[k].transform.Find("delete").gameObject.GetComponent<GUITexture>().enabled=false;
					Vector3 raisedPosition=listItems[k].transform.localPosition;
					raisedPosition.y=listItems[k].transform.localPosition.y+LoadPanel.transform.localScale.y;
					listItems[k].transform.localPosition=raisedPosition;
				   }
		          }
		         }
		       }else{
	            // Dragging down mirrors this with current over start y, moving rows down until
	            // minXToSee is 0.
	            dragRatio=System.Convert.ToInt32(Event.current.mousePosition.y/dragStart.y);
		        if(dragRatio>multiplier){
		         multiplier=dragRatio;
				  if(minXToSee-1>=0){
				  minXToSee=minXToSee-1;
				  for(int l=0;l<listItems.Count;l++){
					listItems[l].GetComponent<GUITexture>().enabled=false;
					listItems[l].transform.Find("Text").GetComponent<GUIText>().enabled = false;
					listItems[l].transform.Find("delete").gameObject.GetComponent<GUITexture>().enabled=false;
					listItems[l].transform.Find("border").GetComponent<GUITexture>().enabled = false;
					Vector3 loweredPosition=listItems[l].transform.localPosition;
					loweredPosition.y=listItems[l].transform.localPosition.y-LoadPanel.transform.localScale.y;
					listItems[l].transform.localPosition=loweredPosition;
				   }
		          }
		         }  
		       } 
		      }
          } else{
		   // The first drag event only records the origin; it is not tested against the Panel
		   // bounds.
		   dragStart=Event.current.mousePosition;
	       holdPanel=true;
		   multiplier=0;
		  }
	  // Resets the panel image on each event with no held button, undoing the pressed Cancel or OK
	  // look.
	  GetComponent<GUITexture>().texture=SavePanelDefault;
	 }
    }
 }
}
