/*
 * Builds the six item prefabs used by the item select screen and the in-game bar. Each is a new
 * inactive object holding one item component, with its type and an icon texture named after it.
 * The array comes back in the order honey pot, fire wall, hail storm, super bless, super haste,
 * pot of gold.
 */
using UnityEngine;

/// <summary>
/// The item prefabs: kept inactive, one object each, with its icon.
/// </summary>
public static class ItemPrefabs
{
	public static BaseItem[] Build()
	{
		InstantAOEDamageItem l_HailStorm = Prefab<InstantAOEDamageItem>(ItemType.HailStorm);
		l_HailStorm.m_AreaOfEffectSize = 3f;
		l_HailStorm.m_DamageToDeal = 4f;
		DurationAOEDamageItem l_FireWall = Prefab<DurationAOEDamageItem>(ItemType.FireWall);
		l_FireWall.m_AreaOfEffectSize = 3f;
		DurationAOECreepSlowItem l_HoneyPot = Prefab<DurationAOECreepSlowItem>(ItemType.HoneyPot);
		l_HoneyPot.m_AreaOfEffectSize = 3f;
		PotOfGoldItem l_PotOfGold = Prefab<PotOfGoldItem>(ItemType.PotOfGold);
		l_PotOfGold.m_Duration = 10f;
		return new BaseItem[] { l_HoneyPot, l_FireWall, l_HailStorm, Prefab<BaseItem>(ItemType.SuperBless), Prefab<BaseItem>(ItemType.SuperHaste), l_PotOfGold };
	}

	private static T Prefab<T>(ItemType a_Type) where T : BaseItem, new()
	{
		GameObject l_Prefab = new GameObject(a_Type + "Item");
		// The object is inactive before the component is added, so Unity does not run the item's
		// Awake on the prefab itself.
		l_Prefab.SetActive(false);
		T l_Item = l_Prefab.AddComponent<T>();
		l_Item.m_ItemType = a_Type;
		l_Item.m_Icon = new Texture2D { name = "Icon" + a_Type };
		return l_Item;
	}
}
