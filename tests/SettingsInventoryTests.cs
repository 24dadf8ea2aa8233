// Tests of debug builds, settings and saves, and the inventory components.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Debug builds, settings and saves, and the inventory components.</summary>
public class SettingsInventoryTests : IDisposable
{
	const InvBaseItem.Slot Weapon = InvBaseItem.Slot.Weapon;
	/// <summary>
	/// Copies are named with "(Clone)", so this is where the result prefab's rank label sits once
	/// created.
	/// </summary>
	const string RankLabel = "Result(Clone)/Panel Rank/Label Rank";

	/// <summary>Leaves no inventory database and no debug switch behind.</summary>
	public void Dispose()
	{
		// Dispose runs after each test and restores these switches, so every test starts with a
		// release build, a debug engine build and a cleared host.
		Host.Clear();
		UnityEngine.Debug.isDebugBuild = true;
		Property.release = true;
	}

	static void LogAll()
	{
		// Lines are cleared first, so tests see only these four calls. Callers also rely on this
		// clear and on no other clear of Lines.
		Host.Lines.Clear();
		Debug.Log("a");
		Debug.LogWarning("b");
		Debug.LogError("c");
		Debug.Break();
	}

	/// <summary>
	/// With no arguments, this gives a database with no items.
	/// </summary>
	static void Database(params InvBaseItem[] items) { new GameObject("Database").AddComponent<InvDatabase>().items.AddRange(items); }

	// Qualities span 0-11 and levels 3-7 exactly.
	static void AssertSpans(IEnumerable<InvGameItem> items)
	{
		Assert.Equal(Enumerable.Range(0, 12), items.Select(m => (int)m.quality).Distinct().OrderBy(q => q));
		// Range(0, 12) is 0 through 11 and Range(3, 5) is 3 through 7. Distinct and OrderBy make
		// every value appear at least once and none outside, so the items need enough draws.
		Assert.Equal(Enumerable.Range(3, 5), items.Select(m => m.itemLevel).Distinct().OrderBy(l => l));
	}

	/// <summary>A development build logs, and the result's -/+ buttons cycle the rank text both ways.</summary>
	[Fact]
	public void DebugBuildLogsAndCyclesRank()
	{
		TestGame.New(release: false);
		LogAll();
		Assert.Equal(new[] { "log a", "warning b", "error c", "break" }, Host.Lines);
		App.UI.CreateResult("1.0 m", "x", false);
		Host.Step();
		Assert.Contains("RANK_00", Host.Drawn);
		// The rank index wraps both ways: 0 goes up to 1, back to 0, then down to 29, then up to
		// 0. The label is checked against the message named "RANK_29", while the drawn text uses
		// two digits, as in "RANK_01".
		foreach (Tuple<string, int> press in new[] { Tuple.Create("+", 1), Tuple.Create("-", 0), Tuple.Create("-", 29), Tuple.Create("+", 0) })
		{
			Host.ClickGui(press.Item1);
			Host.Step();
			Assert.Equal(App.UI.GetGameMessage((Message.Game_msg)Enum.Parse(typeof(Message.Game_msg), "RANK_" + press.Item2)), TestGame.Label(RankLabel));
			Assert.Contains("RANK_" + press.Item2.ToString("00"), Host.Drawn);
		}
	}

	/// <summary>A release build draws no buttons; release or a non-debug engine build logs nothing.</summary>
	[Fact]
	public void ReleaseOrNonDebugBuildStaysSilent()
	{
		TestGame.New();
		App.UI.CreateResult("1.0 m", "x", false);
		Host.ClickGui("+");
		Host.Step();
		Assert.DoesNotContain("+", Host.Drawn);
		// No button answered the click, so the label keeps "x", the text CreateResult was given.
		Assert.Equal("x", TestGame.Label(RankLabel));
		LogAll();
		Property.release = false;
		UnityEngine.Debug.isDebugBuild = false;
		Debug.Log("a");
		Debug.LogError("c");
		// Lines are cleared only inside LogAll, so this empty check covers both the release round
		// and the non-debug round.
		Assert.Empty(Host.Lines);
	}

	/// <summary>Release settings; a saved name is kept under the versioned key and read back by a fresh load.</summary>
	[Fact]
	public void ReleaseSettingsAndVersionedSave()
	{
		// Both New calls use the same temporary file, so the second run reads what the first
		// saved.
		string prefs = Path.GetTempFileName();
		TestGame.New(prefs);
		Assert.Equal("9999_", Property.SaveVersion());
		Property.init();
		Assert.Equal(Property.PRODUCTION_API_URL, Property.ApiUrl);
		Assert.StartsWith("https://", Property.ApiUrl);
		// A fresh prefs file starts with an empty name and a cleared flag.
		Assert.Equal("", SaveData.SystemSaveData.UserName);
		Assert.False(SaveData.SystemSaveData.RegisterFlag);
		SaveData.SystemSaveData.UserName = "Diver1";
		SaveData.SystemSaveData.RegisterFlag = true;
		SaveData.Save();
		TestGame.New(prefs);
		Assert.Equal("Diver1", SaveData.SystemSaveData.UserName);
		Assert.True(SaveData.SystemSaveData.RegisterFlag);
		Assert.Equal("Diver1", PlayerPrefs.GetString("9999_UserName"));
		// The saved keys carry the "9999_" prefix from SaveVersion, and the flag is stored as the
		// int 1.
		Assert.Equal(1, PlayerPrefs.GetInt("9999_RegisterFlag"));
	}

	/// <summary>A development build keeps the development API.</summary>
	[Fact]
	public void DevelopmentKeepsDevelopmentApi()
	{
		TestGame.New(release: false);
		// ApiUrl is set before init, and init must leave it unchanged in a development build.
		Property.ApiUrl = Property.DEVELOPMENT_API_URL;
		Property.init();
		Assert.Equal(Property.DEVELOPMENT_API_URL, Property.ApiUrl);
		Assert.StartsWith("https://", Property.ApiUrl);
	}

	/// <summary>Listed items equipped (unknown warned), model attached, a click equips, slots swap.</summary>
	[Fact]
	public void InventoryEquipsAttachesAndSwaps()
	{
		Host.Clear();
		// Warnings are logged only outside release, and the check below needs the unknown-ID
		// warning.
		Property.release = false;
		InvBaseItem sword = new InvBaseItem { id16 = 5, slot = Weapon, minItemLevel = 3, maxItemLevel = 7, attachment = Host.Prefab(new GameObject("Sword")) };
		Database(sword);
		GameObject hero = new GameObject("Hero");
		hero.AddComponent<EquipItems>().itemIDs = new[] { 42, 5 };
		InvAttachmentPoint hand = new GameObject("Hand").AddComponent<InvAttachmentPoint>();
		hand.transform.parent = hero.transform;
		hand.slot = Weapon;
		Host.Load();
		// After the step, EquipItems has equipped the items and removed itself, and an
		// InvEquipment now sits on the hero.
		Host.Step();
		InvEquipment eq = hero.GetComponent<InvEquipment>();
		InvGameItem worn = eq.GetItem(Weapon);
		Assert.Same(sword, worn.baseItem);
		Assert.InRange((int)worn.quality, 0, 11);
		Assert.InRange(worn.itemLevel, 3, 7);
		Assert.Contains("warning Can't resolve the item ID of 42", Host.Lines);
		Assert.Null(hero.GetComponent<EquipItems>());
		// The hand's slot is Weapon, so the sword's attachment is copied under it.
		Assert.Equal(1, hand.transform.childCount);
		Assert.Equal("Sword(Clone)", hand.transform.GetChild(0).name);
		EquipRandomItem button = new GameObject("Button").AddComponent<EquipRandomItem>();
		button.equipment = eq;
		Host.Click(button.gameObject);
		// The database holds only the sword, so a click makes a new item from the same base.
		Assert.NotSame(worn, eq.GetItem(Weapon));
		Assert.Same(sword, eq.GetItem(Weapon).baseItem);
		worn = eq.GetItem(Weapon);
		UIEquipmentSlot equipSlot = new GameObject("Equip Slot").AddComponent<UIEquipmentSlot>();
		equipSlot.equipment = eq;
		equipSlot.slot = Weapon;
		UIItemStorage bag = new GameObject("Bag").AddComponent<UIItemStorage>();
		UIStorageSlot bagSlot = new GameObject("Bag Slot").AddComponent<UIStorageSlot>();
		bagSlot.storage = bag;
		bagSlot.slot = 2;
		Host.Click(equipSlot.gameObject);
		Host.Click(bagSlot.gameObject);
		// The step lets the removed model's destruction take effect before the child count is
		// checked.
		Host.Step();
		Assert.Null(eq.GetItem(Weapon));
		Assert.Same(worn, bag.GetItem(2));
		Assert.Equal(0, hand.transform.childCount);
		// Clicking in the reverse order moves the item back. No step is needed because only item
		// references are checked.
		Host.Click(bagSlot.gameObject);
		Host.Click(equipSlot.gameObject);
		Assert.Same(worn, eq.GetItem(Weapon));
		Assert.Null(bag.GetItem(2));
	}

	/// <summary>Qualities span 0-11 and levels min..max; an existing equipment is used; clicks pick every database item.</summary>
	[Fact]
	public void RandomItemsCoverTheirRanges()
	{
		Host.Clear();
		// A fixed seed makes the 300 draws repeat on every run.
		UnityEngine.Random.seed = 7;
		InvBaseItem sword = new InvBaseItem { id16 = 5, slot = Weapon, minItemLevel = 3, maxItemLevel = 7 };
		InvBaseItem shield = new InvBaseItem { id16 = 9, slot = InvBaseItem.Slot.Shield };
		Database(sword, shield);
		List<InvEquipment> eqs = new List<InvEquipment>();
		for (int i = 0; i < 300; i++)
		{
			GameObject hero = new GameObject("Hero");
			eqs.Add(hero.AddComponent<InvEquipment>());
			// Each hero already has an InvEquipment, so EquipItems must fill that one.
			hero.AddComponent<EquipItems>().itemIDs = new[] { 5 };
		}
		Host.Load();
		Host.Step();
		AssertSpans(eqs.Select(e => e.GetItem(Weapon)));
		InvEquipment target = new GameObject("Equipment").AddComponent<InvEquipment>();
		EquipRandomItem button = new GameObject("Button").AddComponent<EquipRandomItem>();
		button.equipment = target;
		HashSet<InvGameItem> made = new HashSet<InvGameItem>();
		for (int i = 0; i < 300; i++)
		{
			Host.Click(button.gameObject);
			// The set keeps each distinct item made by a click, whichever of the two slots it
			// landed in.
			foreach (InvBaseItem.Slot s in new[] { Weapon, InvBaseItem.Slot.Shield }) if (target.GetItem(s) != null) made.Add(target.GetItem(s));
		}
		Assert.Same(shield, target.GetItem(InvBaseItem.Slot.Shield).baseItem);
		// Only sword items are checked, since the shield sets no level range.
		AssertSpans(made.Where(m => m.baseItem == sword));
		Assert.DoesNotContain(Host.Lines, l => l.StartsWith("exception"));
	}

	/// <summary>The same prefab keeps its copy, which sits at the point; another replaces it; null removes it.</summary>
	[Fact]
	public void AttachmentPointKeepsOrReplacesItsModel()
	{
		Host.Clear();
		Host.Load();
		GameObject a = new GameObject("A");
		a.transform.position = new Vector3(5, 5, 5);
		// A stands at (5, 5, 5), yet its copy must sit at the point's origin.
		Host.Prefab(a);
		GameObject b = Host.Prefab(new GameObject("B"));
		InvAttachmentPoint point = new GameObject("Point").AddComponent<InvAttachmentPoint>();
		point.transform.position = new Vector3(1, 2, 3);
		GameObject first = point.Attach(a);
		Assert.Same(first, point.Attach(a));
		Assert.Same(point.transform, first.transform.parent);
		Assert.Equal(Vector3.zero, first.transform.localPosition);
		GameObject second = point.Attach(b);
		Host.Step();
		// The == form is used so that a destroyed object counts as null.
		Assert.True(first == null);
		Assert.Equal("B(Clone)", second.name);
		Assert.Equal(1, point.transform.childCount);
		point.Attach(null);
		Host.Step();
		Assert.True(second == null);
		Assert.Equal(0, point.transform.childCount);
	}

	/// <summary>No item list, no equipment, an empty database or a slot without a target changes nothing.</summary>
	[Fact]
	public void MissingTargetsChangeNothing()
	{
		Host.Clear();
		Host.Load();
		Database();
		GameObject none = new GameObject("Hero"), empty = new GameObject("Hero");
		none.AddComponent<EquipItems>();
		// One hero has no list at all and the other has an empty list. Both must remove EquipItems
		// without adding equipment.
		empty.AddComponent<EquipItems>().itemIDs = new int[0];
		InvEquipment eq = new GameObject("Equipment").AddComponent<InvEquipment>();
		EquipRandomItem button = new GameObject("Button").AddComponent<EquipRandomItem>();
		Host.Step();
		Assert.True(none.GetComponent<EquipItems>() == null && empty.GetComponent<EquipItems>() == null);
		Assert.True(none.GetComponent<InvEquipment>() == null && empty.GetComponent<InvEquipment>() == null);
		// This first click happens before any equipment is set, and the second meets an empty
		// database.
		Host.Click(button.gameObject);
		button.equipment = eq;
		Host.Click(button.gameObject);
		Assert.All(Enum.GetValues(typeof(InvBaseItem.Slot)).Cast<InvBaseItem.Slot>(), s => Assert.Null(eq.GetItem(s)));
		UIItemStorage bag = new GameObject("Bag").AddComponent<UIItemStorage>();
		InvGameItem item = new InvGameItem(1, new InvBaseItem());
		bag.Replace(0, item);
		UIStorageSlot slot = new GameObject("Slot").AddComponent<UIStorageSlot>();
		slot.storage = bag;
		Host.Click(slot.gameObject);
		Host.Click(new GameObject("Loose").AddComponent<UIStorageSlot>().gameObject);
		Host.Click(new GameObject("Bare").AddComponent<UIEquipmentSlot>().gameObject);
		// The clicks on a slot without storage and an equipment slot without equipment must not
		// take the item, so after the second click on slot 0 it is back there.
		Host.Click(slot.gameObject);
		Assert.Same(item, bag.GetItem(0));
		Assert.DoesNotContain(Host.Lines, l => l.StartsWith("exception"));
	}
}
