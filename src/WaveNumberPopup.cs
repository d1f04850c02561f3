/*
 * Sets its label to the wave number, activates itself and raises a static event for any listener.
 */
using System;
using UnityEngine;

/// <summary>
/// The popup that announces each wave.
/// </summary>
public class WaveNumberPopup : MonoBehaviour
{
	public static event Action OnWavePopupShown;
	private static void OnWavePopupShownEvent() { if (OnWavePopupShown != null) { OnWavePopupShown(); } }
	
	public UILabel m_WaveLabel;
	
	public void ShowPopup(int a_WaveNumber)
	{
		m_WaveLabel.text = "Wave " + a_WaveNumber;
		gameObject.SetActive(true);
		// Raised after activation, so handlers find the popup already active.
		OnWavePopupShownEvent();
	}
}
