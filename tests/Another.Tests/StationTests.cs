/*
 * Tests the station's consoles with and without the keycard, and the run from the explosion
 * through the teleporter to the forest, by facing tiles and pressing Space.
 */
using Xunit;

public class StationTests
{
	[Fact]
	public void consoles_answer_as_the_keycard_allows()
	{
		Game g = Game.started();
		g.place(10, 8, 0);
		g.panel(1);
		g.place(8, 2, 0);
		g.key(' ');
		Assert.Equal(Another.State.GAME, g.state);
		// Without the keycard, the console at (8,2) does nothing.
		g.place(29, 24, 2);
		g.panel(4);

		g.map.myinventory.add("Keycard");
		g.place(8, 2, 0);
		g.panel(2);
		g.place(10, 8, 0);
		g.key(' ');
		Assert.Equal(Another.State.GAME, g.state);
		// With the keycard, Space at (10,8) sets column 11 on rows 8 to 10 to value 2, so a step
		// right from column 10 succeeds.
		for(int y = 8; y <= 10; y++) Assert.Equal(2, g.tile(11, y));
		g.walk("right");
		Assert.Equal(11, g.px);
	}

	[Fact]
	public void the_explosion_then_the_teleporter_lands_the_player_in_the_forest()
	{
		Game g = Game.started();
		g.place(25, 21, 4);
		g.walk("down");
		Assert.Equal(4, g.tile(28, 24));
		g.map.myinventory.add("Armour");
		// Tile (28,24) changes only once Armour is held and the player walks back onto the spot.
		g.walk("up");
		g.walk("down");
		Assert.Equal(Another.State.INFORMATION, g.state);
		Assert.Equal(3, g.map.moreinfo);
		Assert.Equal(2, g.tile(28, 24));
		Assert.Equal(3, g.tile(20, 17));
		g.key(' ');

		g.map.myinventory.add("Omnicog");
		g.place(29, 24, 2);
		g.key(' ');
		Assert.True(g.player.hide);
		g.tick(2);
		Assert.Equal(Another.State.INTRO, g.state);
		Assert.Equal(3, g.intropart);
		g.key(' ');
		Assert.Equal(4, g.intropart);
		g.key(' ');
		// After the second intro scene, 70 ticks land the player at (6,6) in the forest with panel
		// 89.
		g.tick(70);
		Assert.Equal(Map.Location.FOREST, g.map.level);
		Assert.Equal(Another.State.INFORMATION, g.state);
		Assert.Equal(89, g.map.moreinfo);
		Assert.Equal(6, g.px);
		Assert.Equal(6, g.py);
	}
}
