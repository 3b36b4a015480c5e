/*
 * Runs the main menu through Unity's immediate-mode GUI. Each OnGUI call redraws the button column
 * and every panel whose bln… flag is set. Most buttons turn on one flag and clear the others, so
 * usually one panel shows at a time. The credits screen and the story video replace the menu while
 * open. OnGUI and the Draw… methods share these flags, and each Draw… method clears its own flag
 * when its close button is pressed. Once the session is online, the menu asks for the newest
 * release, fetches its download URL in a callback, and then shows an update button.
 */
using System.Linq;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
public class MainGUI : MonoBehaviour
{
    /// <summary>
    /// Copied into loginGUI.enabled at the end of every OnGUI, so this flag decides whether the
    /// login form runs.
    /// </summary>
    public bool blnShowLoginWindow = true;
    public GUISkin skin;
    public Rect MainMenuAreaRect;
    public GUIStyle BtnStyle, BtnStyle2, BtnStyle3, BtnStyle4, BtnStyle5;
    public LoginGUI loginGUI;
    public Rect AchievementsWindowRect;
    public GUIStyle AchievementwindowStyle;
    /// <summary>
    /// Cleared by any mouse-down anywhere on screen, so the badge panel closes on the next click.
    /// </summary>
    bool blnShowAchievements;
    public GUIStyle BadgeStyle;
    public GUIStyle DiamondStyle;
    
    public GameObject RobotPreview;

    public Rect RobotSelectionWindowRect;

    bool blnShowRobotSelection;
    public GUIStyle robotButtonStyle;

    public Rect StoryWindowRect;
    public Rect StoryWindowVideoRect;
    bool blnShowStory;
    bool blnShowStoryVideo;
    public GUIStyle VideoStyle;
    public MovieTexture MovieToShow;
    /// <summary>
    /// AudioSource on this object that plays the movie's sound track; it is started and stopped
    /// together with MovieToShow.
    /// </summary>
    AudioSource IntroAS;
    public GUIStyle CloseButton;
    public Rect CloseButtonRect;

    public Rect OptionsWindowRect;
    public Rect ConfirmDeleteWindowRect;
    bool blnShowOptions;
    bool blnShowConfirmDelete;
    public GUIStyle LabelStyleDialog;
    public GUIStyle checkboxStyle4Options,lblStyle4Options;
    bool blnShowCredits;
    public Rect CreditsWindowRect;
    public GUIStyle CreditsTextureStyle;
    public GUIStyle CreditsCloseButton;
    public Rect CreditsCloseButtonRect;
    public Rect VersionRect;
    public GUIStyle VersionStyle;
    /// <summary>
    /// Set only from inside the download-URL callback, so the update button never shows before a
    /// URL has been received.
    /// </summary>
    bool bShowUpdateButton;
    /// <summary>
    /// Makes the release check run at most once for each instance of this menu.
    /// </summary>
    bool bVersionCheckAlreadyRun;
    public GUIStyle updateTextStyle,updateButtonStyle,schematicsTextStyle;
    /// <summary>
    /// Parent folder of Application.dataPath; LaunchPDF builds its document paths from it.
    /// </summary>
    string BASE_DIR;
    /// <summary>
    /// Holds only the achievements the user has passed; LoadAchievements rebuilds it.
    /// </summary>
    List<Achievement> _AchievementsToShow = new List<Achievement>();
    Vector2 achievementsScroll;
    bool showQualitySettings;
    /// <summary>
    /// Options.graphicsQualityLevel indexes this array, so that level must stay between 0 and 2.
    /// </summary>
    static readonly string[] qualityNames = new string[] { "LOW (FASTER)", "MEDIUM", "HIGH (SLOWER)" };

    /// <summary>
    /// Both fields are filled later by the CS2N callbacks, not during OnGUI itself.
    /// </summary>
    string downloadURL = string.Empty;
    string updateVersion = string.Empty;

    void Start()
    {
        bShowUpdateButton = false;
        bVersionCheckAlreadyRun = false;
        // Application.dataPath points inside the install, so its parent is the folder that holds
        // the document directory.
        BASE_DIR = new DirectoryInfo(Application.dataPath).Parent.ToString();
        IntroAS = gameObject.GetComponent<AudioSource>();
        // Requires an AudioSource on this GameObject and an assigned MovieToShow; otherwise Start
        // throws.
        IntroAS.clip = MovieToShow.audioClip;
    }

    void OnGUI()
    {
        GUI.skin = skin;
        GUI.Label(VersionRect, ProductInfo.current.version, VersionStyle);
        // The flag is set before the request is sent, so later frames cannot start a second check
        // while the callback is still pending. A session that is offline keeps the check waiting
        // until it comes online.
        if (Session.current is CS2N && !bVersionCheckAlreadyRun && Session.current.IsOnline())
        {
            bVersionCheckAlreadyRun = true;
            ((CS2N)Session.current).ListVersions(delegate(CS2N.Download[] downloads)
            {
                updateVersion = downloads[0].version.ToString();
                // CompareTo > 0 means the listed release is newer than the running one; an equal
                // or older release shows nothing.
                if (downloads[0].version.CompareTo(ProductInfo.current.version) > 0)
                {
                    ((CS2N)Session.current).GetDownloadUrl(downloads[0], delegate(string url)
                    {
                        downloadURL = url;
                        bShowUpdateButton = true;
                    });
                }
            });
        }
        if (bShowUpdateButton)
        {
            GUILayout.BeginArea(new Rect(10, 10, 300, 200));
            GUILayout.Label("NEW VERSION: " + updateVersion + " AVAILABLE!", updateTextStyle);
            if (GUILayout.Button(new GUIContent("DOWNLOAD NOW", ""), updateButtonStyle))
            {
              // If the callback gave no URL, the button opens a fixed portal page instead.
              if (downloadURL==string.Empty) {
                downloadURL = "http://www.portal.example/activities/robot-virtual-worlds";
              }
              Application.OpenURL(downloadURL);

            }
            GUILayout.EndArea();
        }
        
        // Credits take priority over the video, and either one replaces the whole menu for that
        // frame.
        if (blnShowCredits)
        {
            DrawCreditsWindow();
        }
        else if (blnShowStoryVideo)
        {
            DrawStoryVideoWindow();
        }
        else
        {
            GUILayout.BeginArea(MainMenuAreaRect);
            if (GUILayout.Button(Session.current.IsOnline() ? "LOG OUT" : "LOGIN", BtnStyle))
            {
                // When online, the button logs out by swapping in a NullSession. When offline, it
                // only shows or hides the login window.
                if (Session.current.IsOnline())
                    Session.current = new NullSession();
                else
                    blnShowLoginWindow = !blnShowLoginWindow;
                blnShowRobotSelection = false;
                blnShowAchievements = false;
                blnShowStory = false;
                blnShowStoryVideo = false;
                blnShowOptions = false;
            }

            if (GUILayout.Button("PLAY",BtnStyle))
            {
                if (!Session.current.IsOnline())
                {
                    // Playing while offline starts a guest session, so the level always has a
                    // session to record achievements into.
                    Session.current = new GuestSession();
                    blnShowLoginWindow = false;
                }
                blnShowRobotSelection = false;
                blnShowAchievements = false;
                blnShowStory = false;
                blnShowStoryVideo = false;
                blnShowOptions = false;
                // Each play starts from the first start point of the current level.
                resetGlobals();
                // Shows the intro only while its achievement is unearned and the intro option is
                // on. The IntroVideo scene awards that achievement, so later plays go straight to
                // the island.
                if (!Session.current.CheckAchievement(new AchievementRef("RVW-PALM-1-INTRO-1")) && VirtualWorldGlobalVars._ShowIntroVideo)
                    Application.LoadLevel("IntroVideo");
                else
                    Application.LoadLevel("PalmIsland2.0");
            }
            if (GUILayout.Button("ROBOT", BtnStyle))
            {
                blnShowLoginWindow = false;
                blnShowRobotSelection = !blnShowRobotSelection;
                blnShowStory = false;
                blnShowStoryVideo = false;
                blnShowAchievements = false;
                blnShowOptions = false;
            }
            if (GUILayout.Button("MEDIA", BtnStyle))
            {
                blnShowLoginWindow = false;
                blnShowStory = !blnShowStory;
                blnShowRobotSelection = false;
                blnShowAchievements = false;
                blnShowOptions = false;
            }
            // Badges need an online session, so the button is disabled and tinted while offline.
            // The next two lines after the button restore normal colour and input.
            GUI.enabled = Session.current.IsOnline();
            GUI.color = GUI.enabled ? Color.white : new Color(0.35f, 0.45f, 0.6f, 2);
            // When CS2N.showBadges is false, the button is not drawn at all.
            if (CS2N.showBadges && GUILayout.Button("BADGES", BtnStyle))
            {
                // The badge list is reloaded from the session on every click, so new badges appear
                // without a restart.
                LoadAchievements();
                blnShowLoginWindow = false;
                blnShowAchievements = !blnShowAchievements;
                blnShowStory=false;
                blnShowStoryVideo = false;
                blnShowRobotSelection = false;
                blnShowOptions = false;
            }
            GUI.color = Color.white;
            GUI.enabled = true;
            if (GUILayout.Button("OPTIONS", BtnStyle))
            {
                blnShowOptions = !blnShowOptions;
                blnShowLoginWindow = false;
                blnShowRobotSelection = false;
                blnShowAchievements = false;
                blnShowStory = false;
                blnShowStoryVideo = false;
            }
            GUILayout.EndArea();
            if (blnShowRobotSelection)
            {
                DrawRobotSelectionWindow();
            }
            // Set every frame, so the 3D robot preview is active exactly while the selection panel
            // is open.
            RobotPreview.SetActive(blnShowRobotSelection);
            if (blnShowAchievements && CS2N.showBadges)
            {
                DrawAchievmentsWindow();
            }
            if (blnShowStory)
            {
                DrawStoryWindow();
            }
            if (blnShowOptions)
            {
                DrawOptionsWindow();
            }
            // The delete confirmation is not cleared by the menu buttons, so it can stay open
            // together with another panel.
            if (blnShowConfirmDelete)
            {
                DrawConfirmDeleteWindow();
            }
        }
        loginGUI.enabled = blnShowLoginWindow;
        
        // Unity's GUI buttons report a click on mouse-up, so this mouse-down reset happens first.
        // Clicking BADGES therefore still opens the panel, while a click anywhere else closes it.
        // Any click also stops an open video.
        if (Event.current.type == EventType.MouseDown)
        {
            blnShowAchievements = false;
            if (blnShowStoryVideo)
            {
                CloseVideoWindow();
            }
        }
    }
    void LoadAchievements()
    {
        _AchievementsToShow = Session.current.GetAchievements().Where(ach => ach.passed).ToList();
    }

    /// <summary>
    /// Lays out badges six to a row, with a diamond label between neighbours. For example, 8 badges
    /// give row one (indices 0–5) with diamonds after 0 to 4, and row two (6, 7) with one diamond
    /// after 6.
    /// </summary>
    public void DrawAchievmentsWindow()
    {
        GUILayout.BeginArea(AchievementsWindowRect, AchievementwindowStyle);
        achievementsScroll = GUILayout.BeginScrollView(achievementsScroll);
        GUILayout.BeginHorizontal();
        for (int i = 0; i < this._AchievementsToShow.Count; i++) {
            GUILayout.Label(new GUIContent(_AchievementsToShow[i].name, _AchievementsToShow[i].icon.GetImage()), BadgeStyle);
            // After every sixth badge the row is closed and a new one opened, and no diamond is
            // drawn at the row end.
            if (i % 6 == 5)
            {
                GUILayout.EndHorizontal();
                GUILayout.BeginHorizontal();
            }

            else if (i < this._AchievementsToShow.Count - 1)
                GUILayout.Label(string.Empty, DiamondStyle);
        }
        GUILayout.EndHorizontal();
        GUILayout.EndScrollView();
        GUILayout.EndArea();
    }
    public void DrawCreditsWindow()
    {
        GUI.BeginGroup(CreditsWindowRect, CreditsTextureStyle);
        if (GUI.Button(CreditsCloseButtonRect, GUIContent.none, CreditsCloseButton))
        {
            blnShowCredits = false;
        }
        GUI.EndGroup();
    }

    public void DrawStoryWindow()
    {
        GUILayout.BeginArea(StoryWindowRect, AchievementwindowStyle);
        if (GUILayout.Button("VIDEO", BtnStyle4))
        {
            // Setting this flag makes the next OnGUI draw the full-screen video instead of the
            // menu. The picture and its separate audio source are started together.
            blnShowStoryVideo = true;
            MovieToShow.Play();
            IntroAS.Play();
        }
        if (GUILayout.Button("MAP", BtnStyle4))
        {
            // The documents open through the system's handler for the file path (see LaunchPDF).
            LaunchPDF("map.pdf");
        }
        if (GUILayout.Button("ROBOTICS TODAY", BtnStyle4))
        {
            LaunchPDF("RoboticsToday.pdf");
        }
        if (GUILayout.Button("USER GUIDE", BtnStyle4))
        {
            LaunchPDF("PalmIslandUserGuide.pdf");
        }
        if (GUILayout.Button("ROBOT VIRTUAL WORLDS", BtnStyle4))
        {
            Application.OpenURL("http://www.homepage.example/");
        }
        GUILayout.EndArea();
    }
    public void DrawRobotSelectionWindow()
    {
        GUILayout.BeginArea(RobotSelectionWindowRect);
        // Stats are taken before the toggles below run, so a newly picked robot's figures appear
        // from the next frame on.
        RobotStats info=new RobotStats(RobotInfo.current);
        GUILayout.BeginHorizontal();
        // Each toggle is on only for the current robot, so together they act as a radio group;
        // clicking another one makes it current.
        foreach (RobotInfo r in RobotInfo.List)
            if (GUILayout.Toggle(RobotInfo.current == r, r.name.ToUpper(), robotButtonStyle))
                RobotInfo.current = r;

        GUILayout.EndHorizontal();
        //BEGIN PART LIST
        GUILayout.BeginVertical(AchievementwindowStyle);
        System.Text.StringBuilder partList = new System.Text.StringBuilder();
        // Bounds are multiplied by 100 and labelled cm; for example, a size.z of 0.42 prints
        // "Length: 42 cm".
        partList.Append("Length: " +(info.bounds.size.z*100).ToString("F0") + " cm\n");
        partList.Append("Width: " + (info.bounds.size.x * 100).ToString("F0") + " cm\n");
        foreach(var w in info.wheels)
        {
          // The diameter is radius × 2 × 100 with one decimal; for example, a radius of 0.035
          // prints "7.0 cm diameter".
          partList.Append(w.name + ": " + (w.radius*2 * 100).ToString("F1") + " cm diameter\n");
        }
        // This label uses a fixed rect, so it sits at a set place in the area instead of joining
        // the layout. FlexibleSpace gives the styled vertical box its height.
        GUI.Label(new Rect(0, 40, 300, 400), partList.ToString(), schematicsTextStyle);
        GUILayout.FlexibleSpace();
        GUILayout.EndVertical();
        //END PART LIST
        GUILayout.EndArea();
    }

    public void DrawOptionsWindow()
    {
        GUILayout.BeginArea(OptionsWindowRect);
        GUILayout.BeginVertical(AchievementwindowStyle);
        // These toggles write straight into global settings, so changes take effect immediately
        // without a save step.
        Options.enableSound = GUILayout.Toggle(Options.enableSound, "SOUND EFFECTS", checkboxStyle4Options);
        Options.enableVisualEffects = GUILayout.Toggle(Options.enableVisualEffects, "VISUAL EFFECTS", checkboxStyle4Options);
        VirtualWorldGlobalVars._ShowTutorial = GUILayout.Toggle(VirtualWorldGlobalVars._ShowTutorial, "TUTORIALS", checkboxStyle4Options);
        VirtualWorldGlobalVars._ShowIntroVideo = GUILayout.Toggle(VirtualWorldGlobalVars._ShowIntroVideo, "INTRO VIDEO", checkboxStyle4Options);
        // CLEAR USERS only opens the confirmation panel; the data is deleted there.
        if (GUILayout.Button("CLEAR USERS", BtnStyle4))
        {
            blnShowConfirmDelete = true;
        }
        if (GUILayout.Button("CREDITS", BtnStyle4))
        {
            blnShowCredits = true;
        }
        GUILayout.Label("GRAPHICS QUALITY:", lblStyle4Options);
        // The toggle shows the current quality name and opens a one-column grid of choices.
        // Picking a choice stores its index.
        if(showQualitySettings=GUILayout.Toggle(showQualitySettings,qualityNames[Options.graphicsQualityLevel],BtnStyle4))
          Options.graphicsQualityLevel=GUILayout.SelectionGrid(Options.graphicsQualityLevel, qualityNames, 1, BtnStyle5);
        GUILayout.EndVertical();
        GUILayout.EndArea();
    }

    public void DrawStoryVideoWindow()
    {
        // The movie texture is the group's background, so the close button is drawn over the
        // playing video.
        GUI.BeginGroup(StoryWindowVideoRect, MovieToShow, VideoStyle);
        if (GUI.Button(CloseButtonRect, GUIContent.none, CloseButton))
        {
            CloseVideoWindow();
        }
        GUI.EndGroup();
    }

    public void DrawConfirmDeleteWindow()
    {
        GUILayout.BeginArea(ConfirmDeleteWindowRect, AchievementwindowStyle);
        GUILayout.Label("Clear all Badge Data \n for Local Users?", LabelStyleDialog);
        GUILayout.BeginHorizontal();

        if (GUILayout.Button("YES", BtnStyle3))
        {
            // Only YES deletes; NO and CANCEL both just close the panel.
            LocalSession.ClearUsers();
            blnShowConfirmDelete = false;
        }
        if (GUILayout.Button("NO", BtnStyle3))
        {
            blnShowConfirmDelete = false;
        }
        if (GUILayout.Button("CANCEL", BtnStyle3))
        {
            blnShowConfirmDelete = false;
        }
        GUILayout.EndHorizontal();
        GUILayout.EndArea();
    }

    /// <summary>
    /// Stops both the picture and the separate audio source, which were started together in
    /// DrawStoryWindow.
    /// </summary>
    public void CloseVideoWindow()
    {
        blnShowStoryVideo = false;
        MovieToShow.Stop();
        IntroAS.Stop();
    }

    void LaunchPDF(string pdf_name)
    {
      // The path is BASE_DIR, then the product's document base, then the file name. Passing a file
      // path to OpenURL hands the PDF to the system viewer.
      Application.OpenURL(System.IO.Path.Combine(BASE_DIR, System.IO.Path.Combine(ProductInfo.current.documentbase, pdf_name)));
    }

    void resetGlobals()
    {
        // First() throws if the current level has no start points.
        LevelInfo.currentStartingPoint = LevelInfo.current.startpoints.First();
    }
}
