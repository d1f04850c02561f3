// Stand-in for the MobileMovieTexture movie player plug-in. It shows no picture: a played clip runs
// for clipLength seconds of game time, then onFinished is raised once.
using System;
using UnityEngine;

public class MobileMovieTexture : MonoBehaviour
{
	public event Action<MobileMovieTexture> onFinished;

	public float clipLength = 1f;

	private bool m_Playing;
	private float m_PlayedTime;

	public void Play()
	{
		m_Playing = true;
		m_PlayedTime = 0f;
	}

	public void Stop()
	{
		m_Playing = false;
	}

	private void Update()
	{
		if (!m_Playing)
			return;
		m_PlayedTime += Time.deltaTime;
		if (m_PlayedTime >= clipLength)
		{
			m_Playing = false;
			if (onFinished != null)
				onFinished(this);
		}
	}
}
