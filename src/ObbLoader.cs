/*
 * Skips OBB loading: Start logs the skip and loads the scene named "loadingScene", while Update
 * animates a status label from the state and progress strings.
 */
using UnityEngine;
using UnityEngine.UI;


public class ObbLoader : MonoBehaviour
{
	public Image progressBar;
	public Text messageText;
	public GameObject progressParent;
	bool isError = false;
	string _currentState;
	string currentProgress;
	/// <summary>
	/// Setting the same value again returns early, so each distinct state is logged once.
	/// </summary>
	string currentState
	{
		get
		{
			return _currentState;
		}
		set
		{
			if (value == _currentState)
				return;
			Debug.Log("[ObbLoader] current state changing to: [" + value + "]");
			_currentState = value;
		}
	}
	public float timeOutTime = 5f;

	void Start()
	{
		Debug.Log("[ObbLoader] Skipping OBB Loading.");
		Continue();
	}
		
	void Update()
	{
		if (isError)
			return;
		// Every 80 frames the label cycles through the state with zero to three dots (frames 0,
		// 20, 40, 60); on all other frames it returns before the progress line is appended, so the
		// text holds.
		if (Time.frameCount % 80 == 0)
		{
			messageText.text = currentState;
        } else
			if (Time.frameCount % 80 == 20)
            messageText.text = currentState + ".";
		else
			if (Time.frameCount % 80 == 40)
			messageText.text = currentState + "..";
		else
			if (Time.frameCount % 80 == 60)
			messageText.text = currentState + "...";
		else
			return;
		messageText.text += "\n" + currentProgress;
	}

	void Continue()
	{
		Debug.Log("[ObbLoader] Continue onto loadingScene");
		// Loads by name, so the scene must be in the build settings.
		UnityEngine.SceneManagement.SceneManager.LoadScene("loadingScene");
	}
}
