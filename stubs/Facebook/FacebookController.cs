// Stand-in for the Facebook SDK wrapper: login and invite only write to the log; nobody is invited, so the invite list stays as it was.
using UnityEngine;

public class FacebookController : SingletonPersistent<FacebookController>
{
	public void Login(Callback cb)
	{
		Debug.Log("Facebook login");
		if (cb != null)
		{
			cb();
		}
	}

	public void Invite(Callback cb)
	{
		Debug.Log("Facebook invite");
		if (cb != null)
		{
			cb();
		}
	}
}
