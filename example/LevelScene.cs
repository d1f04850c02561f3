using System;
using UnityEngine;

/// <summary>
/// The level: a ground, a top-down camera, the game control with its drag indicator, creeps, and
/// the item bar with the item prefabs.
/// </summary>
public static class LevelScene
{
	public static Camera BuildGround()
	{
		BoxCollider l_Ground = new GameObject("Ground").AddComponent<BoxCollider>();
		l_Ground.size = new Vector3(100f, 1f, 100f);
		l_Ground.transform.position = new Vector3(0f, -0.5f, 0f);

		GameObject l_CameraObject = new GameObject("Camera");
		l_CameraObject.transform.position = new Vector3(0f, 20f, 0f);
		Camera l_Camera = l_CameraObject.AddComponent<Camera>();
		l_Camera.orthographicSize = 10f;
		l_CameraObject.AddComponent<CameraControl>();

		GameControl l_Control = new GameObject("GameControl").AddComponent<GameControl>();
		l_Control.m_DragNDropIndicator = SceneBuilder.Child(l_Control.gameObject, "DragNDropIndicator");
		l_Control.m_DragNDropIndicator.SetActive(false);
		return l_Camera;
	}

	public static UnitCreep AddCreep(string a_Name, float a_X, float a_Z, float a_Speed)
	{
		GameObject l_Object = new GameObject(a_Name);
		l_Object.transform.position = new Vector3(a_X, 0.5f, a_Z);
		l_Object.AddComponent<BoxCollider>();
		UnitCreep l_Creep = l_Object.AddComponent<UnitCreep>();
		l_Creep.m_Speed = a_Speed;
		return l_Creep;
	}

	/// <summary>
	/// The bar reads ItemSelectScreenManager.Items when it wakes.
	/// </summary>
	public static InGameItemManager BuildItemBar(BaseItem[] a_Prefabs, int a_SlotCount)
	{
		GameObject l_Bar = new GameObject("ItemBar");
		l_Bar.SetActive(false);
		InGameItemManager l_Manager = l_Bar.AddComponent<InGameItemManager>();
		l_Manager.m_BaseItemPrefabs = a_Prefabs;
		l_Manager.m_InGameItemDetails = new InGameItemDetails[a_SlotCount];
		for (int i = 0; i < a_SlotCount; i++)
		{
			InGameItemDetails l_Details = new InGameItemDetails();
			l_Details.m_ItemRoot = SceneBuilder.Child(l_Bar, "Item" + (i + 1));
			l_Details.m_ItemCountLabel = SceneBuilder.Widget<UILabel>(l_Details.m_ItemRoot, "Count");
			l_Details.m_ItemSprite = SceneBuilder.Widget<UISprite>(l_Details.m_ItemRoot, "Sprite");
			l_Manager.m_InGameItemDetails[i] = l_Details;
		}
		l_Bar.SetActive(true);
		return l_Manager;
	}

	/// <summary>
	/// The pointer position that aims an area item at a ground point: the item aims 10% of the
	/// screen height above the pointer.
	/// </summary>
	public static void PointAt(Camera a_Camera, float a_X, float a_Z)
	{
		float l_PixelsPerUnit = Screen.height / (2f * a_Camera.orthographicSize);
		Vector3 l_Centre = a_Camera.transform.position;
		Host.SetPointer(Screen.width / 2f + (a_X - l_Centre.x) * l_PixelsPerUnit, Screen.height / 2f + (a_Z - l_Centre.z) * l_PixelsPerUnit - Screen.height * 0.1f);
	}

	/// <summary>
	/// A press on the slot's button, the pointer dragged from one ground point to another over
	/// half a second, and the release; with the click that the widget sends after a release.
	/// </summary>
	public static void PressDragAndRelease(InGameItemManager a_Bar, int a_Slot, Camera a_Camera, float a_FromX, float a_FromZ, float a_ToX, float a_ToZ)
	{
		PointAt(a_Camera, a_FromX, a_FromZ);
		Host.SetMouseButton(0, true);
		a_Bar.gameObject.SendMessage("Item" + a_Slot + "OnPress");
		for (int i = 1; i <= 15; i++)
		{
			PointAt(a_Camera, a_FromX + (a_ToX - a_FromX) * i / 15f, a_FromZ + (a_ToZ - a_FromZ) * i / 15f);
			Host.RunFrame(1f / 30f);
		}
		Host.SetMouseButton(0, false);
		a_Bar.gameObject.SendMessage("Item" + a_Slot + "OnClick");
		Host.RunFrame(1f / 30f);
	}
}
