using UnityEngine;

/// <summary>
/// The login window MainGUI enables: signs in through CS2N; on success that session becomes current and the window
/// closes, otherwise the LoginResult is shown.
/// </summary>
public class LoginGUI : MonoBehaviour
{
	public Rect LoginWindowRect;
	public GUIStyle LabelStyle, FieldStyle, BtnStyle;
	string username = string.Empty;
	string password = string.Empty;
	string message = string.Empty;

	void OnGUI ()
	{
		GUILayout.BeginArea( LoginWindowRect );
		GUILayout.Label( "USER NAME", LabelStyle );
		GUI.SetNextControlName( "username" );
		username = GUILayout.TextField( username, FieldStyle );
		GUILayout.Label( "PASSWORD", LabelStyle );
		GUI.SetNextControlName( "password" );
		password = GUILayout.PasswordField( password, '*', FieldStyle );
		if( GUILayout.Button( "SIGN IN", BtnStyle ) )
		{
			CS2N.Login( username, password, delegate( LoginResult result, CS2N session )
			{
				message = result == LoginResult.SUCCESS ? string.Empty : "LOGIN FAILED: " + result;
				if( result == LoginResult.SUCCESS )
				{
					Session.current = session;
					GetComponent<MainGUI>().blnShowLoginWindow = false;
				}
			} );
		}
		GUILayout.Label( message, LabelStyle );
		GUILayout.EndArea();
	}
}
