/*
 * Checks the click-driven buttons. Each test builds its objects under the Game root and fills
 * their fields as the inspector would. It then calls Play, clicks at the objects' screen points
 * and checks activity, audio volume, the stored Sound preference, sprites and the console log.
 * Objects built with touchable false get no collider; the buttons are built with one.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ButtonTests : Game
{
	[Fact]
	public void ExitClickQuits()
	{
		GameObject exit = Add("exit", 0, 0);
		exit.AddComponent<ExitClick>();
		Play();

		Click(exit);
		Assert.True(Host.HasQuit);
	}

	[Fact]
	public void ExitOnClickDestroysItsThing()
	{
		ExitOnClick close = Add("close", 0, 0).AddComponent<ExitOnClick>();
		close.thing2Del = Add("panel", 3, 0, false);
		Play();

		Click(close.gameObject);
		// Compared with == rather than Assert.Null: in Unity a destroyed object equals null
		// through the overloaded operator, while its reference stays set.
		Assert.True(close.thing2Del == null);
	}

	[Fact]
	public void SoundButtonStartsTheMusicThenMutesAndUnmutes()
	{
		GameObject music = Add("music", 0, 0, false);
		AudioSource source = music.AddComponent<AudioSource>();
		// The source starts disabled, so the isPlaying check after Play passes only if start-up
		// enables and plays it.
		source.enabled = false;
		music.AddComponent<GameManager>();
		GameObject button = Add("sound", 0, 0);
		button.AddComponent<SoundButtonScript>();
		Play();

		Assert.True(source.isPlaying);
		Assert.Equal(1, AudioListener.volume);
		Click(button);
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(Color.gray, Sr(button).color);
		// A stored Sound of 1 goes with volume 0 here and in the next test, so 1 marks the sound
		// as off.
		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
		Click(button);
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal(Color.white, Sr(button).color);
	}

	[Fact]
	public void SoundButtonStartsMutedWhenStoredOff()
	{
		// Set before Play; the Game constructor has just cleared PlayerPrefs, so this is the only
		// stored value.
		PlayerPrefs.SetInt("Sound", 1);
		Add("sound", 0, 0).AddComponent<SoundButtonScript>();
		Play();

		Assert.Equal(0, AudioListener.volume);
	}

	btnBackground Backgrounds()
	{
		btnBackground button = Add("button", 0, 0).AddComponent<btnBackground>();
		button.os = new GameObject[3];
		button.clips = new AudioClip[3];
		for (int i = 0; i < 3; i++)
		{
			button.os[i] = Add("bg" + i, 0, 3, false);
			button.os[i].SetActive(false);
			// 100 samples at 100 Hz on one channel make a one-second clip, named so the log lines
			// can tell the three apart.
			button.clips[i] = AudioClip.Create("clip" + i, 100, 1, 100, false);
		}
		return button;
	}

	[Fact]
	public void BtnBackgroundStepsThroughTheBackgroundsPlayingEachSoundOnce()
	{
		btnBackground button = Backgrounds();
		Play();

		// All three backgrounds were deactivated above, so start-up must show the first.
		Assert.True(button.os[0].activeSelf);
		// Four clicks from background 0 go to 1 and 2, then wrap to 0 and 1; the expected array
		// marks only the shown index, e.g. 2 gives false, false, true.
		foreach (int shown in new[] { 1, 2, 0, 1 })
		{
			Click(button.gameObject);
			Assert.Equal(new[] { shown == 0, shown == 1, shown == 2 }, System.Array.ConvertAll(button.os, g => g.activeSelf));
		}
		// Background 1 is shown twice, yet clip1 may appear only once in the log, so a
		// background's sound plays on its first showing alone.
		Assert.Single(Regex.Matches(log.ToString(), "PlayClipAtPoint clip1"));
		Assert.Contains("PlayClipAtPoint clip0", log.ToString());
	}

	[Fact]
	public void BtnBackgroundAtTheEndHidesTheBannerAndShowsBothMenusOnce()
	{
		btnBackground button = Backgrounds();
		button.isEnd = true;
		button.menu1 = Add("menu1", 0, 0, false);
		button.menu2 = Add("menu2", 0, 0, false);
		button.menu1.SetActive(false);
		button.menu2.SetActive(false);
		Add("LoadAdsApp", 0, 0, false).AddComponent<TestConnect>().Connected = true;
		FullScreen ads = Add("CameraP", 0, 0, false).AddComponent<FullScreen>();
		Play();

		Click(button.gameObject);
		// With the ad connection marked connected, the click must log the banner as hidden and
		// clear EnableBanner on the FullScreen component.
		Assert.Contains("banner hidden", log.ToString());
		Assert.False(ads.EnableBanner);
		Assert.True(button.menu1.activeSelf && button.menu2.activeSelf);
		// menu1 is hidden again by hand; a second click must leave it hidden, so the menus are
		// shown once.
		button.menu1.SetActive(false);
		Click(button.gameObject);
		Assert.False(button.menu1.activeSelf);
	}

	[Fact]
	public void BtnBoyFriendTogglesTheBoyAndItsIcon()
	{
		btnBoyFriend button = Add("button", 0, 0).AddComponent<btnBoyFriend>();
		button.boy = Add("boy", 3, 0, false);
		button.turnOn = Art("on");
		button.turnOff = Art("off");
		Play();

		// The boy starts active, so the icon starts on the off sprite; sprite names come from Art,
		// so they tell which field was used.
		Assert.Equal("off", Sr(button.gameObject).sprite.name);
		Click(button.gameObject);
		Assert.False(button.boy.activeSelf);
		Assert.Equal("on", Sr(button.gameObject).sprite.name);
		Click(button.gameObject);
		Assert.True(button.boy.activeSelf);
		Assert.Equal("off", Sr(button.gameObject).sprite.name);
	}
}
