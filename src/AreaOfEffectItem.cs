/*
 * Drags an area item under the cursor and fires it where it is released. UseItem starts a
 * per-frame coroutine that turns off camera control and raycasts from above the cursor. On
 * release, the last valid hit goes to ActivateAbility, which subclasses override; then camera
 * control returns and DestroyItem runs.
 */
using UnityEngine;
using System.Collections;

public class AreaOfEffectItem : BaseItem 
{
	public float m_AreaOfEffectSize = 5f;
	
	protected bool m_HitPositionValid;
	private Vector3 m_LastHitPosition;
	
	public override void UseItem( )
	{
		base.UseItem();
		
		StartCoroutine(AreaOfEffectItemDragging());
		
		GameControl.DragNDropIndicator(transform, m_AreaOfEffectSize);
	}
	
	IEnumerator AreaOfEffectItemDragging( )
	{
		CameraControl.s_ControlActive = false;
		
		while (true)
		{
			// The release is checked before this frame's raycast, so the previous frame's result
			// decides. A release on the very first frame leaves the flag false and fires nothing.
			if (Input.GetMouseButtonUp(0))
				break;
			
			// Aims 10% of the screen height above the pointer, e.g. 108 pixels on a
			// 1080-pixel-high screen.
			Vector3 offsetMousePos = Input.mousePosition + new Vector3(0, Screen.height * 0.1f, 0);
			
			Ray ray = Camera.main.ScreenPointToRay(offsetMousePos);
			RaycastHit rayCastHitInfo;
			
			if (Physics.Raycast(ray, out rayCastHitInfo, float.PositiveInfinity))	
	        {
				transform.position = rayCastHitInfo.point;
				m_LastHitPosition = rayCastHitInfo.point;
				m_HitPositionValid = true;
			}
			else
			{
				// With no hit, the object is parked far off at x = 1000 and the drop counts as
				// invalid.
				transform.position = new Vector3(1000, 0, 0);
				m_HitPositionValid = false;
			}
			
			yield return null;
		}
		
		if (m_HitPositionValid)
		{
			ActivateAbility(m_LastHitPosition);
		}
		
		CameraControl.s_ControlActive = true;
		
		DestroyItem();
	}
	
	protected virtual void ActivateAbility(Vector3 abilityCenter)
	{
	}
	
	protected override void DestroyItem( )
	{
		GameControl.gameControl.SetDragNDrop( false );
		base.DestroyItem();
	}

	public override bool ActivateOnPress()
	{
		return true;
	}
}
