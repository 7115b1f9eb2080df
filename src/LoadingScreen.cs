using UnityEngine;

/// <summary>
/// The Loading scene's script: loads the scene that LevelSelection chose.
/// </summary>
public class LoadingScreen : MonoBehaviour
{
	public static string SceneName;

	void Start()
	{
		Application.LoadLevel(SceneName);
	}
}
