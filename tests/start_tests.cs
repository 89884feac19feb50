/*
 * A first start shows the logo, then the main menu, with the title music as the only track played.
 */
using Xunit;

namespace game.tests
{
	public class start_tests
	{
		[Fact]
		public void logo_hands_over_to_main_menu_with_title_music()
		{
			play.start();
			play.frame();
			Assert.IsType<logo_t>(play.screen);
			play.until(() => play.screen is main_menu_t);
			Assert.True(music_t.is_playing());
			var music = play.music();
			Assert.Equal(new[] { "music: title_screen_music" }, music);
		}
	}
}
