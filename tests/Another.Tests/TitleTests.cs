/*
 * Tests the title screen and the first keys: the window's text and size, the yellow prompt on the
 * first paint, Esc, the intro scenes after Space, and the beam-down after Z.
 */
using System.Drawing;
using Xunit;

public class TitleTests
{
	[Fact]
	public void start_opens_the_title_screen_and_esc_closes_it()
	{
		Game g = new Game();
		Assert.Equal(Another.title + " " + Another.version, g.Text);
		Assert.Equal(new Size(640, 480), g.ClientSize);
		Assert.Equal(Another.State.WELCOME, g.state);
		g.tick();
		// the start prompts are yellow
		bool yellow = false;
		// Rows 300 to 479 of the bitmap that tick paints into are scanned, stopping at the first
		// pixel equal to Color.Yellow.
		for(int y = 300; y < 480 && !yellow; y++)
			for(int x = 0; x < 640 && !yellow; x++)
				yellow = g.screen.GetPixel(x, y).ToArgb() == Color.Yellow.ToArgb();
		Assert.True(yellow);
		g.Show();
		// Character 27 is Esc; on the title screen it leaves the form disposed, while in play it
		// goes back to WELCOME.
		g.key((char)27);
		Assert.True(g.IsDisposed);
	}

	[Fact]
	public void space_plays_two_intro_scenes_then_starts_on_the_station()
	{
		Game g = new Game();
		g.key(' ');
		g.tick();
		Assert.Equal(Another.State.INTRO, g.state);
		Assert.Equal(1, g.intropart);
		g.key(' ');
		g.tick();
		Assert.Equal(2, g.intropart);
		// The third Space after the two scenes begins play on the SPACE level.
		g.key(' ');
		Assert.Equal(Another.State.GAME, g.state);
		Assert.Equal(Map.Location.SPACE, g.map.level);
	}

	[Fact]
	public void z_beams_the_player_down_then_the_arrows_move_it()
	{
		Game g = new Game();
		g.key('z');
		g.tick();
		Assert.Equal(Another.State.GAME, g.state);
		// Z skips the intro: the state is GAME at once, but the player stays hidden until the beam
		// lands.
		Assert.True(g.player.hide);
		g.tick(70);
		Assert.False(g.player.hide);
		g.walk("right");
		// One step right from the landing tile (6,6) gives (7,6).
		Assert.Equal(7, g.px);
		Assert.Equal(6, g.py);
	}

	[Fact]
	public void esc_in_play_returns_to_the_title_screen()
	{
		Game g = Game.started();
		g.key((char)27);
		Assert.Equal(Another.State.WELCOME, g.state);
		Assert.False(g.IsDisposed);
	}
}
