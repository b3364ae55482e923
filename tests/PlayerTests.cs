using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PlayerTests : SceneTest
{
	[Fact]
	public void PickUpsUnlockTheWeaponsAndCountTheFuel()
	{
		Scene.Menu();
		Scene.Advice();
		GameObject player = Scene.Make("player");
		player.Sphere();
		WeaponController wc = player.AddComponent<WeaponController>();
		wc.enabled = false;
		FuelStats fs = Scene.Add<FuelStats>();
		fs.text = fs.gameObject.AddComponent<GUIText>();
		Item Drop(ItemType type, float x, float z)
		{
			GameObject g = Scene.Make(type.ToString(), x, 0, z);
			g.Sphere(0.5f, true);
			g.AddComponent<CollisionTrigger>().criteria = new List<Transform> { player.transform };
			Item item = g.AddComponent<Item>();
			item.type = type;
			item.wc = wc;
			item.fs = fs;
			return item;
		}
		Item[] items = { Drop(ItemType.AK, 0.9f, 0), Drop(ItemType.DE, -0.9f, 0), Drop(ItemType.Fuel, 0, 0.9f) };
		Engine.Run(0.1f);
		Assert.True(wc.isAvailableAK && wc.isAvailableDE);
		Assert.Equal(1, fs.currentFuelCount);
		Assert.All(items, i => Assert.True(i == null));
	}
}
