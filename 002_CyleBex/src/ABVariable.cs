using LeanplumSDK;

/// <summary>
/// A remotely tuned value: its default until the A/B service's variables arrive, then the
/// service's value for its name, if it holds one.
/// </summary>
public class ABVariable<T>
{
  private T m_value;

  public ABVariable(string name, T default_value)
  {
    m_value = default_value;

    // Subscribing is also what starts the service (ABTestManager.Instance).
    ABTestManager.OnDownloadsFinished += delegate
    {
      object value;
      m_value = Leanplum.Variables.TryGetValue(name, out value) ? (T)value : default_value;
    };
  }

  // No bundle ships with the game: the service sends the platform's one or there is none.
  public ABVariable(string name, string ios_bundle, string android_bundle, string standalone_bundle)
    : this(name, default(T))
  {
  }

  public T Value
  {
    get { return m_value; }
  }
}
