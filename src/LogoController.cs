/*
 * Shows a full-screen logo texture for m_WaitingTime seconds, then starts loading the MainMenu
 * scene once; bLoading prevents repeated loads.
 */
using UnityEngine;

public class LogoController : MonoBehaviour
{
	public float m_WaitingTime;

	private float currentWaitingTime;

	private bool bLoading;

	private void Awake()
	{
		bLoading = false;
		guiTexture.pixelInset = new Rect(0f, 0f, Screen.width, Screen.height);
	}

	private void Start()
	{
	}

	private void Update()
	{
		currentWaitingTime += Time.deltaTime;
		if (currentWaitingTime >= m_WaitingTime && !bLoading)
		{
			bLoading = true;
			Application.LoadLevelAsync("MainMenu");
		}
	}
}
