using UnityEngine;

public static class SeasonsIAP
{
	// The object carrying CyleBexJavascriptProxy, which takes unlock and regen messages.
	public static GameObject get_js_proxy()
	{
		return CyleBexJavascriptProxy.s_instance != null ? CyleBexJavascriptProxy.s_instance.gameObject : null;
	}
}
