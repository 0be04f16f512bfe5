/*
 * Menu tests start the game on a save of its own and drive it through taps, key presses and menu
 * handlers called by name. They then check the screen lines, the saved numbers, the played sounds
 * and the quit request. Each test begins with Start, which makes a new host on the test's
 * temporary save. Most tests then use the tap at (480, 320) to leave the logo for the main panel.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
	public class MenuTests : Play
	{
		[Fact]
		public void FirstStartWritesTheDefaultsAndASecondKeepsThem()
		{
			Start();
			Assert.Equal("MainMenu", Game.Level);
			Assert.Equal(1, Pref("FirstPlay"));
			Assert.Equal(1, Pref("Tutorial"));
			Assert.Equal(150, Pref("Coins"));
			Assert.Equal(1, Pref("Talent_01_Strength_Level"));
			Assert.Equal(1, Pref("Weapon_00_Level"));
			Assert.True(Shows("TouchScreen"));
			// Coins is changed between the two starts, so reading 999 after Restart shows the
			// second start keeps an existing save instead of writing the default 150 again.
			SetPref("Coins", 999);
			// One frame runs before the restart, the same step StartPastTheTutorial takes before
			// its own restart.
			Game.Frames(1);
			Restart();
			Assert.Equal(999, Pref("Coins"));
		}

		[Fact]
		public void ATouchLeadsFromTheLogoToTheMainPanel()
		{
			Start();
			Game.Tap(480, 320);
			Assert.True(Shows("MainPanel"));
			Assert.False(Shows("LogoPanel"));
		}

		[Fact]
		public void OptionsMuteAndUnmuteMusicAndSound()
		{
			Start();
			Game.Tap(480, 320);
			Game.Press("MenuManager", "Invoke_Option");
			Assert.True(Shows("m_MusicOn_Cover"));
			Game.Press("MenuManager", "Invoke_MusicOff");
			Game.Press("MenuManager", "Invoke_SoundOff");
			Assert.True(Shows("m_MusicOff_Cover"));
			Assert.True(Shows("m_SoundOff_Cover"));
			// The sound list is cleared just before Back, so the empty check covers that one
			// press: with sound off, the button plays nothing.
			AudioSource.Played.Clear();
			Game.Press("MenuManager", "Invoke_OptionBack");
			Assert.Empty(AudioSource.Played);
			Assert.True(Shows("TouchScreen"));
			Game.Tap(480, 320);
			Game.Press("MenuManager", "Invoke_Option");
			Game.Press("MenuManager", "Invoke_SoundOn");
			Game.Press("MenuManager", "Invoke_MusicOn");
			Assert.True(Shows("m_SoundOn_Cover"));
			Assert.True(Shows("m_MusicOn_Cover"));
			// Once sound is back on, menu presses play the button sound again.
			Assert.Contains("Button_Menu", AudioSource.Played);
		}

		[Fact]
		public void CreditsShowAndGoBack()
		{
			Start();
			Game.Tap(480, 320);
			Game.Press("MenuManager", "Invoke_CreditsShow");
			Assert.True(Shows("m_CreditsRoot"));
			Game.Press("MenuManager", "Invoke_CreditsBack");
			Assert.False(Shows("m_CreditsRoot"));
			Assert.True(Shows("MainPanel"));
		}

		[Fact]
		public void QuitAsksAndNoGoesBackAndYesEnds()
		{
			Start();
			Game.Tap(480, 320);
			Game.Press("MenuManager", "Invoke_QuitGame");
			Assert.True(Shows("m_ComfirmGroup"));
			Game.Press("MenuManager", "Invoke_No");
			Assert.True(Shows("MainPanel"));
			Assert.False(Engine.QuitRequested);
			Game.Press("MenuManager", "Invoke_QuitGame");
			Game.Press("MenuManager", "Invoke_Yes");
			Assert.True(Engine.QuitRequested);
		}

		[Fact]
		public void EscapeLeavesTheLogoThenAsksToQuit()
		{
			Start();
			Game.Key("escape");
			Assert.True(Shows("TouchScreen"));
			// On a first start, escape only leaves the logo for the touch screen. After
			// StartPastTheTutorial restarts on a save past the tutorial, escape goes straight to
			// the main panel, and q then asks to quit.
			StartPastTheTutorial();
			Game.Key("escape");
			Assert.True(Shows("MainPanel"));
			Game.Key("q");
			Assert.True(Shows("m_ComfirmGroup"));
		}

		[Fact]
		public void TheOfferWallOpensAndItsOKLeadsBackToTheMainPanel()
		{
			Start();
			Game.Tap(480, 320);
			// The count is read before the press, so the check needs exactly one more opening
			// whatever the shared counter already held.
			int opened = TapjoyPlugin.OpenedCount;
			Game.Press("MenuManager", "Invoke_OpenOfferwall");
			Assert.Equal(opened + 1, TapjoyPlugin.OpenedCount);
			Game.Wait(2);
			Assert.False(Shows("MainPanel"));
			Game.Press("MenuManager", "Callback_TapjoyTipGroup_OK");
			Assert.True(Shows("MainPanel"));
		}
	}
}
