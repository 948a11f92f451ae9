using LeanplumSDK;

/// <summary>
/// A remotely tuned value: its default until the A/B service's variables have arrived, then the
/// service's value for its name, if it holds one.
/// </summary>
public class ABVariable<T>
{
  private string m_name;
  private T m_default_value;

  public ABVariable(string name, T default_value)
  {
    m_name = name;
    m_default_value = default_value;

    // Nothing to do when the variables arrive, but subscribing is what makes ABTestManager wait
    // for the advertiser ID and start the service.
    ABTestManager.OnDownloadsFinished += delegate { };
  }

  // No bundle ships with the game: the service sends the platform's one or there is none.
  public ABVariable(string name, string ios_bundle, string android_bundle, string standalone_bundle)
    : this(name, default(T))
  {
  }

  public T Value
  {
    get
    {
      object value;
      if (ABTestManager.DownloadsFinished && Leanplum.Variables.TryGetValue(m_name, out value))
        return (T)value;
      return m_default_value;
    }
  }
}
