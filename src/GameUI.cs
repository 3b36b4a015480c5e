/*
 * Draws the in-game overlay each frame: signal meter, tutorial button, bottom border, control
 * buttons, collection status icons and the start-point map. Update reads the robot's beacon speed,
 * passes it to the InputController as its power scale and raises a signal-lost popup. Toggle
 * fields set in OnGUI decide which panels draw on the next pass. Start must run before Update or
 * OnGUI use the robot, and it finds the gripper either at once or when ChallengeManager reports a
 * loaded robot.
 */
using UnityEngine;
using System.Linq;

public class GameUI : MonoBehaviour
{
	public bool bDebugMode = false;
	public GUISkin skin;
	
	// Tool UI Personal
	public Rect ControlWindowRect;
	public GUIStyle windowStyle;
	public Rect ControlWindowAreaRect;
	public GUIStyle ToolButtonStyle;
	public GUIStyle BrowseButtonStyle;
	GameObject gripper; 
	public GUIStyle GripperButtonStyle;
	public bool blnShowGripper = false;
	public Rect GripperRect;
	public GUIStyle StatusBGStyle;
	public GUIStyle DasboardButtonStyle;
	public Rect DashBoardWindowRect;
	public Rect ShowStartingPointsRect;
	public Texture2D ShowStartingPointsGraphic;
	public bool ShowToolBar = true;
	bool bIsDashboardOpen=false;
	public GUIStyle BottomBorderStyle;
	public Rect BottomBorderRect;
	public GUIStyle MapUI_BG;
	public GUIStyle MapUI_SP;
	public GUIStyle MapUI_ZoneDescription;
	public Rect MapUI_ZoneDescriptionRect;
	
	// BarrelHoldingPopup UI
	public GUIStyle NewStartLocMsgStyle;
	public Texture2D FuelBarrelHoldingError;
	public Rect FuelBarrelHoldingErrorRect;
	bool showHoldingBarrelPopup = false;

	// StartChallenge
	public ChallengeManager challengemanager = null;

	// Step Status
	public Rect ButtonsDASHBOARDRect;
	public Rect StatusWindowRect;
	public Rect CoconutsStatusRect;
	public GUIStyle CoconutsStatusStyle;
	public Rect CoconutsStatusToggleGroupRect;
	public Rect LobsterStatusRect;
	public GUIStyle LobsterStatusStyle;
	public Rect LobsterStatusToggleGroupRect;
	public Rect TrashCanStatusRect;
	public GUIStyle TrashCanStatusStyle;
	public Rect TrashCanToggleGroupRect;
	
    // Signal Meter UI
    public WASDSpeedTrigger WASD_Beacon;
    /// <summary>
    /// Beacon speed for the current frame. DrawSignalBars maps it to one of six bar images.
    /// </summary>
    public float WASDSpeed = 0;
    public Rect SignalAreaRect;
    public Texture2D SignalBackground;
    
    public Texture2D SignalBars0;
    public Texture2D SignalBars1;
    public Texture2D SignalBars2;
    public Texture2D SignalBars3;
    public Texture2D SignalBars4;
    public Texture2D SignalBars5;
    
	private bool blnBlinkerOn = true;
    
    bool showSignalLostPopup = false;
    
    // Signal Lost Popup UI
	public Rect signalLostPopupRect;
	public GUIStyle signalLostStyle = null;

	// Tutorial Button
	public TutorialManager tutorialManager = null;
	public bool showTutorialButton = true;
	public Rect TutorialButtonArea;
	public Rect TutorialButtonRect;
	public GUIStyle TutorialButtonStyle;
	
	
	// Help Window UI
	public GUIStyle HelpButtonStyle;
	public GUIStyle HelpButtonStyleTwo;
	public Rect HelpButtonRect;
	public Rect HelpWindowRect;
	public Texture2D HelpGraphic;
	
	bool bIsHelpOpen=false;

	/// <summary>
	/// Static, so the flag is shared by every GameUI instance. Start resets it when the scene
	/// loads.
	/// </summary>
	private static bool showNewStartPointsGraphic = false;
	
	void Start () 
	{
		ShowToolBar = true;

		bIsDashboardOpen=false;
		bIsHelpOpen=false;
		showNewStartPointsGraphic = false;

		((ILocalSession)Session.current).RecheckMetaAchievements();
		
		// Subscribing covers robots loaded later. The direct call below covers a robot that
		// already exists.
		challengemanager.RobotLoaded += OnRobotLoad;
		// this is used on restart
		if (challengemanager.currentRobot)
			OnRobotLoad(challengemanager.currentRobot.transform);
	}
	/// <summary>
	/// The gripper stays null when the robot has no child named Gripper. The gripper toggle and
	/// RobotCarryingBarrel both check for that.
	/// </summary>
	void OnRobotLoad (Transform robot)
	{
		Transform GripperTransform = UnityExtensions.FindInChildren(robot, "Gripper");
		gripper = GripperTransform != null ? GripperTransform.gameObject : null;
	}
	
	void Update ()
	{
		float oldSpeed = WASDSpeed;
		WASDSpeed = WASD_Beacon.GetSpeed(challengemanager.currentRobot.transform);
		
		// The popup appears only on a drop from a positive speed to exactly zero while the
		// emulator is not running. A speed that starts at zero raises nothing.
		if (oldSpeed > 0f 
			&& WASDSpeed == 0f 
		    && BinderData.EmulatorState != TEmulatorState.running)
			showSignalLostPopup = true;
		
		GetComponent<InputController>().powerScale = WASDSpeed;
		}

	void OnGUI()
	{
		// Draw order inside the toolbar sets the layering: help graphic first, then the meter,
		// buttons, status icons and dashboard on top.
		GUI.depth = 3;
		GUI.skin = skin;	

		if(ShowToolBar)
		{
			if (bIsHelpOpen) 
			{
				GUI.DrawTexture(HelpWindowRect, HelpGraphic);
			}
			
			
			DrawSignalBars();
			
			// tutorial button
			if(showTutorialButton && RobotCControl.state != TEmulatorState.running)
			{
				DrawTutorialButton();
			}

			GUI.Box(BottomBorderRect, GUIContent.none, BottomBorderStyle);
			
			DrawControlWindow();

			DrawStatusIconsWindow();
			
			if(showNewStartPointsGraphic)
			{
				GUI.DrawTexture(ShowStartingPointsRect, ShowStartingPointsGraphic);
			}
			
			// The help graphic and the dashboard are not shown together. Opening the dashboard
			// clears the help flag for later frames.
			if(bIsDashboardOpen)
			{
				bIsHelpOpen=false;
				DrawDashBoardWindow();
			}
			else
			{
				// Closing the dashboard also drops any barrel warning, so it does not reappear
				// when the dashboard is next opened.
				showHoldingBarrelPopup = false;
			}

		}
		
		// The signal-lost popup is drawn as a button over the whole rect. Clicking anywhere on it
		// restarts the challenge.
		if(showSignalLostPopup && GUI.Button(signalLostPopupRect, GUIContent.none, signalLostStyle))
		{
			challengemanager.RestartChallenge();
		}
		
		if (bIsDashboardOpen)
		{
			// Any mouse press outside the dashboard rect closes it. This runs after the toggles
			// are drawn, so a press on the dashboard button itself also closes it, and the same
			// press may toggle it back open.
			if (Event.current.type == EventType.MouseDown && !MouseOver(DashBoardWindowRect))
			{
				bIsDashboardOpen = false;
			}
		}
	}

	/// <summary>
	/// Each band is inclusive at its top. A speed of 0.2 shows one bar, 0.5 shows three and
	/// anything above 0.8 shows five.
	/// </summary>
	private void DrawSignalBars()
	{
		Texture2D img = SignalBars0;
				
		GUI.DrawTexture(SignalAreaRect, SignalBackground);
		GUI.DrawTexture(SignalAreaRect, SignalBars0);
		
		if (WASDSpeed <= 0)
		{
			img = SignalBars0;
		} else if (WASDSpeed <= .2f)
		{
			img = SignalBars1;
		} else if (WASDSpeed <= .4f)
		{
			img = SignalBars2;
		} else if (WASDSpeed <= .6f )
		{
			img = SignalBars3;
		} else if (WASDSpeed <= .8f)
		{
			img = SignalBars4;
		} else
		{
			img = SignalBars5;
		}
		
		GUI.DrawTexture(SignalAreaRect, img);
	}
	
	private void DrawTutorialButton()
	{
		GUILayout.BeginArea(TutorialButtonArea);
		if(GUI.Button(TutorialButtonRect, string.Empty, TutorialButtonStyle))
		{
			tutorialManager.ShowTutorialForSP();
		}
		GUILayout.EndArea();
	}

	private void DrawDashBoardWindow()
	{
		showNewStartPointsGraphic = false;
		
		// Button positions below are in this group's space, so feature locations are relative to
		// DashBoardWindowRect.
		GUI.BeginGroup(DashBoardWindowRect, MapUI_BG);
		
		foreach(LevelInfo.StartingPoint activeSP in LevelInfo.current.startpoints)
		{
			// A start point is shown when it has no requirement, its achievement is passed, or
			// debug mode is on.
			if (bDebugMode || activeSP.requirement==null || Session.current.CheckAchievement(activeSP.requirement)==true)
			{
				 // Initializer members are assigned in order, so width and height are set before
				 // center, and the rect is centered on the feature using the button's fixed size.
				 if
				(GUI.Button(
					new Rect()
					{
						width = MapUI_SP.fixedWidth,
						height = MapUI_SP.fixedHeight,
						center = LevelInfo.current.schematic.features.Lookup(activeSP.name).location
					},
					GUIContent.none, 
					MapUI_SP))
				{
					// When the robot holds something, the warning is shown and the loop stops, so
					// the remaining start-point buttons are not drawn in this pass.
					if (ShallISwitchToSP()) 
					{
						LevelInfo.currentStartingPoint = activeSP;
						bIsDashboardOpen = false; //Close dashboard when clicking on a new random starting point
						challengemanager.RestartChallenge();
					} else
						break;
				} 
			}
		}
		
		if(showHoldingBarrelPopup)
		{
			GUI.DrawTexture(FuelBarrelHoldingErrorRect, FuelBarrelHoldingError);
		}
		
		GUI.EndGroup();
		return;
	}
	
	private void DrawStatusIconsWindow()
	{
		GUILayout.BeginArea(StatusWindowRect);

		// COCONUTS STATUS
		GUILayout.BeginArea(CoconutsStatusRect, CoconutsStatusStyle);
		GUILayout.BeginArea(CoconutsStatusToggleGroupRect);
		GUILayout.BeginHorizontal();
		// Coconuts are numbered from 1. A collected coconut shows solid, a carried one blinks, and
		// the last toggle uses customStyles[2] as its end piece.
		for (int i=1; i<=VirtualWorldGameLogic.CoconutCount; i++)
		{
			bool toggled = false;
			if (VirtualWorldGameLogic.CheckCoconut(i))
			{
				toggled = true;
			}
			else if (VirtualWorldGameLogic.CarryingCoconut(i))
			{
				toggled = GetBlinker();
			}
			
			GUILayout.Toggle(toggled, string.Empty, (i==VirtualWorldGameLogic.CoconutCount)?skin.customStyles[2]:skin.toggle);
		}
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
		GUILayout.EndArea();

		// LOBSTERS
		GUILayout.BeginArea(LobsterStatusRect, LobsterStatusStyle);
		GUILayout.BeginArea(LobsterStatusToggleGroupRect);
		GUILayout.BeginHorizontal();
		{   // count how many Achievements are passed and use that number for Toggles
			int i = 1;
			// One toggle per TRAP motivation achievement, ordered by ordinal. The toggle whose
			// position equals TrapCount gets the end style.
			foreach (Achievement achievement in Session.current.GetAchievements()
				.Where(a => a.GetLevelTag() == "TRAP" && a.GetLevel() == Achievement.Level.Motivation)
				.OrderBy(a => a.GetOrdinal()) )
			{
				bool toggled = achievement.passed;
				GUILayout.Toggle(toggled, string.Empty, (i==VirtualWorldGameLogic.TrapCount)?skin.customStyles[2]:skin.customStyles[0]);
				i++;
			}
		}
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
		GUILayout.EndArea();
		
		// BARRELS
		GUILayout.BeginArea(TrashCanStatusRect, TrashCanStatusStyle);
		GUILayout.BeginArea(TrashCanToggleGroupRect);
		GUILayout.BeginHorizontal();

		{	// count how many Achievements are passed and use that number to decide when to blink 
			// Barrels are shown as a count, not by identity. The first numBarrelsFilled toggles
			// are on and the next one blinks while the gripper holds something.
			int numBarrelsFilled = Session.current.GetAchievements()
				.Count(a => a.GetLevelTag() == "BARREL" && a.GetLevel() == Achievement.Level.Motivation && a.passed);
			
			for (int barrel = 1; barrel <= VirtualWorldGameLogic.BarrelCount; barrel++)
			{
				bool toggled = false;
				// With 2 filled, a BarrelCount of 4 and something held, toggles 1 and 2 are on, 3
				// blinks and 4 is off.
				if (barrel <= numBarrelsFilled)
				{
					toggled = true;
				}
				else if (barrel == numBarrelsFilled + 1 && RobotCarryingBarrel())
				{
					toggled = GetBlinker();
				}
				
				GUILayout.Toggle(toggled, string.Empty, (barrel==VirtualWorldGameLogic.BarrelCount)?skin.customStyles[2]:skin.customStyles[1]);
			}
		}
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
		GUILayout.EndArea();
		// Four EndArea calls in total: this final one closes StatusWindowRect, which was opened
		// first.
		GUILayout.EndArea();
	}

	private bool GetBlinker()
	{
		// While the blinker is on, the result is true for the first half of every second of game
		// time. With the blinker off it is always true.
		return !blnBlinkerOn || (Time.time % 1) < 0.5f;
	}
	
	private void ToggleBlinker(bool turnOn)
	{
		blnBlinkerOn = turnOn;
	}
	
	private bool RobotCarryingBarrel()
	{
		// Counts any object held by the gripper, not only barrels, and returns false when there is
		// no gripper.
		return gripper ? gripper.FindComponentInDescendents<HoldObject>().Held.Any() : false;
	}
	
	private bool ShallISwitchToSP()
	{
		if (RobotCarryingBarrel()) 
		{
			ShowHoldingBarrelPopup();
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Displays the 'Cannot pull up dashboard while holding a barrel" message for X seconds.
	/// </summary>
	internal void ShowHoldingBarrelPopup()
	{
		showHoldingBarrelPopup = true;
		// Cancelling first restarts the five-second timer, so repeated clicks keep the warning up
		// for five seconds after the latest click.
		CancelInvoke("HideHoldingBarrelPopup");
		Invoke("HideHoldingBarrelPopup", 5);
	}

	internal void HideHoldingBarrelPopup()
	{
		showHoldingBarrelPopup = false;
	}
	
	private void DrawControlWindow()
	{
		GUI.BeginGroup(ControlWindowRect, windowStyle);
		{
			// gripper button
			if (blnShowGripper && gripper)
			{
				// The toggle shows and sets whether the gripper object is active, so switching it
				// off deactivates the gripper in the scene.
				gripper.SetActive(GUI.Toggle(GripperRect, gripper.activeSelf, GUIContent.none, GripperButtonStyle));
			}
			
			// help button
			bIsHelpOpen = GUI.Toggle(HelpButtonRect, bIsHelpOpen, GUIContent.none, HelpButtonStyle);
			
			// dashboard button
			bIsDashboardOpen = GUI.Toggle(ButtonsDASHBOARDRect, bIsDashboardOpen, GUIContent.none, DasboardButtonStyle);
		}
		GUI.EndGroup();
	}
	public bool MouseOver(Rect WindowRect)
	{
		Vector2 dragOrigin = Input.mousePosition;
		// Input.mousePosition counts y from the bottom and GUI rects from the top. With a screen
		// height of 600, a mouse y of 100 becomes 500.
		dragOrigin.y = Screen.height - Input.mousePosition.y;
		return WindowRect.Contains(dragOrigin);
	}
}
