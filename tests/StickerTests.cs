/*
 * Tests the sticker components: dragging with a range or glide-back, a step change that turns
 * sticker picking off, spawning sprite and UI stickers from a menu, picking and dragging the
 * topmost sticker, and the zoom, turn, exit and delete buttons. Each test builds its objects,
 * calls Play, drives pointer events or clicks through Host, then checks positions, sorting layers,
 * sprites and active states.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StickerTests : Game
{
	/// <summary>
	/// Places a sticker at (x, 0) on the MiniItemMaker.layer sorting layer with the given order, so
	/// overlapping stickers can be told apart by order.
	/// </summary>
	GameObject Sticker(string name, float x, int order)
	{
		GameObject s = Add(name, x, 0);
		Sr(s).sortingLayerName = MiniItemMaker.layer;
		Sr(s).sortingOrder = order;
		return s;
	}

	[Fact]
	public void Dragv2FollowsThePointerWithinItsRangeThenGlidesBackUnlessNoBack()
	{
		Dragv2 back = Add("back", 0, 0).AddComponent<Dragv2>();
		// With the range set to -1..1 on both axes, moving the pointer to (3, 0.5) leaves the
		// object at (1, 0.5): x is held at the edge and y is already inside.
		back.changeSpriteOnDrag = back.useRange = true;
		back.newSprite = Art("held");
		back.minX = back.minY = -1;
		back.maxX = back.maxY = 1;
		Dragv2 stay = Add("stay", 0, -3).AddComponent<Dragv2>();
		stay.noBack = true;
		Dragv2 held = Add("held", 4, 0, true, Add("holder", 3, 0, false)).AddComponent<Dragv2>();
		Play();

		Host.PointerDown(Screen(0, 0));
		Host.PointerMove(Screen(3, 0.5f));
		Near(new Vector3(1, 0.5f, 0), back.transform.position);
		Assert.Equal("Drag", Sr(back.gameObject).sortingLayerName);
		Assert.Equal("held", Sr(back.gameObject).sprite.name);
		Host.PointerUp(Screen(3, 0.5f));
		// After release, half a second of run time lets it glide back to the origin, with its
		// sorting layer and original sprite restored.
		Host.Run(0.5f);
		Near(Vector3.zero, back.transform.position);
		Assert.Equal("Default", Sr(back.gameObject).sortingLayerName);
		Assert.Equal("back", Sr(back.gameObject).sprite.name);

		Host.PointerDown(Screen(0, -3));
		Host.PointerMove(Screen(2, -2));
		Host.PointerUp(Screen(2, -2));
		Host.Run(0.5f);
		// noBack keeps the object where it was dropped, even after the same half second.
		Near(new Vector3(2, -2, 0), stay.transform.position);

		held.transform.position = new Vector3(5, 5, 0);
		held.SelfD();
		// held started at (4, 0) under holder, so SelfD returns it there after the move to (5, 5).
		Near(new Vector3(4, 0, 0), held.transform.position);
	}

	[Fact]
	public void GamePlayManageChangeStepAwayFromMiniAddHidesTheDialogAndPicksNoSticker()
	{
		GameObject dialog = Add("dialog", 3, 3, false);
		Add("zoom", 3, 3, true, dialog).AddComponent<MiniItemManager>();
		root.AddComponent<MiniItemEventManager>().DialogConfig = dialog;
		GameObject sticker = Sticker("sticker", 0, 1);
		GamePlayManageChangeStep change = Add("step", 0, 0, false).AddComponent<GamePlayManageChangeStep>();
		change.myStep = GamePlayManager.STEP.NOPE;
		Play();

		// Once the step is NOPE, pressing on the sticker and moving neither selects nor moves it,
		// and the dialog stays hidden.
		change.DoChange();
		Assert.Equal(GamePlayManager.STEP.NOPE, GamePlayManager.currentStep);
		Host.PointerDown(Screen(0, 0));
		Host.PointerMove(Screen(2, 2));
		Assert.False(dialog.activeSelf);
		Assert.True(MiniItemManager.currentGameobject == null);
		Near(Vector3.zero, sticker.transform.position);
	}

	[Fact]
	public void MiniItemMakerPlacesSpriteAndUIStickersAndClosesItsMenu()
	{
		GameObject prefabs = Add("prefabs", 0, 0, false);
		// Deactivating the parent keeps the samples placed under it inactive in the scene.
		prefabs.SetActive(false);
		GameObject papa = Add("papa", 0, 0, false);
		// old takes child index 0 of papa, so the sprite sticker becomes child 1 and the UI
		// sticker child 2.
		Add("old", 0, 0, false, papa);
		GameObject menu;
		MiniItemMaker maker = InMenu("maker", 0, 0, out menu).AddComponent<MiniItemMaker>();
		maker.papaOfItems = papa.transform;
		maker.itemSample = Add("sample", 0, 0, false, prefabs);
		maker.itemSprite = Art("star");
		GameObject uiSample = new GameObject("uiSample");
		uiSample.transform.parent = prefabs.transform;
		uiSample.AddComponent<Image>();
		uiSample.AddComponent<BoxCollider2D>();
		GameObject uiMenu;
		MiniItemMaker uiMaker = InMenu("uiMaker", 0, 0, out uiMenu).AddComponent<MiniItemMaker>();
		uiMaker.papaOfItems = papa.transform;
		uiMaker.itemSample = uiSample;
		// A 40 by 30 pixel sprite; the spawned Image and its BoxCollider2D are expected to take
		// this size.
		uiMaker.itemSprite = Sprite.Create(new Texture2D(40, 30), new Rect(0, 0, 40, 30), new Vector2(0.5f, 0.5f), 100);
		Play();

		maker.SpawnItem();
		SpriteRenderer sr = Sr(papa.transform.GetChild(1).gameObject);
		Assert.Equal("star", sr.sprite.name);
		Assert.Equal("Items", sr.sortingLayerName);
		Assert.Equal(2, sr.sortingOrder);
		Assert.True(sr.gameObject.collider2D.isTrigger);
		Assert.False(menu.activeSelf);

		uiMaker.SpawnItem();
		Image image = papa.transform.GetChild(2).GetComponent<Image>();
		Assert.Equal(40, image.rectTransform.sizeDelta.x);
		Assert.Equal(30, image.GetComponent<BoxCollider2D>().size.y);
		Assert.False(uiMenu.activeSelf);

		// With useFeetSpciel set, spawning still closes a menu that has been reopened.
		maker.useFeetSpciel = true;
		menu.SetActive(true);
		maker.SpawnItem();
		Assert.False(menu.activeSelf);
	}

	[Fact]
	public void MiniItemEventManagerPicksTheTopmostStickerDragsItAndHidesTheDialogOnEmptySpace()
	{
		GameObject dialog = Add("dialog", 0, 0, false);
		dialog.SetActive(false);
		root.AddComponent<MiniItemEventManager>().DialogConfig = dialog;
		GameObject below = Sticker("below", 0, 1);
		// The pointer at x = 0.1 is over both stickers; the one with the higher order (top, 2) is
		// the one picked.
		GameObject top = Sticker("top", 0.3f, 2);
		Play();

		Host.PointerDown(Screen(0.1f, 0));
		Assert.Same(top, MiniItemManager.currentGameobject);
		Assert.True(dialog.activeSelf);
		Host.PointerMove(Screen(2, 2));
		Near(new Vector3(2, 2, 0), top.transform.position);
		Near(Vector3.zero, below.transform.position);
		Host.PointerUp(Screen(2, 2));
		// After release, further pointer moves leave the sticker where it was dropped.
		Host.PointerMove(Screen(3, 3));
		Near(new Vector3(2, 2, 0), top.transform.position);
		// Pressing on empty space away from both stickers hides the dialog.
		Host.PointerDown(Screen(4, -4));
		Assert.False(dialog.activeSelf);
	}

	[Fact]
	public void MiniItemManagerZoomsWithinItsBoundsTurnsExitsAndDeletes()
	{
		GameObject sticker = Add("sticker", 0, 0, false);
		GameObject dialog = Add("dialog", 0, 3, false);
		GameObject[] buttons = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			buttons[i] = Add("button" + i, i - 3, 3, true, dialog);
			MiniItemManager m = buttons[i].AddComponent<MiniItemManager>();
			// Button i gets action i, so index 0 zooms in, 1 zooms out, 2 and 3 turn, 4 deletes
			// and 5 exits.
			m.myAction = (MiniItemManager.Action)i;
			m.startThing = sticker;
		}
		Play();

		Click(buttons[0]);
		Assert.Equal(1.1f, sticker.transform.localScale.x, 3);
		for (int i = 0; i < 10; i++) Click(buttons[0]);
		// One zoom-in gives 1.1; ten more stop at 1.5 rather than reaching 2.1.
		Assert.Equal(1.5f, sticker.transform.localScale.x, 3);
		for (int i = 0; i < 10; i++) Click(buttons[1]);
		Assert.Equal(0.5f, sticker.transform.localScale.x, 3);
		Click(buttons[3]);
		Assert.Equal(10, sticker.transform.eulerAngles.z, 3);
		Click(buttons[2]);
		Click(buttons[2]);
		// One +10 turn and two -10 turns give -10, which eulerAngles reports as 350.
		Assert.Equal(350, sticker.transform.eulerAngles.z, 3);
		Click(buttons[5]);
		Assert.False(dialog.activeSelf);
		dialog.SetActive(true);
		Click(buttons[4]);
		// A frame is run before checking that the deleted sticker reads as null.
		Host.Frame();
		Assert.True(sticker == null);
		Assert.False(dialog.activeSelf);
	}
}
