// Stand-in for the online portal session, a sign-in service that is not here: it answers from CS2N.xml beside the
// program (its users, and the downloads it lists), never with a fixed yes.
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

public class CS2N : LocalSession
{
	public static bool showBadges = true;

	public class Download
	{
		[XmlAttribute] public string version;
		[XmlAttribute] public string url;
	}

	public class User
	{
		[XmlAttribute] public string name;
		[XmlAttribute] public string password;
	}

	[XmlRoot("CS2N")]
	public class Portal
	{
		[XmlElement("User")] public User[] users;
		[XmlElement("Download")] public Download[] downloads;
	}

	CS2N(string name) : base(name) { }

	static Portal Read()
	{
		using (var reader = File.OpenText(Path.Combine(AppContext.BaseDirectory, "CS2N.xml")))
			return (Portal)new XmlSerializer(typeof(Portal)).Deserialize(reader);
	}

	public static void Login(string name, string password, Action<LoginResult, CS2N> callback)
	{
		Portal portal;
		try
		{
			portal = Read();
		}
		catch (Exception)
		{
			callback(LoginResult.ERROR_UNKNOWN, null);
			return;
		}
		var user = portal.users.FirstOrDefault(u => u.name == name);
		if (user == null)
			callback(LoginResult.ERROR_SEARCH, null);
		else if (user.password != password)
			callback(LoginResult.ERROR_NO_ACCESS, null);
		else
			callback(LoginResult.SUCCESS, new CS2N(name));
	}

	// Newest first.
	public void ListVersions(Action<Download[]> callback)
	{
		callback(Read().downloads.OrderByDescending(d => d.version, StringComparer.Ordinal).ToArray());
	}

	public void GetDownloadUrl(Download download, Action<string> callback)
	{
		callback(download.url);
	}
}
