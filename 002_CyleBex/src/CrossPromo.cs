using UnityEngine;
using System.Runtime.InteropServices;


public class CrossPromoBinding
{
#if UNITY_IPHONE
	[DllImport("__Internal")]
	private static extern void _cpInit( int aAppID, string aUDID );

	[DllImport("__Internal")]
	private static extern bool _cpIsFeaturedAppAvailable();

	[DllImport("__Internal")]
	private static extern void _cpShowFeaturedApp();

	[DllImport("__Internal")]
	private static extern void _cpGetPoints();

	[DllImport("__Internal")]
	private static extern void _cpSleep();

	[DllImport("__Internal")]
	private static extern void _cpWakeUp();

	[DllImport("__Internal")]
	private static extern void _cpGetFeaturedApp();

	[DllImport("__Internal")]
	private static extern bool _cpIsCrossPromoWallAvailable();

	[DllImport("__Internal")]
	private static extern void _cpGetCrossPromoWall();

	[DllImport("__Internal")]
	private static extern void _cpGetAllInstalledApps();
#endif

	static bool canRunBinding = Application.platform == RuntimePlatform.IPhonePlayer;

	public static void init( int aAppID, string aUDID )
	{
#if UNITY_IPHONE
		if( canRunBinding ) {
			_cpInit( aAppID, aUDID );
		}
#endif
	}

	public static bool isFeaturedAppAvailable()
	{
#if UNITY_IPHONE
		if( canRunBinding ) {
			return _cpIsFeaturedAppAvailable();
		}
#endif
		return false;
	}

	public static void showFeaturedApp()
	{
#if UNITY_IPHONE
		if( canRunBinding ) {
			_cpShowFeaturedApp();
		}
#endif
	}
	
	public static void getPoints()
	{
#if UNITY_IPHONE
		if( canRunBinding ) {
			_cpGetPoints();
		}
#endif
	}

	public static void sleep()
	{	
#if UNITY_IPHONE
		if (canRunBinding) {
			_cpSleep();
		}
#endif
	}

	public static void wakeUp()
	{
#if UNITY_IPHONE
		if (canRunBinding) {
			_cpWakeUp();
		}
#endif
	}

	public static void getFeaturedApp()
	{
#if UNITY_IPHONE
		if (canRunBinding) {
			_cpGetFeaturedApp();
		}
#endif
	}

	public static bool isCrossPromoWallAvailable()
	{
#if UNITY_IPHONE
		if( canRunBinding ) {
			return _cpIsCrossPromoWallAvailable();
		}
#endif
		return false;
	}

	public static void getCrossPromoWall()
	{
#if UNITY_IPHONE
		if( canRunBinding ) {
			_cpGetCrossPromoWall();
		}
#endif
	}

	public static void getInstalledApps()
	{
#if UNITY_IPHONE
		if( canRunBinding ) {
			_cpGetAllInstalledApps();
		}
#endif
	}

}

public class CrossPromoEventListener : MonoBehaviour
{
	void OnEnable()
	{
		CrossPromoManager.crossPromoPointsLoaded += crossPromoPointsLoaded;
		CrossPromoManager.featuredAppSucceeded += featuredAppSucceeded;
		CrossPromoManager.crossPromoTapJoyRequested += crossPromoTapJoyRequested;
		CrossPromoManager.loadInstalledApp += loadInstalledApp;
	}

	void OnDisable()
	{
		CrossPromoManager.crossPromoPointsLoaded -= crossPromoPointsLoaded;
		CrossPromoManager.featuredAppSucceeded -= featuredAppSucceeded;
		CrossPromoManager.crossPromoTapJoyRequested -= crossPromoTapJoyRequested;
		CrossPromoManager.loadInstalledApp -= loadInstalledApp;
	}

	void crossPromoPointsLoaded( int points )
	{
		gameObject.SendMessage( "Redeem_CP_Points", points );
	}

	void featuredAppSucceeded()
	{
		Debug.Log( "featuredAppSucceeded" );
	}

	void crossPromoTapJoyRequested()
	{
		Debug.Log( "crossPromoTapJoyRequested" );
	}

	void loadInstalledApp( int appID, int appStatus, string appName )
	{
		Debug.Log( "Installed App AppID:" + appID + " Status:" + appStatus + " Name:" + appName );
	}
}

public class CrossPromoManager : MonoBehaviour
{
	public delegate void CrossPromoPointsDelegate( int points );
	public delegate void CrossPromoEmptyDelegate();
	public delegate void CrossPromoInstallDelegate( int appID, int appStatus, string appName );
	public static event CrossPromoPointsDelegate crossPromoPointsLoaded;
	public static event CrossPromoEmptyDelegate featuredAppSucceeded;
	public static event CrossPromoEmptyDelegate crossPromoTapJoyRequested;
	public static event CrossPromoInstallDelegate loadInstalledApp;

	void Awake()
	{
		gameObject.name = this.GetType().ToString();
	}

	public void crossPromoPointsDidLoad( string points )
	{
		if( crossPromoPointsLoaded != null ) {
			crossPromoPointsLoaded( int.Parse( points ) );
		}
	}

	public void crossPromoFeaturedAppFinished( string empty )
	{
		if( featuredAppSucceeded != null ) {
			featuredAppSucceeded();
		}
	}

	public void crossPromoTapJoyDidRequest( string empty )
	{
		if( crossPromoTapJoyRequested != null ) {
			crossPromoTapJoyRequested();
		}
	}

	public void crossPromoLoadInstalledApp( string appString )
	{
		string appName = string.Empty;
		int appID = -1;
		int appStatus = 0;
		if( loadInstalledApp != null ) {
			appParse( appString, ref appID, ref appStatus, ref appName );
			if( appID >= 0 ) loadInstalledApp( appID, appStatus, appName );
		}
	}

	private void appParse( string appString, ref int appID, ref int appStatus, ref string appName )
	{
		string[] splits = appString.Split( '|' );
		bool nID = true, nStatus = false;
		appName = string.Empty; appID = -1;
		foreach( string split in splits ) {
			if( nID ) {
				nID = false;
				nStatus = true;
				appID = int.Parse( split );
			} else if( nStatus ) {
				nStatus = false;
				appStatus = int.Parse( split );
			} else {
				if( appName.Length > 0 ) appName += '|';
				appName += split;
			}
		}
	}
}
