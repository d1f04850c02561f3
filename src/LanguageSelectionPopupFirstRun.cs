using System;
using UnityEngine;

/// <summary>
/// Shows the language popup until a choice has been stored. After that the object destroys itself
/// in Awake.
/// </summary>
public class LanguageSelectionPopupFirstRun : MonoBehaviour
{
	/// <summary>
	/// Raised only after a choice is made, not when Awake skips the popup.
	/// </summary>
	public static event Action OnLanguagePopupDismissed;
	private static void OnLanguagePopupDismissedEvent() { if (OnLanguagePopupDismissed != null) { OnLanguagePopupDismissed(); } }
	
	public GameObject m_LanguagePopupRoot = null;
    /// <summary>
    /// Any non-empty string stored under this key marks the popup as done; the value itself is
    /// never read.
    /// </summary>
    private const string POPUP_SHOWN_BEFORE_PLAYER_PREFS_KEY = "LanguageFirstRunSelected";
	
	// Members.
	private void Awake()
	{
		// See if we should show the first run language popup or not.
		if (!ShouldShowLanguagePopup())
		{
            // Turn off our root object.
            m_LanguagePopupRoot.SetActive(false);

            // Destroy this object as we aren't required any more.
            Destroy(gameObject);
		}
        else
        {
            // Turn on our root object to begin nagging at the start >_>
            m_LanguagePopupRoot.SetActive(true);
        }
	}
	
	// Other things.
	public void LanguageSelected()
	{
		// Make sure the player doesn't see this again.
		SecurePlayerPrefsiCloud.SetString(POPUP_SHOWN_BEFORE_PLAYER_PREFS_KEY, "JALVIBEX");
		
		// Turn off this popup!
		m_LanguagePopupRoot.SetActive(false);
		
		// Let everyone know!
		OnLanguagePopupDismissedEvent();

        // Destroy this object as we aren't required any more.
        Destroy(gameObject);
	}

    public static bool ShouldShowLanguagePopup()
    {
		string popupShownBefore = SecurePlayerPrefsiCloud.GetString(POPUP_SHOWN_BEFORE_PLAYER_PREFS_KEY, string.Empty, false);
		// A missing key reads as the empty default, so the first run shows the popup.
		return string.IsNullOrEmpty(popupShownBefore);
    }
}
