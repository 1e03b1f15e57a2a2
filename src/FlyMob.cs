/*
 * Static facade for four global flags (debug mode, COPPA, DNT and testing): each getter and setter
 * forwards to one shared IFlyMob instance, which is created lazily on first use.
 */
using UnityEngine;

public class FlyMob
{
	private static IFlyMob _flyMobInstance;
	private static string VERSION = "1.0.6";

	private static IFlyMob flyMobInstance
	{
		get
		{
			// The instance is created on the first call of any method and reused afterwards, and
			// its type is FlyMobAndroid whatever the platform.
			if (_flyMobInstance == null) 
			{
				_flyMobInstance = new FlyMobAndroid();
			}
			return _flyMobInstance;
		}
	}

	//-- IFlyMob implementation

	public static bool IsDebugMode()
	{
		return flyMobInstance.IsDebugMode();
	}

	public static void SetDebugMode(bool debugMode)
	{
		flyMobInstance.SetDebugMode(debugMode);
	}

	public static bool IsCoppa()
	{
		return flyMobInstance.IsCoppa();
	}

	public static void SetCoppa(bool coppa)
	{
		flyMobInstance.SetCoppa(coppa);
	}

	public static bool IsDnt()
	{
		return flyMobInstance.IsDnt();
	}

	public static void SetDnt(bool dnt)
	{
		flyMobInstance.SetDnt(dnt);
	}

	public static bool IsTesting()
	{
		return flyMobInstance.IsTesting();
	}

	public static void SetTesting(bool testing)
	{
		flyMobInstance.SetTesting(testing);
	}
}
