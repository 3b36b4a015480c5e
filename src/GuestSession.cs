/// <summary>
/// Offline play: nobody's name, so the progress lasts while this session is current.
/// </summary>
public class GuestSession : LocalSession
{
	public GuestSession() : base( null ) { }

	public override bool IsOnline() { return false; }
}
