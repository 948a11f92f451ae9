using System;


/// <summary>
/// This class is maintains the OnUnloadScene event
/// so that it can be broadcast throughout the game.
/// </summary>
public class SceneUnloadNotifier
{
	/// <summary>
	/// Raised only when on_scene_unload is called; nothing fires it automatically.
	/// </summary>
	private static event Action on_scene_unload_event;

	public static event Action OnSceneUnloadEvent
	{
		add { on_scene_unload_event += value; }
		remove { on_scene_unload_event -= value; }
	}

	public static void on_scene_unload()
	{
		if (on_scene_unload_event != null)
			on_scene_unload_event();
	}
}
