/*
 * Checks scene changes. nextScene's button raises its sort order, pulses, saves the level and
 * character, destroys marked objects and then loads its level. ItemsSave and ItemSave2 carry
 * stickers into the loaded scene, and CharSpriteSave with CharLoader carries dressed parts and
 * picks the character. The next scene's objects come from the builder given to Host.AddScene, and
 * Application.loadedLevelName shows which scene was loaded.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Records whether the next-scene button still stood when this object was destroyed.</summary>
public class Witness : MonoBehaviour
{
	/// <summary>
	/// Static, so it outlives each test; the test that reads it clears it first.
	/// </summary>
	public static List<string> beforeLoad = new List<string>();
	/// <summary>
	/// Records the name only while an object named next can still be found, so it lists objects
	/// destroyed while the button stands.
	/// </summary>
	void OnDestroy() { if (GameObject.Find("next") != null) beforeLoad.Add(name); }
}

public class SceneTests : Game
{
	nextScene Next(string level)
	{
		// The button sits at (4, -3), away from the other objects, with nothing of its own to
		// destroy.
		nextScene next = Add("next", 4, -3).AddComponent<nextScene>();
		next.nameLever = level;
		next.thing2Destroy = new GameObject[0];
		return next;
	}

	/// <summary>Stickers under a store, one hidden; the next scene gets a store of its own.</summary>
	Transform CarryStickers<T>(System.Action<T> load) where T : MonoBehaviour
	{
		GameObject papa = Add("papa", 0, 0, false);
		papa.AddComponent<T>();
		Add("shown", 1, 2, false, papa);
		// The hidden sticker is inactive, to tell scripts that carry inactive stickers from those
		// that skip them.
		Add("hidden", -1, 0, false, papa).SetActive(false);
		Transform loaded = null;
		// Runs when the dressed scene loads, creating a fresh papa with its own T, set up by load,
		// which the test then inspects.
		Host.AddScene("dressed", () =>
		{
			loaded = new GameObject("papa").transform;
			load(loaded.gameObject.AddComponent<T>());
		});
		Next("dressed");
		Play();
		Click(GameObject.Find("next"));
		// 1.2 s after the click, by which point dressed is expected to be loaded.
		Host.Run(1.2f);
		Assert.Equal("dressed", Application.loadedLevelName);
		return loaded;
	}

	[Fact]
	public void ItemsSaveCarriesEveryStickerHiddenOnesTooIntoTheNextScene()
	{
		Transform loaded = CarryStickers<ItemsSave>(s => s.myMode = ItemsSave.MODE.LOAD);
		// Both stickers arrive in their old order at their old local positions, and the hidden one
		// keeps its sprite.
		Assert.Equal(2, loaded.childCount);
		Near(new Vector3(1, 2, 0), loaded.GetChild(0).localPosition);
		Near(new Vector3(-1, 0, 0), loaded.GetChild(1).localPosition);
		Assert.Equal("hidden", Sr(loaded.GetChild(1).gameObject).sprite.name);
	}

	[Fact]
	public void ItemSave2CarriesOnlyTheShownStickers()
	{
		Transform loaded = CarryStickers<ItemSave2>(s => s.myMode = ItemSave2.MODE.LOAD);
		// Only the shown sticker, at (1, 2), arrives.
		Assert.Equal(1, loaded.childCount);
		Near(new Vector3(1, 2, 0), loaded.GetChild(0).localPosition);
	}

	[Fact]
	public void NextSceneSavesLiftsPulsesClearsRaisesTheLevelSetsTheCharacterAndLoads()
	{
		PlayerPrefs.SetInt("Level", 1);
		Witness.beforeLoad.Clear();
		nextScene next = Next("second");
		Sr(next.gameObject).sortingOrder = 3;
		// Sort orders are 3 and 1 before the click; after it the test expects 13 and 11, each
		// raised by 10.
		Sr(Add("child", 4, -3, false, next.gameObject)).sortingOrder = 1;
		next.useLoad = next.UpdateLevel = next.updateChar = true;
		next.LevelToUnlock = 3;
		next.myChar = CharLoader.My_Char.GIRL2;
		next.DelayTime = 0.5f;
		GameObject par = Add("par", 0, 0, false);
		par.tag = "par";
		GameObject sparks = Add("sparks", 0, 0, false);
		sparks.AddComponent<ParticleSystem>();
		next.thing2Destroy = new[] { Add("thing", 0, 0, false) };
		GameObject bystander = Add("bystander", 0, 0, false);
		foreach (GameObject g in new[] { par, sparks, next.thing2Destroy[0], bystander }) g.AddComponent<Witness>();
		Play();

		Click(next.gameObject);
		Assert.Equal(13, Sr(next.gameObject).sortingOrder);
		Assert.Equal(1 + 10, Sr(next.transform.GetChild(0).gameObject).sortingOrder);
		// The character must be stored at the click, before any load.
		Assert.Equal(CharLoader.My_Char.GIRL2, CharLoader.currentChar);
		Host.Run(1);
		// One second in, the button is expected mid-pulse, scaled between 1.05 and 1.2, with no
		// level loaded yet.
		Assert.InRange(next.transform.localScale.x, 1.05f, 1.2f);
		Assert.Equal("", Application.loadedLevelName);
		Host.Run(0.6f);
		// par is tagged par and sparks has a ParticleSystem; they and the thing2Destroy entry must
		// be destroyed, in that order, while the button stands, and the untagged bystander must
		// not be.
		Assert.Equal(new[] { "par", "sparks", "thing" }, Witness.beforeLoad.ToArray());
		// LevelToUnlock 3 over a stored 1 raises the stored level to 3.
		Assert.Equal(3, PlayerPrefs.GetInt("Level"));
		Assert.Equal("second", Application.loadedLevelName);
	}

	[Fact]
	public void NextSceneAutoPlayLoadsOnStartAndNeverLowersTheLevel()
	{
		PlayerPrefs.SetInt("Level", 5);
		nextScene next = Next("second");
		next.autoPlay = next.UpdateLevel = true;
		next.LevelToUnlock = 2;
		Play();

		Host.Run(1.1f);
		Assert.Equal("second", Application.loadedLevelName);
		// autoPlay loads with no click, and LevelToUnlock 2 below the stored 5 leaves 5 stored.
		Assert.Equal(5, PlayerPrefs.GetInt("Level"));
	}

	[Fact]
	public void CharSpriteSaveAndCharLoaderCarryTheDressedPartsAndShowOnlyTheChosenCharacter()
	{
		GameObject dress = Add("dress", 0, 0, false);
		GameObject hat = Add("hat", 0, 1, false);
		Sr(dress).sprite = Art("gown");
		Sr(hat).sprite = Art("cap");
		// The hat is disabled to check that the enabled state travels with the sprite.
		Sr(hat).enabled = false;
		dress.AddComponent<CharSpriteSave>();
		hat.AddComponent<CharSpriteSave>();
		nextScene next = Next("second");
		next.updateChar = true;
		next.myChar = CharLoader.My_Char.GIRL3;
		GameObject[] girls = new GameObject[3];
		SpriteRenderer[] parts = new SpriteRenderer[2];
		Host.AddScene("second", () =>
		{
			GameObject scene = new GameObject("scene");
			// Built inactive and activated only once every component is in place, so their
			// start-up sees the whole scene.
			scene.SetActive(false);
			for (int i = 0; i < 3; i++) girls[i] = Add("girl" + i, 0, 0, false, scene);
			for (int i = 0; i < 2; i++) parts[i] = Sr(Add(i == 0 ? "dress" : "hat", 0, 0, false, scene));
			// The new dress part starts disabled and the hat enabled, the reverse of the saved
			// ones, so the checks show both states were copied.
			parts[0].enabled = false;
			foreach (SpriteRenderer part in parts) part.gameObject.AddComponent<CharSpriteSave>();
			scene.AddComponent<CharLoader>().chars = girls;
			scene.SetActive(true);
		});
		Play();

		Click(next.gameObject);
		Host.Run(1.2f);
		Assert.Equal("gown", parts[0].sprite.name);
		Assert.True(parts[0].enabled);
		Assert.Equal("cap", parts[1].sprite.name);
		Assert.False(parts[1].enabled);
		// For GIRL3, only the third entry of chars is expected active.
		Assert.Equal(new[] { false, false, true }, System.Array.ConvertAll(girls, g => g.activeSelf));
	}
}
