using UnityEngine;

/// <summary>
/// On the camera: holding button 0 and moving the pointer pans the camera over the ground, while
/// s_ControlActive is true.
/// </summary>
public class CameraControl : MonoBehaviour
{
	public static bool s_ControlActive = true;
	
	private Vector3 m_LastPointerPosition;
	private bool m_WasHeld;
	
	void Update()
	{
		Vector3 l_PointerPosition = Input.mousePosition;
		bool l_Held = Input.GetMouseButton(0);
		
		if (s_ControlActive && l_Held && m_WasHeld)
		{
			// The ground moves with the pointer, so the camera moves the other way.
			float l_UnitsPerPixel = 2f * GetComponent<Camera>().orthographicSize / Screen.height;
			Vector3 l_Moved = l_PointerPosition - m_LastPointerPosition;
			transform.position = transform.position - new Vector3(l_Moved.x, 0, l_Moved.y) * l_UnitsPerPixel;
		}
		
		m_LastPointerPosition = l_PointerPosition;
		m_WasHeld = l_Held;
	}
}
