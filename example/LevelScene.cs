using System;
using UnityEngine;

/// <summary>
/// The level: a ground, a top-down camera, the game control with its drag indicator, creeps, and
/// the item bar with the item prefabs.
/// </summary>
public static class LevelScene
{
	private static Camera s_Camera;
	private static InGameItemManager s_Bar;
	private static UnitCreep[] s_Creeps;

	/// <summary>
	/// The level with three creeps and a two-slot bar holding ItemSelectScreenManager.Items.
	/// </summary>
	public static void Start()
	{
		s_Camera = BuildGround();
		s_Creeps = new UnitCreep[] { AddCreep("Creep1", -1f, 0f, 0.3f), AddCreep("Creep2", 1f, 0f, 0.3f), AddCreep("Creep3", 0f, 7f, 0.3f) };
		s_Creeps[0].m_Health = 4f;
		s_Bar = BuildItemBar(ItemPrefabs.Build(), 2);
		string l_Slots = string.Empty;
		foreach (InGameItemDetails l_Details in s_Bar.m_InGameItemDetails)
			l_Slots += "[" + (l_Details.m_ItemRoot.activeSelf ? l_Details.m_ItemSprite.spriteName : "hidden") + "] ";
		Console.WriteLine("  Item bar: " + l_Slots);
		PrintCreeps();
	}

	/// <summary>
	/// The level resumed from a saved game that holds the given items.
	/// </summary>
	public static void StartFromSavedGame(params ItemType[] a_Items)
	{
		ItemSelectScene.Build(ItemPrefabs.Build(), 2).PopulateSelectedItemsFromSaveGame(new SiegecraftTDGameSave { m_SelectedItemsForLevel = a_Items });
		Host.Reset();
		Start();
	}

	/// <summary>
	/// With the pot of gold in slot 1 and the hail storm in slot 2: a tap on the pot of gold, the
	/// hail storm dragged onto two creeps, then once over nothing; then frames until the pot ends.
	/// </summary>
	public static void Play()
	{
		Console.WriteLine("-- Tap on the pot of gold:");
		Tap(s_Bar, 1);
		Console.WriteLine("-- Hail storm dragged onto Creep1 and Creep2:");
		PressDragAndRelease(s_Bar, 2, s_Camera, 3f, -5f, 0f, 0f);
		PrintCreeps();
		Console.WriteLine("-- Hail storm let go over nothing:");
		PressDragAndRelease(s_Bar, 2, s_Camera, 0f, 0f, 5.5f, 0f);
		PrintCreeps();
		SceneBuilder.Run(10f);
		Console.WriteLine("-- The pot of gold has run out:");
		PrintCreeps();
	}

	/// <summary>
	/// A level resumed from a saved game with the honey pot and the fire wall, both dragged onto
	/// the creeps; frames run until their effects end.
	/// </summary>
	public static void PlayFromSavedGame()
	{
		StartFromSavedGame(ItemType.HoneyPot, ItemType.FireWall);
		Console.WriteLine("-- Honey pot dragged onto Creep1 and Creep2:");
		PressDragAndRelease(s_Bar, 1, s_Camera, 0f, -5f, 0f, 0f);
		SceneBuilder.Run(1f);
		PrintCreeps();
		Console.WriteLine("-- Fire wall dragged onto them:");
		PressDragAndRelease(s_Bar, 2, s_Camera, 0f, -5f, 0f, 0f);
		SceneBuilder.Run(3f);
		PrintCreeps();
		SceneBuilder.Run(5f);
		Console.WriteLine("-- Both have ended:");
		PrintCreeps();
	}

	private static void PrintCreeps()
	{
		for (int i = 0; i < s_Creeps.Length; i++)
			Console.WriteLine("  Creep" + (i + 1) + ": " + (s_Creeps[i] == null ? "killed" : "health " + s_Creeps[i].m_Health + ", speed " + s_Creeps[i].CurrentSpeed.ToString("0.00")));
		Console.WriteLine("  Resources: " + GameControl.gameControl.m_Resources + ", gain multiplier " + GameControl.m_ResourceGainMultiplier);
	}

	/// <summary>
	/// A tap on a slot's button: the widget sends the press, then the click.
	/// </summary>
	public static void Tap(InGameItemManager a_Bar, int a_Slot)
	{
		a_Bar.gameObject.SendMessage("Item" + a_Slot + "OnPress");
		a_Bar.gameObject.SendMessage("Item" + a_Slot + "OnClick");
		Host.RunFrame(1f / 30f);
	}
	public static Camera BuildGround()
	{
		BoxCollider l_Ground = new GameObject("Ground").AddComponent<BoxCollider>();
		l_Ground.size = new Vector3(10f, 1f, 16f);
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
	public static InGameItemManager BuildItemBar(BaseItem[] a_Prefabs, int a_SlotCount, bool a_ShowEmptyItemButtons = false)
	{
		GameObject l_Bar = new GameObject("ItemBar");
		l_Bar.SetActive(false);
		InGameItemManager l_Manager = l_Bar.AddComponent<InGameItemManager>();
		l_Manager.m_ShowEmptyItemButtons = a_ShowEmptyItemButtons;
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
