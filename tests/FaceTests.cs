/*
 * Checks the face scripts. These cover the closed-eye swap between two objects tagged EyeClose,
 * pupils that lean toward the pointer, and fading and moving effects. They also cover the mask
 * picker, whose pen paints a cover texture into the chosen mask. The move-effect test only
 * activates the root instead of calling Play, so it can see the start position before any frame
 * runs.
 */
using UnityEngine;
using Xunit;

public class FaceTests : Game
{
	[Fact]
	public void EyeCloseSwapsTheAnimatedEyeForTheClosedOneAndBackWhenDisabled()
	{
		GameObject open = Add("open", 0, 0, false);
		open.AddComponent<Animator>();
		GameObject closed = Add("closed", 0, 0, false);
		Sr(closed).enabled = false;
		// Both eyes share the tag; the open one is the one with an Animator.
		open.tag = closed.tag = "EyeClose";
		EyeClose eyes = Add("eyes", 0, 0, false).AddComponent<EyeClose>();
		Play();

		Assert.False(open.activeSelf);
		Assert.True(Sr(closed).enabled);
		eyes.DisableEyeClose();
		Assert.True(open.activeSelf);
		Assert.False(Sr(closed).enabled);
	}

	[Fact]
	public void EyeCloseRemovesItselfWithOneEyeMissing()
	{
		// Only the open eye exists; EyeClose is expected to remove itself and leave that eye
		// active.
		Add("open", 0, 0, false).AddComponent<Animator>().gameObject.tag = "EyeClose";
		GameObject eyes = Add("eyes", 0, 0, false);
		eyes.AddComponent<EyeClose>();
		Play();

		Assert.True(eyes.GetComponent<EyeClose>() == null);
		Assert.True(GameObject.Find("open").activeSelf);
	}

	[Fact]
	public void EyeControllerPutsThePupilTowardsThePointer()
	{
		GameObject pupil = Add("pupil", 1, 1, false);
		pupil.AddComponent<EyeController>();
		GameObject inFace = Add("inFace", 1, 1, false, Add("face", -3, 2, false));
		inFace.AddComponent<EyeController>();
		Play();

		Host.PointerMove(Screen(4, 5));
		// The pointer is at world (4, 5); from (1, 1) the offset (3, 4) has length 5, and the
		// pupil is expected 0.08 along it, at (1 + 0.048, 1 + 0.064).
		Near(new Vector3(1.048f, 1.064f, 0), pupil.transform.localPosition, 0.001f);
		// This pupil lies under a parent at (-3, 2) but is expected at the same world spot, so it
		// leans toward the pointer's world position.
		Near(new Vector3(1.048f, 1.064f, 0), inFace.transform.position, 0.001f);
	}

	[Fact]
	public void FadeEffectFadesThenSpawnsItsEffectAndDeletesItself()
	{
		GameObject faded = Add("faded", 0, 0, false);
		FadeEffect fade = faded.AddComponent<FadeEffect>();
		fade.time = 0.5f;
		fade.onDoneEffect = Add("done", 0, 4, false);
		fade.DelOnDone = true;
		Play();

		SpriteRenderer sr = Sr(faded);
		Host.Run(0.25f);
		// A quarter second into the 0.5 s fade, alpha is expected near one half, between 0.4 and
		// 0.6.
		Assert.InRange(sr.color.a, 0.4f, 0.6f);
		Host.Run(0.3f);
		Assert.Equal(0, sr.color.a);
		Assert.Equal(1, Count("done(Clone)"));
		// After the fade, alpha is 0, one copy of the done effect exists, and DelOnDone has
		// destroyed the faded object, which then equals null through Unity's ==.
		Assert.True(faded == null);
	}

	[Fact]
	public void MoveEffectMovesFromItsStartOffsetToItsEndOffsetThenSetsDragAndHint()
	{
		GameObject moved = Add("moved", 2, 0);
		GameObject hint = Add("hint", 0, 0, false);
		hint.SetActive(false);
		moved.AddComponent<Dragv2>();
		moved.AddComponent<ColliderHint>().myHint = hint;
		MoveEffect move = moved.AddComponent<MoveEffect>();
		move.startOffsetPos = new Vector3(-5, 0, 0);
		move.endOffsetPos = new Vector3(0, 1, 0);
		move.time = 0.5f;
		// Only the root is activated, with no frame run, so the first check sees the start offset
		// applied at once: (2, 0) + (-5, 0) = (-3, 0).
		root.SetActive(true);

		Near(new Vector3(-3, 0, 0), moved.transform.position);
		Host.Run(0.6f);
		// Past the 0.5 s move, the object sits at its start plus endOffsetPos, (2, 1), and Dragv2
		// takes that as its start position.
		Near(new Vector3(2, 1, 0), moved.transform.position);
		Near(new Vector3(2, 1, 0), moved.GetComponent<Dragv2>().getStartPos());
		Assert.True(hint.activeSelf);
	}

	[Fact]
	public void MaskSelectButtonShowsItsMaskAndThePenPaintsTheCoverWhereItGoes()
	{
		GameObject pen = Add("pen", 5, 3, false);
		DrawnFinal mine = Add("mine", 0, 0, false).AddComponent<DrawnFinal>();
		GameObject other = Add("other", 0, 0, false);
		other.AddComponent<DrawnFinal>();
		Texture2D cover = new Texture2D(100, 100);
		for (int x = 0; x < 100; x++)
			for (int y = 0; y < 100; y++) cover.SetPixel(x, y, new Color(x / 100f, y / 100f, 1, 1));
		GameObject picker;
		MaskSelectButton button = InMenu("pick", 4, 0, out picker).AddComponent<MaskSelectButton>();
		button.penOBject = pen;
		button.myDrawn = mine;
		button.myText = cover;
		GameObject otherPicker;
		MaskSelectButton otherButton = InMenu("pickOther", 4, 0, out otherPicker).AddComponent<MaskSelectButton>();
		otherButton.penOBject = pen;
		otherButton.myDrawn = other.GetComponent<DrawnFinal>();
		otherButton.myText = cover;
		Play();

		pen.transform.position = new Vector3(-4, -4, 0);
		button.OnClickAction();
		// The click must bring the pen back from (-4, -4) to (5, 3), where it stood when built.
		Near(new Vector3(5, 3, 0), pen.transform.position);
		Assert.True(mine.gameObject.activeSelf && pen.activeSelf);
		Assert.False(other.activeSelf || picker.activeSelf);
		// mine is centred at (0, 0) at 100 pixels a unit, so world (0.2, 0) falls on pixel (70,
		// 50). The cover must show there and at (75, 52), while (50, 50) and (70, 70), away from
		// the pen, stay transparent.
		pen.transform.position = new Vector3(0.2f, 0, 0);
		Host.Frame();
		Texture2D drawn = Sr(mine.gameObject).sprite.texture;
		Assert.Equal(cover.GetPixel(70, 50), drawn.GetPixel(70, 50));
		Assert.Equal(cover.GetPixel(75, 52), drawn.GetPixel(75, 52));
		Assert.Equal(0, drawn.GetPixel(50, 50).a);
		Assert.Equal(0, drawn.GetPixel(70, 70).a);

		// Picking the other mask shows it and hides mine.
		otherButton.OnClickAction();
		Assert.True(other.activeSelf);
		Assert.False(mine.gameObject.activeSelf);
	}
}
