/*
 * Wraps the Leanplum SDK behind static calls for A/B variables, event tracking and state tracking.
 * The first access to the private singleton subscribes initialize to
 * DeviceUtilities.OnAdvertiserIDObtained. When that event fires, Leanplum is configured and
 * started with the advertiser ID and a platform name. OnInitialized and OnDownloadsFinished hold
 * handlers until Leanplum reports that it has started or that variable downloads are done, and
 * they call late subscribers at once. The tracking, state and variable-creation methods hand their
 * arguments straight to Leanplum or to the ABVariable constructors.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LeanplumSDK;

public class ABTestManager
{
  /// <summary>
  /// Set true by on_downloads_finished; no code here sets it back to false, so once downloads
  /// finish, every later OnDownloadsFinished subscriber runs immediately.
  /// </summary>
  static private bool s_downloads_finshed = false;

  private ABTestManager()
  {
  }

  static private ABTestManager s_instance = null;

  private ABVariables m_dummy_variables = new ABVariables();

  public static event System.Action OnInitialized
  {
    add
    {
      // A handler added after Leanplum has started runs at once and is not stored, so it is never
      // called by a later Started event.
      if (Initialized == true)
      {
        value();
        return;
      }

      // Reading Instance here creates the singleton if needed, which hooks initialize to the
      // advertiser ID event; subscribing is one of the ways the start sequence begins.
      Instance.m_on_initialized += value;
    }
    remove
    {
      Instance.m_on_initialized -= value;
    }
  }

  private System.Action m_on_initialized;

  public static event System.Action OnDownloadsFinished
  {
    add
    {
      // Unlike OnInitialized, this check uses the local flag rather than asking Leanplum.
      if (s_downloads_finshed == true)
      {
        value();
        return;
      }

      Instance.m_downloads_finished += value;
    }
    remove
    {
      Instance.m_downloads_finished -= value;
    }
  }

  private System.Action m_downloads_finished;

  static private ABTestManager Instance
  {
    get
    {
      if (s_instance == null)
      {
        s_instance = new ABTestManager();
        
        // The hook is added only once, when the singleton is created; if the advertiser ID event
        // never fires, nothing here starts Leanplum.
        DeviceUtilities.OnAdvertiserIDObtained += initialize;
      }

      return s_instance;
    }
  }
  
  static public bool Initialized
  {
      get 
      {
          return Leanplum.HasStarted;
      }
  }
  
  static public bool DownloadsFinished
  {
    get
    {
      return s_downloads_finshed;
    }
  }

  static private void initialize(string advertiser_id)
  {
    var version = AppInfo.Instance.Version;
    Leanplum.SetAppVersion(version.ToString());

    Leanplum.SetDeviceId(SystemInfo.deviceUniqueIdentifier);

    // Determine whether you're working in development mode or production mode.
    if (Debug.isDebugBuild)
    {
      Leanplum.SetAppIdForDevelopmentMode(AppIDs.LeanPlumID, AppIDs.LeanPlumDevelopmentKey);
    }
    else
    {
      Leanplum.SetAppIdForProductionMode(AppIDs.LeanPlumID, AppIDs.LeanPlumProductionKey);
    }

    string platform = string.Empty;
    // Android builds are split by store: an Amazon build sends "Amazon" and any other Android
    // build sends "GooglePlay"; every other platform sends its enum name.
    if ( Platforms.platform == Platform.Android )
    {
        if ( Platforms.IsAmazon )
        {
            platform = "Amazon";
        }
        else
        {
            platform = "GooglePlay";
        }
    }
    else
    {
        platform = Platforms.platform.ToString();
    }

    // Both handlers are attached before Start so that events raised while starting reach them.
    Leanplum.VariablesChangedAndNoDownloadsPending += on_downloads_finished;
    // The queued OnInitialized handlers run whatever the success flag says, and the delegate list
    // is not cleared afterwards.
    Leanplum.Started += delegate(bool success)
    {
      if (Instance.m_on_initialized != null)
      {
        Instance.m_on_initialized();
      }
    };

    var parameters = new Dictionary<string, object>();
    parameters.Add("advertiser_id", advertiser_id);
    parameters.Add("platform", platform);
    Leanplum.Start(parameters);
  }

  static private void on_downloads_finished()
  {
    // The flag is set before the handlers run, so a handler that subscribes to OnDownloadsFinished
    // during the callback runs at once instead of being queued.
    s_downloads_finshed = true;

    if (Instance.m_downloads_finished != null)
      Instance.m_downloads_finished();
  }

  /// <summary>
  /// Each track_event overload passes its arguments to the Leanplum.Track overload with the same
  /// shape and adds no checks.
  /// </summary>
  static public void track_event(string event_name)
  {
    Leanplum.Track(event_name);
  }

  static public void track_event(string event_name, string info)
  {
    Leanplum.Track(event_name, info);
  }

  static public void track_event(string event_name, Dictionary<string, object> parameters)
  {
    Leanplum.Track(event_name, parameters);
  }

  static public void track_event(string event_name, double value)
  {
    Leanplum.Track(event_name, value);
  }

  static public void track_event(string event_name, double value, Dictionary<string, object> parameters)
  {
    Leanplum.Track(event_name, value, parameters);
  }

  static public void track_event(string event_name, double value, string info)
  {
    Leanplum.Track(event_name, value, info);
  }

  static public void track_event(string event_name, double value, string info, Dictionary<string, object> parameters)
  {
    Leanplum.Track(event_name, value, info, parameters);
  }

  /// <summary>
  /// The advance_to_state overloads likewise map one-to-one onto Leanplum.AdvanceTo.
  /// </summary>
  static public void advance_to_state(string state_name)
  {
    Leanplum.AdvanceTo(state_name);
  }

  static public void advance_to_state(string state_name, Dictionary<string, object> parameters)
  {
    Leanplum.AdvanceTo(state_name, parameters);
  }

  static public void advance_to_state(string state_name, string info)
  {
    Leanplum.AdvanceTo(state_name, info);
  }

  static public void advance_to_state(string state_name, string info, Dictionary<string, object> parameters)
  {
    Leanplum.AdvanceTo(state_name, info, parameters);
  }

  /// <summary>
  /// Pairs with end_pause_state, which calls Leanplum.ResumeState.
  /// </summary>
  static public void begin_pause_state()
  {
    Leanplum.PauseState();
  }

  static public void end_pause_state()
  {
    Leanplum.ResumeState();
  }

  /// <summary>
  /// The name is the key under which ABVariable registers the variable, and default_value is used
  /// until a variant is received.
  /// </summary>
  static public ABVariable<T> Create<T>(string name, T default_value)
  {
    return new ABVariable<T>(name, default_value);
  }

  /// <summary>
  /// The bundle names are passed through in iOS, Android and standalone order.
  /// </summary>
  static public ABVariable<T> CreateAssetBundle<T>(string name, string ios_bundle_name, string android_bundle_name , string standalone_bundle_name)
  {
    return new ABVariable<T>(name, ios_bundle_name, android_bundle_name , standalone_bundle_name);
  }

  //the bundle naming scheme is bundlename_platform, e.g. startbutton_ios, startbutton_android, startbutton_standalone
  static public ABVariable<T> CreateAssetBundle<T>(string name, string default_bundle_name)
  {
    return new ABVariable<T>(name, default_bundle_name + "_ios", default_bundle_name + "_android", default_bundle_name + "_standalone");
  }
}
