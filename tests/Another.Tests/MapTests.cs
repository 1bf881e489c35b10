/*
 * Tests walking, scrolling, region changes, snow, pickups, feature panels and the inventory
 * printout. Each test holds arrows and presses keys through the Game helper, then reads the
 * player's position, the map's tile and visibility arrays, or the game state.
 */
using System;
using System.IO;
using Xunit;

public class MapTests
{
	[Fact]
	public void arrows_move_tile_by_tile_scroll_and_stop_at_walls()
	{
		Game g = Game.started();
		// Started at (6,6), six steps left end at column 1, not 0, so the last step is refused.
		g.walk("left", 6);
		Assert.Equal(1, g.px);
		g.walk("down", 16);
		Assert.Equal(22, g.py);
		// the view scrolls once the player is 11 rows down the screen
		Assert.Equal(11, g.player.y);
		Assert.Equal(11, g.player.mapy);
	}

	[Fact]
	public void walking_off_an_open_edge_loads_the_neighbouring_region()
	{
		Game g = Game.started();
		g.enter(Map.Location.FOREST, 2, 2);
		// Row 0 facing up, at world cell (2,2), so the next step leaves the top edge.
		g.place(16, 0, 0);
		g.walk("up");
		Assert.Equal(Map.Location.MOUNTAIN, g.map.level);
		Assert.Equal(16, g.px);
		Assert.Equal(31, g.py);
		// the mountain is revealed around the player only
		bool[] visible = (bool[])Game.field(g.map, "visible");
		// The index is row times 32 plus column: row 27 lies four rows from the player's arrival
		// on row 31, and row 10 lies far off.
		Assert.True(visible[27*32 + 16]);
		Assert.False(visible[10*32 + 16]);
		g.walk("down");
		Assert.Equal(Map.Location.FOREST, g.map.level);
		Assert.Equal(0, g.py);
		g.place(0, 16, 6);
		g.walk("left");
		Assert.Equal(Map.Location.ICE, g.map.level);
		Assert.Equal(31, g.px);
		Assert.Equal(16, g.py);
		// the grid ends at column 3 and row 3: a move past it keeps the region
		World w = g.map.myworld;
		// World cells are addressed directly here: from (3,1), two moves right leave the location
		// unchanged.
		w.set(3, 1);
		w.move(1, 0);
		w.move(1, 0);
		Assert.Equal(Map.Location.DESERT, w.location);
		w.set(2, 3);
		w.move(0, 1);
		Assert.Equal(Map.Location.DESERT, w.location);
	}

	[Fact]
	public void snow_falls_in_the_ice_region_only()
	{
		Game g = Game.started();
		// The flake positions are the snow's private xy array; only the first flake's X is
		// watched.
		var flakes = (System.Drawing.Point[])Game.field(g.map.mysnow, "xy");
		int x = flakes[0].X;
		g.tick(3);
		// Outside the ice region, three ticks leave the flake where it was.
		Assert.Equal(x, flakes[0].X);
		g.enter(Map.Location.ICE, 1, 2);
		g.tick(3);
		Assert.NotEqual(x, flakes[0].X);
	}

	[Fact]
	public void walking_onto_an_item_takes_it_and_shows_the_panel()
	{
		Game g = Game.started();
		g.place(4, 3, 6);
		g.walk("left");
		Assert.Equal(Another.State.COLLECTED, g.state);
		Assert.Equal(1, g.map.collected);
		Assert.True(g.map.myinventory.have("Keycard"));
		// The item's tile is left at value 2, so the extra tick after Space does not take it
		// again.
		Assert.Equal(2, g.tile(3, 3));
		g.key(' ');
		Assert.Equal(Another.State.GAME, g.state);
		g.tick();
		Assert.Equal(Another.State.GAME, g.state);
	}

	[Fact]
	public void diamonds_and_hearts_count_on_the_hud()
	{
		Game g = Game.started();
		g.enter(Map.Location.FOREST, 2, 2);
		g.place(10, 11, 4);
		g.walk("down");
		Assert.Equal(1, g.player.diamonds);
		Assert.Equal(Another.State.GAME, g.state);
		// a heart waits while health is full
		g.player.health = 10;
		g.place(22, 11, 4);
		g.walk("down");
		Assert.Equal(14, g.tile(22, 12));
		g.player.health = 9;
		g.place(22, 11, 4);
		g.walk("down");
		Assert.Equal(10, g.player.health);
		Assert.Equal(2, g.tile(22, 12));
	}

	[Theory]
	[InlineData((int)Map.Location.FOREST, 2, 2, 4, 26, 0, 3)]	// crystal
	[InlineData((int)Map.Location.FOREST, 2, 2, 26, 21, 4, 1)]	// boulder
	[InlineData((int)Map.Location.DESERT, 3, 1, 27, 18, 0, 1)]	// crystal
	[InlineData((int)Map.Location.LAKE, 3, 2, 26, 20, 4, 1)]	// crystal
	[InlineData((int)Map.Location.LAKE, 3, 2, 10, 4, 4, 2)]	// water
	[InlineData((int)Map.Location.MOUNTAIN, 2, 1, 5, 10, 0, 2)]	// lava
	[InlineData((int)Map.Location.ICE, 1, 2, 5, 9, 0, 1)]	// solid ice
	public void space_facing_a_feature_shows_its_panel(int level, int wx, int wy, int x, int y, int spr, int info)
	{
		Game g = Game.started();
		g.enter((Map.Location)level, wx, wy);
		g.place(x, y, spr);
		// panel presses Space, asserts INFORMATION with this moreinfo number, then presses Space
		// again to close it.
		g.panel(info);
		Assert.Equal(Another.State.GAME, g.state);
	}

	[Fact]
	public void i_prints_the_inventory()
	{
		Game g = Game.started();
		g.map.myinventory.add("Keycard");
		g.map.myinventory.add("Armour");
		TextWriter was = Console.Out;
		StringWriter s = new StringWriter();
		Console.SetOut(s);
		try { g.key('i'); } finally { Console.SetOut(was); }
		Assert.Contains("Keycard", s.ToString());
		Assert.Contains("Armour", s.ToString());
		Assert.Contains("2 items", s.ToString());
	}
}
