/*
 * Shows a start point's tutorial once per user. Start checks the "SeenTutorial Tutorial-<start
 * point name>" user variable and, if it is unset, calls ShowTutorialForSP after waitSecs seconds.
 * ShowTutorial sets that variable, resets to the first page and loads it through UpdateData. OnGUI
 * draws window 109 while a tutorial is open and the tutorial option is on. The prev and next
 * buttons move ContentIndex and reload the page, and closeTutorial stops any movie and clears the
 * tutorial.
 */
using UnityEngine;
using System.Linq;
public class TutorialManager : MonoBehaviour
{

    public float waitSecs = 2.0f;
    public Rect TutorialWindowRect, TutorialWindowAreaRect, TutorialContentRect, TutorialNavigationRect, CloseButtonRect;
    public Rect TitleRect,PrevNextRect,MainTextRect;
    public GUIStyle TutorialwindowStyle;
    public GUIStyle TutorialwindowAreaStyle;
    public GUIStyle TutorialVideoStyle;
    public GUIStyle TutorialTextStyle;
    public GUIStyle Separator;
    public GUIStyle TutorialPageIndexStyle;
    public GUIStyle TitleTextStyle;
    public GUIStyle TutorialBtnPrev, TutorialBtnNext;
    public GUIStyle TutorialBtnPrev_Disabled, TutorialBtnNext_Disabled;
    Texture MovieToShow;
    string TextToShow;
    public GUIStyle CloseButton;
    Tutorial CurrentTutorial;
    int ContentIndex;
    void Start()
    {
        if (Session.current.GetUserVariable("SeenTutorial " + this.GetNameForStartpoint()) == null)
            Invoke("ShowTutorialForSP", waitSecs); // Invoke ShowTutorialForSP once
    }
    public TutorialManager() { }

    void OnGUI()
    {
        //GUI Part
        GUI.depth=0; // Making sure the the button shows above the game
        
        // The window closes when CurrentTutorial becomes null or the global tutorial option is
        // turned off.
        if (CurrentTutorial != null && VirtualWorldGlobalVars._ShowTutorial) {
            GUI.Window(109, TutorialWindowRect, DrawTutorialWindow, "", TutorialwindowStyle);
        }
    }
    public void closeTutorial() {
      
      // MovieToShow can be a plain texture, so the movie is stopped only if it really is a
      // MovieTexture.
      if(MovieToShow is MovieTexture) ((MovieTexture)MovieToShow).Stop();
      CurrentTutorial = null;
    }
    void DrawTutorialWindow(int windowID) {
        if (GUI.Button(CloseButtonRect, "", CloseButton)) {
          closeTutorial();
          // Returning right away keeps the rest of the window from reading CurrentTutorial, which
          // is now null.
          return;
        }
         GUI.Label(TitleRect, CurrentTutorial.Title, TitleTextStyle);
        
           GUILayout.BeginArea(TutorialWindowAreaRect, TutorialwindowAreaStyle);
            GUI.Label(TutorialContentRect,MovieToShow, TutorialVideoStyle);
            GUI.Label(MainTextRect,TextToShow, TutorialTextStyle);
            GUILayout.BeginArea(TutorialNavigationRect);
            GUILayout.Box("", Separator);
           
            GUILayout.BeginArea(PrevNextRect);
            GUILayout.BeginHorizontal();
            // The disabled style only changes the look, so the inner check is what blocks moving
            // before the first page.
            if (GUILayout.Button("", ContentIndex>0?TutorialBtnPrev:TutorialBtnPrev_Disabled))
                if(ContentIndex>0)
                {
                    ContentIndex--;
                    Debug.Log(CurrentTutorial.Content.Count.ToString()+":"+ContentIndex.ToString());
                    UpdateData();
                }
                
                // Pages are shown counting from one; for example, index 2 of a 5-page tutorial
                // reads "3 of 5".
                GUILayout.Label((ContentIndex+1).ToString() +" of "+ CurrentTutorial.Content.Count, TutorialPageIndexStyle);
                if (GUILayout.Button("", ContentIndex+1<CurrentTutorial.Content.Count?TutorialBtnNext:TutorialBtnNext_Disabled))
                if(ContentIndex+1<CurrentTutorial.Content.Count)
                {
                    ContentIndex++;
                    Debug.Log(CurrentTutorial.Content.Count.ToString()+":"+ContentIndex.ToString());
                    UpdateData();
                }
            GUILayout.EndHorizontal();
            GUILayout.EndArea();
            GUILayout.EndArea();
          // The three BeginArea calls above must each be matched by one of these EndArea calls, or
          // the GUI layout breaks.
          GUILayout.EndArea();
    }

    /// <summary>
    /// Stops the previous page's movie before switching. A movie on the new page is set to loop and
    /// starts, while a plain image is shown as is.
    /// </summary>
    void UpdateData() {
          if(MovieToShow is MovieTexture) ((MovieTexture)MovieToShow).Stop();
          TextToShow=CurrentTutorial.Content[ContentIndex].Text;
          MovieToShow=CurrentTutorial.Content[ContentIndex].GetTheData() as Texture;
          if(MovieToShow is MovieTexture)
          {
              ((MovieTexture)MovieToShow).loop=true;
              ((MovieTexture)MovieToShow).Play();
          }
    }
    void ShowTutorial(string TutorialName) {
      CurrentTutorial = VirtualWorldTutorials.current.Lookup(TutorialName);
      // An unknown tutorial name leaves the window closed and the seen variable unset.
      if(CurrentTutorial==null) return;
      // The key matches the one Start checks, because ShowTutorialForSP passes the same
      // GetNameForStartpoint name.
      Session.current.SetUserVariable("SeenTutorial "+TutorialName,"True");
      ContentIndex=0;
      UpdateData();

    }
    
    string GetNameForStartpoint() { return "Tutorial-"+LevelInfo.currentStartingPoint.name; }

    public void ShowTutorialForSP() {
      ShowTutorial(GetNameForStartpoint());
    }
}
