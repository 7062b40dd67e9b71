/*
 * Checks the dressing buttons, which change a target SpriteRenderer's sprite either at once or
 * after flying an object to it, and which show, hide or close other objects. Timing is tested by
 * running the host for set spans between presses and checking just before and just after the
 * expected end. Sprites built by Game.Add carry their object's name, so a target still named after
 * itself has not been dressed.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DressTests : Game
{
	[Fact]
	public void ButtonChangeSpriteSetsTheSpriteGrowsWhileHeldAndKeepsOneEffect()
	{
		SpriteRenderer target = Sr(Add("target", 0, 0, false));
		GameObject effect = Add("effect", 0, 4, false);
		ButtonChangeSprite first = Add("first", -2, 0).AddComponent<ButtonChangeSprite>();
		first.thing2ChangeSprite = target;
		first.mySprite = Art("new");
		first.winEffect = effect;
		ButtonChangeSprite second = Add("second", 2, 0).AddComponent<ButtonChangeSprite>();
		second.thing2ChangeSprite = target;
		second.winEffect = effect;
		Play();

		// Held down rather than clicked, so the scale can be read while pressed: 1.1 while held
		// and 1 after release, to three decimal places.
		Host.PointerDown(Screen(first.gameObject));
		Assert.Equal("new", target.sprite.name);
		Assert.Equal(1.1f, first.transform.localScale.x, 3);
		Host.PointerUp(Screen(first.gameObject));
		Assert.Equal(1f, first.transform.localScale.x, 3);
		Click(second.gameObject);
		// The second button has no mySprite, and the target is expected to take the button's own
		// sprite, named second.
		Assert.Equal("second", target.sprite.name);
		// Instantiate names a copy with a (Clone) suffix; after two presses exactly one effect
		// copy must exist, and none two seconds later.
		Assert.Equal(1, Count("effect(Clone)"));
		Host.Run(2);
		Assert.Equal(0, Count("effect(Clone)"));
	}

	[Fact]
	public void ButtonDressUpFliesEachNextDressWrappingThenAppliesIt()
	{
		SpriteRenderer target = Sr(Add("target", 4, 0, false));
		SpriteRenderer shown = Sr(Add("shown", 0, 3, false));
		SpriteRenderer hidden = Sr(Add("hidden", 0, 3, false));
		shown.enabled = false;
		ButtonDressUp button = Add("button", 0, 0).AddComponent<ButtonDressUp>();
		button.dressTarget = target;
		button.dresses = new[] { Art("d0"), Art("d1") };
		button.effecttemp = Add("effect", 0, 5, false);
		button.thing2Show = new[] { shown };
		button.thing2Hide = new[] { hidden };
		button.timeFly = 0.5f;
		Play();

		// Two dresses and three presses: the third press wraps back to d0.
		foreach (string dress in new[] { "d0", "d1", "d0" })
		{
			Click(button.gameObject);
			Host.Run(0.25f);
			// The flier named temp goes from the button at x 0 toward the target at x 4; a quarter
			// second into the half-second flight, x between 1 and 3 is accepted.
			Assert.InRange(GameObject.Find("temp").transform.position.x, 1, 3);
			Assert.NotEqual(dress, target.sprite.name);
			// 0.55 s in all, past the 0.5 s flight, so the dress is applied only once the flight
			// ends.
			Host.Run(0.3f);
			Assert.Equal(dress, target.sprite.name);
		}
		Assert.True(shown.enabled);
		Assert.False(hidden.enabled);
	}

	[Fact]
	public void ButtonDressUp2FliesItsOwnImageOrAppliesAtOnceWithoutFlight()
	{
		SpriteRenderer target = Sr(Add("target", 4, 0, false));
		GameObject flying = Add("flying", 0, 0);
		flying.AddComponent<Image>().sprite = Art("mine");
		ButtonDressUp2 fly = flying.AddComponent<ButtonDressUp2>();
		ButtonDressUp2 still = Add("still", 0, 2).AddComponent<ButtonDressUp2>();
		foreach (ButtonDressUp2 b in new[] { fly, still })
		{
			b.dressTarget = target;
			b.effecttemp = Add("effect", 0, 5, false);
			b.thing2Show = b.thing2Hide = new SpriteRenderer[0];
		}
		still.useMyToDressup = still.useFly = false;
		still.dress = Art("plain");
		Play();

		Click(flying);
		Host.Run(0.5f);
		// Half a second after the press the target is unchanged, and by 1.1 s it shows the flying
		// button's Image sprite, so that flight ends between the two.
		Assert.Equal("target", target.sprite.name);
		Host.Run(0.6f);
		Assert.Equal("mine", target.sprite.name);
		Click(still.gameObject);
		// With useMyToDressup and useFly off, the press applies the dress field at once.
		Assert.Equal("plain", target.sprite.name);
	}

	[Fact]
	public void ButtonDressUpAnimationFliesAlongThePathThenDressesAndClosesTheMenu()
	{
		iTweenPath path = Add("path", 0, 0, false).AddComponent<iTweenPath>();
		// Set before Play, since iTweenPath registers itself under its name when it is enabled.
		path.pathName = "toGirl";
		path.nodes = new[] { new Vector3(1, 1, 0), new Vector3(2, 0, 0) };
		GameObject menu;
		ButtonDressUpAnimation button = InMenu("button", 0, 0, out menu).AddComponent<ButtonDressUpAnimation>();
		button.object2Move = Add("flier", 0, 0, false);
		button.pathName = "toGirl";
		button.dressTarget = Sr(Add("dress", 2, 0, false));
		button.dressTarget2 = Sr(Add("dress2", 2, 0, false));
		button.otherSR = Sr(Add("other", 2, 0, false));
		button.mySR4OTher = Art("otherNew");
		button.myDresses = Art("gown");
		button.thing2Show = button.thing2Hide = new SpriteRenderer[0];
		Play();

		Click(button.gameObject);
		// The flier is expected near the first path node just before half a second, and the
		// dressing is expected done by just over one second.
		Host.Run(0.48f);
		Near(new Vector3(1, 1, 0), button.object2Move.transform.position, 0.1f);
		Host.Run(0.55f);
		Assert.Equal("gown", button.dressTarget.sprite.name);
		Assert.Equal("gown", button.dressTarget2.sprite.name);
		Assert.Equal("otherNew", button.otherSR.sprite.name);
		// InMenu puts the button three levels below menu; that menu and the flier must be
		// deactivated once the flight is over.
		Assert.False(menu.activeSelf);
		Assert.False(button.object2Move.activeSelf);
	}

	[Fact]
	public void ButtonDressUpFlyFliesToTheTargetRestartsOnASecondPressThenDressesAndClosesTheMenu()
	{
		GameObject menu;
		ButtonDressUpFly button = InMenu("button", 0, 0, out menu).AddComponent<ButtonDressUpFly>();
		button.object2Move = Add("flier", 0, 0, false);
		button.dressTarget = Sr(Add("dress", 4, 0, false));
		button.myDresses = Art("gown");
		button.thing2Show = button.thing2Hide = new SpriteRenderer[0];
		Play();

		Click(button.gameObject);
		Host.Run(0.5f);
		Assert.InRange(button.object2Move.transform.position.x, 1, 3);
		Click(button.gameObject);
		// A second press mid-flight must send the flier back near its start at x 0.
		Assert.True(button.object2Move.transform.position.x < 0.2f);
		// 0.9 s after the second press the dress is unchanged, and by 1.1 s it is applied, so the
		// flight restarted from the second press.
		Host.Run(0.9f);
		Assert.Equal("dress", button.dressTarget.sprite.name);
		Host.Run(0.2f);
		Assert.Equal("gown", button.dressTarget.sprite.name);
		Assert.False(menu.activeSelf);
	}

	[Fact]
	public void ButtonShowGUIShowsThePanelAndItsParentAndHidesTheRest()
	{
		GameObject panels = Add("panels", 0, 0, false);
		GameObject keep = Add("Button", 0, 0, false, panels);
		GameObject other = Add("other", 0, 0, false, panels);
		GameObject gui = Add("gui", 0, 0, false, panels);
		GameObject dismissed = Add("dismissed", 0, 0, false);
		gui.SetActive(false);
		// gui and its parent start inactive; gui's siblings are named Button and other.
		panels.SetActive(false);
		ButtonShowGUI button = Add("show", 3, 0).AddComponent<ButtonShowGUI>();
		button.myGUI = gui;
		button.thing2Diss = new[] { dismissed };
		Play();

		Click(button.gameObject);
		// The click must activate gui and its parent, keep the sibling named Button active, and
		// hide the sibling named other and the thing2Diss entry.
		Assert.True(gui.activeSelf && panels.activeSelf && keep.activeSelf);
		Assert.False(other.activeSelf || dismissed.activeSelf);
	}

	[Fact]
	public void SoundSaySpeaksOneOfItsClipsOnSomeDressPresses()
	{
		Add("voice", 0, 0, false).AddComponent<SoundSay>().clips = new[] { AudioClip.Create("hello", 100, 1, 100, false) };
		ButtonDressUp2 button = Add("button", 0, 0).AddComponent<ButtonDressUp2>();
		button.useMyToDressup = button.useFly = false;
		button.dressTarget = Sr(Add("target", 4, 0, false));
		button.effecttemp = Add("effect", 0, 5, false);
		button.thing2Show = button.thing2Hide = new SpriteRenderer[0];
		Play();

		// Forty presses because, by the test's name, only some presses speak; one logged hello is
		// enough to pass.
		for (int i = 0; i < 40; i++) Click(button.gameObject);
		Assert.Contains("PlayClipAtPoint hello", log.ToString());
	}
}
