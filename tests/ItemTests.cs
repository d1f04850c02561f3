/*
 * Plays each item from the in-game bar on a level built by LevelScene and checks its effect on
 * creeps, the camera and the resource multiplier. The items come from
 * ItemSelectScreenManager.Items, set directly. Area items are pressed, dragged along ground hits
 * and fired once where they are let go; let go over no ground they vanish with no effect. Creeps
 * start at 100 health, so a reading such as 96 is the total damage taken.
 */
using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class ItemTests : EngineTest
{
	private Camera m_Camera;

	/// <summary>
	/// m_Camera is kept for PointAt and PressDragAndRelease; the bar has two slots.
	/// </summary>
	private InGameItemManager Level(params ItemType[] a_Items)
	{
		ItemSelectScreenManager.Items = Array.ConvertAll(a_Items, ItemData.GetItemData);
		m_Camera = LevelScene.BuildGround();
		return LevelScene.BuildItemBar(ItemPrefabs.Build(), 2);
	}

	/// <summary>
	/// Health is fixed at 100 so damage reads off directly: 96 means 4 taken.
	/// </summary>
	private UnitCreep Creep(float a_X, float a_Z, float a_Speed = 0f)
	{
		UnitCreep l_Creep = LevelScene.AddCreep("Creep", a_X, a_Z, a_Speed);
		l_Creep.m_Health = 100f;
		return l_Creep;
	}

	[Fact]
	public void TheBarHidesEmptySlotsUnlessAskedAndEverySlotWithNoChoice()
	{
		ItemSelectScreenManager.Items = new ItemData[] { ItemData.GetItemData(ItemType.FireWall) };
		// Passing true keeps the empty second slot shown while one item is chosen.
		InGameItemManager l_Shown = LevelScene.BuildItemBar(ItemPrefabs.Build(), 2, true);
		Assert.Equal("IconFireWall", l_Shown.m_InGameItemDetails[0].m_ItemSprite.spriteName);
		Assert.True(l_Shown.m_InGameItemDetails[1].m_ItemRoot.activeSelf);

		ItemSelectScreenManager.Items = null;
		InGameItemManager l_None = LevelScene.BuildItemBar(ItemPrefabs.Build(), 2, true);
		// With no choices at all, both slots are hidden even though true is passed.
		Assert.False(l_None.m_InGameItemDetails[0].m_ItemRoot.activeSelf);
		Assert.False(l_None.m_InGameItemDetails[1].m_ItemRoot.activeSelf);
	}

	[Fact]
	public void AnEmptySlotOrATypeWithNoPrefabDoesNothing()
	{
		ItemSelectScreenManager.Items = new ItemData[] { ItemData.GetItemData(ItemType.PotOfGold) };
		// Slot 1 holds POT OF GOLD, but the prefab list has no prefab of that type, and slot 2
		// holds nothing; neither tap logs "Using item" or changes the multiplier.
		InGameItemManager l_Bar = LevelScene.BuildItemBar(new BaseItem[] { null, ItemPrefabs.Build()[0] }, 2);
		LevelScene.Tap(l_Bar, 1);
		LevelScene.Tap(l_Bar, 2);
		Assert.DoesNotContain("Using item", Log);
		Assert.Equal(1, GameControl.m_ResourceGainMultiplier);
	}

	[Fact]
	public void DraggingAnAreaItemFollowsTheGroundAndFiresOnceAtTheLastHit()
	{
		InGameItemManager l_Bar = Level(ItemType.HailStorm);
		UnitCreep l_Creep = Creep(2f, 0f);
		Vector3 l_CameraPosition = m_Camera.transform.position;

		// Pressing with the button held creates the item at the ground hit, (2,0,-4), shows the
		// indicator and turns camera control off.
		LevelScene.PointAt(m_Camera, 2f, -4f);
		Host.SetMouseButton(0, true);
		l_Bar.gameObject.SendMessage("Item1OnPress");
		Host.RunFrame(0.1f);
		Transform l_Item = GameControl.gameControl.m_DragNDropIndicator.transform.parent;
		Assert.Equal("(2.0, 0.0, -4.0)", l_Item.position.ToString());
		Assert.True(GameControl.gameControl.m_DragNDropIndicator.activeSelf);
		Assert.False(CameraControl.s_ControlActive);

		// Moving the pointer during the drag must not pan the camera.
		LevelScene.PointAt(m_Camera, 0f, 0f);
		Host.RunFrame(0.1f);
		Assert.Equal(l_CameraPosition.ToString(), m_Camera.transform.position.ToString());
		// Letting go at (0,0) fires once: the creep 2 units away loses 4 health, the item is
		// destroyed and camera control returns.
		Host.SetMouseButton(0, false);
		l_Bar.gameObject.SendMessage("Item1OnClick");
		Host.RunFrame(0.1f);

		Assert.Equal(96f, l_Creep.m_Health);
		Assert.True(l_Item == null);
		Assert.True(CameraControl.s_ControlActive);
		Assert.False(GameControl.gameControl.m_DragNDrop);
		Assert.False(GameControl.gameControl.m_DragNDropIndicator.activeSelf);

		// Let go at x 5.5, over no ground, nothing fires and camera control still comes back.
		LevelScene.PressDragAndRelease(l_Bar, 1, m_Camera, 0f, 0f, 5.5f, 0f);
		Assert.Equal(96f, l_Creep.m_Health);
		Assert.True(CameraControl.s_ControlActive);

		// With no item dragged, press and move pan the camera again.
		Host.SetMouseButton(0, true);
		Host.RunFrame(0.1f);
		LevelScene.PointAt(m_Camera, 3f, 0f);
		Host.RunFrame(0.1f);
		Assert.Equal("(2.5, 20.0, 0.0)", m_Camera.transform.position.ToString());
	}

	[Fact]
	public void HailStormHitsEachCreepInTheAreaOnce()
	{
		InGameItemManager l_Bar = Level(ItemType.HailStorm);
		// Dropped at (0,0), the creep at (1,1), about 1.41 away, is hit and the one at (0,6) is
		// not.
		UnitCreep l_Inside = Creep(1f, 1f);
		UnitCreep l_Outside = Creep(0f, 6f);
		LevelScene.PressDragAndRelease(l_Bar, 1, m_Camera, 0f, -5f, 0f, 0f);
		Assert.Equal(96f, l_Inside.m_Health);
		Assert.Equal(100f, l_Outside.m_Health);
	}

	[Fact]
	public void FireWallHitsSixTimesOverFiveSecondsThenGoesAndGoesAtOnceLetGoOverNothing()
	{
		InGameItemManager l_Bar = Level(ItemType.FireWall);
		UnitCreep l_Creep = Creep(0f, 0f);
		LevelScene.PressDragAndRelease(l_Bar, 1, m_Camera, 0f, -5f, 0f, 0.5f);
		// The first hit lands on release: 100 to 99.
		Assert.Equal(99f, l_Creep.m_Health);
		Assert.True(Object.FindObjectOfType(typeof(DurationAOEDamageItem)) != null);
		// Six seconds later health is 94, six hits of 1 in all, and the wall is gone.
		SceneBuilder.Run(6f);
		Assert.Equal(94f, l_Creep.m_Health);
		Assert.True(Object.FindObjectOfType(typeof(DurationAOEDamageItem)) == null);

		LevelScene.PressDragAndRelease(l_Bar, 1, m_Camera, 0f, 0f, 5.5f, 0f);
		Assert.Equal(94f, l_Creep.m_Health);
		Assert.True(Object.FindObjectOfType(typeof(DurationAOEDamageItem)) == null);
	}

	[Fact]
	public void HoneyPotSlowsCreepsInTheAreaUntilTwoTicksAfterTheLastAndGoesAtOnceLetGoOverNothing()
	{
		InGameItemManager l_Bar = Level(ItemType.HoneyPot);
		UnitCreep l_Inside = Creep(0f, 0f, 0.4f);
		UnitCreep l_Outside = Creep(0f, 7f, 0.4f);
		LevelScene.PressDragAndRelease(l_Bar, 1, m_Camera, 0f, -5f, 0f, 0f);
		// After 6.5 seconds the pot is gone, yet the creep inside still moves at 0.2, half its
		// 0.4.
		SceneBuilder.Run(6.5f);
		Assert.Equal(0.2f, l_Inside.CurrentSpeed, 3);
		Assert.Equal(0.4f, l_Outside.CurrentSpeed, 3);
		Assert.True(Object.FindObjectOfType(typeof(DurationAOECreepSlowItem)) == null);
		// One more second restores 0.4, and the creep outside was never slowed.
		SceneBuilder.Run(1f);
		Assert.Equal(0.4f, l_Inside.CurrentSpeed, 3);

		LevelScene.PressDragAndRelease(l_Bar, 1, m_Camera, 0f, 0f, 5.5f, 0f);
		Assert.Equal(0.4f, l_Inside.CurrentSpeed, 3);
		Assert.True(Object.FindObjectOfType(typeof(DurationAOECreepSlowItem)) == null);
	}

	[Fact]
	public void PotOfGoldMultipliesKillRewardsForItsRealTimeExceptPausesThenResets()
	{
		InGameItemManager l_Bar = Level(ItemType.PotOfGold);
		// Pressing alone does not start the pot; the click does.
		l_Bar.gameObject.SendMessage("Item1OnPress");
		Assert.Equal(1, GameControl.m_ResourceGainMultiplier);
		l_Bar.gameObject.SendMessage("Item1OnClick");
		// A 100-damage kill gives 20 while the multiplier is 2; the kill after it ends gives 10,
		// taking the total to 30.
		Creep(0f, 0f).ApplyDamage(100f, 0);
		Assert.Equal(20, GameControl.gameControl.m_Resources);

		// 5 seconds played and 10 paused still leave the multiplier at 2, so paused time is not
		// counted.
		SceneBuilder.Run(5f);
		UInGUI.PauseGameStatic();
		SceneBuilder.Run(10f);
		UInGUI.UnpauseGameStatic();
		Assert.Equal(2, GameControl.m_ResourceGainMultiplier);
		SceneBuilder.Run(5.5f);
		// 5.5 more seconds, 10.5 unpaused in all, end it and reset the multiplier to 1.
		Assert.Equal(1, GameControl.m_ResourceGainMultiplier);
		Creep(0f, 0f).ApplyDamage(100f, 0);
		Assert.Equal(30, GameControl.gameControl.m_Resources);
	}
}
