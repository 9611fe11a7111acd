// Plain stand-in for the Unity engine's UI and scene loading: values only, nothing is drawn.
using System;

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = new Color(1f, 1f, 1f, 1f);
		public float fillAmount = 1f;
	}

	public class Text : Behaviour
	{
		public string text = "";
		public Color color = new Color(0f, 0f, 0f, 1f);
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}
}

namespace UnityEngine.SceneManagement
{
	// The scene goes at the end of the frame and the host's table builds the named one.
	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			Engine.RequestScene(sceneName);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			return Engine.RequestScene(sceneName);
		}
	}
}
